/*
 * Holds a float level and a set flag. Find fills them from a short text token, Apply writes them
 * to a render context, and ToString rebuilds the token.
 */
using System;
using System.Globalization;

internal sealed class LevelSetting2 : ContentElementBase
{
    private float level;
    private bool isSet;

    public override string GetPrefix()
    {
        return StringTable5.Lookup(-844201721);
    }

    public float GetLevel()
    {
        float value = level;

        return value;
    }

    public void SetLevel(float a)
    {
        level = a;
    }

    public bool GetIsSet()
    {
        bool a = isSet;

        return a;
    }

    public void SetIsSet(bool a)
    {
        isSet = a;
    }

    /// <summary>
    /// The body drops two leading characters and one trailing character, so a 7-character source
    /// keeps characters 2 to 5. A 3-character source gives level 0, set. A body containing '+' is
    /// parsed from its second character under a fixed culture and leaves isSet unchanged. Otherwise
    /// a non-negative value marks it set. Always returns 0.
    /// </summary>
    public override int Find(string source)
    {
        if (source.Length == 3)
        {
            level = 0f;
            isSet = true;
        }
        else
        {
            string text = source.Substring(2, source.Length - 1 - 2);
            if (text.IndexOf('+') > -1)
            {
                level = float.Parse(text.Substring(1), new CultureInfo(StringTable5.Lookup(-844749351)));
            }
            else
            {
                level = float.Parse(text, ValueBase3.bmmv);

                if (level >= 0f)
                {
                    isSet = true;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Skips levels below -32767 and zero levels that are not set; the rest go through
    /// TenthsToUnits.
    /// </summary>
    public override void Apply(RenderContext2 outputStream)
    {
        if (level >= -32767f
            && (level != 0f
            || isSet))
        {
            outputStream.__n17a951323eebd8ddf55022cc(LayoutMath.TenthsToUnits(level), isSet);
        }
    }

    public override string ToString()
    {
        string text = __n7504658cfab83d4f65d4ef0a(level, ValueBase3.bmmt);

        // A prefix is added only for positive levels that are not set.
        if (!isSet)
        {
            if (level > 0f)
            {
                text = StringTable5.Lookup(-844715376) + text;
            }
        }

        return ValueBase3.bmms + StringTable5.Lookup(-844201715).Replace(StringTable5.Lookup(-844751025), text);
    }
}
