/*
 * Defines a page-kind text field that fills in font family and font size entries from markup
 * defaults and measures its own text. EmitEnd adds "FONT" and "FONT_SIZE" entries when they are
 * absent. EmitBegin reads both entries by cast, so EmitEnd has to have run first. ResolveValue and
 * ResolveAltValue each take a starting value from one of two entries, then cap it with a maximum
 * entry and raise it to a minimum entry.
 */
using System;
using System.Drawing;

internal sealed class FontField : TextContext
{
    public int Width;
    public int Height;
    public int EmitCount;
    public string Label = string.Empty;
    public int Left;
    public int Top;
    public int Offset;
    public bool IsSuspended;
    public int Position;
    public int Padding;
    public bool Initialized;
    public int Minimum;
    public int Maximum;
    public int Scale;
    public int Spacing;
    public int Gap;
    public int Weight;
    public int Rank;

    /// <summary>
    /// Counters and flags start at zero or false, and Scale starts at 50. The other public fields
    /// keep their default values until callers set them.
    /// </summary>
    public FontField(
        ReportElement index,
        StringTable10 sectionDescriptor,
        string fldText) : base(index, sectionDescriptor, fldText)
    {
        Position = 0;
        Minimum = 0;
        Scale = 50;
        Initialized = false;
        IsSuspended = false;
        EmitCount = 0;
    }

    public int GetPosition()
    {
        return Position;
    }

    public override int Depth2()
    {
        return Minimum;
    }

    public override string ElementName()
    {
        return "PAGE";
    }

    public int GetGap()
    {
        return Gap;
    }

    public override void SetPainter(LayoutNode6 document)
    {
        this.Painter = document;
    }

    public override void EmitEnd()
    {
        // This runs before the checks below, so any FONT or FONT_SIZE entry present after it is
        // kept unchanged.
        LoadBindings(this);

        if (!this.Entries.Contains("FONT"))
        {
            // Missing or empty property text falls back to MarkupLoader.DefaultName. The same
            // string is given to the constructor and to RawValue.
            string parameter = MarkupLoader.GetPropertyText(this, "FONT");
            if (!UtilityHelpers.HasLength(parameter))
            {
                this.Entries.Add("FONT", new FontFamilyMatcher(MarkupLoader.DefaultName, this)
                {
                    RawValue = MarkupLoader.DefaultName
                });
            }
            else
            {
                this.Entries.Add("FONT", new FontFamilyMatcher(parameter, this)
                {
                    RawValue = parameter
                });
            }
        }

        if (!this.Entries.Contains("FONT_SIZE"))
        {
            string parameter = MarkupLoader.GetPropertyText(this, "FONT_SIZE");
            if (!UtilityHelpers.HasLength(parameter))
            {
                // The default size is stored as text. EmitBegin parses it back with
                // Convert.ToInt32, so a non-numeric FONT_SIZE property text would make that parse
                // throw.
                this.Entries.Add("FONT_SIZE", new FormulaField2(Convert.ToString(MarkupLoader.DefaultSize), this)
                {
                    RawValue = Convert.ToString(MarkupLoader.DefaultSize)
                });
            }
            else
            {
                this.Entries.Add("FONT_SIZE", new FormulaField2(parameter, this)
                {
                    RawValue = parameter
                });
            }
        }
    }

    public int ResolveValue()
    {
        int sectionStart = 0;
        // SAVEONLY overrides MERGEFORMAT, then ABSOLUTE caps the value and PERCENT_MIN raises it.
        // Because the floor is applied last, it wins over the cap. Example: SAVEONLY 120, ABSOLUTE
        // 100, PERCENT_MIN 110 gives 120, then 100, then 110. With none of these entries the
        // result is 0.
        if (this.Entries.Contains("MERGEFORMAT"))
        {
            sectionStart = Convert.ToInt32((this.Entries["MERGEFORMAT"] as FieldDescriptor4).RawValue);
        }

        if (this.Entries.Contains("SAVEONLY"))
        {
            sectionStart = Convert.ToInt32((this.Entries["SAVEONLY"] as DefaultNameProvider6).RawValue);
        }

        if (this.Entries.Contains("ABSOLUTE"))
        {
            int max_value = Convert.ToInt32((this.Entries["ABSOLUTE"] as TitleProvider3).RawValue);
            if (sectionStart > max_value)
            {
                sectionStart = max_value;
            }
        }

        if (this.Entries.Contains("PERCENT_MIN"))
        {
            int min_value = Convert.ToInt32((this.Entries["PERCENT_MIN"] as NamedElement4).RawValue);
            if (sectionStart < min_value)
            {
                sectionStart = min_value;
            }
        }

        return sectionStart;
    }

    public int ResolveAltValue()
    {
        // This follows the same order as ResolveValue: LLMINUS overrides ALPHABETIC, UPPERALPHA
        // caps the value and LOWERALPHA floors it last.
        int missedParCount = 0;
        if (this.Entries.Contains("ALPHABETIC"))
        {
            missedParCount = Convert.ToInt32((this.Entries["ALPHABETIC"] as LabelProvider4).RawValue);
        }

        if (this.Entries.Contains("LLMINUS"))
        {
            missedParCount = Convert.ToInt32((this.Entries["LLMINUS"] as TypeLabelProvider3).RawValue);
        }

        if (this.Entries.Contains("UPPERALPHA"))
        {
            int max_value = Convert.ToInt32((this.Entries["UPPERALPHA"] as NameProvider5).RawValue);
            if (missedParCount > max_value)
            {
                missedParCount = max_value;
            }
        }

        if (this.Entries.Contains("LOWERALPHA"))
        {
            int min_value = Convert.ToInt32((this.Entries["LOWERALPHA"] as PrefixedNameProvider).RawValue);
            if (missedParCount < min_value)
            {
                missedParCount = min_value;
            }
        }

        return missedParCount;
    }

    public override void EmitBegin(LayoutNode6 document)
    {
        // Initialized becomes true on the first call and stays true.
        if (!this.Initialized)
        {
            this.Initialized = true;
        }

        // EmitCount counts only the calls made while the field is not suspended.
        if (!IsSuspended)
        {
            EmitCount++;
        }

        ApplyEntries(this, Painter);
        // The font is built at the entry size and disposed right after measuring. Y is twice the
        // size, so size 12 gives Y 24.
        using (Font measureFont = new Font((this.Entries["FONT"] as FontFamilyMatcher).RawValue, Convert.ToInt32((this.Entries["FONT_SIZE"] as FormulaField2).RawValue)))
        {
            this.X = MarkupLoader.MeasureTextWidth(Tag, Convert.ToInt32((this.Entries["FONT_SIZE"] as FormulaField2).RawValue),
                measureFont);
        }
        this.Y = Convert.ToInt32((this.Entries["FONT_SIZE"] as FormulaField2).RawValue) * 2;
    }
}
