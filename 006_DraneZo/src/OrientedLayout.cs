/// <summary>
/// Maps logical layout questions onto width or height according to the orientation reported by
/// GetMode. The two horizontal orientations treat the primary extent as the outer one and width as
/// the aligned axis, and every other orientation swaps them. GetClip and GetBounds8 then read the
/// matching dimension from the mode and return Undefined when it is not set.
/// </summary>
internal class OrientedLayout : ComponentBase7, ILayoutInfo, IBindable, IDocumentObject, System.IDisposable
{
    public override ElementKind10 GetContext()
    {
        return ElementKind10.Layout;
    }
    public ComparableValue GetOuter()
    {
        Orientation a = GetMode().GetOrientation();
        // Any orientation value other than LeftToRight or RightToLeft takes the second branch.
        if (a == Orientation.LeftToRight || a == Orientation.RightToLeft)
        {
            return GetPrimaryExtent();
        }
        else
        {
            return GetSecondaryExtent();
        }
    }
    public ComparableValue GetInner()
    {
        Orientation a = GetMode().GetOrientation();
        if (a == Orientation.LeftToRight || a == Orientation.RightToLeft)
        {
            return GetSecondaryExtent();
        }
        else
        {
            return GetPrimaryExtent();
        }
    }
    public LayoutFlags GetAlignment()
    {
        // GetAlignment and GetSizing always return opposite axes for the same orientation, and
        // GetClip and GetBounds8 rely on that pairing.
        Orientation a = GetMode().GetOrientation();
        if (a == Orientation.LeftToRight || a == Orientation.RightToLeft)
        {
            return LayoutFlags.Width;
        }
        return LayoutFlags.Height;
    }
    public LayoutFlags GetSizing()
    {
        Orientation a = GetMode().GetOrientation();
        if (a == Orientation.LeftToRight || a == Orientation.RightToLeft)
        {
            return LayoutFlags.Height;
        }
        return LayoutFlags.Width;
    }
    public ComparableValue GetClip()
    {
        // Example: in left-to-right mode the alignment is Width, so a defined width is returned
        // and an undefined width gives ComparableValue.Undefined, whatever the height is.
        if (GetAlignment() == LayoutFlags.Width)
        {
            if (GetMode().GetWidth().IsDefined())
            {
                return GetMode().GetWidth();
            }
            return ComparableValue.Undefined;
        }
        if (GetMode().GetHeight().IsDefined())
        {
            return GetMode().GetHeight();
        }
        return ComparableValue.Undefined;
    }
    public ComparableValue GetBounds8()
    {
        // Sizing is Height for the horizontal orientations, so this reads the height there and the
        // width for any other orientation.
        if (GetSizing() == LayoutFlags.Height)
        {
            if (GetMode().GetHeight().IsDefined())
            {
                return GetMode().GetHeight();
            }
            return ComparableValue.Undefined;
        }
        if (GetMode().GetWidth().IsDefined())
        {
            return GetMode().GetWidth();
        }
        return ComparableValue.Undefined;
    }
}
