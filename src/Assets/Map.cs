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
        Helper.perlinCoeff = new Vector2(2f, 2f);

        Region[,] temp = new Region[width, height];
        Vector3 camPos = new Vector3();

        for (uint j = 0; j < width; j++)
        {
            for (uint i = 0; i < height; i++)
            {
                float f = ((j % 2 != 0) ? Region.height / 2f : 0f);
                Vector3 pos = new Vector3(j * Region.compressedWidth, i * Region.height + f, 0);
                Region obj2 = GameObject.Instantiate(Controller.regionTemplate, pos, Quaternion.identity).GetComponent<Region>();

                obj2.altitude = Helper.getPerlinValue(j / (float)width, i / (float)height, altitudePerlinOffset);

                float proximityToPole = (float)i / (float)(height - 1);
                float temperaturePerlin = Helper.getPerlinValue(j / (float)width, i / (float)height, temperaturePerlinOffset);
                obj2.temperature = Mathf.Clamp01(-Mathf.Pow(proximityToPole * 2f - 1f, 2f) + 1f + temperaturePerlin * 0.3f);

                obj2.humidity = Helper.getPerlinValue(j / (float)width, i / (float)height, humidityPerlinOffset);
                obj2.assignBiome();

                obj2.updateSprite(Controller.MapMode.Terrain);

                regions.Add(obj2);
                temp[j, i] = obj2;
                obj2.setPos(j, i);

                camPos += pos;
            }
        }

        camPos.z = -(int)(width * height);
        Controller.mainCamera.transform.position = camPos / (width * height);

        for (uint j = 0; j < width; j++)
        {
            for (uint i = 0; i < height; i++)
            {
                temp[j, i].neighbors.Add(temp[(j + width - 1) % width, i]);
                temp[j, i].neighbors.Add(temp[(j + width + 1) % width, i]);
                if (j % 2 == 0)
                {
                    if (i >= 1)
                    {
                        temp[j, i].neighbors.Add(temp[(j + width - 1) % width, i - 1]);
                        temp[j, i].neighbors.Add(temp[(j + width + 1) % width, i - 1]);
                    }
                }
                else
                {
                    if (i < height - 1)
                    {
                        temp[j, i].neighbors.Add(temp[(j + width - 1) % width, i + 1]);
                        temp[j, i].neighbors.Add(temp[(j + width + 1) % width, i + 1]);
                    }
                }
                if (i >= 1)
                {
                    temp[j, i].neighbors.Add(temp[j, i - 1]);
                }
                if (i < height - 1)
                {
                    temp[j, i].neighbors.Add(temp[j, i + 1]);
                }
            }
        }
    }
}
