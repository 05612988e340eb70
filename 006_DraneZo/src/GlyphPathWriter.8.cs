/*
 * Appends a fixed vector outline to a caller-supplied list as a sequence of path operators,
 * shifting every coordinate by a pair of offsets. The single method adds move, line and curve
 * operators in a set order. It inserts five Fill operators, each ending a run of one to three
 * subpaths drawn just before it. No state is kept between calls: the coordinates are literals in
 * the code, and the only inputs are the list and the two offsets. Because operators are only
 * appended, whatever reads the list later sees them in exactly the order written here.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using DraneZo.Operators;

/// <summary>
/// Holds no fields, so the method below shares no state, and repeated calls with the same offsets
/// append identical operator sequences.
/// </summary>
internal static class GlyphPathWriter
{
    /// <summary>
    /// Adds tx to every x and ty to every y, so the outline is translated as a whole and keeps its
    /// shape. With both offsets zero, the points sit at the literal values, which span x from
    /// 253.681 to 352.697 and y from 391.842 to 417.315, a box of about 99 by 25.5 units. For
    /// example, tx = 10 and ty = -5 put the first MoveTo at 265.533, 407.203. The list is only
    /// appended to, never cleared, so entries already in it stay in front. A null list throws
    /// NullReferenceException at the first Add.
    /// </summary>
    private static void DrawGlyphPath(List<DraneZo.Operator> operators, double tx, double ty)
    {
        // First group: three subpaths, each opened by its own MoveTo, all come before the Fill
        // that ends this group.
        operators.Add(new DraneZo.Operators.MoveTo((255.533 + tx), (412.203 + ty)));
        // Each CurveTo passes three x,y pairs, and the same offsets are added to all six numbers,
        // so curves move together with the straight segments around them.
        operators.Add(new DraneZo.Operators.CurveTo((255.513 + tx), (413.387 + ty), (255.542 + tx), (413.579 + ty), (254.416 + tx), (413.912 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((253.998 + tx), (414.033 + ty), (253.705 + tx), (414.316 + ty), (253.697 + tx), (414.764 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((253.681 + tx), (415.692 + ty), (254.736 + tx), (415.774 + ty), (254.864 + tx), (415.776 + ty)));
        // Straight runs between the curved corners use LineTo with one shifted point each.
        operators.Add(new DraneZo.Operators.LineTo((263.311 + tx), (415.92 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((263.658 + tx), (395.572 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((263.679 + tx), (394.388 + ty), (263.650 + tx), (394.195 + ty), (264.776 + tx), (393.862 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((265.194 + tx), (393.741 + ty), (265.487 + tx), (393.458 + ty), (265.494 + tx), (393.010 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((265.510 + tx), (392.083 + ty), (264.455 + tx), (392.001 + ty), (264.327 + tx), (391.998 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((255.273 + tx), (391.844 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((255.145 + tx), (391.842 + ty), (254.088 + tx), (391.888 + ty), (254.072 + tx), (392.815 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((254.064 + tx), (393.263 + ty), (254.348 + tx), (393.556 + ty), (254.761 + tx), (393.691 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((255.875 + tx), (394.062 + ty), (255.840 + tx), (394.254 + ty), (255.820 + tx), (395.438 + ty)));
        // Returns to the exact MoveTo point, 255.533, 412.203, so the outline is closed by an
        // explicit segment. Every subpath in this method ends this way, and no separate close
        // operator appears anywhere in it.
        operators.Add(new DraneZo.Operators.LineTo((255.533 + tx), (412.203 + ty)));
        // A new MoveTo starts the second subpath of the same group with no Fill in between, so
        // this outline joins the same fill run as the one above.
        operators.Add(new DraneZo.Operators.MoveTo((264.750 + tx), (415.945 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((271.885 + tx), (416.067 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((271.996 + tx), (409.572 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((271.999 + tx), (409.412 + ty), (271.977 + tx), (408.803 + ty), (271.018 + tx), (408.787 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((270.474 + tx), (408.778 + ty), (270.308 + tx), (409.095 + ty), (270.140 + tx), (409.572 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((269.264 + tx), (412.149 + ty), (267.605 + tx), (413.689 + ty), (264.782 + tx), (414.089 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((264.750 + tx), (415.945 + ty)));
        // Third subpath of the first group. It is built from curves and one straight side, and it
        // ends back at 264.933, 405.258 before the group's Fill.
        operators.Add(new DraneZo.Operators.MoveTo((264.933 + tx), (405.258 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((266.271 + tx), (405.633 + ty), (266.857 + tx), (406.892 + ty), (267.125 + tx), (408.112 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((267.275 + tx), (408.659 + ty), (267.458 + tx), (409.174 + ty), (268.130 + tx), (409.186 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((269.122 + tx), (409.202 + ty), (268.982 + tx), (408.048 + ty), (268.986 + tx), (407.792 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((269.104 + tx), (400.881 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((269.109 + tx), (400.625 + ty), (269.288 + tx), (399.476 + ty), (268.297 + tx), (399.459 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((267.625 + tx), (399.448 + ty), (267.424 + tx), (399.956 + ty), (267.255 + tx), (400.497 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((266.946 + tx), (401.708 + ty), (266.317 + tx), (402.946 + ty), (264.967 + tx), (403.275 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((264.933 + tx), (405.258 + ty)));
        // Ends the first group; the operators after it start a fresh run for the next Fill. Moving
        // this line below the next MoveTo would put that outline into the first group instead.
        operators.Add(new DraneZo.Operators.Fill());
        // Second group has a single subpath: four clusters of three curves, joined by straight
        // sides, closed back at 283.975, 395.919.
        operators.Add(new DraneZo.Operators.MoveTo((283.975 + tx), (395.919 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((283.995 + tx), (394.735 + ty), (283.967 + tx), (394.543 + ty), (285.092 + tx), (394.210 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((285.510 + tx), (394.089 + ty), (285.803 + tx), (393.806 + ty), (285.811 + tx), (393.358 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((285.827 + tx), (392.430 + ty), (284.772 + tx), (392.348 + ty), (284.644 + tx), (392.346 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((275.590 + tx), (392.191 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((275.462 + tx), (392.189 + ty), (274.405 + tx), (392.235 + ty), (274.389 + tx), (393.163 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((274.381 + tx), (393.611 + ty), (274.664 + tx), (393.904 + ty), (275.078 + tx), (394.039 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((276.192 + tx), (394.410 + ty), (276.157 + tx), (394.601 + ty), (276.136 + tx), (395.785 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((275.850 + tx), (412.550 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((275.830 + tx), (413.734 + ty), (275.858 + tx), (413.927 + ty), (274.733 + tx), (414.260 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((274.314 + tx), (414.380 + ty), (274.022 + tx), (414.663 + ty), (274.014 + tx), (415.111 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((273.998 + tx), (416.039 + ty), (275.053 + tx), (416.121 + ty), (275.181 + tx), (416.124 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((284.235 + tx), (416.278 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((284.363 + tx), (416.280 + ty), (285.420 + tx), (416.234 + ty), (285.436 + tx), (415.306 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((285.444 + tx), (414.859 + ty), (285.161 + tx), (414.566 + ty), (284.747 + tx), (414.431 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((283.633 + tx), (414.060 + ty), (283.668 + tx), (413.868 + ty), (283.689 + tx), (412.684 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((283.975 + tx), (395.919 + ty)));
        // Ends the single-subpath group; the next three subpaths all belong to the following Fill.
        operators.Add(new DraneZo.Operators.Fill());
        // Third group opens with a subpath made mostly of straight segments. Its first two points
        // differ by only 0.064 in x and 0.001 in y, and both are kept, so the short segment
        // between them stays part of the outline.
        operators.Add(new DraneZo.Operators.MoveTo((290.641 + tx), (410.371 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((290.705 + tx), (410.372 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((292.551 + tx), (407.203 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((292.716 + tx), (397.541 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((293.297 + tx), (393.550 + ty), (295.323 + tx), (394.833 + ty), (295.346 + tx), (393.457 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((295.363 + tx), (392.465 + ty), (294.051 + tx), (392.507 + ty), (293.698 + tx), (392.501 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((290.051 + tx), (392.439 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((289.699 + tx), (392.433 + ty), (288.388 + tx), (392.346 + ty), (288.371 + tx), (393.338 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((288.348 + tx), (394.714 + ty), (290.417 + tx), (393.501 + ty), (290.861 + tx), (397.509 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((290.641 + tx), (410.371 + ty)));
        // Second subpath of the third group: two curves, a straight side, two more curves, then
        // three LineTo segments back to its start at 305.451, 410.848.
        operators.Add(new DraneZo.Operators.MoveTo((305.451 + tx), (410.848 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((305.373 + tx), (415.423 + ty), (302.770 + tx), (414.163 + ty), (302.745 + tx), (415.634 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((302.729 + tx), (416.530 + ty), (303.784 + tx), (416.612 + ty), (304.104 + tx), (416.618 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((308.455 + tx), (416.692 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((308.775 + tx), (416.698 + ty), (309.832 + tx), (416.652 + ty), (309.848 + tx), (415.756 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((309.873 + tx), (414.284 + ty), (307.228 + tx), (415.455 + ty), (307.306 + tx), (410.880 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((307.439 + tx), (403.105 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((307.375 + tx), (403.104 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((305.528 + tx), (406.305 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((305.451 + tx), (410.848 + ty)));
        // Last subpath of the third group contains one long diagonal LineTo, from 302.849, 392.657
        // to 290.794, 412.646. That is a run of about 12.06 in x and 19.99 in y, and since the
        // offsets cancel out of such differences, the run is the same for any tx and ty.
        operators.Add(new DraneZo.Operators.MoveTo((307.484 + tx), (400.482 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((307.616 + tx), (392.739 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((302.849 + tx), (392.657 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((290.794 + tx), (412.646 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((290.267 + tx), (413.533 + ty), (290.099 + tx), (414.010 + ty), (289.037 + tx), (414.344 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((288.490 + tx), (414.527 + ty), (288.072 + tx), (414.648 + ty), (288.060 + tx), (415.352 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((288.043 + tx), (416.312 + ty), (289.003 + tx), (416.328 + ty), (289.674 + tx), (416.371 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((297.897 + tx), (416.512 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((307.484 + tx), (400.482 + ty)));
        // Ends the third group, the second group in this method with three subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Fourth group: two subpaths. This first one starts at 318.992, 408.776, has a single
        // straight side before its curves, and closes with three short LineTo segments.
        operators.Add(new DraneZo.Operators.MoveTo((318.992 + tx), (408.776 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((316.171 + tx), (397.782 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((315.693 + tx), (395.822 + ty), (316.150 + tx), (395.285 + ty), (317.246 + tx), (394.824 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((317.762 + tx), (394.609 + ty), (318.213 + tx), (394.425 + ty), (318.224 + tx), (393.785 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((318.239 + tx), (392.889 + ty), (317.215 + tx), (392.903 + ty), (316.575 + tx), (392.892 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((312.895 + tx), (392.830 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((312.255 + tx), (392.819 + ty), (311.103 + tx), (392.831 + ty), (311.087 + tx), (393.759 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((311.074 + tx), (394.527 + ty), (311.619 + tx), (394.504 + ty), (312.316 + tx), (394.868 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((312.982 + tx), (395.231 + ty), (313.834 + tx), (395.982 + ty), (314.403 + tx), (398.264 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((318.002 + tx), (412.375 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((318.098 + tx), (412.377 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((318.992 + tx), (408.776 + ty)));
        // The second subpath walks seven straight segments before its run of six curves, then
        // closes at its own start, 322.580, 399.204.
        operators.Add(new DraneZo.Operators.MoveTo((322.580 + tx), (399.204 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((317.909 + tx), (399.124 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((318.325 + tx), (400.987 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((322.228 + tx), (401.054 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((318.755 + tx), (415.141 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((319.141 + tx), (416.875 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((326.212 + tx), (416.996 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((331.357 + tx), (396.857 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((331.564 + tx), (395.965 + ty), (331.607 + tx), (395.357 + ty), (332.509 + tx), (394.989 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((332.960 + tx), (394.805 + ty), (333.316 + tx), (394.586 + ty), (333.326 + tx), (394.011 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((333.341 + tx), (393.147 + ty), (332.188 + tx), (393.159 + ty), (331.580 + tx), (393.149 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((323.614 + tx), (393.013 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((322.974 + tx), (393.002 + ty), (322.045 + tx), (393.050 + ty), (322.031 + tx), (393.882 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((322.022 + tx), (394.394 + ty), (322.211 + tx), (394.557 + ty), (322.623 + tx), (394.788 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((323.447 + tx), (395.282 + ty), (323.571 + tx), (395.508 + ty), (323.262 + tx), (396.751 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((322.580 + tx), (399.204 + ty)));
        // Ends the fourth group; anything placed after this line falls into the fifth group's run.
        operators.Add(new DraneZo.Operators.Fill());
        // Fifth group opens with a subpath whose first segment is a LineTo rather than a curve,
        // running leftward from x 344.506 to 336.060 at almost the same y.
        operators.Add(new DraneZo.Operators.MoveTo((344.506 + tx), (393.370 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((336.060 + tx), (393.226 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((335.932 + tx), (393.224 + ty), (334.875 + tx), (393.270 + ty), (334.859 + tx), (394.198 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((334.851 + tx), (394.645 + ty), (335.134 + tx), (394.938 + ty), (335.548 + tx), (395.073 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((336.662 + tx), (395.444 + ty), (336.626 + tx), (395.636 + ty), (336.606 + tx), (396.820 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((336.320 + tx), (413.585 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((336.300 + tx), (414.769 + ty), (336.328 + tx), (414.961 + ty), (335.203 + tx), (415.294 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((334.784 + tx), (415.415 + ty), (334.492 + tx), (415.698 + ty), (334.484 + tx), (416.146 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((334.468 + tx), (417.074 + ty), (335.523 + tx), (417.156 + ty), (335.651 + tx), (417.158 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((344.705 + tx), (417.313 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((344.833 + tx), (417.315 + ty), (345.890 + tx), (417.269 + ty), (345.906 + tx), (416.341 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((345.914 + tx), (415.893 + ty), (345.631 + tx), (415.600 + ty), (345.217 + tx), (415.465 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((344.103 + tx), (415.094 + ty), (344.138 + tx), (414.903 + ty), (344.159 + tx), (413.719 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((344.506 + tx), (393.370 + ty)));
        // Last subpath: three curves followed by two straight segments, closing at 345.914,
        // 395.250.
        operators.Add(new DraneZo.Operators.MoveTo((345.914 + tx), (395.250 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((348.500 + tx), (395.647 + ty), (349.933 + tx), (397.911 + ty), (350.554 + tx), (400.898 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((350.702 + tx), (401.605 + ty), (351.083 + tx), (401.803 + ty), (351.755 + tx), (401.815 + ty)));
        operators.Add(new DraneZo.Operators.CurveTo((352.491 + tx), (401.828 + ty), (352.565 + tx), (401.221 + ty), (352.576 + tx), (400.613 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((352.697 + tx), (393.510 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((345.946 + tx), (393.395 + ty)));
        operators.Add(new DraneZo.Operators.LineTo((345.914 + tx), (395.250 + ty)));
        // The final Fill ends the fifth group, and nothing follows it, so every subpath this
        // method adds comes before one of the five Fill operators.
        operators.Add(new DraneZo.Operators.Fill());
    }
}
