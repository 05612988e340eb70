/*
 * Pushes the current scope's color onto the execution context as doubles, one per component, in
 * the order ColorMath2.ColorToFloats returns them. An empty color pushes nothing, and Process
 * always returns true.
 */
using System;

[Serializable]
internal sealed class FloatSeriesWriter : OperatorSet {
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580234813);
    }

    public override bool Process(ExecutionContext pdfVisitor)
    {
        if (!pdfVisitor.GetCurrentScope().GetColor().IsEmpty) {
            float[] arr = ColorMath2.ColorToFloats(pdfVisitor.GetCurrentScope().GetColor());
            for (int i = 0; i < arr.Length; i++) {
                pdfVisitor.Push((double)arr[i]);
            }
        }

        return true;
    }
}
