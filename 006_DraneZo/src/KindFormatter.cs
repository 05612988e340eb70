/*
 * Wraps another formatter and turns its text into a comparison template chosen by the wrapped
 * formatter's kind: cmpAsc, startsWith and contains append "<{0}", cmpDsc wraps the same in
 * "-(...)" to negate it, and any other kind throws ArgumentException naming the node.
 */
using System;
using System.Text;

internal sealed class KindFormatter : IStringFormatter
{
    private readonly IStringFormatter inner;

    public KindFormatter(IStringFormatter criteria)
    {
        inner = criteria;
    }

    public OperandKind3 GetFormatInfo() => inner.GetFormatInfo();

    public string Format(object node)
    {
        switch (inner.GetFormatInfo())
        {
        default:
            break;
        case OperandKind3.cmpAsc:
            return inner.Format(node) + "<{0}";

        case OperandKind3.cmpDsc:
            return "-(" + inner.Format(node) + "<{0})";

        case OperandKind3.startsWith:
            return inner.Format(node) + "<{0}";

        case OperandKind3.contains:
            return inner.Format(node) + "<{0}";
        }

        throw new ArgumentException(StringDecoder2.GetString(1579504822) + (node != null ? node.ToString() : null));
    }
}
