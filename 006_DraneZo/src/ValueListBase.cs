/*
 * Base for operators whose operands are a list of PdfValue, filled by the constructors from
 * numbers or items. WriteOperands and AppendTo emit the operands in order, and AppendTo adds the
 * operator name last. BuildNode turns the operands into an array node for
 * PdfObjectFactory.CreateColorFromPattern. AppendNode and RemoveNode convert a built source
 * through the renderer's color space, then add it to or remove it from the canvas graphics state.
 */
using System.Collections.Generic;
using System.Text;

internal abstract class ValueListBase : OperatorBase
{
    private List<PdfValue> values;

    protected ValueListBase(double[] numbers, string name) : base(name)
    {
        foreach (var num in numbers)
        {
            GetValues().Add(new PdfValue(num));
        }
    }

    protected ValueListBase(IEnumerable<PdfValue> items, string name) : base(name)
    {
        foreach (PdfValue item in items)
        {
            GetValues().Add(item);
        }
    }

    /// <summary>
    /// Creates the list on first use so it is never null; the constructors rely on this because
    /// they call it before any assignment.
    /// </summary>
    public List<PdfValue> GetValues()
    {
        if (values == null)
        {
            values = new List<PdfValue>();
        }

        return values;
    }

    /// <summary>
    /// Adds to the existing values rather than replacing them.
    /// </summary>
    public override void SetOperators(IList<PdfValue> operands)
    {
        GetValues().AddRange(operands);
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        for (int i = 0; i < GetValues().Count; i++)
        {
            WriteOperand(writer, GetValues()[i]);
        }
    }

    protected IDataSource2 BuildNode(IDocumentNodeMap map, IImageProcessor processor)
    {
        IMutableNodeList list = PdfObjectFactory.CreateArrayWithCapacity((DocumentContext)map, GetValues().Count);
        foreach (PdfValue item in GetValues())
        {
            list.Add(NodeConversion.ToNode(item, map));
        }

        return PdfObjectFactory.CreateColorFromPattern(map, list, processor);
    }

    protected void AppendNode(IDataSource2 source, IImageProcessor processor, PageRenderer2 renderer)
    {
        IByteCursor value = renderer.GetColorSpace().Convert(source, processor, renderer);
        renderer.GetCanvas().GetGraphicsState().Append(value);
    }

    protected void RemoveNode(IDataSource2 source, IImageProcessor processor, PageRenderer2 renderer)
    {
        IByteCursor value = renderer.GetColorSpace().Convert(source, processor, renderer);
        renderer.GetCanvas().GetGraphicsState().Remove(value);
    }

    public override void AppendTo(StringBuilder builder)
    {
        for (int i = 0; i < GetValues().Count; i++)
        {
            builder.Append(FormatObject(NodeConversion.ToNode(GetValues()[i], GetHandler()))).Append(' ');
        }

        builder.Append(GetName());
    }
}
