/*
 * Text operation that first runs once in setup mode and then steps through its characters, one per
 * call. An instance without text reads a string, four numbers and an integer, and builds a text
 * matrix at the current point. It then appends a new instance that carries those values. That
 * instance moves the current scope after each glyph. When the text runs out, it either draws the
 * collected runs or adjusts the current point.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class TextOnPath : TextRun5, ISerializable
{
    /// <summary>
    /// Character code that gets glyphSpacingX and glyphSpacingY on top of spacingX and spacingY
    /// when it is the character just processed.
    /// </summary>
    private readonly int glyphIndex;
    private readonly double spacingX;
    private readonly double spacingY;
    private readonly double glyphSpacingX;
    private readonly double glyphSpacingY;

    public TextOnPath(string text, int glyphIndex, double glyphSpacingX, double glyphSpacingY, double spacingX, double spacingY,
        float hScaling, float vScaling, int fontType, TextRunBuilder2 embFontCache) : base(text, hScaling, vScaling, fontType, embFontCache)
    {
        // Starts at -1, so the first call only moves to index 0 and does no translation.
        this.charIndex = -1;
        this.glyphIndex = glyphIndex;
        this.glyphSpacingX = glyphSpacingX;
        this.glyphSpacingY = glyphSpacingY;
        this.spacingX = spacingX;
        this.spacingY = spacingY;
    }

    public TextOnPath(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base()
    {
        this.text = (string) info.GetValue(StringDecoder2.GetString(1580669769), typeof(string));
        this.charIndex = (int) info.GetValue(StringDecoder2.GetString(1580710985), typeof(int));
        this.glyphIndex = (int) info.GetValue(StringDecoder2.GetString(1580233003), typeof(int));
        this.spacingX = (double) info.GetValue(StringDecoder2.GetString(1580232969), typeof(double));
        this.spacingY = (double) info.GetValue(StringDecoder2.GetString(1580645902), typeof(double));
        this.glyphSpacingX = (double) info.GetValue(StringDecoder2.GetString(1580377695), typeof(double));
        this.glyphSpacingY = (double) info.GetValue(StringDecoder2.GetString(1580630770), typeof(double));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580669769), (object) this.text, typeof(string));
        info.AddValue(StringDecoder2.GetString(1580710985), (object) this.charIndex, typeof(int));
        info.AddValue(StringDecoder2.GetString(1580233003), (object) this.glyphIndex, typeof(int));
        info.AddValue(StringDecoder2.GetString(1580232969), (object) this.spacingX, typeof(double));
        info.AddValue(StringDecoder2.GetString(1580645902), (object) this.spacingY, typeof(double));
        info.AddValue(StringDecoder2.GetString(1580377695), (object) this.glyphSpacingX, typeof(double));
        info.AddValue(StringDecoder2.GetString(1580630770), (object) this.glyphSpacingY, typeof(double));
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233021);
    }

    public override bool Process(ExecutionContext arg)
    {
        var gs = arg.GetCurrentScope();
        if (this.text == null)
        {
            // The last type in the list is read first, so the reads go text, two numbers, the
            // integer, then two numbers. A mismatch sends an error and ends the operation.
            if (!arg.__neda80eac4ea34327848de079(new Type[]
                {
                    typeof(NumericValue3),
                    typeof(NumericValue3),
                    typeof(IntegerValue6),
                    typeof(NumericValue3),
                    typeof(NumericValue3),
                    typeof(TextSegment2)
                }))
            {
                ProtocolMessage.SendError(arg, new NameOnlyHandler());
                return true;
            }

            System.Nullable<System.Drawing.PointF> nullable = gs.__n9a79d474cbc19fa98ee1ecbe();
            if (!nullable.HasValue)
            {
                ProtocolMessage.SendError(arg, new BlankStringRule());
                return true;
            }

            var nullable2 = nullable;
            var item = (System.Drawing.PointF) nullable2;
            var tX = item.X;
            var nullable3 = nullable;
            item = (System.Drawing.PointF) nullable3;
            var tY = item.Y;
            var fn = arg.PeekAbei().ToText();
            var num = arg.PeekDnh().ToDouble();
            var num2 = arg.PeekDnh().ToDouble();
            var bs = arg.PeekSsp().GetIntValue();
            var num3 = arg.PeekDnh().ToDouble();
            var num4 = arg.PeekDnh().ToDouble();
            var elements = gs.GetTextStyle().GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
            // Elements 0 and 3 of a Matrix are its m11 and m22 scale terms, passed on as
            // horizontal and vertical scaling. The translation comes from the current point.
            var matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], tX, tY);
            var hy = matrix.Elements[0];
            var ih = matrix.Elements[3];
            var ft = gs.GetTextStyle().GetRevision();
            TextRunBuilder2 cs = null;
            if (ft == 0)
            {
                cs = new TextRunBuilder2(tX, tY, matrix);
            }

            // The new instance takes the integer as glyphIndex. The first number read becomes
            // spacingY, the second spacingX, the third glyphSpacingY and the fourth glyphSpacingX.
            // Because its text is not null, its own Process uses the per-character branch.
            arg.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
            ((ObjectArrayList) arg.GetValueStackView()).Append(new TextOnPath(fn, bs, num4, num3, num2, num, hy, ih, ft, cs));
            arg.__n1a3a8c36f55346d7e59930bb();
            gs.__nabce061c864cc142180ba4b9(matrix);
            return false;
        }

        if (this.charIndex >= 0)
        {
            // Moves by the advance and baseline held in GlyphTable plus the fixed spacing. Advance
            // 10 with spacingX 2 moves x by 12, or by 12 + glyphSpacingX when the character equals
            // glyphIndex.
            var x = GlyphTable.Advance + this.spacingX;
            var y = GlyphTable.Baseline + this.spacingY;
            if (this.text[this.charIndex] == this.glyphIndex)
            {
                x += this.glyphSpacingX;
                y += this.glyphSpacingY;
            }

            arg.GetCurrentScope().Translate(x, y);
        }

        // Text of length n takes n + 1 calls: n that process a character and return false, then
        // one that finishes and returns true. Empty text finishes on the first call.
        this.charIndex++;
        if (this.charIndex >= this.text.Length)
        {
            // Only in mode 0 with a run list is the run finished. If the list then holds any run,
            // it is drawn and FontTable is cleared.
            if (this.mode == 0 && this.FontTable.GetRuns() != null)
            {
                this.FontTable.FinishRun();
            }
            if (this.mode == 0 && this.FontTable.GetRuns() != null && this.FontTable.GetRuns().Count > 0)
            {
                this.DrawSegments(arg, mode);
                this.FontTable = null;
            }
            else
            {
                // Otherwise the point is read before and after PopTimestamp. gjpq receives the new
                // X and Y minus the old ones, scaled by eylo and offsetY.
                var nullable4 = gs.__n9a79d474cbc19fa98ee1ecbe();
                var x2 = ((PointF) nullable4.Value).X;
                var y2 = ((PointF) nullable4.Value).Y;

                arg.PopTimestamp();

                nullable4 = arg.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe();
                var num5 = ((PointF) nullable4.Value).X;
                var num6 = ((PointF) nullable4.Value).Y;

                arg.GetCurrentScope().__necadd9279643f3ae1051e6f0()
                    .gjpq((float) ((double) num5 - (double) x2 * this.eylo),
                        (float) ((double) num6 - (double) y2 * this.offsetY));
            }

            return true;
        }

        var code = this.text[this.charIndex];
        ProcessOpcode(arg, code);
        return false;
    }

    private object[] MeasureText(ConfigTable gs, string text, bool glyphSubstitution, double wordSpacing, double charSpacing, int wordGlyph, double endX,
        double endY)
    {
        // For each character the encoding gives a glyph name and GetOrAddGlyph supplies the glyph.
        // The widths table replaces that glyph when its advance is zero and the name is listed.
        var encoding = gs.GetNode(StringDecoder2.GetString(1580571784));
        var widths = gs.GetChildTable(StringDecoder2.GetString(1580572541));
        var ip = ((StateOperator) gs.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580211350))).GetState();
        float num = 0;
        float num2 = 0;
        var stringBuilder = new System.Text.StringBuilder();
        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];
            var glyphName = encoding.GetText(c);
            GlyphTable = GetOrAddGlyph(gs, glyphName, glyphSubstitution);
            if (GlyphTable.Advance == 0f && widths.HasKey(glyphName))
            {
                GlyphTable = (TextItem) widths.__n262aba43d16d80bf256e52cd((ProtocolMessage) glyphName);
            }

            var spacingAdjustment = 0f;
            float num3 = 1;
            // When fuza() exceeds 2048 the advance is multiplied by fuza() over foah(); otherwise
            // the factor stays 1.
            if (ip.GetFontSpec().foaa().fuza() > 2048)
            {
                num3 = ip.GetFontSpec().foaa().fuza() / ip.GetFontSpec().foah();
            }

            // wordSpacing is added to the width and charSpacing to the height for every character;
            // endX and endY are added only for wordGlyph. Advance 500 with factor 1 and
            // wordSpacing 2 adds 502.
            num += GlyphTable.Advance * num3 + spacingAdjustment +
                   (float) wordSpacing;
            num2 += GlyphTable.Baseline + (float) charSpacing;
            if (c == wordGlyph)
            {
                num += (float) endX;
                num2 += (float) endY;
            }

            stringBuilder.Append(GlyphTable.GetDelimiter());
        }

        // Returns the joined glyph delimiters and a rectangle at the origin sized by the two
        // totals.
        return new object[]
        {
            stringBuilder.ToString(), new RectangleF(0.0f, 0.0f, num, num2)
        };
    }
}
