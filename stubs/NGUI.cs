// Stand-in for NGUI, the UI kit: the widgets keep what the game writes to them, and Localization reads the
// game's strings from Localization.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha = 1;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UITexture : UIWidget
{
}

public class UISlider : UIWidget
{
    float sliderValue;

    public float value { get => sliderValue; set => sliderValue = Mathf.Clamp01(value); }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public static class Localization
{
    static Dictionary<string, string> strings;

    // A key that the file lacks comes back as it is.
    public static string Get(string key)
    {
        strings ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")).Skip(1)
            .Select(l => l.Split(',', 2)).ToDictionary(p => p[0], p => p[1]);
        return strings.GetValueOrDefault(key, key);
    }
}
