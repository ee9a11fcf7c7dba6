/*
 * Builds the world as a grid of hex-shaped regions: each cell is instantiated from the template,
 * given noise-based altitude, temperature and humidity, assigned a biome and drawn in terrain
 * mode. It then centers the camera and links each cell to its hex neighbors, wrapping left to
 * right but not top to bottom. The resulting regions set is what the generator and the map-mode
 * switch iterate.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map
{
    public static HashSet<Region> regions = new HashSet<Region>();

    private static Vector2 altitudePerlinOffset = new Vector2(1, 0);
    private static Vector2 temperaturePerlinOffset = new Vector2(100, 0);
    private static Vector2 humidityPerlinOffset = new Vector2(0, 100);

    public static void init(uint width, uint height)
    {
        // Set before sampling, so the noise spans 0..2 across the grid in each direction.
        Helper.perlinCoeff = new Vector2(2f, 2f);

        Region[,] grid = new Region[width, height];
        Vector3 camPos = new Vector3();

        for (uint j = 0; j < width; j++)
        {
            for (uint i = 0; i < height; i++)
            {
                // Odd columns sit half a row higher so the columns interlock like hexes; columns
                // are compressedWidth apart.
                float columnOffset = ((j % 2 != 0) ? Region.height / 2f : 0f);
                Vector3 pos = new Vector3(j * Region.compressedWidth, i * Region.height + columnOffset, 0);
                Region region = GameObject.Instantiate(Controller.regionTemplate, pos, Quaternion.identity).GetComponent<Region>();

                region.altitude = Helper.getPerlinValue(j / (float)width, i / (float)height, altitudePerlinOffset);

                float proximityToPole = i / (float)(height - 1);
                float temperaturePerlin = Helper.getPerlinValue(j / (float)width, i / (float)height, temperaturePerlinOffset);
                // The parabola is 0 at the first and last rows and 1 in the middle; e.g. with
                // height 13, row 6 gives 1 plus noise, clamped to 1, while row 0 gives only 0.3
                // times the noise, which is below the ice threshold unless the noise reaches 1.
                region.temperature = Mathf.Clamp01(-Mathf.Pow(proximityToPole * 2f - 1f, 2f) + 1f + temperaturePerlin * 0.3f);

                region.humidity = Helper.getPerlinValue(j / (float)width, i / (float)height, humidityPerlinOffset);
                region.assignBiome();

                region.updateSprite(Controller.MapMode.Terrain);

                regions.Add(region);
                grid[j, i] = region;
                region.setPos(j, i);

                camPos += pos;
            }
        }

        // z is set before the division, so the averaged position ends with z = -1; e.g. 25x13
        // gives -325/325.
        camPos.z = -(int)(width * height);
        Controller.mainCamera.transform.position = camPos / (width * height);

        for (uint j = 0; j < width; j++)
        {
            for (uint i = 0; i < height; i++)
            {
                // Adding width before subtracting keeps the uint from underflowing; column 0 wraps
                // to width - 1.
                grid[j, i].neighbors.Add(grid[(j + width - 1) % width, i]);
                grid[j, i].neighbors.Add(grid[(j + width + 1) % width, i]);
                // Even columns sit lower, so their diagonal neighbors in adjacent columns are in
                // rows i-1 and i; odd columns reach rows i and i+1.
                if (j % 2 == 0)
                {
                    if (i >= 1)
                    {
                        grid[j, i].neighbors.Add(grid[(j + width - 1) % width, i - 1]);
                        grid[j, i].neighbors.Add(grid[(j + width + 1) % width, i - 1]);
                    }
                }
                else
                {
                    if (i < height - 1)
                    {
                        grid[j, i].neighbors.Add(grid[(j + width - 1) % width, i + 1]);
                        grid[j, i].neighbors.Add(grid[(j + width + 1) % width, i + 1]);
                    }
                }
                if (i >= 1)
                {
                    grid[j, i].neighbors.Add(grid[j, i - 1]);
                }
                if (i < height - 1)
                {
                    grid[j, i].neighbors.Add(grid[j, i + 1]);
                }
            }
        }
    }
}
