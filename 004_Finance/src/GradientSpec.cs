/*
 * Builds a gradient fill description from a cell's custom layout and compares two such
 * descriptions field by field. CreateFromSource reads the cell's alignment and layout depth once,
 * fills the stop offsets and colors in a first switch, and sets either the angle or the focus
 * rectangle in a second. AreEqual treats two descriptors as equal when their scalars, label and
 * stop arrays all match.
 */
using System;

/// <summary>
/// Gradient fill descriptor.
/// </summary>
internal class GradientSpec
{
    /// <summary>
    /// These focus rectangle edges are set only for the corner and center alignments and default to
    /// 0.
    /// </summary>
    internal double Left;
    internal double Top;
    internal double Right;
    internal double Bottom;
    /// <summary>
    /// Set only for the corner and center alignments.
    /// </summary>
    internal string label;
    /// <summary>
    /// The angle is in degrees, set only for the four linear alignments and left at 0 otherwise.
    /// </summary>
    internal int angle;
    /// <summary>
    /// Stop positions from 0 to 1, paired index by index with colors; both stay null when the depth
    /// matches no case.
    /// </summary>
    internal double[] offsets;
    internal ColorStyle[] colors;

    /// <summary>
    /// Initializes a new instance of the <see cref="GradientSpec"/> class.
    /// </summary>
    public GradientSpec()
    {
    }

    /// <summary>
    /// Checks whether two descriptors are equal.
    /// </summary>
    /// <param name="model1">First argument.</param>
    /// <param name="model2">Second argument.</param>
    /// <returns>True if the descriptors are equal.</returns>
    internal static bool AreEqual(GradientSpec model1, GradientSpec model2)
    {
        // Two nulls are equal; exactly one null falls through to the final false.
        if (model1 == null && model2 == null)
        {
            return true;
        }

        if (model1 != null && model2 != null)
        {
            if (model1.Left != model2.Left)
            {
                return false;
            }

            if (model1.Top != model2.Top)
            {
                return false;
            }

            if (model1.Right != model2.Right)
            {
                return false;
            }

            if (model1.Bottom != model2.Bottom)
            {
                return false;
            }

            // String inequality compares text, not references.
            if (model1.label != model2.label)
            {
                return false;
            }

            if (model1.angle != model2.angle)
            {
                return false;
            }

            if (model1.Left != model2.Left)
            {
                return false;
            }

            // Offset arrays match when both are null or both hold the same values in order; one
            // null and one non-null array are unequal.
            if (model1.offsets != null || model2.offsets != null)
            {
                if (model1.offsets != null && model2.offsets != null)
                {
                    if (model1.offsets.Length != model2.offsets.Length)
                    {
                        return false;
                    }

                    int count = model1.offsets.Length;
                    for (int j = 0; j < count; j++)
                    {
                        if (model1.offsets[j] != model2.offsets[j])
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            if (model1.colors != null || model2.colors != null)
            {
                if (model1.colors != null && model2.colors != null)
                {
                    if (model1.colors.Length != model2.colors.Length)
                    {
                        return false;
                    }

                    int count = model1.colors.Length;
                    for (int j = 0; j < count; j++)
                    {
                        // Each element is compared with its own Equals, so color equality follows
                        // ColorStyle's rules.
                        if (!model1.colors[j].Equals(model2.colors[j]))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates the instance of the <see cref="GradientSpec"/> class.
    /// </summary>
    /// <param name="option">The source cell.</param>
    /// <returns>Instance of the <see cref="GradientSpec"/> class.</returns>
    internal static GradientSpec CreateFromSource(Cell2 option)
    {
        // A cell without a custom layout gets no descriptor at all, so callers must handle null.
        if (!option.HasCustomLayout())
        {
            return null;
        }

        GradientSpec mo;
        var mediaType = option.GetLayoutDepth();
        mo = new GradientSpec();
        // The first switch picks the stops. Depths 1 and 2 run from secondary to primary at 0 and
        // 1, and depth 3 mirrors them as secondary, primary, secondary at 0, 0.5 and 1.
        switch (option.GetVerticalAlignment())
        {
            case VerticalAlignment.DiagonalDown:
            case VerticalAlignment.DiagonalUp:
            case VerticalAlignment.Horizontal:
            case VerticalAlignment.Vertical:
                switch (mediaType)
                {
                    case 1:
                    case 2:
                        mo.offsets = new[] { 0.0d, 1.0d };
                        mo.colors = new ColorStyle[] { option.SecondaryColor, option.PrimaryColor };
                        break;
                    case 3:
                        mo.offsets = new[] { 0.0d, 0.5d, 1.0d };
                        mo.colors = new ColorStyle[] { option.SecondaryColor, option.PrimaryColor, option.SecondaryColor };
                        break;
                }

                break;
            // The radial kinds use two stops whatever the depth and also set the label.
            case VerticalAlignment.FromCenter:
            case VerticalAlignment.FromCorner:
                mo.label = uo.fmp(1901556980);
                mo.offsets = new[] { 0.0d, 1.0d };
                mo.colors = new ColorStyle[] { option.SecondaryColor, option.PrimaryColor };
                break;
        }

        // An alignment that neither switch matches still yields a non-null descriptor with every
        // field at its default.
        switch (option.GetVerticalAlignment())
        {
            case VerticalAlignment.Horizontal:
                // Depth 2 turns the depth 1 angle by 180 degrees (90 to 270), and depth 3 reuses
                // the depth 1 angle; the other three linear kinds follow the same pattern.
                switch (mediaType)
                {
                    case 1:
                        mo.angle = 90;
                        break;
                    case 2:
                        mo.angle = 270;
                        break;
                    case 3:
                        mo.angle = 90;
                        break;
                }

                break;
            case VerticalAlignment.Vertical:
                switch (mediaType)
                {
                    case 1:
                        mo.angle = 0;
                        break;
                    case 2:
                        mo.angle = 180;
                        break;
                    case 3:
                        mo.angle = 0;
                        break;
                }

                break;
            case VerticalAlignment.DiagonalUp:
                switch (mediaType)
                {
                    case 1:
                        mo.angle = 45;
                        break;
                    case 2:
                        mo.angle = 225;
                        break;
                    case 3:
                        mo.angle = 45;
                        break;
                }

                break;
            case VerticalAlignment.DiagonalDown:
                switch (mediaType)
                {
                    case 1:
                        mo.angle = 135;
                        break;
                    case 2:
                        mo.angle = 315;
                        break;
                    case 3:
                        mo.angle = 135;
                        break;
                }

                break;
            case VerticalAlignment.FromCorner:
                // Depth 2 puts the focus at Left and Top 1, depth 3 at Right and Bottom 1, and
                // depth 4 sets all four edges to 1; depth 1 leaves all four at 0.
                switch (mediaType)
                {
                    case 2:
                        mo.Left = 1.0;
                        mo.Top = 1.0;
                        break;
                    case 3:
                        mo.Right = 1.0;
                        mo.Bottom = 1.0;
                        break;
                    case 4:
                        mo.Right = mo.Top = mo.Left = mo.Bottom = 1.0;
                        break;
                }

                break;
            case VerticalAlignment.FromCenter:
                // The center focus sits at the middle of the unit square on every edge.
                mo.Right = mo.Top = mo.Left = mo.Bottom = 0.5;
                break;
        }

        return mo;
    }
}
