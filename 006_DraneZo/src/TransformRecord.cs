/*
 * Operator that adds rectangles to the current scope's path. Process accepts four numbers, four
 * numbers followed by a matrix array, a rectangle array followed by a matrix array, or a rectangle
 * array alone. Any other operand shape is reported through ProtocolMessage.SendError. Each
 * rectangle is normalized to non-negative width and height and added with the optional matrix, and
 * Process returns true in every case.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[System.Serializable]
internal sealed class TransformRecord : ItemProvider2
{
    private bool initialized = false;

    public TransformRecord() : base()
    {
        // initialized is false on every new instance, so this always runs. The serialization
        // constructor does not call it.
        if (!this.initialized)
        {
            this.InitializeAllowedTypes();
            this.initialized = true;
        }
    }

    public TransformRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581228170);
    }

    private void InitializeAllowedTypes()
    {
        this.allowedTypes = new System.Type[] { typeof(ProtocolMessage) };
    }

    private static void AppendRectangle(ExecutionContext context, float x, float y, float width, float height, System.Drawing.Drawing2D.Matrix transform)
    {
        // Negative sizes flip to the other side: x 10 with width -4 becomes x 6 with width 4,
        // covering the same area.
        if (height < 0f)
        {
            y += height;
            height = -height;
        }
        if (width < 0f)
        {
            x += width;
            width = -width;
        }
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(x, y, width, height);
        PathBuilder15 path = new PathBuilder15();
        path.AddRectangle(rect);
        context.GetCurrentScope().AddPath(path, transform);
    }

    private static void AppendRectangle(ExecutionContext context, ArrayNode values, System.Drawing.Drawing2D.Matrix transform)
    {
        // Elements are taken in groups of x, y, width, height, and integer division drops a
        // trailing partial group: 10 elements give 2 rectangles. Each element must be a
        // NumericValue3 or the cast throws.
        for (int index = 0; index < values.Count() / 4; index++)
        {
            float x = ((NumericValue3)values.GetElement(index * 4)).ToSingle();
            float y = ((NumericValue3)values.GetElement(index * 4 + 1)).ToSingle();
            float width = ((NumericValue3)values.GetElement(index * 4 + 2)).ToSingle();
            float height = ((NumericValue3)values.GetElement(index * 4 + 3)).ToSingle();
            AppendRectangle(context, x, y, width, height, transform);
        }
    }

    public override bool Process(ExecutionContext context)
    {
        if (context.MatchesOperands(typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3)))
        {
            // Operands come off last first, so the first read is height and the rectangle keeps
            // the x, y, width, height order it was given in.
            float height = context.PeekDnh().ToSingle();
            float width = context.PeekDnh().ToSingle();
            float y = context.PeekDnh().ToSingle();
            float x = context.PeekDnh().ToSingle();
            TransformRecord.AppendRectangle(context, x, y, width, height, null);
        }
        else if (context.MatchesOperands(typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
        {
            // The matrix array is the last operand, so it is read before the numbers. Its first
            // six floats fill the matrix, and a shorter array throws IndexOutOfRangeException.
            float[] elements = context.PeekAnb().ToFloatArray();
            System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            float height = context.PeekDnh().ToSingle();
            float width = context.PeekDnh().ToSingle();
            float y = context.PeekDnh().ToSingle();
            float x = context.PeekDnh().ToSingle();
            TransformRecord.AppendRectangle(context, x, y, width, height, transform);
        }
        else if (context.MatchesOperands(typeof(ArrayNode), typeof(ArrayNode)))
        {
            float[] elements = context.PeekAnb().ToFloatArray();
            System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            ArrayNode rectangles = context.PeekAnb();
            TransformRecord.AppendRectangle(context, rectangles, transform);
        }
        else if (context.MatchesOperands(typeof(ArrayNode)))
        {
            ArrayNode rectangles = context.PeekAnb();
            TransformRecord.AppendRectangle(context, rectangles, null);
        }
        else
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        }
        return true;
    }
}
