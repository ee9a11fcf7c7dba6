/*
 * Generates the world: builds the map, then repeats a simulation step in which cultures appear,
 * spread to neighbors and split, until the step count passes 1000.
 */
using UnityEngine;

public class WorldGenerator
{
    /// <summary>
    /// Static, so it counts steps across every gen call.
    /// </summary>
    private static int rounds = 0;

    public static void gen(uint width, uint height)
    {
        Map.init(width, height);

        bool done = false;
        while (!done)
        {
            done = genStep();
        }
    }

    public static bool genStep()
    {
        if (Controller.cultures.Count < 4 && Helper.getRandom() < 0.1f)
        {
            foreach (Region region in Map.regions)
            {
                // With the biomes in Controller, only plains reach 0.8; the first qualifying
                // region in set order that passes the roll gets a new culture.
                if (region.biome.habitability >= 0.8f && Helper.getRandom() < 0.1f && region.culture == null)
                {
                    region.setCulture(new Culture());
                    break;
                }
            }
        }

        foreach (Region region in Map.regions)
        {
            if (region.culture != null)
            {
                foreach (Region other in region.neighbors)
                {
                    // The chance is 5% times habitability, e.g. 3.5% into forest and 0 into sea or
                    // ice; regions claimed earlier in this pass can spread again within it.
                    if (other.culture == null && (Helper.getRandom() < 0.05f * other.biome.habitability))
                    {
                        other.setCulture(region.culture);
                    }
                }
            }
        }

        foreach (Culture culture in Controller.cultures)
        {
            // The chance is n³/1000, e.g. 0.216 for 6 regions, and from 10 regions on the split is
            // certain.
            if (culture.regions.Count > 5 && Helper.getRandom() < Mathf.Pow(culture.regions.Count, 3) / 1000f)
            {
                culture.split();
            }
        }

        // split registers children in newCultures because adding to cultures while enumerating it
        // would throw; they join the main set here.
        Controller.cultures.UnionWith(Controller.newCultures);
        Controller.newCultures.Clear();

        rounds++;

        // Returns true on the 1001st call.
        if (rounds > 1000) return true;

        return false;
    }
}
