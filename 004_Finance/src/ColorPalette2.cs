/// <summary>
/// Holds twelve ColorOption entries plus a name and a CultureLookup. The constructor fills every
/// empty slot with a default built from string-table captions and from colour text parsed by
/// NumberFormatter.ParseColor. GetColor reads a slot's colour by its position.
/// </summary>
internal sealed class ColorPalette2
{
    internal string Name = StringTable2.GetString(1901558581);
    /// <summary>
    /// Always twelve slots; GetColor and InitializeColors rely on that count.
    /// </summary>
    internal ColorOption[] Colors = new ColorOption[12];
    internal CultureLookup Options = new CultureLookup();

    internal ColorPalette2()
    {
        InitializeColors();
    }

    /// <summary>
    /// Indexes outside 0 to 11 return Color.Empty instead of throwing.
    /// </summary>
    internal System.Drawing.Color GetColor(int index)
    {
        if ((index < 0) || (index > (this.Colors.Length - 1)))
        {
            return System.Drawing.Color.Empty;
        }
        return this.Colors[index].Color;
    }

    /// <summary>
    /// Fills only null slots, so entries that are already set are kept and the method can run again
    /// to restore missing ones.
    /// </summary>
    internal void InitializeColors()
    {
        for (int i = 0; i < 12; i++)
        {
            ColorOption styleBackground = this.Colors[i];
            if (styleBackground == null)
            {
                this.Colors[i] = this.CreateDefaultOption(i);
            }
        }
    }

    /// <summary>
    /// Slots 0 and 1 are built inline and marked IsAuto with a tooltip. Slots 2 to 11 get only a
    /// caption and a parsed colour.
    /// </summary>
    private ColorOption CreateDefaultOption(int index)
    {
        switch (index)
        {
            case 0:
            {
                ColorOption option = new ColorOption();
                option.caption = StringTable2.GetString(1901558560);
                option.Color = NumberFormatter.ParseColor(StringTable2.GetString(1901558570));
                option.IsAuto = true;
                option.tooltip = StringTable2.GetString(1901558489);
                return option;
            }
            case 1:
            {
                ColorOption option2 = new ColorOption();
                option2.caption = StringTable2.GetString(1901558468);
                option2.Color = NumberFormatter.ParseColor(StringTable2.GetString(1901558478));
                option2.IsAuto = true;
                option2.tooltip = StringTable2.GetString(1901558525);
                return option2;
            }
            case 2:
            {
                return this.CreateOption(StringTable2.GetString(1901558508), StringTable2.GetString(1901558422));
            }
            case 3:
            {
                return this.CreateOption(StringTable2.GetString(1901558405), StringTable2.GetString(1901558415));
            }
            case 4:
            {
                return this.CreateOption(StringTable2.GetString(1901558458), StringTable2.GetString(1901558440));
            }
            case 5:
            {
                return this.CreateOption(StringTable2.GetString(1901558359), StringTable2.GetString(1901558341));
            }
            case 6:
            {
                return this.CreateOption(StringTable2.GetString(1901558384), StringTable2.GetString(1901558398));
            }
            case 7:
            {
                return this.CreateOption(StringTable2.GetString(1901558381), StringTable2.GetString(1901558299));
            }
            case 8:
            {
                return this.CreateOption(StringTable2.GetString(1901558278), StringTable2.GetString(1901558324));
            }
            case 9:
            {
                return this.CreateOption(StringTable2.GetString(1901558307), StringTable2.GetString(1901558225));
            }
            case 10:
            {
                return this.CreateOption(StringTable2.GetString(1901558236), StringTable2.GetString(1901558216));
            }
            case 11:
            {
                return this.CreateOption(StringTable2.GetString(1901558263), StringTable2.GetString(1901558244));
            }
        }
        // Any other index gets the caption text of slot 0 paired with the colour text of slot 1.
        return this.CreateOption(StringTable2.GetString(1901558560), StringTable2.GetString(1901558478));
    }

    /// <summary>
    /// Sets only caption and Color; IsAuto and tooltip are not assigned here.
    /// </summary>
    private ColorOption CreateOption(string caption, string colorText)
    {
        ColorOption f = new ColorOption();
        f.caption = caption;
        f.Color = NumberFormatter.ParseColor(colorText);
        return f;
    }
}
