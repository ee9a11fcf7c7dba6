/*
 * Describes one terrain type as a climate point scaled to roughly 0..1 on each axis, and measures
 * how close a region's climate is to it so the nearest biome can be picked; it also holds the
 * type's sprite and habitability.
 */
using UnityEngine;

public class Biome
{
    public Biome(string name, float altitude, float temperature, float humidity, float habitability)
    {
        this.name = name;
        this.altitude = normalizeAltitude(altitude);
        this.temperature = normalizeTemperature(temperature);
        this.humidity = normalizeHumidity(humidity);
        this.habitability = habitability;

        sprite = Helper.loadSprite("Assets/Biomes/" + name + ".png");
    }

    public static float normalizeAltitude(float altitude)
    {
        // Maps -5000..5000 onto 0..1; e.g. 1000 gives 6000/10000 = 0.6.
        return (altitude + 5000) / 10000;
    }

    public static float normalizeTemperature(float temperature)
    {
        // Maps -20..50 onto 0..1; e.g. 10 gives 30/70 ≈ 0.43.
        return (temperature + 20) / 70;
    }

    public static float normalizeHumidity(float humidity)
    {
        return humidity / 100;
    }

    public float distance(float altitude, float temperature, float humidity)
    {
        Vector3 d = new Vector3();
        d.x = this.altitude - altitude;
        d.y = this.temperature - temperature;
        d.z = this.humidity - humidity;

        // Squared distance is enough to pick the nearest biome and skips the square root.
        return d.sqrMagnitude;
    }

    public string name;

    private float altitude;
    private float temperature;
    private float humidity;
    public float habitability;
    public Sprite sprite = null;
}
