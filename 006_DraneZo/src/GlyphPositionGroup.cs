/*
 * Holds the single list operand of a glyph-position show operation, keeps it in step with
 * SetArray, and replays it through a visitor. WriteItems pairs entries with integer offsets for
 * display, while WriteSelectedItems passes on only entries whose IsExpanded is true.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class GlyphPositionGroup : GlyphPositionShowOperator
{
    private IObjectList items;

    public GlyphPositionGroup(IObjectList items) : base(ContentKind.GlyphPositionShow)
    {
        SetItemList(items);
        SetArray(GetItems());
    }

    public IObjectList GetItems()
    {
        return items;
    }

    private void SetItemList(IObjectList value)
    {
        items = value;
    }

    public override void ApplyOperands(List<IPdfObject> operands)
    {
        // Only a single IObjectList operand is accepted; otherwise the operator goes inactive and
        // keeps its previous list.
        if (operands.Count == 1)
        {
            IObjectList list = operands[0] as IObjectList;
            if (list != null)
            {
                SetItemList(list);
                SetArray(GetItems());
                return;
            }
        }
        isActive = false;
    }

    protected override void WriteContent(ContentWriter writer)
    {
        WriteItem(writer, GetItems());
    }

    protected override void WriteItems(OperatorVisitor visitor)
    {
        IObjectList list = GetItems();
        int offset = 0;
        for (int i = 0; i < list.GetCount(); i++)
        {
            IPdfObject item = list[i];
            if (item.IsExpanded())
            {
                // An expanded entry takes the next entry's integer as its offset when that one
                // IsDefault, and the increment skips it: for [s1, n1, s2], s1 gets n1's value and
                // s2 gets 0.
                if (i != list.GetCount() - 1 && list[i + 1].IsDefault())
                {
                    offset = list[++i].GetFilter().GetInt();
                }
                else
                {
                    offset = 0;
                }
                ShowString(visitor, item.AsString(), offset);
            }
            else
            {
                // Any other entry supplies its own offset and is shown as an empty string.
                offset = list[i].GetFilter().GetInt();
                ShowString(visitor, new PdfString((INodeInfo)visitor.GetContext(), string.Empty), offset);
            }
        }
    }

    public override void WriteSelectedItems(OperatorVisitor visitor, IFontProgram font)
    {
        IObjectList list = GetItems();
        for (int i = 0; i < list.GetCount(); i++)
        {
            IPdfObject item = list[i];
            if (item.IsExpanded())
            {
                base.WriteSelectedItems(visitor, font, item.AsString());
            }
        }
    }

    public override Operator CreateOperator(int index)
    {
        return new SetGlyphsPositionShowText(index, this);
    }
}
