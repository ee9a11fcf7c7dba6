// The engine's part, which Unity does from the scene: builds the scene's objects, plays it, clicks its buttons,
// holds the camera's axes for a frame, and prints what the screen shows as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public GameObject mainCamera = new GameObject();
    public GameObject regionTemplate = new GameObject();
    public GameObject controller = new GameObject();
    public Button terrainButton = new GameObject().AddComponent<Button>();
    public Button cultureButton = new GameObject().AddComponent<Button>();

    // Builds the scene and calls the Controller's Start, as Unity does on play.
    public Scene()
    {
        // Asset paths are relative to the folder that holds Assets/, which the build copies beside this program.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);

        regionTemplate.AddComponent<SpriteRenderer>();
        regionTemplate.AddComponent<Region>();
        Controller script = controller.AddComponent<Controller>();
        script._regionTemplate = regionTemplate;
        script._mainCamera = mainCamera;
        UI ui = new GameObject().AddComponent<UI>();
        terrainButton.onClick.AddListener(ui.setTerrainMapMode);
        cultureButton.onClick.AddListener(ui.setCultureMapMode);

        // Start is sent last, so the template and camera fields are already set when the script's
        // Start runs, as in a Unity scene.
        controller.SendMessage("Start");
    }

    // One frame with the axes held.
    public void frame(float horizontal, float vertical)
    {
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
        controller.SendMessage("Update");
        // Cleared so the axes count for this frame only; GetAxis gives 0 for an axis that is not
        // held.
        Input.axes.Clear();
    }

    // One line per map row, top row first, one character per region.
    private static string screen(Func<Sprite, char> symbol)
    {
        // Adding 0.25 before truncating keeps a y that float error leaves just under a whole
        // number of heights in its row: 1.999 heights gives row 2, not 1.
        IEnumerable<IGrouping<int, Region>> rows = Map.regions.GroupBy(r => (int)(r.gameObject.transform.position.y / Region.height + 0.25f)).OrderByDescending(row => row.Key);
        return string.Join("\n", rows.Select(row => new string(row.OrderBy(r => r.gameObject.transform.position.x).Select(r => symbol(r.gameObject.GetComponent<SpriteRenderer>().sprite)).ToArray())));
    }

    private string camera()
    {
        Vector3 pos = mainCamera.transform.position;
        return $"camera at ({pos.x:0.00}, {pos.y:0.00}, {pos.z:0.00})";
    }

    private void printTerrain()
    {
        Dictionary<Sprite, char> symbols = new Dictionary<Sprite, char>();
        foreach (Biome biome in Controller.biomes)
        {
            char c = biome.name[0];
            // A first letter already taken is shown upper case.
            symbols[biome.sprite] = symbols.ContainsValue(c) ? char.ToUpper(c) : c;
            Console.Write($"{symbols[biome.sprite]} {biome.name}  ");
        }
        Console.WriteLine("\n" + screen(sprite => symbols[sprite]));
    }

    /// <summary>
    /// Code points from 'A' that are letters, so more cultures than the Latin alphabet has still
    /// get a symbol each.
    /// </summary>
    private static char[] letters = Enumerable.Range('A', 1000).Select(i => (char)i).Where(char.IsLetter).ToArray();

    private void printCulture()
    {
        Dictionary<Color, char> symbols = new Dictionary<Color, char> { [new Color(0, 0, 0)] = '.' };
        Dictionary<Sprite, char> read = new Dictionary<Sprite, char>();
        Console.WriteLine(screen(sprite =>
        {
            if (!read.ContainsKey(sprite))
            {
                // Regions are told apart by their sprite's first pixel; the cache reads each
                // sprite's texture only once.
                Color color = sprite.texture.GetPixels()[0];
                if (!symbols.ContainsKey(color))
                {
                    // Black takes the first entry, so the first culture colour gets letters[0],
                    // 'A'.
                    symbols[color] = letters[symbols.Count - 1];
                }
                read[sprite] = symbols[color];
            }
            return read[sprite];
        }));
        // Minus one leaves out the black entry.
        Console.WriteLine($"{symbols.Count - 1} culture colours shown ('.' no culture)");
    }

    public static void Main()
    {
        Scene scene = new Scene();
        Console.WriteLine("Terrain map:");
        scene.printTerrain();
        Console.WriteLine(scene.camera());
        scene.frame(1, -0.5f);
        Console.WriteLine("After one frame with Horizontal 1, Vertical -0.5: " + scene.camera());
        scene.cultureButton.onClick.Invoke();
        Console.WriteLine("\nCulture map:");
        scene.printCulture();
        scene.terrainButton.onClick.Invoke();
        Console.WriteLine("\nTerrain map:");
        scene.printTerrain();
    }
}
