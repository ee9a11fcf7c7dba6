/*
 * Checks the game against one shared Scene: world generation, camera movement from the held axes,
 * the two map-mode buttons, biome choice, culture splitting and texture loading. The world-wide
 * checks read the static Map.regions and Controller lists that Start fills, while the biome and
 * split tests build bare regions of their own outside the map. Two tests undo what they change in
 * shared state: the camera test puts the camera back and the split test empties
 * Controller.newCultures.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One scene for all, as the example plays it: the game keeps its world in static fields.
public class GameTests : IClassFixture<Scene>
{
    private Scene scene;

    public GameTests(Scene scene)
    {
        this.scene = scene;
    }

    private static Vector3 at(Region region) => region.gameObject.transform.position;

    private static Sprite shown(Region region) => region.gameObject.GetComponent<SpriteRenderer>().sprite;

    [Fact]
    public void StartGeneratesTheWorld()
    {
        Assert.Equal(25 * 13, Map.regions.Count);
        Assert.All(Map.regions, r => Assert.NotNull(r.biome));

        // Off the map's edges, a region has six neighbours, each one hex step away on screen.
        Region[] inner = Map.regions.Where(r => at(r).x > 0.1f && at(r).x < 14 && at(r).y > 0.5f && at(r).y < 8).ToArray();
        // Dropping the outer ring of a 25 by 13 grid leaves 23 × 11 = 253 regions, and the
        // position bounds above must cut exactly that ring for this count to hold.
        Assert.Equal(23 * 11, inner.Length);
        foreach (Region region in inner)
        {
            Assert.Equal(6, region.neighbors.Count);
            // A squared distance from 0.4 to 0.49 means each neighbour lies about 0.632 to 0.7
            // units away.
            Assert.All(region.neighbors, n => Assert.InRange(new Vector2(at(n).x - at(region).x, at(n).y - at(region).y).sqrMagnitude, 0.4f, 0.49f));
        }

        Assert.All(Map.regions.Where(r => r.biome.habitability > 0), r => Assert.NotNull(r.culture));
        // Region and culture must link both ways: a region's culture has to list that region among
        // its own.
        Assert.All(Map.regions.Where(r => r.culture != null), r => Assert.Contains(r, r.culture.regions));

        Vector3 camera = scene.mainCamera.transform.position;
        // The camera starts over the mean position of all regions, to within 0.001.
        Assert.Equal(Map.regions.Average(r => at(r).x), camera.x, 0.001f);
        Assert.Equal(Map.regions.Average(r => at(r).y), camera.y, 0.001f);
    }

    [Fact]
    public void UpdateMovesTheCameraByTheHeldAxes()
    {
        Vector3 start = scene.mainCamera.transform.position;
        scene.frame(1, -0.5f);
        // One frame moves the camera by exactly the held axis values, here +1 and -0.5, with
        // nothing scaled by frame time.
        Assert.Equal(new Vector3(start.x + 1, start.y - 0.5f, start.z), scene.mainCamera.transform.position);
        scene.frame(0, 0);
        Assert.Equal(new Vector3(start.x + 1, start.y - 0.5f, start.z), scene.mainCamera.transform.position);
        // Put the camera back, because the shared scene's camera is also checked for centring by
        // the generation test.
        scene.mainCamera.transform.position = start;
    }

    [Fact]
    public void CultureButtonTintsEachRegionWithItsCulturesColour()
    {
        scene.cultureButton.onClick.Invoke();

        // The default biome image serves as a mask: only pixels whose red is above 0.9 are
        // required to carry the culture's colour.
        Color[] hexa = Helper.loadTexture("Assets/Biomes/default.png").GetPixels();
        Assert.Contains(Map.regions, r => r.culture == null);
        foreach (IGrouping<Culture, Region> regions in Map.regions.GroupBy(r => r.culture))
        {
            Sprite sprite = shown(regions.First());
            // All regions of one culture must show the very same Sprite object, not merely equal
            // ones.
            Assert.All(regions, r => Assert.Same(sprite, shown(r)));
            // Regions without a culture are expected to be tinted black.
            Color color = regions.Key == null ? new Color(0, 0, 0) : regions.Key.color;
            Color[] pixels = sprite.texture.GetPixels();
            Assert.True(Enumerable.Range(0, hexa.Length).All(i => hexa[i].r <= 0.9f || pixels[i].Equals(color)));
        }
    }

    [Fact]
    public void TerrainButtonGivesEachRegionItsBiomeBack()
    {
        scene.cultureButton.onClick.Invoke();
        scene.terrainButton.onClick.Invoke();

        Assert.All(Map.regions, r => Assert.Same(r.biome.sprite, shown(r)));
    }

    [Fact]
    public void AssignBiomeTakesIceThenSeaThenTheNearestBiome()
    {
        Region region = new GameObject().AddComponent<Region>();
        // High ground at temperature 0.29 must give ice even though the altitude is well above
        // sea.
        region.temperature = 0.29f;
        region.altitude = 0.9f;
        region.assignBiome();
        Assert.Same(Controller.ice, region.biome);

        region.temperature = 0.8f;
        region.altitude = 0.49f;
        region.assignBiome();
        Assert.Same(Controller.sea, region.biome);

        // The normalize functions turn the raw figures into the region's own scales; hot, dry and
        // high ground is expected to come out as desert.
        region.altitude = Biome.normalizeAltitude(100);
        region.temperature = Biome.normalizeTemperature(40);
        region.humidity = Biome.normalizeHumidity(0);
        region.assignBiome();
        Assert.Equal("desert", region.biome.name);
    }

    [Fact]
    public void SplitHandsTheRegionsToTwoChildrenByTheNearerSeed()
    {
        Culture culture = new Culture();
        // Whichever regions seed the split, column 1 is nearer 0 than 10 and column 9 is nearer 10
        // than 0, so the pairs {0, 1} and {10, 9} must end up in two different children.
        uint[] columns = { 0, 10, 1, 9 };
        Region[] regions = columns.Select(w =>
        {
            Region region = new GameObject().AddComponent<Region>();
            region.setPos(w, 0);
            region.setCulture(culture);
            return region;
        }).ToArray();

        culture.split();

        // The parent keeps no regions once they are handed to its children.
        Assert.Empty(culture.regions);
        Assert.NotSame(regions[0].culture, regions[1].culture);
        Assert.Same(regions[0].culture, regions[2].culture);
        Assert.Same(regions[1].culture, regions[3].culture);
        Assert.All(regions, r => Assert.Same(culture, r.culture.parent));
        Assert.Contains(regions[0].culture, Controller.newCultures);
        Assert.Contains(regions[1].culture, Controller.newCultures);
        // The children sit in a static list, so it is emptied to keep them out of anything that
        // reads it later.
        Controller.newCultures.Clear();
    }

    [Fact]
    public void LoadTextureAnswersNullForNoImage()
    {
        // A missing file and a file that is not an image both give null rather than throwing.
        Assert.Null(Helper.loadTexture("Assets/Biomes/missing.png"));
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "no image");
        Assert.Null(Helper.loadTexture(file));
        File.Delete(file);
    }
}
