/*
 * Handles a text operand one character at a time, pushing an array operand onto the value stack
 * between characters. An instance with no array does setup: it checks the operands through the
 * context, builds a matrix from four text-style values and the current point, queues a second
 * instance holding the array and text, and hands the matrix to the drawing state. The queued
 * instance is then driven through Process repeatedly, alternating between handling one character
 * code and pushing the character pair with the array, until the text runs out.
 */
using System;

[Serializable]
internal sealed class TransformStep : TextRun5 {
    private ArrayNode array;
    private bool readyForNext;

    private TransformStep(ArrayNode operand, string segmentText, int runMode, TextRunBuilder2 builder) : base(segmentText, 1d, 1d, runMode, builder) {
        array = operand;
        // Starting at -1 lets the first increment in Process land on character 0, and readyForNext
        // = true skips the between-character step on that first call.
        charIndex = -1;
        readyForNext = true;
    }

    public override string GetKindName() {
        return StringDecoder2.GetString(1580225996);
    }

    public override bool Process(ExecutionContext context) {
        bool result;
        DrawingState state = context.GetCurrentScope();
        // A null array marks the setup instance, which never steps through characters itself.
        if (array == null) {
            if (!context.__neda80eac4ea34327848de079(typeof(ArrayNode), typeof(TextSegment2))) {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                result = true;
            } else {
                System.Drawing.PointF? point = state.__n9a79d474cbc19fa98ee1ecbe();
                if (!point.HasValue) {
                    ProtocolMessage.SendError(context, new BlankStringRule());
                    result = true;
                } else {
                    float x = point.Value.X;
                    float y = point.Value.Y;
                    string segmentText = context.PeekAbei().ToText();
                    ArrayNode operand = context.PeekAnb();
                    float[] values = state.GetTextStyle().__ndfd2365f07129da032097388(StringDecoder2.GetString(1580572494)).ToFloatArray();
                    // The first four style values form the linear part and the current point the
                    // translation, so the array must hold at least four entries.
                    System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], x, y);
                    int runMode = state.GetTextStyle().__n4dc3ad9004f987a259789c97();
                    TextRunBuilder2 builder = null;
                    // Only run mode 0 gets a builder; any other mode passes null to the base.
                    if (runMode == 0) {
                        builder = new TextRunBuilder2(x, y, matrix);
                    }

                    context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
                    ((ObjectArrayList)context.GetValueStackView()).Append(new TransformStep(operand, segmentText, runMode, builder));
                    context.__n1a3a8c36f55346d7e59930bb();
                    state.__nabce061c864cc142180ba4b9(matrix);
                    result = false;
                }
            }
        } else {
            // Set after a character was handled: apply the advance, then, if another character
            // follows, push both codes and the array and return. For text "ab" the calls go:
            // handle 'a'; push 'a', 'b' and the array; handle 'b'; finish. The array is therefore
            // pushed between characters but not after the last one.
            if (!readyForNext) {
                double dx = GlyphTable.dvca;
                double dy = GlyphTable.dvcb;
                context.GetCurrentScope().Translate(dx, dy);
                if (charIndex < text.Length - 1) {
                    int current = text[charIndex];
                    int next = text[charIndex + 1];
                    context.__n72e6ed4ee229fc2652542484(current);
                    context.__n72e6ed4ee229fc2652542484(next);
                    ((ObjectArrayList)context.GetValueStackView()).Append(array);
                    readyForNext = true;
                    return false;
                }
            }

            charIndex++;
            // Empty text finishes on the very first call, since charIndex moves from -1 to 0.
            if (charIndex >= text.Length) {
                // In run mode 0 the pending run is finished and drawn only if any runs exist;
                // otherwise PopTimestamp is called.
                if (mode == 0 && FontTable.GetRuns() != null) {
                    FontTable.FinishRun();
                }
                if (mode == 0 && FontTable.GetRuns() != null && FontTable.GetRuns().Count > 0) {
                    DrawSegments(context, mode);
                    FontTable = null;
                } else {
                    context.PopTimestamp();
                }

                result = true;
            } else {
                int code = text[charIndex];
                ProcessOpcode(context, code);
                readyForNext = false;
                result = false;
            }
        }

        return result;
    }
}
