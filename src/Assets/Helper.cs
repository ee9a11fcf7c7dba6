/*
 * Shared utilities: seeded random numbers, Perlin noise sampled through a global scale and offset,
 * texture and sprite loading, and recolored hexagon sprites cached by color. State lives in static
 * fields, so Map.init changing perlinCoeff affects every later sample.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class Helper
{
    public static Vector2 perlinOffset = new Vector2(0, 0);
    public static Vector2 perlinCoeff = new Vector2(1, 1);

    public static float getPerlinValue(Vector2 point, Vector2 localOffset)
    {
        return getPerlinValue(point.x, point.y, localOffset);
    }

    public static float getPerlinValue(float x, float y, Vector2 localOffset)
    {
        // The point is scaled by the global coefficient, then shifted by both offsets; separate
        // local offsets let one noise source give unrelated fields.
        return Mathf.PerlinNoise(x * perlinCoeff.x + perlinOffset.x + localOffset.x, y * perlinCoeff.y + perlinOffset.y + localOffset.y);
    }

    public static Texture2D loadTexture(string file)
    {
        // Load a PNG or JPG file from disk to a Texture2D
        // Returns null if load fails

        if (File.Exists(file))
        {
            // The 2x2 size is a placeholder; LoadImage resizes the texture to the image when it
            // succeeds.
            Texture2D tex = new Texture2D(2, 2);
            if (tex.LoadImage(File.ReadAllBytes(file)))
            {
                return tex;
            }
        }

        return null;                 // Return null if load failed
    }

    public static Color getColorVariation(Color source)
    {
        // Each channel moves by a uniform amount in [-1/6, 1/6) and is clamped; e.g. r 0.5 with
        // random 0.8 gives 0.5 + 0.1 = 0.6.
        return new Color(Mathf.Clamp01(source.r + ((getRandom() - 0.5f) / 3)), Mathf.Clamp01(source.g + ((getRandom() - 0.5f) / 3)), Mathf.Clamp01(source.b + ((getRandom() - 0.5f) / 3)));
    }

    public static Sprite loadSprite(string file)
    {
        Texture2D tex = loadTexture(file);
        // Pivot (0,0) is the bottom-left corner, and 1000 pixels make one world unit.
        return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0, 0), 1000);
    }

    public static Sprite spriteFromTexture(Texture2D tex)
    {
        return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0, 0), 1000);
    }

    /// <summary>
    /// Fixed seed, so each run gives the same sequence and therefore the same world.
    /// </summary>
    private static System.Random rand = new System.Random(0);
    private static Texture2D defaultTexture = loadTexture("Assets/Biomes/default.png");
    private static Dictionary<Color, Sprite> colorSpriteCache = new Dictionary<Color, Sprite>();
    public static Sprite getHexaSprite(Color color)
    {
        if (colorSpriteCache.ContainsKey(color))
        {
            return colorSpriteCache[color];
        }

        // Works on a copy, so the shared template texture stays unchanged for later colors.
        Texture2D newTex = new Texture2D(defaultTexture.width, defaultTexture.height, defaultTexture.format, defaultTexture.mipmapCount > 1);
        Graphics.CopyTexture(defaultTexture, newTex);

        Color[] pixels = newTex.GetPixels();
        for (int i = 0; i < pixels.Length; i++)
        {
            // Only near-red template pixels take the new color; all others keep the template's
            // pixels.
            if (pixels[i].r > 0.9f)
            {
                pixels[i] = color;
            }
        }
        newTex.SetPixels(pixels);
        newTex.Apply();

        Sprite sprite = spriteFromTexture(newTex);
        colorSpriteCache[color] = sprite;
        return sprite;
    }

    public static float getRandom()
    {
        return (float)rand.NextDouble();
    }

    public static float getNormalRandom()
    {
        // 1 - NextDouble lies in (0,1], which keeps Log away from zero; this Box-Muller step
        // returns a standard normal sample.
        float u1 = 1.0f - (float)rand.NextDouble();
        float u2 = 1.0f - (float)rand.NextDouble();
        return Mathf.Sqrt(-2.0f * Mathf.Log(u1)) * Mathf.Sin(2.0f * Mathf.PI * u2);
    }
}
