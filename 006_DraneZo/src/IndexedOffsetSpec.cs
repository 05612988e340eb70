/*
 * Fill-colour setting made of a colour index and three floats, each -1 when unset. Parse fills the
 * fields from text and ToString writes them back in the same order. Apply sets direct colour
 * components, copies a palette colour at the index, or installs a new palette on fill and stroke,
 * depending on which fields are set.
 */
using System.Text;

internal sealed class IndexedOffsetSpec : ValueBase3 {
    internal int index;
    internal float offsetX;
    internal float offsetY;
    internal float scale;

    /// <summary>
    /// -1 marks a field as unset. Apply and ToString treat any value of -1 or lower as absent.
    /// </summary>
    public IndexedOffsetSpec() {
        index = -1;
        offsetX = -1;
        offsetY = -1;
        scale = -1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Key() {
        return StringTable5.Lookup(-844938385);
    }

    public int GetIndex() {
        return index;
    }

    public void SetIndex(int value) {
        index = value;
    }

    public float GetOffsetX() {
        return offsetX;
    }

    public void SetOffsetX(float value) {
        offsetX = value;
    }

    public float GetOffsetY() {
        return offsetY;
    }

    public void SetOffsetY(float value) {
        offsetY = value;
    }

    public float GetScale() {
        return scale;
    }

    public void SetScale(float value) {
        scale = value;
    }

    /// <summary>
    /// Skips the first two characters, then fills index, offsetX, offsetY and scale from the tokens
    /// in that order. A field without a token keeps its value, and text of two characters or fewer
    /// changes nothing. Floats are read with FormatCulture, and the result is always 0.
    /// </summary>
    public override int Parse(string text) {
        if (text.Length > 2) {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844758424));
            if (tokenizer.HasMoreTokens()) {
                index = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens()) {
                offsetX = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)ValueBase3.FormatCulture);
            }
            if (tokenizer.HasMoreTokens()) {
                offsetY = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)ValueBase3.FormatCulture);
            }
            if (tokenizer.HasMoreTokens()) {
                scale = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)ValueBase3.FormatCulture);
            }
        }
        return 0;
    }

    public override void Apply(RenderContext2 context) {
        // With all four fields set, the floats go straight into the components. For example, 3,
        // 0.2, 0.4, 0.6 sets red 0.2, green 0.4, blue 0.6 and colour index 3.
        if (index > -1 && offsetX > -1 && offsetY > -1 && scale > -1) {
            context.GetGraphicsState().GetFillColor().SetRed(offsetX);
            context.GetGraphicsState().GetFillColor().SetGreen(offsetY);
            context.GetGraphicsState().GetFillColor().SetBlue(scale);
            context.GetGraphicsState().GetFillColor().SetColorIndex(index);
            return;
        }
        // With the index set but any float unset, a palette is chosen by the fill colour table
        // version (1, 2 or other) and its colour at the index is copied. A null colour leaves the
        // state untouched.
        if (index > -1) {
            ColorTableBase palette = null;
            int version = context.GetGraphicsState().GetFillColor().GetColorTable().GetVersion();
            switch (version) {
                case 1 : palette = new ColorTable();
                break;
                case 2 : palette = new QuadPalette();
                break;
                default : palette = new ListPalette();
                break;
            }
            ColorValue color = palette.GetColor(index);
            if (color != null) {
                context.GetGraphicsState().GetFillColor().SetRed(color.GetRed());
                context.GetGraphicsState().GetFillColor().SetGreen(color.GetGreen());
                context.GetGraphicsState().GetFillColor().SetBlue(color.GetBlue());
                context.GetGraphicsState().GetFillColor().SetColorIndex(index);
                return;
            }
        } else {
            // Without an index, a fresh palette is chosen by version, here keyed on 2 and 4, and
            // the same instance is installed on both fill and stroke colours.
            ColorTableBase palette = null;
            switch (context.GetGraphicsState().GetFillColor().GetColorTable().GetVersion()) {
                case 2 : palette = new ColorTable();
                break;
                case 4 : palette = new QuadPalette();
                break;
                case 3 :
                default : palette = new ListPalette();
                break;
            }
            context.GetGraphicsState().GetFillColor().SetColorTable(palette);
            context.GetGraphicsState().GetStrokeColor().SetColorTable(palette);
        }
    }

    public override string ToString() {
        StringBuilder builder = new StringBuilder(StringTable5.Lookup(-844938385));
        // Each unset field is left out along with its comma. Present floats are written with
        // FormatCulture, the culture Parse reads them with.
        if (index > -1) {
            builder.Append(index);
        }
        if (offsetX > -1) {
            builder.Append(',');
            builder.Append(offsetX.ToString((System.IFormatProvider)ValueBase3.FormatCulture));
        }
        if (offsetY > -1) {
            builder.Append(',');
            builder.Append(offsetY.ToString((System.IFormatProvider)ValueBase3.FormatCulture));
        }
        if (scale > -1) {
            builder.Append(',');
            builder.Append(scale.ToString((System.IFormatProvider)ValueBase3.FormatCulture));
        }
        // The semicolon is always appended, so with every field unset the output is just the key
        // followed by ';'.
        builder.Append(';');
        return builder.ToString();
    }
}
