/// <summary>
/// Range with begin and end bounds plus clones of them, called snapshots, which the value
/// accessors, the step and AdvanceBy read and write. Normalize resolves the bounds against a
/// numbered item list and stores the resolved positions in the snapshots and the chosen increment
/// in step. GetStep and AdvanceBy then use those values.
/// </summary>
internal sealed class ValueRange
{
    private ComparableValue step;
    private RangeBound begin;
    private RangeBound end;
    private RangeBound beginSnapshot;
    private RangeBound endSnapshot;
    public ValueRange(
        RangeBound begin,
        RangeBound end)
    {
        this.SetBegin(begin);
        this.SetEnd(end);
        // The step starts empty, so GetStep falls back to 1 until both snapshot values are set or
        // Normalize stores a positive step.
        step = ComparableValue.Empty;
        // The value getters and setters below act on these clones rather than on the bounds passed
        // in.
        this.SetBeginSnapshot(begin.Clone());
        this.SetEndSnapshot(end.Clone());
    }
    
    internal RangeBound GetBegin()
    {
        return this.begin;
    }
    
    private void SetBegin(RangeBound value)
    {
        begin = value;
    }
    
    internal RangeBound GetEnd()
    {
        return this.end;
    }
    
    private void SetEnd(RangeBound value)
    {
        end = value;
    }
    
    internal RangeBound GetBeginSnapshot()
    {
        return this.beginSnapshot;
    }
    
    private void SetBeginSnapshot(RangeBound value)
    {
        beginSnapshot = value;
    }
    
    internal RangeBound GetEndSnapshot()
    {
        return this.endSnapshot;
    }
    
    private void SetEndSnapshot(RangeBound value)
    {
        endSnapshot = value;
    }
    
    internal int GetBeginValue()
    {
        return GetBeginSnapshot().GetValue().ToInt32();
    }
    
    internal void SetBeginValue(int value)
    {
        GetBeginSnapshot().SetValue((ComparableValue)value);
    }
    
    internal int GetEndValue()
    {
        return GetEndSnapshot().GetValue().ToInt32();
    }
    
    internal void SetEndValue(int value)
    {
        GetEndSnapshot().SetValue((ComparableValue)value);
    }
    
    internal int GetStep()
    {
        // When both snapshot values are set, the step is end minus begin, so begin 3 and end 7
        // give 4. Otherwise the stored step is used. A result of zero or less becomes 1, so begin
        // 7 and end 3 give 1.
        var returnVl = 
            step.ToInt32();
        
        if(!GetBeginSnapshot().GetValue().IsEmpty())
        {
            if(!GetEndSnapshot().GetValue().IsEmpty())
            {
                returnVl = GetEndSnapshot().GetValue().ToInt32() - GetBeginSnapshot().GetValue().ToInt32();
            }
        }
        
        if(returnVl > 0)
        {
            return returnVl;
        }
        
        return 1;
    }
    
    internal bool IsBounded()
    {
        // True only when both snapshot values are set.
        if(!GetBeginSnapshot().GetValue().IsEmpty())
        {
            return !GetEndSnapshot().GetValue().IsEmpty();
        }
        
        return false;
    }
    
    internal bool IsUnbounded()
    {
        // False only when both snapshot values are empty.
        if(GetBeginSnapshot().GetValue().IsEmpty())
        {
            return !GetEndSnapshot().GetValue().IsEmpty();
        }
        
        return true;
    }
    
    public void AdvanceBy(int value)
    {
        // The step is computed after begin has moved, against the old end. With begin 0 and end
        // 10, AdvanceBy(4) sets begin to 4, the step becomes 6, and end stays 10.
        GetBeginSnapshot().SetValue((ComparableValue)value);
        GetEndSnapshot().SetValue(GetBeginSnapshot().GetValue() + (ComparableValue)GetStep());
    }
    
    public void Normalize(RangeContext context, 
        NumberedItemList list)
    {
        var begin = this.GetBegin();
        var end = this.GetEnd();
        
        // Begin is resolved with the true flag and end with false. When end's value is empty, end
        // is resolved using the resolved begin as its hint.
        var from = list.ResolveIndex(begin, begin.GetValue(), true);
        ComparableValue hint;
        if(!end.GetValue().IsEmpty())
        {
            hint = end.GetValue();
        }
        else
        {
            hint = from;
        }
        
        var to = list.ResolveIndex(end, hint, false);
        
        // Reversed positions are swapped, so from 8 and to 3 become 3 and 8.
        if(!to.IsEmpty() && 
            !from.IsEmpty() && to < from)
        {
            var num = to;
            to = from;
            from = num;
        }

        var returnVl = ComparableValue.Empty;
        // The step is chosen in this order: both bounds fixed with integer positions gives their
        // difference; otherwise a fixed begin's value; otherwise a fixed end's value; otherwise to
        // minus from when both are resolved, neither bound is fixed and neither has items;
        // otherwise 1.
        if(begin.IsFixed() && end.IsFixed() && from.IsInteger() && to.IsInteger())
        {
            returnVl = ComparableValue.Difference(from, to);
        }

        else if(begin.IsFixed())
        {
            returnVl = begin.GetValue();
        }

        else if(end.IsFixed())
        {
            returnVl = end.GetValue();
        }

        else if(
            !from.IsEmpty() && 
            !begin.IsFixed() &&
            begin.GetItems().Count == 0 &&
            !to.IsEmpty() &&
            !end.IsFixed() &&
            end.GetItems().Count == 0)
        {
            returnVl = to - from;
        }
        else
        {
            returnVl = (ComparableValue)1;
        }

        // A missing end is filled as from plus the step, but only when the end bound has no items.
        // A missing begin is filled as to minus the step, but only when to is greater than 1.
        if(to.IsEmpty() && end.GetItems().Count == 0 && !from.IsEmpty())
        {
            to = from + returnVl;
        }

        if(!to.IsEmpty() &&
                from.IsEmpty() &&
                to > (ComparableValue)1)
        {
            from = to - returnVl;
        }

        // The results go only into the snapshots and the step.
        this.GetBeginSnapshot().SetValue(from);
        this.GetEndSnapshot().SetValue(to);
        step = returnVl;
    }
}
