/*
 * Holds a dash-pattern operator's operands as a list of PdfValue items and applies them to the
 * renderer's canvas. The constructor builds the two-operand form, one array value followed by the
 * phase, while SetOperators can replace the list with any operands. ExecuteCore flattens the list
 * into one float array for the canvas, and WriteOperands and AppendTo emit the operands in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;


internal sealed partial class DashPattern : OperatorBase
{
    private List<PdfValue> values;

    public DashPattern(double[] arrayVal, double phase)
        : this()
    {
        // Each double becomes its own PdfValue, and the whole array then becomes a single operand
        // placed ahead of the phase.
        var pdfArray = new PdfValue[arrayVal.Length];
        for (int Item = 0; Item < arrayVal.Length; Item++)
        {
            pdfArray[Item] = new PdfValue(arrayVal[Item]);
        }
        SetValues(new List<PdfValue>());
        GetValues().Add(new PdfValue(pdfArray));
        GetValues().Add(new PdfValue(phase));
    }

    public List<PdfValue> GetValues()
    {
        return values;
    }

    private void SetValues(List<PdfValue> value)
    {
        values = value;
    }

    protected override void ExecuteCore(PageRenderer2 operators)
    {
        PdfValue pdfElementObject;
        if (GetValues().Count > 2)
        {
            // More than two operands are taken as already flat: each value is read as a float in
            // order, with no separate phase step.
            var interleavedDashPattern = new float[GetValues().Count];
            for (int i = 0; i < GetValues().Count; i++)
            {
                pdfElementObject = GetValues()[i];
                interleavedDashPattern[i] = GetValues()[i].GetFloat();
            }
            operators.GetCanvas().__ne9ceac9640246c4a1f0fa180().__na9ea65ce2f9fc066d9b8b290(interleavedDashPattern);
        }
        else
        {
            pdfElementObject = GetValues()[0];
            PdfValue[] pdfElementObjects = pdfElementObject.GetArray();
            pdfElementObject = GetValues()[1];
            float phase = pdfElementObject.GetFloat();
            var doubles = new List<float>(pdfElementObjects.Length);
            foreach (PdfValue Object in pdfElementObjects)
            {
                doubles.Add(Object.GetFloat());
            }
            // A one-entry array is doubled so the on and off lengths match; [3] with phase 0
            // reaches the canvas as [3, 3, 0].
            if (doubles.Count == 1)
            {
                doubles.Add(doubles[0]);
            }
            // One extra slot holds the phase at the end; [4, 2] with phase 1 gives [4, 2, 1], and
            // an empty array gives just [phase].
            var interleavedDashPattern = new float[doubles.Count + 1];
            for (int i = 0; i < doubles.Count; i++)
            {
                interleavedDashPattern[i] = doubles[i];
            }
            interleavedDashPattern[interleavedDashPattern.Length - 1] = phase;
            operators.GetCanvas().__ne9ceac9640246c4a1f0fa180().__na9ea65ce2f9fc066d9b8b290(interleavedDashPattern);
        }
    }

    public override Operator GetOperator(int index)
    {
        return new SetDash(index, this);
    }

    public override void SetOperators(IList<PdfValue> dashArray)
    {
        // The first call stores a copy of the given list; later calls clear and refill the
        // existing list, so holders of GetValues see the change.
        if (GetValues() == null)
        {
            SetValues(new List<PdfValue>(dashArray));
            return;
        }
        GetValues().Clear();
        GetValues().AddRange(dashArray);
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        for (int i = 0; i < GetValues().Count; i++)
        {
            WriteOperand(writer, GetValues()[i]);
        }
    }

    public override void AppendTo(StringBuilder dashBuilder)
    {
        for (int i = 0; i < GetValues().Count; i++)
        {
            dashBuilder.Append(OperatorBase.FormatObject(NodeConversion.ToNode(GetValues()[i], GetHandler()))).Append(' ');
        }
        dashBuilder.Append(GetName());
    }
}
