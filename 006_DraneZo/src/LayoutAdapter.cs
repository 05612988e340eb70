/*
 * Picks layout axes for a container that reports its kind as FlexContainer, based on the style's
 * writing mode. Writing modes 0 and 1 choose Front and Width for one pair of getters and Host and
 * Height for the other. Any other mode swaps the two pairs. The two size getters follow those axis
 * choices and read the matching style dimension.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

internal class LayoutAdapter : NodeTraversal, IDocumentTree2, IContentWriter, IPropertySet, IDisposable
{
    [SpecialName]
    public override NodeKind8 Font()
    {
        return NodeKind8.FlexContainer;
    }

    [SpecialName]
    public CssValue GetLeadingEdge()
    {
        WritingMode2 pageSizesOrientation = Style().GetWritingMode();
        // The unsigned cast lets one comparison match only writing modes 0 and 1. A negative value
        // wraps to a large number and takes the other branch.
        if ((uint)pageSizesOrientation <= 1u)
        {
            return Front();
        }

        return Host();
    }

    [SpecialName]
    public CssValue GetLastChild()
    {
        WritingMode2 pageSizesOrientation = Style().GetWritingMode();

        if ((uint)pageSizesOrientation <= 1u)
        {
            return Host();
        }

        return Front();
    }

    [SpecialName]
    public AnchorFlags GetRoot()
    {
        // GetParent always returns the opposite of this dimension, so the two methods never report
        // the same axis.
        WritingMode2 pageSizesOrientation = Style().GetWritingMode();
        if ((uint)pageSizesOrientation <= 1u)
        {
            return AnchorFlags.Width;
        }

        return AnchorFlags.Height;
    }

    [SpecialName]
    public AnchorFlags GetParent()
    {
        WritingMode2 pageSizesOrientation = Style().GetWritingMode();

        if ((uint)pageSizesOrientation <= 1u)
        {
            return AnchorFlags.Height;
        }

        return AnchorFlags.Width;
    }

    [SpecialName]
    public CssValue GetMainSize()
    {
        // Follows GetRoot's axis: width for writing mode 0 or 1, otherwise height. Any value that
        // is neither numeric nor a percent becomes CssValue.Initial.
        if (GetRoot() == AnchorFlags.Width)
        {
            if (Style().GetWidth().IsNumericOrPercent())
            {
                return Style().GetWidth();
            }

            return CssValue.Initial;
        }

        if (Style().GetHeight().IsNumericOrPercent())
        {
            return Style().GetHeight();
        }

        return CssValue.Initial;
    }

    [SpecialName]
    public CssValue GetPreviousSibling()
    {
        // Reads the dimension opposite GetMainSize, because GetParent returns the one that GetRoot
        // does not.
        if (GetParent() == AnchorFlags.Height)
        {
            if (Style().GetHeight().IsNumericOrPercent())
            {
                return Style().GetHeight();
            }

            return CssValue.Initial;
        }

        if (Style().GetWidth().IsNumericOrPercent())
        {
            return Style().GetWidth();
        }

        return CssValue.Initial;
    }
}
