/// <summary>
/// Adds a precedence value and a bounds inset helper to an extent element. Precedence is read from
/// the scope when the base scope hook runs, so GetPrecedence returns 0 until then. AdjustBounds
/// sums insets from a LabelDecoration parent and a RowCellLayout parent.
/// </summary>
internal abstract class OperatorBase2 : ExtentElement
{
    private int precedence;

    public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
    {
        base.__n19edaee0f04be08430b5e527(scope);
        precedence = scope.Lookup(PropertyId.PR_PRECEDENCE).Count();
    }

    public int GetPrecedence()
    {
        return precedence;
    }

    protected void AdjustBounds(System.Drawing.RectangleF bounds, EdgeKind edge, LengthValue2 length)
    {
        int inset = 0;
        LabelDecoration label = (LabelDecoration)LookupParent(61);
        float width;
        if (label != null)
        {
            inset = ((INumericValue2)label.GetExtent()).Offset(length);
            width = bounds.Width;
            bounds.X += inset;
            bounds.Width = width;
        }
        RowCellLayout layout = (RowCellLayout)LookupParent(59);
        if (layout != null)
        {
            inset += ((INumericValue2)layout.GetExtent()).Offset(length);
        }
        if (inset > 0)
        {
            // A positive inset narrows width for horizontal or vertical edges and height
            // otherwise.
            if (ReferenceEquals(edge, EdgeKind.Horizontal) || ReferenceEquals(edge, EdgeKind.Vertical))
            {
                bounds.Width -= inset;
                return;
            }
            bounds.Height -= inset;
        }
    }
}
