/*
 * Converts between a style's two-color gradient, given as a gradient style type plus a variant
 * number, and the OpenXML gradient fill data: a linear fill with an angle in degrees, or a path
 * fill whose Top, Left, Right and Bottom values place the gradient's origin. ToGradientFill reads
 * a style into a new fill, ToStyleGradientFill writes a fill back onto a style, and IsEquals
 * compares two fills field by field. Stops are always written at positions 0 and 1, plus 0.5 when
 * there are three stops, with the foreground color first.
 */
using System;

namespace Aspose.Cells.OpenXML
{    
	class DataCellGradientFill
	{
		/// Fill left.
		internal double Left;
		
		/// Fill right.
		internal double Right;
		
		/// Fill top.
		internal double Top;
		
		/// Fill bottom.
		internal double Bottom;
		
		/// Gradient type (linear path)
		internal string Type;
		
		/// Gradient direction (in degree)
		internal int Degree;
		
		/// Stop Position
		internal double[] Positions;

        /// Stop color
        internal InternalColor[] Colors;

        /// <summary>
        /// Nulls are handled as in the other IsEquals methods; otherwise the four path values, Type
        /// and Degree must match exactly, then both stop arrays.
        /// </summary>
        static internal bool IsEquals(DataCellGradientFill obj1, DataCellGradientFill obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;
            else if (obj1 != null && obj2 != null)
            {
                if (obj1.Left != obj2.Left)
                    return false;
                else if (obj1.Right != obj2.Right)
                    return false;
                else if (obj1.Top != obj2.Top)
                    return false;
                else if (obj1.Bottom != obj2.Bottom)
                    return false;
                else if (obj1.Type != obj2.Type)
                    return false;
                else if (obj1.Degree != obj2.Degree)
                    return false;
                else if (obj1.Left != obj2.Left)
                    return false;
                else
                {
                    // A Positions array is only equal to another array of the same length and
                    // elements; null matches only null.
                    if (obj1.Positions == null && obj2.Positions == null)
                    {
                    }
                    else if (obj1.Positions != null && obj2.Positions != null)
                    {
                        if (obj1.Positions.Length != obj2.Positions.Length)
                            return false;
                        for (int i = obj1.Positions.Length, j = 0; j < i; j++)
                        {
                            if (obj1.Positions[j] != obj2.Positions[j])
                                return false;
                        }
                    }
                    else
                        return false;

                    // Colors follow the same null and length rules; each pair of stop colors is
                    // checked with Equals.
                    if (obj1.Colors == null && obj2.Colors == null)
                    {
                    }
                    else if (obj1.Colors != null && obj2.Colors != null)
                    {
                        if (obj1.Colors.Length != obj2.Colors.Length)
                            return false;
                        for (int i = obj1.Colors.Length, j = 0; j < i; j++)
                        {
                            if (!obj1.Colors[j].Equals(obj2.Colors[j]))
                                return false;
                        }
                    }
                    else
                        return false;

                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Reads at most two stop colors and derives the gradient style type and variant from Type,
        /// the path values and Degree, then applies them to the style.
        /// </summary>
        static internal void ToStyleGradientFill(DataCellGradientFill gradientFill, Style style)
        {
            // Horizontal with variant 0 is what remains when no case below matches, for example a
            // linear fill at 30 degrees.
            Aspose.Cells.Drawing.GradientStyleType gs = Aspose.Cells.Drawing.GradientStyleType.Horizontal;

            int variant = 0;

            // With no stop colors, the method returns before touching the style, so IsGradient
            // keeps its old value.
            if (gradientFill.Colors == null || gradientFill.Colors.Length == 0)
                return;

            // A single stop supplies both colours. Only the first two reach the style; a third stop is
            // expressed through variant 3.
            InternalColor ic0 = gradientFill.Colors[0];
            InternalColor ic1 = gradientFill.Colors.Length > 1 ? gradientFill.Colors[1] : ic0;


            // Any Type other than "path", null included, is treated as a linear fill and decided
            // by Degree.
            if (gradientFill.Type != null && gradientFill.Type == "path")
            {
                // Only Top is tested for the centered case; a Top of 0.5 gives FromCenter with
                // variant 0, whatever Left, Right and Bottom hold.
                if (gradientFill.Top == 0.5)
                {
                    gs = Aspose.Cells.Drawing.GradientStyleType.FromCenter;
                }
                else
                {
                    gs = Aspose.Cells.Drawing.GradientStyleType.FromCorner;
                    // Corner variants come from Top and Left alone: Top 1 and Left 1 give 4, Top 1
                    // with another Left gives 3, Top 0 and Left 0 give 1, and Top 0 with another
                    // Left gives 2. Any other Top leaves variant 0.
                    if (gradientFill.Top == 1)
                    {
                        if (gradientFill.Left == 1)
                        {
                            variant = 4;
                        }
                        else
                        {
                            variant = 3;
                        }
                    }
                    else if (gradientFill.Top == 0)
                    {
                        if (gradientFill.Left == 0)
                        {
                            variant = 1;
                        }
                        else
                        {
                            variant = 2;
                        }
                    }
                }
            }
            else
            {
                // Only exact multiples of 45 degrees are recognised. The first angle of each pair
                // gives variant 1, or 3 when there are exactly three stops. The opposite angle,
                // 180 degrees further on, gives variant 2.
                switch (gradientFill.Degree)
                {
                    #region cases
                    // For example, 0 degrees with two stops gives Vertical variant 1, while three
                    // stops give Vertical variant 3.
                    case 0:
                        gs = Aspose.Cells.Drawing.GradientStyleType.Vertical;
                        if (gradientFill.Colors.Length == 3)
                            variant = 3;
                        else
                            variant = 1;
                        break;
                    // A reversed angle always gives variant 2, even when there are three stops.
                    case 180:
                        gs = Aspose.Cells.Drawing.GradientStyleType.Vertical;
                        variant = 2;
                        break;
                    case 90:
                        gs = Aspose.Cells.Drawing.GradientStyleType.Horizontal;
                        if (gradientFill.Colors.Length == 3)
                            variant = 3;
                        else
                            variant = 1;
                        break;
                    case 270:
                        gs = Aspose.Cells.Drawing.GradientStyleType.Horizontal;
                        variant = 2;
                        break;
                    case 45:
                        gs = Aspose.Cells.Drawing.GradientStyleType.DiagonalUp;
                        if (gradientFill.Colors.Length == 3)
                            variant = 3;
                        else
                            variant = 1;
                        break;
                    case 225:
                        gs = Aspose.Cells.Drawing.GradientStyleType.DiagonalUp;
                        variant = 2;
                        break;
                    case 135:
                        gs = Aspose.Cells.Drawing.GradientStyleType.DiagonalDown;
                        if (gradientFill.Colors.Length == 3)
                            variant = 3;
                        else
                            variant = 1;
                        break;
                    case 315:
                        gs = Aspose.Cells.Drawing.GradientStyleType.DiagonalDown;
                        variant = 2;
                        break;
                    default:
                        break;
                    #endregion
                }
            }
            // Only ic0 and ic1 reach the style, so the second stop's color supplies the
            // background.
            style.SetTwoColorGradient(ic0, ic1, gs, variant);
            // Setting the flag lets ToGradientFill read this style back; without it,
            // ToGradientFill returns null.
            style.IsGradient = true;
        }

        /// <summary>
        /// Returns null for a style without a gradient. Otherwise the fill is built in two passes
        /// over the gradient style type: the first pass sets the stops and the path Type, and the
        /// second sets Degree or the path values.
        /// </summary>
        static internal DataCellGradientFill ToGradientFill(Style style)
        {
            
            if (style.IsGradient == false)
                return null;

            // The foreground color always becomes the first stop and the background color the
            // second.
            InternalColor foreIc = style.ForeInternalColor;
            InternalColor backIc = style.BackgroundInternalColor;
            Aspose.Cells.Drawing.GradientStyleType gs = style.GradientStyleType;
            int variant = style.Variant;

            DataCellGradientFill gradientFill = new DataCellGradientFill();

            switch (gs)
            {
                case Aspose.Cells.Drawing.GradientStyleType.DiagonalDown:
                case Aspose.Cells.Drawing.GradientStyleType.DiagonalUp:
                case Aspose.Cells.Drawing.GradientStyleType.Horizontal:
                case Aspose.Cells.Drawing.GradientStyleType.Vertical:
                    // Linear variants 1 and 2 share the same two stops and differ only in Degree,
                    // set in the second pass. Variant 3 mirrors the foreground at both ends with
                    // the background at 0.5. Any other variant leaves Positions and Colors null.
                    switch (variant)
                    {
                        case 1:
                        case 2:
                            gradientFill.Positions = new double[2];
                            gradientFill.Colors = new InternalColor[2];
                            gradientFill.Positions[0] = 0;
                            gradientFill.Positions[1] = 1;
                            gradientFill.Colors[0] = foreIc;
                            gradientFill.Colors[1] = backIc;
                            break;
                        case 3:
                            gradientFill.Positions = new double[3];
                            gradientFill.Colors = new InternalColor[3];
                            gradientFill.Positions[0] = 0;
                            gradientFill.Positions[1] = 0.5;
                            gradientFill.Positions[2] = 1;
                            gradientFill.Colors[0] = foreIc;
                            gradientFill.Colors[1] = backIc;
                            gradientFill.Colors[2] = foreIc;
                            break;
                    }
                    break;
                // Both path styles get two stops; their origin is set in the second pass.
                case Aspose.Cells.Drawing.GradientStyleType.FromCenter:
                case Aspose.Cells.Drawing.GradientStyleType.FromCorner:
                    gradientFill.Type = "path";
                    gradientFill.Positions = new double[2];
                    gradientFill.Colors = new InternalColor[2];
                    gradientFill.Positions[0] = 0;
                    gradientFill.Positions[1] = 1;
                    gradientFill.Colors[0] = foreIc;
                    gradientFill.Colors[1] = backIc;
                    break;
                // Any other gradient style type gives a fill with no stops, a null Type and all
                // numeric fields at zero.
                default:
                    break;
            }


            // Degree is set for the linear styles and the path values for the corner and center
            // styles. Values left unset stay at zero.
            switch (gs)
            {
                case Aspose.Cells.Drawing.GradientStyleType.Horizontal:
                    switch (variant)
                    {
                        case 1:
                            gradientFill.Degree = 90;
                            break;
                        case 2:
                            // Variant 2 turns the gradient around by 180 degrees. For example,
                            // Horizontal variant 2 gives 270, which ToStyleGradientFill maps back
                            // to Horizontal variant 2.
                            gradientFill.Degree = 90 + 180;
                            break;
                        // Variant 3 uses the same angle as variant 1; the three-stop layout is
                        // what marks it as a different variant.
                        case 3:
                            gradientFill.Degree = 90;
                            break;
                    }
                    break;
                case Aspose.Cells.Drawing.GradientStyleType.Vertical:
                    switch (variant)
                    {
                        case 1:
                            gradientFill.Degree = 0;
                            break;
                        case 2:
                            gradientFill.Degree = 0 + 180;
                            break;
                        case 3:
                            gradientFill.Degree = 0;
                            break;
                    }
                    break;
                case Aspose.Cells.Drawing.GradientStyleType.DiagonalUp:
                    switch (variant)
                    {
                        case 1:
                            gradientFill.Degree = 45;
                            break;
                        case 2:
                            gradientFill.Degree = 225;
                            break;
                        case 3:
                            gradientFill.Degree = 45;
                            break;
                    }
                    break;
                case Aspose.Cells.Drawing.GradientStyleType.DiagonalDown:
                    switch (variant)
                    {
                        case 1:
                            gradientFill.Degree = 135;
                            break;
                        case 2:
                            gradientFill.Degree = 315;
                            break;
                        case 3:
                            gradientFill.Degree = 135;
                            break;
                    }
                    break;
                // Corner variant 1 keeps all four values at 0. Reading these back gives Top 0 and
                // Left 0, which maps again to variant 1.
                case Aspose.Cells.Drawing.GradientStyleType.FromCorner:
                    switch (variant)
                    {
                        // Variant 2 sets Left and Right to 1 and leaves Top at 0, which
                        // ToStyleGradientFill maps back to variant 2.
                        case 2:
                            gradientFill.Left = 1;
                            gradientFill.Right = 1;
                            break;
                        case 3:
                            // Variant 3 sets Top to 1 and leaves Left at 0, which
                            // ToStyleGradientFill reads as variant 3.
                            gradientFill.Top = 1;
                            gradientFill.Bottom = 1;
                            break;
                        case 4:
                            gradientFill.Top = gradientFill.Left = gradientFill.Right = gradientFill.Bottom = 1;
                            break;
                    }
                    break;
                case Aspose.Cells.Drawing.GradientStyleType.FromCenter:
                        // The center style always writes 0.5 on every side, whatever its variant;
                        // reading it back gives FromCenter with variant 0.
                        gradientFill.Top = gradientFill.Left = gradientFill.Right = gradientFill.Bottom = 0.5;
                    break;
                default:
                    break;
            }
            return gradientFill;
        }
    }//end DataCellGradientFill
}
