/*
 * One map cell: it holds its climate values, grid position, neighbor set and culture, picks its
 * biome from its climate and draws itself for the chosen map mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class Region : MonoBehaviour
{
    public Biome biome;
    private uint w, h;
    public HashSet<Region> neighbors = new HashSet<Region>();
    public float altitude = 0;
    public float temperature = 0;
    public float humidity = 0;
    /// <summary>
    /// Changed only through setCulture, which also adds this region to the culture's set.
    /// </summary>
    private Culture _culture = null;

    public Culture culture
    {
        get
        {
            return _culture;
        }
    }

    public void setPos(uint w, uint h)
    {
        this.w = w;
        this.h = h;
    }

    public float distance(Region other)
    {
        // Casts to int before subtracting, so differences can be negative instead of wrapping;
        // e.g. (3,4) to (0,0) gives 25.
        Vector2 d = new Vector2((int)w - (int)other.w, (int)h - (int)other.h);
        return d.sqrMagnitude;
    }

    public void setCulture(Culture culture)
    {
        _culture = culture;
        _culture.regions.Add(this);
    }

    public void assignBiome()
    {
        // Thresholds force ice and sea before any nearest-biome search; the values share the 0..1
        // scale of the normalized biome points.
        if (temperature < 0.3f)
        {
            biome = Controller.ice;
        }
        else if (altitude < 0.5f)
        {
            biome = Controller.sea;
        }
        else
        {
            // Otherwise the nearest biome in normalized climate space wins; e.g. 0.6, 0.43, 0.5
            // lands on forest at a distance near 0.
            float minDistance = float.MaxValue;
            for (int i = 0; i < Controller.biomes.Count; i++)
            {
                float distance = Controller.biomes[i].distance(altitude, temperature, humidity);
                if (distance < minDistance)
                {
                    biome = Controller.biomes[i];
                    minDistance = distance;
                }
            }
        }
    }

    public void updateSprite(Controller.MapMode mapMode)
    {
        switch (mapMode)
        {
            case Controller.MapMode.Terrain:
                gameObject.GetComponent<SpriteRenderer>().sprite = biome.sprite;
                break;
            case Controller.MapMode.Culture:
                if (culture == null)
                {
                    // Regions without a culture are drawn in black.
                    gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(new Color(0, 0, 0));
                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(culture.color);
                }
                break;
        }
    }

    public static float width = 0.8f;
    /// <summary>
    /// Column and row spacing that Map.init uses when placing cells.
    /// </summary>
    public static float compressedWidth = 0.6f;
    public static float height = 0.695f;
}
