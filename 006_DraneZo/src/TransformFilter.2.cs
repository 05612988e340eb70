/*
 * Filter that declares CodeList as its supported type. ApplyTransform multiplies the context's
 * six-element transform into the graphics. While recording, if a start index is set and no end
 * index yet, it pushes a clone onto the transform stack, because the working matrix is disposed
 * afterwards. It always reports success.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class TransformFilter : FilterBase2
{
    private bool initialized;

    public TransformFilter()
    {
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
    }

    public override string GetElementName()
    {
        return StringTable2.GetString(936617425);
    }

    private void Initialize()
    {
        SupportedTypes = new Type[] { typeof(CodeList) };
    }

    /// <summary>
    /// Multiplies the current transform of the context into its graphics and, while recording, keeps a copy of it.
    /// </summary>
    public override bool ApplyTransform(RenderContext2 context)
    {
        float[] elements = context.GetTransform().GetElements();
        // The first six elements of the context transform form the 2D affine matrix.
        Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
        context.GetGraphics().MultiplyTransform(matrix);
        if (context.IsRecording())
        {
            if (context.GetRecordState().GetStartIndex() != -1 && context.GetRecordState().GetEndIndex() == -1)
                context.GetTransformStack().Push(matrix.Clone());
        }
        matrix.Dispose();
        return true;
    }
}
