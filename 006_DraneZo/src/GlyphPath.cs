/*
 * Steps through text glyph by glyph, in two roles handled by ThrowUnsupported. An instance without
 * glyph codes reads a string and a width array from the stack, builds a matrix from the font's
 * matrix values and the current point, and pushes a new GlyphPath carrying the text, widths and
 * scale. That pushed instance is called once per code: it translates by the previous glyph's
 * advance and dispatches the next code. At the end it either renders its runs or pops itself and
 * shifts the path.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class GlyphPath : TextSegment4, ISerializable {
    private float[] advances;
    private int lastCode;
    private int charsPerAdvance;
    /// <summary>
    /// ckli starts at -1, so the first call's increment lands on 0 and the first glyph gets no
    /// translation.
    /// </summary>
    public GlyphPath(string text_, float[] dxarray, float width_, float space_, int flag_, int newway, TextRunBuilder2 pos)
        : base(text_, (double)width_, (double)space_, newway, pos) {
        advances = dxarray;
        ckli = -1;
        charsPerAdvance = flag_;
    }
    /// <summary>
    /// Restores only the three serialized values, so charsPerAdvance and lastCode keep their
    /// default of zero.
    /// </summary>
    public GlyphPath(SerializationInfo info, StreamingContext context) {
        glyphCodes = (string)info.GetValue(StringTable5.Lookup(-844711529), typeof(string));
        ckli = (int)info.GetValue(StringTable5.Lookup(-844751518), typeof(int));
        advances = (float[])info.GetValue(StringTable5.Lookup(-845016278), typeof(float[]));
    }
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
        info.AddValue(StringTable5.Lookup(-844711529), glyphCodes, typeof(string));
        info.AddValue(StringTable5.Lookup(-844751518), ckli, typeof(int));
        info.AddValue(StringTable5.Lookup(-845016278), advances, typeof(float[]));
    }
    public override string GetKind() {
        return StringTable5.Lookup(-844231724);
    }
    public override bool ThrowUnsupported(EvalStack stack) {
        CanvasState2 canvas = stack.__n9ceaa4ac80af10b144b7e2f3();
        float[] widths;
        string text;
        int fontMode;
        float[] matrixValues;
        System.Drawing.Drawing2D.Matrix matrix;
        int len;
        float x;
        float y;
        object[] adjusted;
        TextRunBuilder2 newpos;
        float factor;
        int flag;
        PointF p;
        string keep;
        float mapX1;
        float mapY1;
        if (glyphCodes == null) {
            if (stack.MatchesTypes(typeof(TextSegment6), typeof(ValueList3))) {
                PointF? current = canvas.GetCurrentPoint();
                // x and y come from the current point; without one, a PlaceholderOperator error is
                // reported.
                if (!current.HasValue) {
                    DocumentItem.ReportError(stack, new PlaceholderOperator());
                    return true;
                }
                p = current.Value;
                x = (float)p.X;
                p = current.Value;
                y = (float)p.Y;
                widths = stack.PeekAsOperation().ToFloatArray();
                text = stack.PeekAsArrayRef().GetString();
                fontMode = canvas.__nfdba9b1932336ea9e0d8addd().GetDefaultInt();
                if (widths.Length == 0) {
                    DocumentItem.ReportError(stack, new DisplayNameProvider());
                    return true;
                }
                // len is characters per width: 6 characters with 3 widths give 2, while 2
                // characters with 3 widths give 0, which is raised to 1.
                len = text.Length / widths.Length;
                if (len == 0) {
                    if (text.Length < widths.Length) {
                        len = 1;
                    }
                }
                // This applies when the text is longer than the widths and either fontMode is
                // non-zero or the length isn't a multiple of the width count. CR and LF then get
                // zero widths, and an error is reported if that can't yield one width per
                // character.
                if (text.Length > widths.Length) {
                    if ((fontMode != 0) || ((fontMode == 0) && ((text.Length % widths.Length) != 0))) {
                        adjusted = StripLineBreaks(text, widths);
                        if ((bool)adjusted[0]) {
                            widths = (float[])adjusted[1];
                        } else {
                            DocumentItem.ReportError(stack, new DisplayNameProvider());
                            return true;
                        }
                    }
                }
                if ((fontMode == 42) && canvas.__nfdba9b1932336ea9e0d8addd().IsMarked()) {
                    keep = canvas.__nfdba9b1932336ea9e0d8addd().GetText(StringTable5.Lookup(-844877483));
                    FontEmbedder.ApplyFontStyle(canvas.__nfdba9b1932336ea9e0d8addd(), stack);
                    canvas.__nfdba9b1932336ea9e0d8addd().__nb386eff96bb0feebba333b2c(false);
                    canvas.__nfdba9b1932336ea9e0d8addd().SetDescription(keep);
                }
                matrixValues = canvas.__nfdba9b1932336ea9e0d8addd().__nf0131afcee90bb640127ef83(StringTable5.Lookup(-844877527)).ToFloatArray();
                // The first four values form the linear part and the current point becomes the
                // translation, so at least four values are needed.
                matrix = new System.Drawing.Drawing2D.Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], x, y);
                // Elements[0] and Elements[3] are the M11 and M22 entries, passed on as the new
                // segment's width and space.
                mapX1 = matrix.Elements[0];
                mapY1 = matrix.Elements[3];
                newpos = null;
                if (fontMode == 0) {
                    newpos = new TextRunBuilder2(x, y, matrix, widths);
                }
                stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
                ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new GlyphPath(text, widths, mapX1, mapY1, len, fontMode, newpos));
                stack.PushDefaultTimestamp();
                canvas.__n892fece9082bb4022bf7ac5d(matrix);
                return false;
            }
            if (stack.MatchesTypes(typeof(TextSegment6), typeof(TextSegment6))) {
                DocumentItem.ReportError(stack, new FinalizeStep());
                return true;
            }
            DocumentItem.ReportError(stack, new UnsupportedError());
            return true;
        }
        if (ckli >= 0) {
            // The previous glyph's advance is applied only with one character per advance, or with
            // several when Separator is non-zero. The outline must also have positive Start2 or
            // Spacing, or be a GlyphShape. For example, charsPerAdvance 2 and ckli 3 read
            // advances[1].
            if ((charsPerAdvance == 1) || ((charsPerAdvance > 1) && (Outline != null) && (Outline.Separator() != 0))) {
                if (Outline != null) {
                    if ((Outline.Start2 > 0F) || (Outline.Spacing > 0F) || (Outline is GlyphShape)) {
                        // The advance is divided by scaleX, except for a GlyphShape outline, which
                        // takes it unscaled.
                        factor = (float)(1d / scaleX);
                        if (Outline is GlyphShape) {
                            factor = 1F;
                        }
                        stack.__n9ceaa4ac80af10b144b7e2f3().Translate(advances[ckli / charsPerAdvance] * factor, 0);
                    }
                }
            }
        }
        ckli++;
        if (ckli >= glyphCodes.Length) {
            if (mode == 0 && Resources.GetRuns() != null) {
                Resources.Finish();
                RenderLines(stack, mode);
                Resources = null;
            } else {
                // The current point is read before and after PopNode, and bjxd gets the new point
                // minus the old point scaled by scaleX and scaleY. Both reads need a current
                // point, since .Value throws on an empty nullable.
                PointF? modstart = canvas.GetCurrentPoint();
                PointF modend = modstart.Value;
                stack.PopNode();
                modstart = stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPoint();
                PointF modmove = modstart.Value;
                stack.__n9ceaa4ac80af10b144b7e2f3().GetCurrentPath().bjxd((float)(modmove.X - modend.X * scaleX), (float)(modmove.Y - modend.Y * scaleY));
            }
            return true;
        }
        flag = glyphCodes[ckli];
        DispatchCode(stack, flag);
        lastCode = flag;
        return false;
    }
    private bool IsLineBreak(int strbyte) {
        if ((strbyte == 0x0A) || (strbyte == 0x0D)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Expands the widths to one per character: each CR or LF gets 0 and every other character
    /// takes the next unused width. It fails once non-break characters outnumber the widths, and
    /// succeeds only if the break count equals the surplus. For example, a, b, CR, LF, c with
    /// widths [1,2,3] gives [1,2,0,0,3] and true.
    /// </summary>
    private object[] StripLineBreaks(string text, float[] xarray) {
        float[] cavanarray = new float[text.Length];
        int usables = text.Length - xarray.Length;
        int occurtime = 0;
        for (int i = 0; i < text.Length; i++) {
            if (IsLineBreak(text[i])) {
                cavanarray[i] = 0f;
                occurtime++;
            } else {
                if (i - occurtime >= xarray.Length) {
                    return new object[] { false, cavanarray };
                }
                cavanarray[i] = xarray[i - occurtime];
            }
        }
        return new object[] { usables == occurtime, cavanarray };
    }
}
