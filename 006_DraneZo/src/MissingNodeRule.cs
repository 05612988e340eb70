/*
 * Evaluation rule that pops operands until it reaches null or an IFileOperation, then pushes
 * string-table results describing which case occurred; every path returns false.
 */
using System;

[Serializable]
internal sealed class MissingNodeRule : MarkerFormatterBase
{
    public override string GetDisplayName() => StringTable5.Lookup(-845028018);

    public override bool Evaluate(EvalStack node)
    {
        DocumentItem ea = node.GetOperandStack().Pop();
        while (ea != null && !(ea is IFileOperation))
        {
            ea = node.GetOperandStack().Pop();
        }

        // Running out without finding a file operation is reported on standard error, then a
        // string and a named session value are pushed.
        if (ea == null)
        {
            Console.Error.WriteLine(StringTable5.Lookup(-845028013));
            node.GetOperandStack().Push(StringTable5.Lookup(-845028085));
            ((ObjectList)node.GetOperandStack()).Push(node.GetSessionState().GetNames().ItemAt(StringTable5.Lookup(-845028080)));
            return false;
        }

        // Only SegmentNode2 and OpenFileCommand operands are pushed back, followed by a marker
        // string; other file operations stay popped.
        if (ea is SegmentNode2 || ea is OpenFileCommand)
        {
            ((ObjectList)node.GetOperandStack()).Push(ea);
            node.GetOperandStack().Push(StringTable5.Lookup(-845028050));
            return false;
        }

        return false;
    }
}
