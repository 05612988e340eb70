/*
 * Text-drawing operator that places each glyph using its own x,y offset pair. In its first call,
 * with no text set yet, it takes a string and a number array from the stack. It then swaps itself
 * on the execution stack for a configured instance. Each later call on that instance translates
 * the canvas by the previous glyph's offsets and dispatches the next character. After the last
 * glyph it finishes the text runs or pops its node. Text, position and offsets are serialized.
 */
using System;
using System.Linq;
using System.Text;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PointSequenceFill : TextSegment4, ISerializable
{
    /// <summary>
    /// Holds x,y pairs, one per glyph. The pair for glyph i is at 2i and 2i+1.
    /// </summary>
    private float[] offsets;
    public PointSequenceFill(string literal, float[] numbers, int renderMode, TextRunBuilder2 builder)
    : base(literal, 1d, 1d, renderMode, builder)
    {
        offsets = numbers;
        // Starts at -1 so the first step applies no translation and advances to glyph 0.
        glyphIndex = -1;
    }
    /// <summary>
    /// Uses the same three keys as GetObjectData. Both lists must stay in step for a round trip.
    /// </summary>
    public PointSequenceFill(SerializationInfo info, StreamingContext context)
    {
        glyphCodes = (string)info.GetValue(StringTable5.Lookup(-844711529), typeof(string));
        glyphIndex = (int)info.GetValue(StringTable5.Lookup(-844751518), typeof(int));
        offsets = (float[])info.GetValue(StringTable5.Lookup(-845016278), typeof(float[]));
    }
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringTable5.Lookup(-844711529), glyphCodes, typeof(string));
        info.AddValue(StringTable5.Lookup(-844751518), glyphIndex, typeof(int));
        info.AddValue(StringTable5.Lookup(-845016278), offsets, typeof(float[]));
    }
    public override string GetKind()
    {
        return StringTable5.Lookup(-844231720);
    }
    public override bool ThrowUnsupported(EvalStack a)
    {
        CanvasState2 at = a.GetCanvasState();
        // A null glyphCodes marks the setup call, which reads operands instead of drawing.
        if (glyphCodes == null) {
            if (a.MatchesTypes(typeof(TextSegment6), typeof(ValueList3))) {
                PointF? pointF = at.GetCurrentPoint();
                if (!pointF.HasValue) {
                    DocumentItem.ReportError(a, new PlaceholderOperator());
                    return true;
                }
                float dx = pointF.Value.X;
                float dy = pointF.Value.Y;
                float[] numbers = a.PeekAsOperation().ToFloatArray();
                string text = a.PeekAsArrayRef().GetString();
                // Two numbers are needed per character. "abc" needs 6, so an array of 5 reports an
                // error.
                if (text.Length * 2 > numbers.Length) {
                    DocumentItem.ReportError(a, new DisplayNameProvider());
                    return true;
                }
                float[] array = at.GetGraphicsState().GetEntry(StringTable5.Lookup(-844877527)).ToFloatArray();
                // The entry's first four values form the linear part, and the current point
                // becomes the translation.
                Matrix matrix = new Matrix(array[0], array[1], array[2], array[3], dx, dy);
                int dc = at.GetGraphicsState().GetRenderingMode();
                TextRunBuilder2 builder = null;
                // The run builder exists only in rendering mode 0. The finish step below uses it
                // only in that mode.
                if (dc == 0) {
                    builder = new TextRunBuilder2(dx, dy, matrix);
                }
                // Replacing the top of the execution stack with a configured instance makes later
                // calls take the glyph path below. False is returned here and after each
                // dispatched glyph; true is returned on errors and when done.
                a.GetExecutionStack().Pop();
                ((ObjectList)a.GetExecutionStack()).Push(new PointSequenceFill(text, numbers, dc, builder));
                a.PushDefaultTimestamp();
                at.ApplyMatrix(matrix);
                return false;
            }
            if (a.MatchesTypes(typeof(TextSegment6), typeof(TextSegment6))) {
                DocumentItem.ReportError(a, new FinalizeStep());
                return true;
            }
            DocumentItem.ReportError(a, new UnsupportedError());
            return true;
        }
        if (glyphIndex >= 0) {
            // Offsets are divided by the matrix diagonal. With diagonal values 2 and 4, the pair
            // (10, 8) translates by (5, 2).
            double[] array2 = at.GetGraphicsState().GetEntry(StringTable5.Lookup(-844877527)).ToDoubleArray();
            float num = (float)(1.0 / array2[0]);
            float num2 = (float)(1.0 / array2[3]);
            a.GetCanvasState().Translate(offsets[glyphIndex * 2] * num, offsets[glyphIndex * 2 + 1] * num2);
        }
        glyphIndex++;
        // Past the last glyph, mode 0 with collected runs finishes and renders them. Otherwise the
        // node is popped.
        if (glyphIndex >= glyphCodes.Length) {
            if (mode == 0 && textRunBuilder.GetRuns() != null) {
                textRunBuilder.Finish();
                RenderLines(a, mode);
                textRunBuilder = null;
            } else {
                a.PopNode();
            }
            return true;
        }
        int ch = glyphCodes[glyphIndex];
        DispatchCode(a, ch);
        return false;
    }
}
