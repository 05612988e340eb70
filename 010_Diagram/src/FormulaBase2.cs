/// <summary>
/// Holds an ItemCollection3 of RecordBase items and evaluates them in postfix order.
/// BuildCombinedResult walks the items in order. For each record it pops as many operands as
/// GetCode() returns and pushes record.Resolve of them. It returns the single value left, or an
/// Undefined TransformState when zero or several remain. The Is* checks look only at the item count
/// and the sole or last item, and Evaluate is left to subclasses.
/// </summary>
abstract class FormulaBase2
{
    ItemCollection3 items = new ItemCollection3();

    public ItemCollection3 Items()
    {
        return items;
    }

    public bool IsSingleMatch()
    {
        bool result = false;
        if(this.Items().Count == 1)
        {
            result = this.Items()[0].IsEmpty();
        }
        return result;
    }

    public bool IsLastItemLeadingMatch()
    {
        bool result = false;
        if (this.Items().Count > 1)
        {
            result = this.Items()[this.Items().Count - 1].IsRepeatable();
        }
        return result;
    }

    public bool IsLastItemTrailingMatch()
    {
        bool result = false;
        if (this.Items().Count > 1)
        {
            result = this.Items()[this.Items().Count - 1].IsComposite();
        }
        return result;
    }

    public virtual TransformState BuildCombinedResult()
    {
        StateStack2 stack = new StateStack2();

        int index;
        TransformState result = new TransformState(NumberKind.Undefined);
        foreach (RecordBase record in Items())
        {
            TransformState[] operands = new TransformState[record.GetCode()];
            // Filling from the last slot keeps operands in push order: after pushes A then B, a
            // record whose code is 2 receives [A, B]. A code of 0 pops nothing and only pushes its
            // result.
            for (index = record.GetCode() - 1; index >= 0; index--)
            {
                operands[index] = stack.Pop();
            }
            stack.Push(record.Resolve(operands));
        }
        if (stack.GetCount() == 1)
        {
            result = stack.Pop();
        }
        return result;
    }

    [ConditionalWrite(true)]
    public abstract void Evaluate();
}
