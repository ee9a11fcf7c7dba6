/*
 * A culture is a colored group of regions; root cultures register in Controller.cultures directly,
 * while children made by split wait in Controller.newCultures until the generator merges them
 * after its loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class Culture
{
    public Color color;
    public Culture parent = null;
    public HashSet<Region> regions = new HashSet<Region>();

    public Culture()
    {
        color = new Color(Helper.getRandom(), Helper.getRandom(), Helper.getRandom());
        Controller.cultures.Add(this);
    }

    public Culture(Culture parent)
    {
        this.parent = parent;
        // Children get a color near the parent's, so related cultures look alike.
        color = Helper.getColorVariation(parent.color);
        Controller.newCultures.Add(this);
    }

    public void split()
    {
        Debug.Assert(regions.Count > 2);
        Culture culture1 = new Culture(this);
        Culture culture2 = new Culture(this);
        Region seed1 = null;
        Region seed2 = null;

        // Takes the first two regions in set iteration order as seeds; the assert guarantees that
        // at least two exist.
        foreach(Region region in regions)
        {
            if (seed1 == null)
            {
                seed1 = region;
            }
            else if (seed2 == null)
            {
                seed2 = region;
            }
            else
            {
                break;
            }
        }

        foreach (Region region in regions)
        {
            // Splits by squared grid distance to the two seeds; ties go to culture2.
            if (seed1.distance(region) < seed2.distance(region))
            {
                region.setCulture(culture1);
            }
            else
            {
                region.setCulture(culture2);
            }
        }
        
        // setCulture only adds a region to its new culture, so this empties the old culture's set.
        regions.Clear();
    }
}
