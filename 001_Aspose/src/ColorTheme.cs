/*
 * Holds a workbook theme: twelve ColorFormat slots, a name, raw theme bytes, and optional line and
 * fill format lists. The first theme loaded from the embedded resource fills any empty slots with
 * built-in defaults. A copy of it is then cached in the static defaultTheme. Later themes are
 * built by copying from that cache instead of reloading. CopyFrom makes new objects for colors and
 * line/fill formats, but the theme bytes and the attribute table are shared by reference.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ColorTheme
{
    /// <summary>
    /// Process-wide cache filled by the first LoadFromWorkbook call. After that, new themes copy
    /// from it.
    /// </summary>
    private static ColorTheme defaultTheme;

    internal string themeName = StringTable.GetString(-301074990);

    internal bool isCustom;

    internal byte[] themeData;

    internal int colorIndex = -1;

    internal bool isModified;

    internal Hashtable attributeTable;

    /// <summary>
    /// Slots are found through EnumStringConverter codes (see GetColorByName). EnsureDefaults fills
    /// any slot that is still null.
    /// </summary>
    internal ColorFormat[] colors = new ColorFormat[12];

    internal LocaleMap propertyBag = new LocaleMap();

    internal List<LineFormat> lineFormats;

    internal List<FillFormat> fillFormats;

    private ColorTheme()
    {
    }

    /// <summary>
    /// With load set, the theme comes from the resource or the cache. Otherwise only the colors are
    /// copied from the cache, or built from EnsureDefaults if there is no cache yet.
    /// </summary>
    internal ColorTheme(Workbook workbook, bool load)
    {
        if (load)
        {
            LoadFromWorkbook(workbook);
        }
        else if (defaultTheme != null)
        {
            for (int i = 0; i < 12; i++)
            {
                ColorFormat color = new ColorFormat();
                color.CopyFrom(defaultTheme.colors[i]);
                colors[i] = color;
            }
        }
        else
        {
            EnsureDefaults();
        }
    }

    /// <summary>
    /// If there is no cache yet, reads the embedded theme data and ignores any failure while
    /// reading. It then fills the remaining gaps with defaults and caches a private copy, so a
    /// partly loaded theme still ends up with twelve colors.
    /// </summary>
    [BoolFlag(false)]
    internal void LoadFromWorkbook(Workbook workbook)
    {
        if (defaultTheme != null)
        {
            CopyFrom(workbook, defaultTheme);
            return;
        }
        try
        {
            byte[] buffer = ResourceLoader3.LoadThemeData();
            DrawingFormatReader reader = new DrawingFormatReader(this, workbook);
            reader.Load(buffer, false, null);
        }
        catch
        {
        }
        EnsureDefaults();
        ColorTheme copy = new ColorTheme();
        copy.CopyFrom(workbook, this);
        defaultTheme = copy;
    }

    /// <summary>
    /// Clears the content but keeps themeName and isCustom. All color slots become null until
    /// something fills them again.
    /// </summary>
    internal void Reset()
    {
        themeData = null;
        attributeTable = null;
        ArrayUtil.FillObjects(colors, 0, colors.Length, null);
        propertyBag = new LocaleMap();
        lineFormats = null;
        fillFormats = null;
    }

    /// <summary>
    /// Each LineFormat and FillFormat copy gets a null owner and the given workbook. A null source
    /// list stays null rather than becoming empty.
    /// </summary>
    internal void CopyFrom(Workbook workbook, ColorTheme source)
    {
        isCustom = source.isCustom;
        themeName = source.themeName;
        for (int i = 0; i < source.colors.Length; i++)
        {
            ColorFormat color = new ColorFormat();
            color.CopyFrom(source.colors[i]);
            colors[i] = color;
        }
        themeData = source.themeData;
        attributeTable = source.attributeTable;
        propertyBag.CopyFrom(source.propertyBag);
        if (source.lineFormats == null)
        {
            lineFormats = null;
        }
        else
        {
            int count = source.lineFormats.Count;
            lineFormats = new List<LineFormat>(count);
            for (int j = 0; j < count; j++)
            {
                LineFormat lineFormat = new LineFormat(null, workbook);
                lineFormat.Copy(source.lineFormats[j], null);
                lineFormats.Add(lineFormat);
            }
        }
        if (source.fillFormats == null)
        {
            fillFormats = null;
            return;
        }
        int count2 = source.fillFormats.Count;
        fillFormats = new List<FillFormat>(count2);
        for (int k = 0; k < count2; k++)
        {
            FillFormat fillFormat = new FillFormat(null, workbook);
            fillFormat.Copy(source.fillFormats[k], null);
            fillFormats.Add(fillFormat);
        }
    }

    /// <summary>
    /// Replaces the whole slot array. Slots past themeColors.Length stay null, and more than twelve
    /// colors would index past the array.
    /// </summary>
    internal void SetThemeColors(string name, Color[] themeColors)
    {
        themeName = name;
        colors = new ColorFormat[12];
        for (int i = 0; i < themeColors.Length; i++)
        {
            ColorFormat color = (colors[i] = new ColorFormat());
            color.SetColor(themeColors[i]);
            color.Name = EnumStringConverter.IndexToCode(i);
        }
    }

    /// <summary>
    /// True when the name differs from the default name (ignoring case) or when raw theme bytes are
    /// present.
    /// </summary>
    internal bool IsCustomized()
    {
        if (string.Compare(themeName, StringTable.GetString(-301074990), ignoreCase: true) != 0 || themeData != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Creates the list on first use, so callers can always add to the returned list.
    /// </summary>
    internal List<LineFormat> GetLineFormats()
    {
        if (lineFormats == null)
        {
            lineFormats = new List<LineFormat>();
        }
        return lineFormats;
    }

    internal List<FillFormat> GetFillFormats()
    {
        if (fillFormats == null)
        {
            fillFormats = new List<FillFormat>();
        }
        return fillFormats;
    }

    /// <summary>
    /// Returns null for a missing list or a short list instead of throwing. The second and third
    /// getters below work the same way.
    /// </summary>
    internal LineFormat GetFirstLineFormat()
    {
        if (lineFormats == null)
        {
            return null;
        }
        if (lineFormats.Count > 0)
        {
            return lineFormats[0];
        }
        return null;
    }

    internal LineFormat GetSecondLineFormat()
    {
        if (lineFormats == null)
        {
            return null;
        }
        if (lineFormats.Count > 1)
        {
            return lineFormats[1];
        }
        return null;
    }

    internal LineFormat GetThirdLineFormat()
    {
        if (lineFormats == null)
        {
            return null;
        }
        if (lineFormats.Count > 2)
        {
            return lineFormats[2];
        }
        return null;
    }

    /// <summary>
    /// Any index outside 0 to 11 gives Color.Empty. An index in range reads its slot directly.
    /// </summary>
    internal Color GetColor(int index)
    {
        if (index < 0 || index > colors.Length - 1)
        {
            return Color.Empty;
        }
        return colors[index].GetColor();
    }

    internal Color GetColorByName(string name)
    {
        if (name == null)
        {
            return Color.Empty;
        }
        // Whatever index the code parses to goes through GetColor's range check.
        int index = EnumStringConverter.ParseCodeToIndex(name);
        return GetColor(index);
    }

    /// <summary>
    /// Compares full ARGB values, alpha included, over the length of the other theme's array.
    /// </summary>
    internal bool EqualsPalette(ColorTheme other)
    {
        for (int i = 0; i < other.colors.Length; i++)
        {
            if (colors[i].GetColor().ToArgb() != other.colors[i].GetColor().ToArgb())
            {
                return false;
            }
        }
        return true;
    }

    internal bool EqualsAt(ColorTheme other, int index)
    {
        if (colors[index].GetColor().ToArgb() != other.colors[index].GetColor().ToArgb())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only fills null slots, so loaded colors are kept. Slots 0 and 1 are also marked automatic
    /// and given descriptions.
    /// </summary>
    internal void EnsureDefaults()
    {
        if (colors[0] == null)
        {
            ColorFormat color = new ColorFormat();
            color.Name = StringTable.GetString(-301367593);
            color.SetColor(Color.White);
            color.SetAutomatic(true);
            color.Description = StringTable.GetString(-301074995);
            colors[0] = color;
        }
        if (colors[1] == null)
        {
            ColorFormat color2 = new ColorFormat();
            color2.Name = StringTable.GetString(-301075144);
            color2.SetColor(Color.Black);
            color2.SetAutomatic(true);
            color2.Description = StringTable.GetString(-301075146);
            colors[1] = color2;
        }
        if (colors[2] == null)
        {
            colors[2] = CreateColor(StringTable.GetString(-301075163), 15658209);
        }
        if (colors[3] == null)
        {
            colors[3] = CreateColor(StringTable.GetString(-301075181), 2050429);
        }
        if (colors[4] == null)
        {
            colors[4] = CreateColor(StringTable.GetString(-301075191), 5210557);
        }
        if (colors[5] == null)
        {
            colors[5] = CreateColor(StringTable.GetString(-301075077), 12603469);
        }
        if (colors[6] == null)
        {
            colors[6] = CreateColor(StringTable.GetString(-301075083), 10206041);
        }
        if (colors[7] == null)
        {
            colors[7] = CreateColor(StringTable.GetString(-301075097), 8414370);
        }
        if (colors[8] == null)
        {
            colors[8] = CreateColor(StringTable.GetString(-301075119), 4959430);
        }
        if (colors[9] == null)
        {
            colors[9] = CreateColor(StringTable.GetString(-301075133), 16225862);
        }
        if (colors[10] == null)
        {
            colors[10] = CreateColor(StringTable.GetString(-301086019), 255);
        }
        if (colors[11] == null)
        {
            colors[11] = CreateColor(StringTable.GetString(-301086039), 8388736);
        }
    }

    /// <summary>
    /// Color.FromArgb(int) takes alpha from the top byte. Every value passed here is below
    /// 16777216, so each yields alpha 0.
    /// </summary>
    private ColorFormat CreateColor(string name, int argb)
    {
        ColorFormat color = new ColorFormat
        {
            Name = name
        };
        color.SetColor(Color.FromArgb(argb));
        return color;
    }
}
