using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;

internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Returns the content stream operators for the stamp icon: a gray outer frame, the icon's label and an inner frame.
    /// </summary>
    /// <param name="icon">The icon used for the stamp annotation.</param>
    /// <returns>List of <see cref="DraneZo.Operator"/>s.</returns>
    internal static List<Operator> CreateStampOperators(StampIcon icon)
    {
        // Callers receive a new list on every call, so changing it does not affect later stamps.
        List<Operator> io_operators = new List<Operator>();
        // This sets the nonstroking (fill) gray. It colours the outer frame and each label's
        // shadow, because both are drawn before any label sets its own colour.
        io_operators.Add(new DraneZo.Operators.SetGray(0.85));
        // A flatness tolerance of 1 device pixel limits how finely the frame and glyph curves are
        // split into line segments when rendered.
        io_operators.Add(new DraneZo.Operators.SetFlat(1f));
        // This must come before the label. The label's shadow is drawn over it, and the outer
        // frame has to stay gray.
        AddOuterFrame(io_operators);
        // Each label switches the fill colour to red, green or blue after drawing its shadow.
        // Every label method must keep that order, or the shadow takes the stamp colour.
        switch (icon)
        {
            case StampIcon.Approved:
                io_operators.AddRange(GetApprovedLabel());
                break;
            case StampIcon.AsIs:
                io_operators.AddRange(GetAsIsLabel());
                break;
            case StampIcon.Confidential:
                io_operators.AddRange(GetConfidentialLabel());
                break;
            case StampIcon.Departmental:
                io_operators.AddRange(GetDepartmentalLabel());
                break;
            case StampIcon.Draft:
                io_operators.AddRange(GetDraftLabel());
                break;
            case StampIcon.Experimental:
                io_operators.AddRange(GetExperimentalLabel());
                break;
            case StampIcon.Expired:
                io_operators.AddRange(GetExpiredLabel());
                break;
            case StampIcon.Final:
                io_operators.AddRange(GetFinalLabel());
                break;
            case StampIcon.ForComment:
                io_operators.AddRange(GetForCommentLabel());
                break;
            case StampIcon.ForPublicRelease:
                io_operators.AddRange(GetForPublicReleaseLabel());
                break;
            case StampIcon.NotApproved:
                io_operators.AddRange(GetNotApprovedLabel());
                break;
            case StampIcon.NotForPublicRelease:
                io_operators.AddRange(GetNotForPublicReleaseLabel());
                break;
            case StampIcon.Sold:
                io_operators.AddRange(GetSoldLabel());
                break;
            case StampIcon.TopSecret:
                io_operators.AddRange(GetTopSecretLabel());
                // An icon not listed here gets no label and no colour change, so the result is
                // both frames in gray.
                break;
        }
        // This is drawn last with whatever fill colour the label left. The closing frame therefore
        // matches the label colour. Moving this call above the switch would make it gray.
        AddInnerFrame(io_operators);
        // The list always starts with the gray, flatness and outer-frame operators, then the
        // label, then the inner frame.
        return io_operators;
    }

    /// <summary>
    /// Adds operators that draw and fill the outer rounded frame of the icon in the current color.
    /// </summary>
    /// <param name="mio_operators">List of <see cref="DraneZo.Operator"/>s to add the operators to.</param>
    static void AddOuterFrame(List<Operator> mio_operators)
    {
        // The first subpath traces the outside edge: up the left side, right along the top, down
        // the right side and back along the bottom. The second subpath runs the opposite way. With
        // the nonzero winding rule used by Fill, this leaves the middle unfilled, so the result is
        // a ring about 6.85 units wide on the left (181.705 to 188.555). Reversing either subpath
        // would fill the whole rectangle and cover the label.
        mio_operators.Add(new DraneZo.Operators.MoveTo(191.56, 374.148));
        mio_operators.Add(new DraneZo.Operators.CurveTo(186.591, 374.062, 182.49, 378.02, 182.404, 382.99));
        mio_operators.Add(new DraneZo.Operators.LineTo(181.705, 422.984));
        mio_operators.Add(new DraneZo.Operators.CurveTo(181.619, 427.954, 185.578, 432.053, 190.548, 432.139));
        // The top edge climbs from y 432.139 at x 190.548 to y 436.05 at x 414.512, a rise of
        // about 3.9 over 224. The frame is tilted by roughly one degree, not axis-aligned.
        mio_operators.Add(new DraneZo.Operators.LineTo(414.512, 436.05));
        mio_operators.Add(new DraneZo.Operators.CurveTo(419.482, 436.136, 423.582, 432.178, 423.668, 427.208));
        mio_operators.Add(new DraneZo.Operators.LineTo(424.367, 387.214));
        mio_operators.Add(new DraneZo.Operators.CurveTo(424.453, 382.244, 420.494, 378.145, 415.524, 378.059));
        mio_operators.Add(new DraneZo.Operators.LineTo(191.56, 374.148));
        // A new MoveTo starts the inner edge as a separate subpath. It does not draw a line from
        // the outer edge.
        mio_operators.Add(new DraneZo.Operators.MoveTo(409.058, 382.81));
        mio_operators.Add(new DraneZo.Operators.CurveTo(414.027, 382.897, 417.987, 386.996, 417.9, 391.966));
        mio_operators.Add(new DraneZo.Operators.LineTo(417.368, 422.42));
        mio_operators.Add(new DraneZo.Operators.CurveTo(417.281, 427.39, 413.181, 431.348, 408.212, 431.261));
        mio_operators.Add(new DraneZo.Operators.LineTo(196.865, 427.571));
        mio_operators.Add(new DraneZo.Operators.CurveTo(191.896, 427.485, 187.936, 423.386, 188.023, 418.416));
        mio_operators.Add(new DraneZo.Operators.LineTo(188.555, 387.962));
        mio_operators.Add(new DraneZo.Operators.CurveTo(188.642, 382.992, 192.742, 379.034, 197.711, 379.12));
        mio_operators.Add(new DraneZo.Operators.LineTo(409.058, 382.81));
        // One Fill covers both subpaths, so the outer and inner edges are treated as a single
        // shape with a hole.
        mio_operators.Add(new DraneZo.Operators.Fill());
    }

    /// <summary>
    /// Adds operators that draw and fill the inner rounded frame of the icon in the current color.
    /// </summary>
    /// <param name="mio_operators">List of <see cref="DraneZo.Operator"/>s to add the operators to.</param>
    static void AddInnerFrame(List<Operator> mio_operators)
    {
        // These are the outer frame's coordinates shifted by (-2.543, +2.456). For example, 191.56
        // becomes 189.017 and 374.148 becomes 376.604. The shift puts the coloured frame up and to
        // the left of the gray one, as the labels are offset. Any change to one frame needs the
        // same change, with this shift, in the other.
        mio_operators.Add(new DraneZo.Operators.MoveTo(189.017, 376.604));
        mio_operators.Add(new DraneZo.Operators.CurveTo(184.047, 376.517, 179.947, 380.476, 179.86, 385.446));
        mio_operators.Add(new DraneZo.Operators.LineTo(179.162, 425.44));
        mio_operators.Add(new DraneZo.Operators.CurveTo(179.075, 430.409, 183.035, 434.509, 188.004, 434.595));
        mio_operators.Add(new DraneZo.Operators.LineTo(411.969, 438.506));
        mio_operators.Add(new DraneZo.Operators.CurveTo(416.938, 438.592, 421.038, 434.634, 421.125, 429.664));
        mio_operators.Add(new DraneZo.Operators.LineTo(421.823, 389.67));
        mio_operators.Add(new DraneZo.Operators.CurveTo(421.91, 384.701, 417.951, 380.601, 412.981, 380.514));
        mio_operators.Add(new DraneZo.Operators.LineTo(189.017, 376.604));
        // As in the outer frame, this inner edge winds opposite to the outside edge so that the
        // fill stays a ring.
        mio_operators.Add(new DraneZo.Operators.MoveTo(406.515, 385.266));
        mio_operators.Add(new DraneZo.Operators.CurveTo(411.484, 385.353, 415.443, 389.452, 415.357, 394.422));
        mio_operators.Add(new DraneZo.Operators.LineTo(414.825, 424.876));
        mio_operators.Add(new DraneZo.Operators.CurveTo(414.738, 429.846, 410.638, 433.804, 405.669, 433.717));
        mio_operators.Add(new DraneZo.Operators.LineTo(194.322, 430.028));
        mio_operators.Add(new DraneZo.Operators.CurveTo(189.352, 429.941, 185.393, 425.842, 185.48, 420.872));
        mio_operators.Add(new DraneZo.Operators.LineTo(186.012, 390.418));
        mio_operators.Add(new DraneZo.Operators.CurveTo(186.098, 385.448, 190.198, 381.49, 195.168, 381.576));
        mio_operators.Add(new DraneZo.Operators.LineTo(406.515, 385.266));
        mio_operators.Add(new DraneZo.Operators.Fill());
    }

    /// <summary>
    /// Returns the operators for the label of the Draft stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetDraftLabel()
    {
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        // The shadow has to be appended before the colour change. Otherwise it would be drawn in
        // red, because the fill colour persists for everything that follows.
        AppendGlyphPath(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0d, 0.9d, 1d, 0d)); // Red.
        // This is the same glyph path moved 2.211 units left and up. The gray copy at the origin
        // shows below and to the right as a shadow.
        AppendGlyphPath(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Approved stamp icon:
    /// the label in the current color, then offset in green.
    /// </summary>
    static List<Operator> GetApprovedLabel() { /* 0.75, 0.05, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphPath2(mio_operators, 0, 0); // Shadow in the current color.
        // The colour stays set after this method returns, and CreateStampOperators then draws the
        // inner frame in it.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0.75, 0.05, 1, 0)); // Green.
        AppendGlyphPath2(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Experimental stamp icon:
    /// the label in the current color, then offset in blue.
    /// </summary>
    static List<Operator> GetExperimentalLabel() { /* 1, 0.5, 0, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphOutline(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(1, 0.5, 0, 0)); // Blue.
        AppendGlyphOutline(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Not Approved stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetNotApprovedLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphOutline2(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        // This label uses the larger offset (-2.798, 2.702) instead of (-2.211, 2.211), as Not For
        // Public Release, Sold and Top Secret also do. The shadow gap is therefore slightly wider
        // here.
        AppendGlyphOutline2(mio_operators, -2.798, 2.702); // Label offset by -2.798, 2.702.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the As Is stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetAsIsLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphPath3(mio_operators, 0d, 0d); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        AppendGlyphPath3(mio_operators, -2.211d, 2.211d); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Expired stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetExpiredLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphOutline3(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        AppendGlyphOutline3(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Not For Public Release stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetNotForPublicReleaseLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphOutline4(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        AppendGlyphOutline4(mio_operators, -2.798, 2.702); // Label offset by -2.798, 2.702.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Confidential stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetConfidentialLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphOutline5(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        AppendGlyphOutline5(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Final stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetFinalLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        DrawGlyphPath(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        DrawGlyphPath(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Sold stamp icon:
    /// the label in the current color, then offset in blue.
    /// </summary>
    static List<Operator> GetSoldLabel() { /* 1, 0.5, 0, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AddGlyphOutline(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(1, 0.5, 0, 0)); // Blue.
        // The offset is (-2.798, 2.702), the same as for the other labels that use the wider
        // shadow gap.
        AddGlyphOutline(mio_operators, -2.798, 2.702); // Label offset by -2.798, 2.702.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Departmental stamp icon:
    /// the label in the current color, then offset in blue.
    /// </summary>
    static List<Operator> GetDepartmentalLabel() { /* 1, 0.5, 0, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphPath4(mio_operators, 0d, 0d); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(1, 0.5, 0, 0)); // Blue.
        AppendGlyphPath4(mio_operators, -2.211d, 2.211d); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the For Comment stamp icon:
    /// the label in the current color, then offset in green.
    /// </summary>
    static List<Operator> GetForCommentLabel() { /* 0.75, 0.05, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendLogoOutline(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0.75, 0.05, 1, 0)); // Green.
        AppendLogoOutline(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the For Public Release stamp icon:
    /// the label in the current color, then offset in green.
    /// </summary>
    static List<Operator> GetForPublicReleaseLabel() { /* 0.75, 0.05, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendPathOperators(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0.75, 0.05, 1, 0)); // Green.
        AppendPathOperators(mio_operators, -2.211, 2.211); // Label offset by -2.211, 2.211.
        return mio_operators;
    }

    /// <summary>
    /// Returns the operators for the label of the Top Secret stamp icon:
    /// the label in the current color, then offset in red.
    /// </summary>
    static List<Operator> GetTopSecretLabel() { /* 0, 0.9, 1, 0 */
        List<Operator> mio_operators = new List<Operator>(); // Will hold the operators.
        AppendGlyphPath5(mio_operators, 0, 0); // Shadow in the current color.
        mio_operators.Add(new DraneZo.Operators.SetCMYKColor(0, 0.9, 1, 0)); // Red.
        AppendGlyphPath5(mio_operators, -2.798, 2.702); // Label offset by -2.798, 2.702.
        return mio_operators;
    }
}
