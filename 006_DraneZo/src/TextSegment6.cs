/*
 * A serializable text run that steps through its string one character per Process call and
 * translates the current scope by a fixed advance between characters. A segment without text acts
 * as a setup step. It reads a string and two numbers from the context, builds a matrix from the
 * text style, and pushes a new segment holding that text onto the value stack. Each later call on
 * that segment handles the next character code. After the last character, it either draws the
 * collected runs or applies an offset computed from the start and end positions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextSegment6 : TextRun5
{
    private double advanceX;
    private double advanceY;

    public TextSegment6(string text, double advanceX, double advanceY, float scaleX, float scaleY, int renderMode, TextRunBuilder2 builder)
        : base(text, (double)scaleX, (double)scaleY, renderMode, builder)
    {
        this.advanceX = advanceX;
        this.advanceY = advanceY;
        // Starts at -1 so the first Process call moves to index 0 without translating.
        charIndex = -1;
    }

    /// <summary>
    /// Restores only the text, charIndex and the two advances, read under the same keys that
    /// GetObjectData writes.
    /// </summary>
    public TextSegment6(SerializationInfo info, StreamingContext context)
    {
        text = (string)info.GetValue(StringDecoder2.GetString(1580669769), typeof(string));
        charIndex = (int)info.GetValue(StringDecoder2.GetString(1580710985), typeof(int));
        advanceX = (double)info.GetValue(StringDecoder2.GetString(1580232969), typeof(double));
        advanceY = (double)info.GetValue(StringDecoder2.GetString(1580645902), typeof(double));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580669769), (object)text);
        info.AddValue(StringDecoder2.GetString(1580710985), (object)charIndex, typeof(int));
        info.AddValue(StringDecoder2.GetString(1580232969), (object)advanceX, typeof(double));
        info.AddValue(StringDecoder2.GetString(1580645902), (object)advanceY, typeof(double));
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232960);
    }

    public override bool Process(ExecutionContext context)
    {
        DrawingState state = context.GetCurrentScope();

        if (text == null)
        {
            // The three-type context check must pass before any operand is read; otherwise an
            // error is sent and true is returned.
            if (!context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(TextSegment2)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }

            PointF? position = state.__n9a79d474cbc19fa98ee1ecbe();
            if (!position.HasValue)
            {
                ProtocolMessage.SendError(context, new BlankStringRule());
                return true;
            }

            float x = position.Value.X;
            float y = position.Value.Y;
            string str = context.PeekAbei().ToText();
            // The first number read becomes advanceY and the second becomes advanceX, following
            // the constructor's argument order below.
            double first = context.PeekDnh().ToDouble();
            double second = context.PeekDnh().ToDouble();
            float[] elements = state.GetTextStyle().__ndfd2365f07129da032097388(StringDecoder2.GetString(1580572494)).__nbc30560522967fb574942741();
            // The matrix uses the style's first four elements, with the current point as its
            // translation, so scaleX and scaleY are elements[0] and elements[3].
            Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], x, y);
            float scaleX = matrix.Elements[0];
            float scaleY = matrix.Elements[3];
            int renderMode = state.GetTextStyle().__n4dc3ad9004f987a259789c97();
            TextRunBuilder2 builder = null;
            // A run builder is created only for render mode 0; any other mode leaves it null.
            if (renderMode == 0)
            {
                builder = new TextRunBuilder2(x, y, matrix);
            }

            context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
            ((ObjectArrayList)context.GetValueStackView()).Append(new TextSegment6(str, second, first, scaleX, scaleY, renderMode, builder));
            context.__n1a3a8c36f55346d7e59930bb();
            state.__nabce061c864cc142180ba4b9(matrix);
            return false;
        }

        // There is no translation before the first character. From the second character on, the
        // scope moves by drwl's dvca and dvcb plus the fixed advances.
        if (charIndex >= 0)
        {
            context.GetCurrentScope().Translate(drwl.dvca + advanceX, drwl.dvcb + advanceY);
        }
        charIndex++;

        // Once past the last character, mode 0 with collected runs draws them and clears drwm.
        // Otherwise the start point, taken from state before PopTimestamp, and the end point read
        // after it feed the values passed to gjpq.
        if (charIndex >= text.Length)
        {
            if (mode == 0 && drwm.GetRuns() != null)
            {
                drwm.FinishRun();
            }
            if (mode == 0 && drwm.GetRuns() != null && drwm.GetRuns().Count > 0)
            {
                DrawSegments(context, mode);
                drwm = null;
            }
            else
            {
                PointF start = state.__n9a79d474cbc19fa98ee1ecbe().Value;
                context.PopTimestamp();
                PointF end = context.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe().Value;
                context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjpq((float)(end.X - start.X * eylo), (float)(end.Y - start.Y * offsetY));
            }
            return true;
        }

        // The character's numeric code goes to ProcessOpcode, and false is returned until the text
        // is used up.
        int code = text[charIndex];
        ProcessOpcode(context, code);
        return false;
    }
}
