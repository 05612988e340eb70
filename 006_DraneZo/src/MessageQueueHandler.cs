/*
 * Lays out parser items for an expression parser that keeps a stack of modes: start markers push a
 * mode, and matching end markers pop it. Unmatched end markers are replaced by gaps. Container
 * items are unpacked into one of the context's two pending lists and then disposed. At flush,
 * modes still open get extra markers, both kinds of imbalance are reported, and the mode set up at
 * layout start is popped.
 */
using System.Collections.Generic;

internal class MessageQueueHandler : FlowLayouter
{
    protected override void OnLayoutStart()
    {
        ((ExpressionParser4)this.GetContext()).PushModeIfNeeded(true);
    }

    private void AddChildren(List<Node2> target, ElementContainer container)
    {
        if (target == null)
        {
            this.GetSession().ReportError(StringTable5.Lookup(-843641591));
        }

        target.AddRange(container.GetChildren());
    }

    protected override bool HasContextItems()
    {
        if (this.GetContext().GetPendingOperands() != null)
        {
            return true;
        }

        bool hasNodes = ((ExpressionParser4)this.GetContext()).GetPendingNodes() != null;
        return hasNodes;
    }

    protected override void MoveItemToContext(Node2 item)
    {
        if (item.GetKind() != NodeKind4.Container)
        {
            this.GetContext().GetPendingOperands().Add(item);
            return;
        }

        ElementContainer container = (ElementContainer)item;
        // A container flagged by GetSuppressAttribute feeds the parser's pending nodes; any other
        // container feeds the pending operands.
        if (container.GetSuppressAttribute())
        {
            this.AddChildren(((ExpressionParser4)this.GetContext()).GetPendingNodes(), container);
        }
        else
        {
            this.AddChildren(this.GetContext().GetPendingOperands(), container);
        }

        // Disposal happens only after the container's children have been copied out.
        item.Dispose();
    }

    protected override void ReplaceItem(List<Node2> items, int index)
    {
        if (!this.GetSession().IsTracking())
        {
            return;
        }

        MarkerItem marker = (MarkerItem)items[index];
        ExpressionParser4 parser = (ExpressionParser4)this.GetContext();
        if (!marker.IsEnd())
        {
            parser.PushModeCode(marker.Mode);
            return;
        }

        if (parser.PeekMode() == marker.GetMode())
        {
            parser.PopMode();
            return;
        }

        // An end marker that does not match the top mode counts as one unmatched end and becomes a
        // Gap of category Unbalanced at the marker's offset.
        parser.SetExtraCount(parser.GetExtraCount() + 1);
        items.RemoveAt(index);
        items.Insert(index, new Gap(marker.Offset, Category.Unbalanced));
    }

    protected override void OnLayoutComplete()
    {
        base.OnLayoutComplete();
    }

    protected override bool FlushEntries(List<Node2> items)
    {
        if (!this.GetSession().IsTracking())
        {
            return true;
        }

        ExpressionParser4 parser = (ExpressionParser4)this.GetContext();

        while (parser.PeekMode() != 0)
        {
            items.Add(new MarkerItem(0, parser.PeekMode()));
            // The extra count packs two tallies: each mode left open adds 10000, and each
            // unmatched end adds 1. For example, 2 open modes and 3 stray ends give 20003.
            parser.SetExtraCount(parser.GetExtraCount() + 10000);
            parser.PopMode();
        }

        if (parser.GetExtraCount() > 0)
        {
            // Splits the count by division and remainder by 10000, so 20003 is reported as 2 and
            // 3. The count is then reset and false is returned.
            this.GetSession().GetLog().CreateMessage().Start(StringTable5.Lookup(-843644642)).AppendNumber(parser.GetExtraCount() / 10000).Append(
                StringTable5.Lookup(-843644609)).AppendNumber(parser.GetExtraCount() % 10000).Append(StringTable5.Lookup(-843644466));

            parser.SetExtraCount(0);
            return false;
        }

        parser.PopMode();
        if (parser.GetModeStack().Count > 0)
        {
            this.GetSession().ReportError(StringTable5.Lookup(-843641561));
        }

        return true;
    }
}
