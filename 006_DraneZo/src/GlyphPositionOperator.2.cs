/*
 * An operator whose operands mix items of kind XMLNode with other items that are read through efuj
 * as integer adjustments. TryLoadOperands takes a single array operand and keeps its items.
 * RenderGlyphs walks those items and pairs each XMLNode item with an adjustment that may follow
 * it. CollectSubResources walks them the same way but gathers resources for XMLNode items only.
 * AppendToStream writes the items back as one operand followed by the operator name.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;

internal sealed class GlyphPositionOperator : dap, GlyphOperandList
{
    private OperandValue[] operands;
    public GlyphPositionOperator(OperandValue[] operands) : base(FontNames.femf)
    {
        this.SetOperands(operands);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public OperandValue[] Operands()
    {
        return operands;
    }
    private void SetOperands(OperandValue[] value)
    {
        operands = value;
    }
    public override void TryLoadOperands(IList<OperandValue> values)
    {
        // Any input other than exactly one operand whose efue gives an array clears gvhk and
        // leaves the earlier operands in place.
        if (values.Count == 1)
        {
            OperandValue operand = values[0];
            OperandValue[] items = operand.efue();
            if (items != null)
            {
                this.SetOperands(items);
                return;
            }
        }
        gvhk = false;
    }
    protected override void WriteOperands(IBinaryStream stream)
    {
        gvho(stream, Operands());
    }
    protected override void RenderGlyphs(GraphicsState4 state)
    {
        for (int i = 0; i < Operands().Length; i++)
        {
            OperandValue operand = Operands()[i];
            if (operand.eftv == DashElementKind.XMLNode)
            {
                int adjustment = 0;
                // An XMLNode item consumes the next item as its adjustment when efud is true for
                // that item. For example, items [A, n, B], where A and B are XMLNode items, draw A
                // with n and B with 0.
                if (i != Operands().Length - 1 && Operands()[i + 1].efud())
                {
                    i++;
                    adjustment = Operands()[i].efuj();
                }
                azxk(state, OperandFormatter.alvk(operand.efum(), state.ebvh()), adjustment);
            }
            else
            {
                // Any other item is drawn as an empty string that carries its own efuj value.
                int adjustment = Operands()[i].efuj();
                azxk(state, PdfObjectFactory.fpxv(string.Empty, (INodeContainer)state.ebvh()), adjustment);
            }
        }
    }
    public override void AppendToStream(StringBuilder builder)
    {
        // The operands are wrapped into one OperandValue so that they are formatted as a single
        // operand before the name.
        OperandValue operand = new OperandValue(Operands());
        builder.Append(OperatorBase.gvhz(OperandFormatter.alvj(operand, GetParent()))).Append(' ');
        builder.Append(GetName());
    }
    public override void CollectSubResources(GraphicsState4 state, ITextRenderingState renderingState)
    {
        for (int i = 0; i < Operands().Length; i++)
        {
            OperandValue operand = Operands()[i];
            if (operand.eftv == DashElementKind.XMLNode)
                base.CollectSubResources(state, renderingState, OperandFormatter.alvk(operand.efum(), renderingState));
        }
    }
    public override Operator CreateOperator(int index)
    {
        return new SetGlyphsPositionShowText(index, this);
    }
}
