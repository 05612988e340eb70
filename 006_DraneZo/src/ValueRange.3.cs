/*
 * Describes a span between two bounds within an owner collection and renders it as text. The
 * constructor normalizes the upper bound. FormatBounds asks the owner to format the span in one of
 * two ways, depending on the runtime type of the bounds. ToString adds a label chosen by the
 * runtime type of Kind.
 */
using System;

internal sealed class ValueRange : RangeBase
{
    public ICounterState Owner;

    public object LowerBound;

    public object UpperBound;

    public BoundKind Kind;

    public ValueRange(INodeCollection2 owner, BoundValue lower, BoundValue upper, BoundKind kind)
    {
        // A null upper bound is replaced by the lower one. So is an upper bound whose index is
        // below the lower one, unless its mode is ToEnd. For example, lower 5 and upper 3 become
        // the single position 5.
        if (upper == null || upper.GetIndex() < lower.GetIndex() && upper.GetMode() != BoundMode.ToEnd)
        {
            upper = lower;
        }
        this.Owner = owner;
        this.LowerBound = lower;
        this.UpperBound = upper;
        this.Kind = kind;
    }

    public override bool IsOpen() => false;

    public override int Rank() => 0;

    public override string FormatBounds()
    {
        string result = null;
        if (this.LowerBound is BoundValue)
        {
            int lower = ((BoundValue)this.LowerBound).GetIndex();
            int upper = ((BoundValue)this.UpperBound).GetIndex();
            // A ToEnd upper bound is replaced by the owner's step value instead of its own index.
            if (((BoundValue)this.UpperBound).GetMode() == BoundMode.ToEnd)
            {
                upper = ((INodeCollection2)this.Owner).GetStep();
            }

            result = ((INodeCollection2)this.Owner).GetRange(lower, upper);
        }
        else if (this.LowerBound is IListNode)
        {
            result = ((ICollectionAccess<IListNode>)this.Owner).Compare((IListNode)this.LowerBound, (IListNode)this.UpperBound);
        }
        else
        {
            // Bounds of any other type are written as "0/0".
            result = "0/0";
        }

        return result;
    }

    public override string ToString()
    {
        // The first matching type decides the label, and only the ConstantRef form leaves out the
        // bounds.
        if (this.Kind is ConstantRef)
        {
            return "Rotate, Location:" + ((ConstantRef)this.Kind).GetValue() + ")";
        }
        else if (this.Kind is VariableRef)
        {
            return "Type: ExpandAreaTriangle (doLocation:" + ((VariableRef)this.Kind).GetName() + ",childs: " + this.FormatBounds() + ")";
        }
        else if (this.Kind is FieldRef)
        {
            return "Type: SubdivideTriangle (doLocation:" + this.Kind.GetLocation() + ",childs: " + this.FormatBounds() + ")";
        }
        else if (this.Kind is PropertyRef)
        {
            return "Type: SplitRegionTriangle (doLocation:" + this.Kind.GetLocation() + ",childs: " + this.FormatBounds() + ")";
        }
        else
        {
            return "Type: Unkown (childs: " + this.FormatBounds() + ")";
        }
    }

}
