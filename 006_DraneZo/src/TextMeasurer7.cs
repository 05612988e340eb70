/*
 * Builds or loads a font dictionary object and measures text widths with it. The first constructor
 * creates a new dictionary for a standard font and attaches a metrics descriptor. The second wraps
 * an existing object and checks whether its font name is a recognised keyword. Every measuring
 * overload goes through MeasureCore, which makes sure the cursor has a layout state, and then
 * MeasureWidths. MeasureWidths prefers the per-character width array, then the font metrics loaded
 * for this font, then a fallback metrics source.
 */
using System;
using System.Collections.Generic;

internal class TextMeasurer7 : BoundElement {
    /// <summary>
    /// Loaded lazily by Metrics() for the stored font, or assigned through SetMetrics.
    /// </summary>
    private TextMetrics2 metrics;
    private FontDescriptor4 font;
    private object syncRoot = new object();
    /// <summary>
    /// The base object takes the next free object number. The dictionary built below then becomes
    /// its value.
    /// </summary>
    public TextMeasurer7(DocumentContext context, FontDescriptor4 font) : base(PdfObjectFactory.CreateDictionaryWithSize(context, context.GetObjectTable().NextObjectNumber(), 0)) {
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)this, default(bool?));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580727635)));
        dictionary.SetChild(StringDecoder2.GetString(1580230355), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580665695)));
        dictionary.SetChild(StringDecoder2.GetString(1580230312), (IStreamObject)PdfObjectFactory.CreateName(KeywordTable2.UnitName(font)));
        ImageFormat2 encoding;
        // Symbol and ZapfDingbats keep their own encodings, and every other font is written with
        // WinAnsi.
        switch (font) {
        case FontDescriptor4.Symbol:
            encoding = ImageFormat2.Symbol;
            break;
        case FontDescriptor4.ZapfDingbats:
            encoding = ImageFormat2.ZapfDingbats;
            break;
        default:
            encoding = ImageFormat2.WinAnsi;
            break;
        }
        dictionary.SetChild(StringDecoder2.GetString(1580571784), (IStreamObject)PdfObjectFactory.CreateName(KeywordTable2.FormatName(encoding)));
        Value(dictionary);
        IDocumentElement descriptor = PdfObjectFactory.CreateFontMetrics(this, font);
        GetResourceDict().AddChild(StringDecoder2.GetString(1580228935), (IStreamObject)descriptor);
        SetSubsetMode(true);
        SetUsable(false);
        this.font = font;
    }
    public TextMeasurer7(IChannelState state) : base(state) {
        Initialize();
        IStreamObject resolved = Resolve();
        // The object must pass HasOsu before it is read as a dictionary.
        if (!resolved.HasOsu()) {
            throw new ArgumentException(StringDecoder2.GetString(1581149970));
        }
        INamedValueMap dictionary = resolved.AsNamedValueMap();
        string fontName = string.Empty;
        // A name from the descriptor's root wins over the dictionary entry. If neither exists the
        // name stays empty.
        if (GetDescriptor() != null && GetDescriptor().GetRoot() != null) {
            fontName = GetDescriptor().GetRoot().GetText();
        } else if (dictionary.ContainsKey(StringDecoder2.GetString(1580230312))) {
            fontName = dictionary.GetChild(StringDecoder2.GetString(1580230312)).GetYuv().GetText();
        }
        // Only keyword names switch on subset mode and set the font field. For other names the
        // font keeps its default value.
        if (KeywordTable2.IsKeyword(fontName)) {
            SetSubsetMode(true);
            KeywordTable2.TryParseUnit(fontName, out font);
            return;
        }
        SetSubsetMode(false);
    }
    public TextMetrics2 Metrics() {
        // Metrics are fetched from the shared cache only while IsVerticalLayout is true. Otherwise
        // null comes back unless SetMetrics supplied a value.
        if (metrics == null && IsVerticalLayout()) {
            lock (syncRoot) {
                metrics = PdfObjectFactory.GetFontMetricsCached(font);
            }
        }
        return metrics;
    }
    public void SetMetrics(TextMetrics2 value) {
        metrics = value;
    }
    public override double MeasureText(string text, double fontSize) {
        return MeasureCore(text, fontSize, null);
    }
    public override double MeasureText(string text, double fontSize, out CoordinatePair2[] widths) {
        widths = new CoordinatePair2[text.Length];
        return MeasureCore(text, fontSize, widths);
    }
    public override double MeasureText(ITextCursor cursor, double fontSize) {
        // Measures indexes 0 through the last index of the cursor's token.
        return MeasureRange(cursor, 0, cursor.ReadToken().Length - 1, fontSize);
    }
    public override double MeasureText(ITextCursor cursor, double fontSize, out CoordinatePair2[] widths) {
        // The array is sized by the cursor position, and indexes 0 through position - 1 are
        // measured, one entry per character.
        widths = new CoordinatePair2[cursor.GetPosition()];
        return MeasureCore(cursor, 0, cursor.GetPosition() - 1, fontSize, widths);
    }
    public override void MeasureLayout(ITextCursor cursor, double fontSize, out double width, out double height, out CoordinatePair2[] widths, out bool fits, bool wrap) {
        // Height is always the font size and fits is always true. Only the width comes from
        // measuring.
        height = fontSize;
        fits = true;
        width = MeasureText(cursor, fontSize, out widths);
    }
    public override double MeasureRange(ITextCursor cursor, int start, int end, double fontSize) {
        return MeasureCore(cursor, start, end, fontSize, null);
    }
    public override double MeasureRange(ITextCursor cursor, int start, int end, double fontSize, out CoordinatePair2[] widths) {
        // One entry per index in the inclusive range, so start 2 and end 5 give 4 entries.
        widths = new CoordinatePair2[end - start + 1];
        return MeasureCore(cursor, start, end, fontSize, widths);
    }
    public override double MeasureRange(ITextCursor cursor, int start, int end, double fontSize, out CoordinatePair2[] widths, bool useKerning) {
        widths = new CoordinatePair2[end - start + 1];
        return MeasureCore(cursor, start, end, fontSize, widths);
    }
    private double MeasureCore(string text, double fontSize, CoordinatePair2[] widths) {
        IStringOps layout = null;
        // Without a parent the state stays null here. The inner MeasureCore then assigns
        // GetTextLayout anyway.
        if (GetParent() != null) {
            layout = GetTextLayout();
        }
        ITextCursor cursor = PdfObjectFactory.CreateStringObjectWithFlag(text, (DocumentContext)this, false);
        cursor.SetState(layout);
        // An empty string gives end -1, so no character is measured and the total is 0.
        return MeasureCore(cursor, 0, text.Length - 1, fontSize, widths);
    }
    private double MeasureCore(ITextCursor cursor, int start, int end, double fontSize, CoordinatePair2[] widths) {
        // A state is required because the metrics path casts it to TextKeyResolver to get its key
        // table.
        if (cursor.GetState() == null) {
            cursor.SetState(GetTextLayout());
        }
        return MeasureWidths(cursor, start, end, fontSize, widths);
    }
    private double MeasureWidths(ITextCursor cursor, int start, int end, double fontSize, CoordinatePair2[] widths) {
        double total = 0d;
        List<IStreamObject> children = GetChildren();
        if (children != null) {
            // Children hold widths indexed from the first character code. Code c uses children[c -
            // firstChar], so with firstChar 32 the letter 'A' (65) reads children[33]. Codes
            // outside the array use the missing width.
            int firstChar = GetStartIndex();
            for (int i = start; i <= end; i++) {
                double width;
                if (cursor.ReadLine()[i] >= firstChar && children.Count > cursor.ReadLine()[i] - firstChar) {
                    width = children[cursor.ReadLine()[i] - firstChar].GetSm().ToDouble();
                } else {
                    width = GetMissingWidth();
                }
                // Widths are in thousandths of the font size, so a width of 500 at size 12 becomes
                // 6.
                width = width * fontSize / 1000d;
                total += width;
                if (widths != null) {
                    widths[i - start] = new CoordinatePair2(width, fontSize);
                }
            }
        } else {
            if (Metrics() != null) {
                // With no width array, the font metrics measure the whole range in one call and
                // fill the widths themselves.
                return Metrics().MeasureRange(cursor.ReadLine(), start, end, fontSize, ((TextKeyResolver)cursor.GetState()).GetKeyTable(), widths);
            }
            if (GetMetrics() != null) {
                // As a last resort each character is measured alone as a string. If no metrics
                // exist at all, the total stays 0 and the widths keep their default entries.
                for (int i = start; i <= end; i++) {
                    double width = GetMetrics().FontSet().MeasureText(cursor.ReadLine()[i].ToString(), fontSize);
                    total += width;
                    if (widths != null) {
                        widths[i - start] = new CoordinatePair2(width, fontSize);
                    }
                }
            }
        }
        return total;
    }
    public override double ToPixels(double value) {
        // Without metrics there is nothing to scale by, so 0 is returned.
        if (Metrics() == null) {
            return 0d;
        }
        return Metrics().ScaleByWidth(value);
    }
    public override double ToPoints(double value) {
        if (Metrics() == null) {
            return 0d;
        }
        return Metrics().ScaleByHeight(value);
    }
    public override double ToEms(double value) {
        double result = base.ToEms(value);
        // The fallback applies only when the base result is within 0.1 of zero. A metrics value of
        // 800 with value 12 then gives 9.6.
        if (CommonHelpers.IsWithinTolerance(result, 0d, 0.1)) {
            if (Metrics() != null) {
                result = Metrics().GetDuration() / 1000d * value;
            } else if (GetMetrics() is TextMeasurer7 measurer) {
                if (measurer.Metrics() != null) {
                    result = measurer.Metrics().GetDuration() / 1000d * value;
                }
            }
        }
        return result;
    }
    public override double ToUnits(double value) {
        double result = base.ToUnits(value);
        // Same fallback as ToEms, using GetGeneration, or the font set's height from a
        // MetadataProvider3.
        if (CommonHelpers.IsWithinTolerance(result, 0d, 0.1)) {
            if (Metrics() != null) {
                result = Metrics().GetGeneration() / 1000d * value;
            } else if (GetMetrics() is MetadataProvider3 provider) {
                if (provider.FontSet() != null) {
                    result = (double)provider.FontSet().GetHeight() / 1000d * value;
                }
            }
        }
        return result;
    }
    internal override void WriteStream(IChannelState stream) {
        FontDescriptor4 parsedFont;
        // Without a descriptor, one is built from the font parsed from the font info's Author. If
        // parsing or creation fails, the stream is not stored.
        if (GetDescriptor() == null && KeywordTable2.TryParseUnit(GetFontInfo().Author(), out parsedFont)) {
            IDocumentElement descriptor = PdfObjectFactory.CreateFontMetrics(this, parsedFont);
            if (descriptor != null) {
                SetDescriptor(descriptor);
            }
        }
        if (GetDescriptor() == null) {
            return;
        }
        INamedValueMap dictionary = GetDescriptor().AsNamedValueMap();
        // An existing entry receives the stream through AddChild instead of being replaced.
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580228628))) {
            dictionary.AddChild(StringDecoder2.GetString(1580228628), (IStreamObject)stream);
            return;
        }
        dictionary.SetChild(StringDecoder2.GetString(1580228628), (IStreamObject)stream);
    }
}
