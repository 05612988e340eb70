/*
 * Holds three encoder settings, a color, a caption and a level, and fills them from a string
 * dictionary. Each setting's key is the full type name of the class plus a looked-up suffix, so
 * the keys are unique to this type. BuildRequest wraps the entries in a LayeredDictionary and
 * reads each key with the current field value as the fallback, so a missing key leaves the earlier
 * value in place. It then returns this same instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class ColorOptions : ImageEncoderOptions, IRequestBuilder
{
    private static readonly string TypeName;

    public static readonly string ColorKey;
    public static readonly string CaptionKey;
    public static readonly string LevelKey;
    private Color color;

    private string caption;

    private int level;

    /// <summary>
    /// Runs before any key is read, so the three public keys are fixed once per process and share
    /// the type-name prefix.
    /// </summary>
    static ColorOptions()
    {
        ColorOptions.TypeName = typeof(ColorOptions).FullName;
        ColorOptions.ColorKey = ColorOptions.TypeName + StringTable5.Lookup(-845033951);
        ColorOptions.CaptionKey = ColorOptions.TypeName + StringTable5.Lookup(-845033921);
        ColorOptions.LevelKey = ColorOptions.TypeName + StringTable5.Lookup(-845033789);
    }

    public ColorOptions()
        : base()
    {
        // Color.Empty and a level of 1 are the values BuildRequest falls back to until a key
        // supplies others.
        this.color = Color.Empty;
        this.caption = StringTable5.Lookup(-845033956);
        this.level = 1;
    }

    public ImageEncoderOptions BuildRequest(Dictionary<string, string> entries)
    {
        LayeredDictionary settings = new LayeredDictionary(entries);
        // Each call replaces EncoderParams with a fresh one-slot EncoderParameters before the
        // settings are applied.
        this.EncoderParams = new EncoderParameters(1);
        this.SetColor(settings.GetColor(ColorOptions.ColorKey, this.color));
        this.SetCaption(settings.GetRaw(ColorOptions.CaptionKey, this.caption));
        this.SetLevel(settings.GetInt(ColorOptions.LevelKey, this.level));
        return this;
    }

    public Color GetColor()
    {
        return this.color;
    }

    public void SetColor(Color value)
    {
        this.color = value;
    }

    public string GetCaption()
    {
        return this.caption;
    }

    public void SetCaption(string value)
    {
        this.caption = value;
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
    }
}
