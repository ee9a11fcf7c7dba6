/*
 * Sets up the scene: copies inspector references into statics, registers the biome list, generates
 * the world, then pans the camera each frame from input axes. The static collections are shared
 * with the map, culture and generator code.
 */
using System.Collections.Generic;
using UnityEngine;

public class Controller : MonoBehaviour
{
    public enum MapMode
    {
        Terrain,
        Culture,
    }

    public GameObject _regionTemplate;
    public static GameObject regionTemplate;
    public GameObject _mainCamera;
    public static GameObject mainCamera;

    public static List<Biome> biomes = new List<Biome>();
    public static Biome sea, ice;

    public static HashSet<Culture> cultures = new HashSet<Culture>();
    public static HashSet<Culture> newCultures = new HashSet<Culture>();

    private void Start()
    {
        // Must run before world generation, because Map.init instantiates regionTemplate and moves
        // mainCamera through these statics.
        initNonStaticObjects();

        biomes.Add(new Biome("forest", 1000, 10, 50, 0.7f));
        biomes.Add(new Biome("mountains", 4000, 0, 30, 0.2f));
        biomes.Add(new Biome("sea", -100, 10, 80, 0.0f));
        biomes.Add(new Biome("desert", 100, 40, 0, 0.2f));
        biomes.Add(new Biome("marsh", 0, 20, 100, 0.3f));
        biomes.Add(new Biome("plains", 0, 20, 40, 1.0f));
        biomes.Add(new Biome("ice", 0, -10, 30, 0.0f));

        // These indices depend on the order of the Add calls above; both must be set before gen,
        // because assignBiome uses them.
        sea = biomes[2];
        ice = biomes[6];

        WorldGenerator.gen(25, 13);
    }

    private void initNonStaticObjects()
    {
        regionTemplate = _regionTemplate;
        mainCamera = _mainCamera;
    }

    private void Update()
    {
        Vector3 pos = mainCamera.transform.position;
        // Adds the raw axis value once per frame, so panning speed follows the frame rate.
        pos.x += Input.GetAxis("Horizontal");
        pos.y += Input.GetAxis("Vertical");
        mainCamera.transform.position = pos;
    }
}
