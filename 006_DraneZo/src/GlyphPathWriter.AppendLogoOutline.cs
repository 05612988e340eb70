internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Appends a fixed run of path operators to the caller's list, in a set order, and returns
    /// nothing. Each x gets offsetX added and each y gets offsetY added, so the whole outline moves
    /// as one piece and is never scaled or rotated. The method only adds: entries already in the
    /// list stay in front, nothing is cleared, and a second call appends the whole outline again. A
    /// null list throws NullReferenceException at the first Add, before anything is written.
    /// </summary>
    private static void AppendLogoOutline(System.Collections.Generic.List<DraneZo.Operator> operators, double offsetX, double offsetY)
    {
        // Before the offset, the coordinates here span roughly x 196 to 410 and y 392 to 418.
        // Example: with offsetX = 10 and offsetY = -5, this start point (197.805, 410.671) becomes
        // (207.805, 405.671). Each MoveTo opens a subpath. The ten Fill operators split the
        // sequence into ten groups, and each Fill follows all the subpaths opened since the
        // previous Fill.
        operators.Add(new DraneZo.Operators.MoveTo(197.805 + offsetX, 410.671 + offsetY));
        // Each CurveTo passes six numbers: two control points, then the end point. The curve
        // starts from wherever the previous operator left off, so the order of these calls decides
        // every curve's start point and must be kept.
        operators.Add(new DraneZo.Operators.CurveTo(197.788 + offsetX, 411.707 + offsetY, 197.813 + offsetX, 411.875 + offsetY, 196.828 + offsetX, 412.167 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(196.462 + offsetX, 412.272 + offsetY, 196.206 + offsetX, 412.52 + offsetY, 196.199 + offsetX, 412.912 + offsetY));
        // This curve ends at (197.22, 413.797), and the straight edge below begins there. Its
        // second control point (197.108, 413.796) lies almost level with that end, so the curve
        // meets the following line with nearly the same direction.
        operators.Add(new DraneZo.Operators.CurveTo(196.185 + offsetX, 413.724 + offsetY, 197.108 + offsetX, 413.796 + offsetY, 197.22 + offsetX, 413.797 + offsetY));
        // Straight edge from (197.22, 413.797) to (204.611, 413.924): 7.391 across in x but 0.127
        // in y. This slope of about 0.017 recurs between the repeated shapes further down, so
        // these edges are not meant to be exactly horizontal.
        operators.Add(new DraneZo.Operators.LineTo(204.611 + offsetX, 413.924 + offsetY));
        // Long edge from y 413.924 down to 396.119, a drop of 17.805 while x moves only 0.304. Its
        // x drift is the same 0.017 slope, turned a quarter turn.
        operators.Add(new DraneZo.Operators.LineTo(204.915 + offsetX, 396.119 + offsetY));
        // The three curves from here to the straight edge mirror the three at the other end of the
        // bar. The end points (205.893, 394.623) and (196.828, 412.167) sit on opposite corners,
        // so changing one corner leaves the other as it was.
        operators.Add(new DraneZo.Operators.CurveTo(204.933 + offsetX, 395.083 + offsetY, 204.908 + offsetX, 394.914 + offsetY, 205.893 + offsetX, 394.623 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(206.259 + offsetX, 394.517 + offsetY, 206.515 + offsetX, 394.27 + offsetY, 206.522 + offsetX, 393.878 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(206.535 + offsetX, 393.066 + offsetY, 205.613 + offsetX, 392.994 + offsetY, 205.501 + offsetX, 392.992 + offsetY));
        // Straight edge back from x 205.501 to 197.578, 7.923 in x and 0.135 in y, running
        // opposite to the edge drawn above.
        operators.Add(new DraneZo.Operators.LineTo(197.578 + offsetX, 392.857 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(197.466 + offsetX, 392.855 + offsetY, 196.541 + offsetX, 392.895 + offsetY, 196.527 + offsetX, 393.707 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(196.52 + offsetX, 394.099 + offsetY, 196.768 + offsetX, 394.355 + offsetY, 197.13 + offsetX, 394.473 + offsetY));
        // The curve ends at (198.056, 396.001), where the left edge of the bar begins.
        operators.Add(new DraneZo.Operators.CurveTo(198.105 + offsetX, 394.798 + offsetY, 198.074 + offsetX, 394.966 + offsetY, 198.056 + offsetX, 396.001 + offsetY));
        // Returns to the MoveTo point (197.805, 410.671) exactly. None of the subpaths in this
        // method uses a separate close operator: each one closes because its last end point
        // repeats its first point. If a start point changes, the final end point must change with
        // it, or the subpath is left open.
        operators.Add(new DraneZo.Operators.LineTo(197.805 + offsetX, 410.671 + offsetY));
        // Second subpath of the first group. Its points lie entirely in x 205.87 to 212.213, to
        // the right of the bar, and it is filled by the same Fill as the bar.
        operators.Add(new DraneZo.Operators.MoveTo(205.87 + offsetX, 413.945 + offsetY));
        // Top edge, 6.243 in x and 0.107 in y, which is again the 0.017 slope.
        operators.Add(new DraneZo.Operators.LineTo(212.113 + offsetX, 414.052 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(212.211 + offsetX, 408.369 + offsetY));
        // The two curves from here round off the lower end of the short right edge. Both pass near
        // (211.354, 407.682) before the long sweep back toward x 205.898.
        operators.Add(new DraneZo.Operators.CurveTo(212.213 + offsetX, 408.229 + offsetY, 212.194 + offsetX, 407.697 + offsetY, 211.354 + offsetX, 407.682 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(210.878 + offsetX, 407.674 + offsetY, 210.733 + offsetX, 407.952 + offsetY, 210.586 + offsetX, 408.369 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(209.82 + offsetX, 410.625 + offsetY, 208.368 + offsetX, 411.972 + offsetY, 205.898 + offsetX, 412.322 + offsetY));
        // Closes by a straight line back to (205.87, 413.945); this edge runs 1.623 in y.
        operators.Add(new DraneZo.Operators.LineTo(205.87 + offsetX, 413.945 + offsetY));
        // Third subpath of the first group, closed at (206.03, 404.595). All of its x values lie
        // between 206.03 and 209.841.
        operators.Add(new DraneZo.Operators.MoveTo(206.03 + offsetX, 404.595 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(207.201 + offsetX, 404.923 + offsetY, 207.714 + offsetX, 406.024 + offsetY, 207.948 + offsetX, 407.092 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(208.08 + offsetX, 407.57 + offsetY, 208.24 + offsetX, 408.021 + offsetY, 208.828 + offsetX, 408.031 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(209.696 + offsetX, 408.046 + offsetY, 209.573 + offsetX, 407.036 + offsetY, 209.577 + offsetX, 406.812 + offsetY));
        // Straight edge from y 406.812 down to 400.765, 6.047 long. The curves on either side of
        // it are nearly the same shape, one above and one below.
        operators.Add(new DraneZo.Operators.LineTo(209.68 + offsetX, 400.765 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(209.684 + offsetX, 400.541 + offsetY, 209.841 + offsetX, 399.535 + offsetY, 208.973 + offsetX, 399.521 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(208.386 + offsetX, 399.51 + offsetY, 208.21 + offsetX, 399.956 + offsetY, 208.062 + offsetX, 400.429 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(207.792 + offsetX, 401.489 + offsetY, 207.241 + offsetX, 402.571 + offsetY, 206.06 + offsetX, 402.859 + offsetY));
        // This closing edge runs 1.736 in y, from 402.859 back up to 404.595.
        operators.Add(new DraneZo.Operators.LineTo(206.03 + offsetX, 404.595 + offsetY));
        // First Fill, after the three subpaths opened at (197.805, 410.671), (205.87, 413.945) and
        // (206.03, 404.595).
        operators.Add(new DraneZo.Operators.Fill());
        // Second group: two subpaths that are point reflections of each other about (222.8325,
        // 403.7625). Each pair of matching points averages to that centre. For example, the end of
        // this subpath's first straight line (222.389, 392.861) pairs with the other subpath's
        // (223.276, 414.663), and this start pairs with that one's (223.621, 394.507). Editing one
        // half keeps the symmetry only if its twin is changed to match.
        operators.Add(new DraneZo.Operators.MoveTo(222.044 + offsetX, 413.018 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(220.737 + offsetX, 412.52 + offsetY, 220.639 + offsetX, 411.678 + offsetY, 220.651 + offsetX, 410.978 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(220.899 + offsetX, 396.476 + offsetY));
        // This curve ends 1.462 right of the previous line's end (222.361 against 220.899), which
        // makes a short flared foot before the edge steps out.
        operators.Add(new DraneZo.Operators.CurveTo(220.911 + offsetX, 395.776 + offsetY, 221.037 + offsetX, 394.938 + offsetY, 222.361 + offsetX, 394.485 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(222.389 + offsetX, 392.861 + offsetY));
        // Outer side made of two curves that join at (213.496, 403.603), the leftmost point of
        // this subpath. The control points before and after that join, (213.592, 398.031) and
        // (213.401, 409.174), sit on opposite sides of it along nearly one line. This keeps the
        // join smooth; moving only one of them would put a corner there.
        operators.Add(new DraneZo.Operators.CurveTo(216.445 + offsetX, 393.292 + offsetY, 213.592 + offsetX, 398.031 + offsetY, 213.496 + offsetX, 403.603 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(213.401 + offsetX, 409.174 + offsetY, 216.091 + offsetX, 414.008 + offsetY, 222.017 + offsetX, 414.642 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(222.044 + offsetX, 413.018 + offsetY));
        // Twin of the subpath above, turned a half turn about the centre noted there. Its right
        // side bulges out to x 232.264, matching the left twin's 213.401.
        operators.Add(new DraneZo.Operators.MoveTo(223.621 + offsetX, 394.507 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(224.929 + offsetX, 395.005 + offsetY, 225.026 + offsetX, 395.847 + offsetY, 225.014 + offsetX, 396.547 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(224.766 + offsetX, 411.048 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(224.754 + offsetX, 411.748 + offsetY, 224.628 + offsetX, 412.586 + offsetY, 223.304 + offsetX, 413.039 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(223.276 + offsetX, 414.663 + offsetY));
        // These two curves are the point reflections of the outer curves of the left twin, and
        // they join at (232.169, 403.922).
        operators.Add(new DraneZo.Operators.CurveTo(229.221 + offsetX, 414.233 + offsetY, 232.074 + offsetX, 409.493 + offsetY, 232.169 + offsetX, 403.922 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(232.264 + offsetX, 398.351 + offsetY, 229.575 + offsetX, 393.516 + offsetY, 223.649 + offsetX, 392.883 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(223.621 + offsetX, 394.507 + offsetY));
        // Second Fill, after the two reflected subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // This subpath is the first group's first subpath moved by exactly (37.822, 0.647); every
        // pair of matching coordinates differs by those amounts. 0.647 / 37.822 is about 0.0171,
        // the slope seen on the straight edges. The copies are separate literals, so a change to
        // one does not carry over to the other.
        operators.Add(new DraneZo.Operators.MoveTo(235.627 + offsetX, 411.318 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(235.61 + offsetX, 412.354 + offsetY, 235.635 + offsetX, 412.522 + offsetY, 234.65 + offsetX, 412.814 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(234.284 + offsetX, 412.919 + offsetY, 234.027 + offsetX, 413.167 + offsetY, 234.021 + offsetX, 413.559 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(234.007 + offsetX, 414.371 + offsetY, 234.93 + offsetX, 414.443 + offsetY, 235.042 + offsetX, 414.445 + offsetY));
        // Matches the first group's straight edge ending at (204.611, 413.924), moved by the same
        // (37.822, 0.647).
        operators.Add(new DraneZo.Operators.LineTo(242.433 + offsetX, 414.571 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(242.737 + offsetX, 396.766 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(242.755 + offsetX, 395.73 + offsetY, 242.73 + offsetX, 395.561 + offsetY, 243.715 + offsetX, 395.27 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(244.081 + offsetX, 395.164 + offsetY, 244.337 + offsetX, 394.917 + offsetY, 244.344 + offsetX, 394.525 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(244.357 + offsetX, 393.713 + offsetY, 243.435 + offsetX, 393.641 + offsetY, 243.323 + offsetX, 393.639 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(235.4 + offsetX, 393.504 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(235.288 + offsetX, 393.502 + offsetY, 234.363 + offsetX, 393.542 + offsetY, 234.349 + offsetX, 394.354 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(234.342 + offsetX, 394.746 + offsetY, 234.59 + offsetX, 395.002 + offsetY, 234.952 + offsetX, 395.12 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(235.927 + offsetX, 395.445 + offsetY, 235.896 + offsetX, 395.613 + offsetY, 235.878 + offsetX, 396.648 + offsetY));
        // Closes on (235.627, 411.318), the first group's (197.805, 410.671) moved by the shift.
        operators.Add(new DraneZo.Operators.LineTo(235.627 + offsetX, 411.318 + offsetY));
        // Second subpath of the third group, with more curves than any other subpath in this
        // method. It closes at (243.692, 414.592).
        operators.Add(new DraneZo.Operators.MoveTo(243.692 + offsetX, 414.592 + offsetY));
        // A line only 0.14 long in x and 0.003 in y leads into the first curve, so that curve
        // starts just past the corner.
        operators.Add(new DraneZo.Operators.LineTo(243.832 + offsetX, 414.595 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(245.652 + offsetX, 414.626 + offsetY, 247.555 + offsetX, 414.715 + offsetY, 249.249 + offsetX, 413.931 + offsetY));
        // This curve ends at (252.183, 409.389), the rightmost point of the upper bulge.
        operators.Add(new DraneZo.Operators.CurveTo(251.14 + offsetX, 413.04 + offsetY, 252.118 + offsetX, 411.516 + offsetY, 252.183 + offsetX, 409.389 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(252.294 + offsetX, 406.17 + offsetY, 250.19 + offsetX, 404.734 + offsetY, 247.346 + offsetX, 404.013 + offsetY));
        // A straight piece only 0.056 long, from (247.346, 404.013) to (247.347, 403.957). It
        // joins two curves at a point where they meet at an angle. Several other 0.056 segments
        // further down do the same job, and removing one would join the curves on either side
        // directly.
        operators.Add(new DraneZo.Operators.LineTo(247.347 + offsetX, 403.957 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(249.845 + offsetX, 403.636 + offsetY, 252.237 + offsetX, 402.949 + offsetY, 252.343 + offsetX, 399.982 + offsetY));
        // Short straight run down to y 397.519. The next four curves then make a small hook that
        // reaches x 254.709 before turning back left.
        operators.Add(new DraneZo.Operators.LineTo(252.385 + offsetX, 397.519 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(252.39 + offsetX, 397.267 + offsetY, 252.315 + offsetX, 396.706 + offsetY, 252.679 + offsetX, 396.712 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(253.127 + offsetX, 396.719 + offsetY, 253.197 + offsetX, 397.533 + offsetY, 253.869 + offsetX, 397.544 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(254.233 + offsetX, 397.55 + offsetY, 254.688 + offsetX, 397.138 + offsetY, 254.695 + offsetX, 396.746 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(254.709 + offsetX, 395.934 + offsetY, 253.803 + offsetX, 394.883 + offsetY, 253.195 + offsetX, 394.396 + offsetY));
        // From here the path runs back leftward along the bottom, through (250.049, 393.334) and
        // (246.865, 394.456).
        operators.Add(new DraneZo.Operators.CurveTo(252.257 + offsetX, 393.596 + offsetY, 251.253 + offsetX, 393.355 + offsetY, 250.049 + offsetX, 393.334 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(248.845 + offsetX, 393.314 + offsetY, 247.748 + offsetX, 393.603 + offsetY, 246.865 + offsetX, 394.456 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(245.868 + offsetX, 395.447 + offsetY, 245.707 + offsetX, 396.676 + offsetY, 245.684 + offsetX, 397.992 + offsetY));
        // Straight edge from y 397.992 up to 399.896, on the inner side of the shape.
        operators.Add(new DraneZo.Operators.LineTo(245.652 + offsetX, 399.896 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(245.63 + offsetX, 401.184 + offsetY, 245.575 + offsetX, 402.751 + offsetY, 243.892 + offsetX, 402.89 + offsetY));
        // Line from (243.892, 402.89) to (243.864, 404.542), 1.652 long in y. The curve after it
        // starts the upper inner edge.
        operators.Add(new DraneZo.Operators.LineTo(243.864 + offsetX, 404.542 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(245.374 + offsetX, 404.708 + offsetY, 245.554 + offsetX, 405.635 + offsetY, 245.53 + offsetX, 407.007 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(245.473 + offsetX, 410.394 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(245.448 + offsetX, 411.794 + offsetY, 245.129 + offsetX, 412.461 + offsetY, 243.721 + offsetX, 412.941 + offsetY));
        // Closes back at (243.692, 414.592) from (243.721, 412.941).
        operators.Add(new DraneZo.Operators.LineTo(243.692 + offsetX, 414.592 + offsetY));
        // Third Fill, after the copied bar and the curved subpath beside it.
        operators.Add(new DraneZo.Operators.Fill());
        // Fourth group: three subpaths. This one closes at (275.012, 415.548) with a 1.623-long
        // line from (275.04, 413.925).
        operators.Add(new DraneZo.Operators.MoveTo(275.012 + offsetX, 415.548 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(276.049 + offsetX, 415.538 + offsetY, 278.223 + offsetX, 414.483 + offsetY, 278.951 + offsetX, 414.496 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(279.371 + offsetX, 414.503 + offsetY, 279.536 + offsetX, 414.674 + offsetY, 279.698 + offsetX, 415.04 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(279.859 + offsetX, 415.407 + offsetY, 280.051 + offsetX, 415.634 + offsetY, 280.443 + offsetX, 415.641 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(281.339 + offsetX, 415.657 + offsetY, 281.354 + offsetX, 414.789 + offsetY, 281.357 + offsetX, 414.649 + offsetY));
        // Line from y 414.649 down to 408.154, 6.495 long. It is the straight back of this small
        // shape.
        operators.Add(new DraneZo.Operators.LineTo(281.468 + offsetX, 408.154 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(281.47 + offsetX, 408.014 + offsetY, 281.485 + offsetX, 407.146 + offsetY, 280.589 + offsetX, 407.131 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(280.001 + offsetX, 407.12 + offsetY, 279.657 + offsetX, 407.591 + offsetY, 279.536 + offsetX, 408.121 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(279.021 + offsetX, 410.38 + offsetY, 277.656 + offsetX, 413.269 + offsetY, 275.04 + offsetX, 413.925 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(275.012 + offsetX, 415.548 + offsetY));
        // This subpath is the only one in the group that closes with a CurveTo instead of a
        // LineTo. The curve that follows its straight line ends exactly at the start (280.789,
        // 400.357).
        operators.Add(new DraneZo.Operators.MoveTo(280.789 + offsetX, 400.357 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(281.321 + offsetX, 400.366 + offsetY, 281.636 + offsetX, 399.923 + offsetY, 281.645 + offsetX, 399.42 + offsetY));
        // The sweep from (281.645, 399.42) left to (275.385, 393.768) passes through control
        // points at x 281.628 and 278.298.
        operators.Add(new DraneZo.Operators.CurveTo(281.628 + offsetX, 397.123 + offsetY, 278.298 + offsetX, 393.706 + offsetY, 275.385 + offsetX, 393.768 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(275.357 + offsetX, 395.392 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(277.504 + offsetX, 395.904 + offsetY, 279.3 + offsetX, 397.363 + offsetY, 279.88 + offsetX, 399.445 + offsetY));
        // Ends on (280.789, 400.357), the MoveTo point, so no closing LineTo is needed.
        operators.Add(new DraneZo.Operators.CurveTo(280.04 + offsetX, 399.924 + offsetY, 280.201 + offsetX, 400.347 + offsetY, 280.789 + offsetX, 400.357 + offsetY));
        // Third subpath of the group. It runs from (274.125, 393.746) round to x 264.764 and back
        // up to y 415.527.
        operators.Add(new DraneZo.Operators.MoveTo(274.125 + offsetX, 393.746 + offsetY));
        // The two large curves meet at (264.874, 404.117). There the control points (264.972,
        // 398.378) and (264.764, 410.585) lie on opposite sides, along nearly one line, so the
        // join is smooth.
        operators.Add(new DraneZo.Operators.CurveTo(267.964 + offsetX, 393.753 + offsetY, 264.972 + offsetX, 398.378 + offsetY, 264.874 + offsetX, 404.117 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(264.764 + offsetX, 410.585 + offsetY, 268.325 + offsetX, 415.238 + offsetY, 273.753 + offsetX, 415.527 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(273.78 + offsetX, 413.903 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(272.441 + offsetX, 413.6 + offsetY, 272.013 + offsetX, 412.445 + offsetY, 272.033 + offsetX, 411.269 + offsetY));
        // Inner straight edge from y 411.269 down to 397.999, 13.27 long.
        operators.Add(new DraneZo.Operators.LineTo(272.26 + offsetX, 397.999 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(272.28 + offsetX, 396.823 + offsetY, 272.748 + offsetX, 395.683 + offsetY, 274.097 + offsetX, 395.37 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(274.125 + offsetX, 393.746 + offsetY));
        // Fourth Fill, after the three subpaths opened at (275.012, 415.548), (280.789, 400.357)
        // and (274.125, 393.746).
        operators.Add(new DraneZo.Operators.Fill());
        // Fifth group: the second group moved by exactly (69.737, 1.193); each coordinate differs
        // by those amounts. 1.193 / 69.737 is about 0.0171, the same slope as the shift between
        // the earlier copies. The half-turn symmetry carries over, so the centre moves to about
        // (292.5695, 404.9555).
        operators.Add(new DraneZo.Operators.MoveTo(291.781 + offsetX, 414.211 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(290.474 + offsetX, 413.713 + offsetY, 290.376 + offsetX, 412.871 + offsetY, 290.388 + offsetX, 412.171 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(290.636 + offsetX, 397.669 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(290.648 + offsetX, 396.969 + offsetY, 290.774 + offsetX, 396.131 + offsetY, 292.098 + offsetX, 395.678 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(292.126 + offsetX, 394.054 + offsetY));
        // Matches the second group's curve through (216.445, 393.292), moved by (69.737, 1.193).
        operators.Add(new DraneZo.Operators.CurveTo(286.182 + offsetX, 394.485 + offsetY, 283.328 + offsetX, 399.224 + offsetY, 283.233 + offsetX, 404.796 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(283.138 + offsetX, 410.367 + offsetY, 285.827 + offsetX, 415.201 + offsetY, 291.753 + offsetX, 415.835 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(291.781 + offsetX, 414.211 + offsetY));
        // Half-turn twin of the subpath above, as in the second group.
        operators.Add(new DraneZo.Operators.MoveTo(293.358 + offsetX, 395.699 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(294.666 + offsetX, 396.198 + offsetY, 294.763 + offsetX, 397.04 + offsetY, 294.751 + offsetX, 397.74 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(294.503 + offsetX, 412.241 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(294.491 + offsetX, 412.941 + offsetY, 294.365 + offsetX, 413.779 + offsetY, 293.041 + offsetX, 414.233 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(293.013 + offsetX, 415.856 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(298.957 + offsetX, 415.426 + offsetY, 301.811 + offsetX, 410.686 + offsetY, 301.906 + offsetX, 405.115 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(302.001 + offsetX, 399.544 + offsetY, 299.312 + offsetX, 394.709 + offsetY, 293.386 + offsetX, 394.076 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(293.358 + offsetX, 395.699 + offsetY));
        // Fifth Fill, after the second pair of reflected subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        operators.Add(new DraneZo.Operators.MoveTo(305.964 + offsetX, 408.573 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(306.02 + offsetX, 408.574 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(307.666 + offsetX, 403.981 + offsetY));
        // Line from y 403.981 to 399.166. The curve after it ends at (310.05, 395.593), the right
        // end of the short base.
        operators.Add(new DraneZo.Operators.LineTo(307.749 + offsetX, 399.166 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(308.256 + offsetX, 395.674 + offsetY, 310.029 + offsetX, 396.797 + offsetY, 310.05 + offsetX, 395.593 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(310.065 + offsetX, 394.725 + offsetY, 308.916 + offsetX, 394.762 + offsetY, 308.608 + offsetX, 394.756 + offsetY));
        // Flat base from x 308.608 to 305.417, 3.191 long.
        operators.Add(new DraneZo.Operators.LineTo(305.417 + offsetX, 394.702 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.109 + offsetX, 394.696 + offsetY, 303.962 + offsetX, 394.621 + offsetY, 303.947 + offsetX, 395.489 + offsetY));
        // This curve climbs back from y 395.489 to 399.138. The closing line then rises 9.435 to
        // the start.
        operators.Add(new DraneZo.Operators.CurveTo(303.927 + offsetX, 396.692 + offsetY, 305.737 + offsetX, 395.631 + offsetY, 306.125 + offsetX, 399.138 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(305.964 + offsetX, 408.573 + offsetY));
        // Second subpath: a bar with curved corners. It starts at the top-left corner, whereas the
        // first group's bar started on a corner curve, so its operators come in a different order.
        operators.Add(new DraneZo.Operators.MoveTo(317.405 + offsetX, 415.853 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(324.796 + offsetX, 415.98 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(324.908 + offsetX, 415.982 + offsetY, 325.832 + offsetX, 415.942 + offsetY, 325.846 + offsetX, 415.13 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(325.853 + offsetX, 414.738 + offsetY, 325.605 + offsetX, 414.482 + offsetY, 325.243 + offsetX, 414.363 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(324.269 + offsetX, 414.039 + offsetY, 324.299 + offsetX, 413.871 + offsetY, 324.317 + offsetX, 412.835 + offsetY));
        // Long edge from y 412.835 down to 398.166, 14.669 long.
        operators.Add(new DraneZo.Operators.LineTo(324.568 + offsetX, 398.166 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(324.586 + offsetX, 397.13 + offsetY, 324.561 + offsetX, 396.961 + offsetY, 325.546 + offsetX, 396.67 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(325.912 + offsetX, 396.564 + offsetY, 326.168 + offsetX, 396.317 + offsetY, 326.175 + offsetX, 395.925 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(326.189 + offsetX, 395.113 + offsetY, 325.266 + offsetX, 395.041 + offsetY, 325.154 + offsetX, 395.039 + offsetY));
        // Bottom edge from x 325.154 back to 317.231, 7.923 in x and 0.135 in y, the same as the
        // first group's bottom edge.
        operators.Add(new DraneZo.Operators.LineTo(317.231 + offsetX, 394.904 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(317.119 + offsetX, 394.902 + offsetY, 316.194 + offsetX, 394.942 + offsetY, 316.18 + offsetX, 395.754 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(316.173 + offsetX, 396.146 + offsetY, 316.421 + offsetX, 396.402 + offsetY, 316.783 + offsetX, 396.52 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(317.758 + offsetX, 396.845 + offsetY, 317.727 + offsetX, 397.013 + offsetY, 317.709 + offsetX, 398.048 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(317.405 + offsetX, 415.853 + offsetY));
        // Third subpath, mostly straight lines. It starts at (304.667, 415.636) and closes on that
        // point with a curve instead of a line.
        operators.Add(new DraneZo.Operators.MoveTo(304.667 + offsetX, 415.636 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(311.778 + offsetX, 415.757 + offsetY));
        // Diagonal from (311.778, 415.757) to (314.92, 407.214). The next four points alternate
        // between steps of 0.056 in x and longer steps.
        operators.Add(new DraneZo.Operators.LineTo(314.92 + offsetX, 407.214 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(314.976 + offsetX, 407.215 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(316.156 + offsetX, 411.884 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(316.212 + offsetX, 411.885 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(316.299 + offsetX, 406.789 + offsetY));
        // Long diagonal down to (312.947, 394.831). The following 0.811 flat step leads into
        // another long diagonal back up to (305.988, 412.046).
        operators.Add(new DraneZo.Operators.LineTo(312.947 + offsetX, 394.831 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(312.136 + offsetX, 394.817 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(305.988 + offsetX, 412.046 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.841 + offsetX, 412.463 + offsetY, 305.694 + offsetX, 412.881 + offsetY, 305.464 + offsetX, 413.241 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.205 + offsetX, 413.657 + offsetY, 305.087 + offsetX, 413.991 + offsetY, 304.61 + offsetX, 414.01 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(304.274 + offsetX, 414.033 + offsetY, 303.517 + offsetX, 414.076 + offsetY, 303.506 + offsetX, 414.748 + offsetY));
        // Ends exactly on the MoveTo point (304.667, 415.636).
        operators.Add(new DraneZo.Operators.CurveTo(303.491 + offsetX, 415.616 + offsetY, 304.331 + offsetX, 415.63 + offsetY, 304.667 + offsetX, 415.636 + offsetY));
        // Sixth Fill, after the three subpaths opened at (305.964, 408.573), (317.405, 415.853)
        // and (304.667, 415.636).
        operators.Add(new DraneZo.Operators.Fill());
        // Seventh group: nearly the sixth group moved by (24.608, 0.421). A few coordinates differ
        // from an exact shift by 0.001; for example, 332.275 - 307.666 gives 24.609. The copies
        // are therefore close but not exact translations, and a change to one must be repeated by
        // hand in the other.
        operators.Add(new DraneZo.Operators.MoveTo(330.572 + offsetX, 408.994 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(330.628 + offsetX, 408.995 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(332.275 + offsetX, 404.402 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(332.357 + offsetX, 399.587 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(332.865 + offsetX, 396.095 + offsetY, 334.638 + offsetX, 397.218 + offsetY, 334.658 + offsetX, 396.014 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(334.673 + offsetX, 395.146 + offsetY, 333.524 + offsetX, 395.182 + offsetY, 333.216 + offsetX, 395.177 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(330.025 + offsetX, 395.123 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(329.717 + offsetX, 395.117 + offsetY, 328.57 + offsetX, 395.042 + offsetY, 328.555 + offsetX, 395.91 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(328.535 + offsetX, 397.113 + offsetY, 330.345 + offsetX, 396.052 + offsetY, 330.733 + offsetX, 399.559 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(330.572 + offsetX, 408.994 + offsetY));
        // Copy of the bar that starts at the top-left corner, moved by about (24.608, 0.421).
        operators.Add(new DraneZo.Operators.MoveTo(342.013 + offsetX, 416.274 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(349.404 + offsetX, 416.401 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(349.516 + offsetX, 416.403 + offsetY, 350.44 + offsetX, 416.363 + offsetY, 350.454 + offsetX, 415.551 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(350.461 + offsetX, 415.159 + offsetY, 350.213 + offsetX, 414.902 + offsetY, 349.851 + offsetX, 414.784 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(348.877 + offsetX, 414.46 + offsetY, 348.908 + offsetX, 414.292 + offsetY, 348.925 + offsetX, 413.256 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(349.176 + offsetX, 398.587 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(349.194 + offsetX, 397.551 + offsetY, 349.169 + offsetX, 397.382 + offsetY, 350.154 + offsetX, 397.091 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(350.52 + offsetX, 396.985 + offsetY, 350.776 + offsetX, 396.738 + offsetY, 350.783 + offsetX, 396.346 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(350.797 + offsetX, 395.534 + offsetY, 349.874 + offsetX, 395.462 + offsetY, 349.762 + offsetX, 395.46 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(341.839 + offsetX, 395.325 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(341.727 + offsetX, 395.323 + offsetY, 340.802 + offsetX, 395.363 + offsetY, 340.788 + offsetX, 396.175 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(340.782 + offsetX, 396.567 + offsetY, 341.029 + offsetX, 396.823 + offsetY, 341.391 + offsetX, 396.941 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(342.366 + offsetX, 397.266 + offsetY, 342.335 + offsetX, 397.434 + offsetY, 342.317 + offsetX, 398.469 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(342.013 + offsetX, 416.274 + offsetY));
        // Copy of the mostly straight subpath. It also closes with a curve back to its start
        // (329.275, 416.057).
        operators.Add(new DraneZo.Operators.MoveTo(329.275 + offsetX, 416.057 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(336.386 + offsetX, 416.178 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(339.528 + offsetX, 407.635 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(339.584 + offsetX, 407.636 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(340.765 + offsetX, 412.305 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(340.821 + offsetX, 412.306 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(340.908 + offsetX, 407.21 + offsetY));
        // Matches the sixth group's long diagonal: 337.556 here against 312.947 there, 24.609
        // apart instead of 24.608.
        operators.Add(new DraneZo.Operators.LineTo(337.556 + offsetX, 395.251 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(336.744 + offsetX, 395.238 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(330.596 + offsetX, 412.467 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(330.449 + offsetX, 412.884 + offsetY, 330.302 + offsetX, 413.302 + offsetY, 330.072 + offsetX, 413.662 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(329.813 + offsetX, 414.078 + offsetY, 329.695 + offsetX, 414.412 + offsetY, 329.219 + offsetX, 414.431 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(328.882 + offsetX, 414.454 + offsetY, 328.125 + offsetX, 414.497 + offsetY, 328.114 + offsetX, 415.169 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(328.099 + offsetX, 416.037 + offsetY, 328.939 + offsetX, 416.051 + offsetY, 329.275 + offsetX, 416.057 + offsetY));
        // Seventh Fill, after the copied three subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Eighth group: four subpaths, the most of any group. The first three operators trace top,
        // right and bottom edges: (353.631, 416.473) to (361.022, 416.6) to (361.38, 395.659) to
        // (353.989, 395.533). Only the left side has curved corners.
        operators.Add(new DraneZo.Operators.MoveTo(353.631 + offsetX, 416.473 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(361.022 + offsetX, 416.6 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(361.38 + offsetX, 395.659 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(353.989 + offsetX, 395.533 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(353.877 + offsetX, 395.531 + offsetY, 352.952 + offsetX, 395.571 + offsetY, 352.938 + offsetX, 396.383 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(352.932 + offsetX, 396.775 + offsetY, 353.179 + offsetX, 397.031 + offsetY, 353.542 + offsetX, 397.149 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(354.516 + offsetX, 397.474 + offsetY, 354.485 + offsetX, 397.641 + offsetY, 354.467 + offsetX, 398.677 + offsetY));
        // Left edge from y 398.677 up to 413.347, 14.67 long.
        operators.Add(new DraneZo.Operators.LineTo(354.217 + offsetX, 413.347 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(354.199 + offsetX, 414.383 + offsetY, 354.224 + offsetX, 414.551 + offsetY, 353.239 + offsetX, 414.842 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(352.873 + offsetX, 414.948 + offsetY, 352.617 + offsetX, 415.196 + offsetY, 352.61 + offsetX, 415.588 + offsetY));
        // Ends on the start (353.631, 416.473), closing this subpath with a curve.
        operators.Add(new DraneZo.Operators.CurveTo(352.596 + offsetX, 416.4 + offsetY, 353.519 + offsetX, 416.471 + offsetY, 353.631 + offsetX, 416.473 + offsetY));
        // The first group's second subpath moved by about (156.412, 2.676). 2.676 / 156.412 is
        // about 0.0171, the same slope as the other shifts. Individual coordinates may differ from
        // an exact shift by 0.001; for example, 368.622 - 212.211 gives 156.411.
        operators.Add(new DraneZo.Operators.MoveTo(362.282 + offsetX, 416.621 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(368.525 + offsetX, 416.728 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(368.622 + offsetX, 411.045 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(368.624 + offsetX, 410.905 + offsetY, 368.605 + offsetX, 410.373 + offsetY, 367.766 + offsetX, 410.358 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(367.29 + offsetX, 410.35 + offsetY, 367.145 + offsetX, 410.628 + offsetY, 366.998 + offsetX, 411.045 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(366.231 + offsetX, 413.3 + offsetY, 364.78 + offsetX, 414.648 + offsetY, 362.31 + offsetX, 414.997 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(362.282 + offsetX, 416.621 + offsetY));
        // Fourth subpath of the group. It has one curved side and three straight lines: down to
        // (369.079, 395.791), across to (362.64, 395.681), and up 1.623 to the start.
        operators.Add(new DraneZo.Operators.MoveTo(362.612 + offsetX, 397.304 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(364.875 + offsetX, 397.623 + offsetY, 366.584 + offsetX, 399.193 + offsetY, 367.302 + offsetX, 401.445 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(367.491 + offsetX, 401.868 + offsetY, 367.651 + offsetX, 402.319 + offsetY, 368.155 + offsetX, 402.328 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(369.051 + offsetX, 402.343 + offsetY, 368.981 + offsetX, 401.502 + offsetY, 368.983 + offsetX, 401.39 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(369.079 + offsetX, 395.791 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(362.64 + offsetX, 395.681 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(362.612 + offsetX, 397.304 + offsetY));
        // The first group's third subpath moved by the same (156.412, 2.676). It starts at
        // (362.442, 407.271) against (206.03, 404.595).
        operators.Add(new DraneZo.Operators.MoveTo(362.442 + offsetX, 407.271 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(363.612 + offsetX, 407.599 + offsetY, 364.125 + offsetX, 408.7 + offsetY, 364.359 + offsetX, 409.768 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(364.491 + offsetX, 410.246 + offsetY, 364.651 + offsetX, 410.697 + offsetY, 365.239 + offsetX, 410.707 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(366.107 + offsetX, 410.722 + offsetY, 365.984 + offsetX, 409.712 + offsetY, 365.988 + offsetX, 409.488 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(366.092 + offsetX, 403.441 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(366.095 + offsetX, 403.217 + offsetY, 366.253 + offsetX, 402.211 + offsetY, 365.385 + offsetX, 402.196 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(364.797 + offsetX, 402.186 + offsetY, 364.621 + offsetX, 402.631 + offsetY, 364.473 + offsetX, 403.105 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(364.203 + offsetX, 404.164 + offsetY, 363.652 + offsetX, 405.247 + offsetY, 362.471 + offsetX, 405.535 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(362.442 + offsetX, 407.271 + offsetY));
        // Eighth Fill, after the four subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Ninth group: three subpaths. This one follows the pattern of the sixth and seventh
        // groups' first subpaths, but the line after the 0.056 step is shorter: 2.773 in y instead
        // of 4.593.
        operators.Add(new DraneZo.Operators.MoveTo(373.29 + offsetX, 411.545 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(373.346 + offsetX, 411.546 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(374.961 + offsetX, 408.773 + offsetY));
        // Line from y 408.773 down to 400.319, 8.454 long, before the curved base.
        operators.Add(new DraneZo.Operators.LineTo(375.106 + offsetX, 400.319 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(375.614 + offsetX, 396.827 + offsetY, 377.387 + offsetX, 397.949 + offsetY, 377.407 + offsetX, 396.745 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(377.422 + offsetX, 395.878 + offsetY, 376.273 + offsetX, 395.914 + offsetY, 375.966 + offsetX, 395.909 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(372.774 + offsetX, 395.854 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(372.466 + offsetX, 395.849 + offsetY, 371.319 + offsetX, 395.773 + offsetY, 371.304 + offsetX, 396.641 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(371.284 + offsetX, 397.845 + offsetY, 373.094 + offsetX, 396.784 + offsetY, 373.482 + offsetX, 400.291 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(373.29 + offsetX, 411.545 + offsetY));
        // Second subpath: a small foot with curved ends. It starts at (386.248, 411.963) and
        // closes back there with a 3.976 line up from (386.316, 407.987).
        operators.Add(new DraneZo.Operators.MoveTo(386.248 + offsetX, 411.963 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(386.18 + offsetX, 415.966 + offsetY, 383.902 + offsetX, 414.863 + offsetY, 383.88 + offsetX, 416.151 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(383.867 + offsetX, 416.934 + offsetY, 384.79 + offsetX, 417.006 + offsetY, 385.07 + offsetX, 417.011 + offsetY));
        // Flat top from x 385.07 to 388.877, 3.807 long.
        operators.Add(new DraneZo.Operators.LineTo(388.877 + offsetX, 417.076 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(389.157 + offsetX, 417.081 + offsetY, 390.082 + offsetX, 417.041 + offsetY, 390.095 + offsetX, 416.257 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(390.117 + offsetX, 414.969 + offsetY, 387.804 + offsetX, 415.994 + offsetY, 387.872 + offsetX, 411.99 + offsetY));
        // Line from y 411.99 down to 405.187. A 0.056 step and a short diagonal then lead back to
        // the start.
        operators.Add(new DraneZo.Operators.LineTo(387.988 + offsetX, 405.187 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(387.932 + offsetX, 405.186 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(386.316 + offsetX, 407.987 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(386.248 + offsetX, 411.963 + offsetY));
        // Third subpath: a slanted band. It goes straight down, across, and then along a long
        // diagonal.
        operators.Add(new DraneZo.Operators.MoveTo(388.028 + offsetX, 402.892 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(388.144 + offsetX, 396.117 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(383.972 + offsetX, 396.046 + offsetY));
        // Diagonal from (383.972, 396.046) to (373.424, 413.535): -10.548 in x and 17.489 in y.
        // The closing line from (379.639, 416.918) back to the start runs parallel to it.
        operators.Add(new DraneZo.Operators.LineTo(373.424 + offsetX, 413.535 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(372.962 + offsetX, 414.312 + offsetY, 372.815 + offsetX, 414.729 + offsetY, 371.886 + offsetX, 415.021 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(371.407 + offsetX, 415.181 + offsetY, 371.042 + offsetX, 415.287 + offsetY, 371.031 + offsetX, 415.903 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(371.017 + offsetX, 416.743 + offsetY, 371.857 + offsetX, 416.757 + offsetY, 372.444 + offsetX, 416.795 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(379.639 + offsetX, 416.918 + offsetY));
        // Closes at (388.028, 402.892), the MoveTo point.
        operators.Add(new DraneZo.Operators.LineTo(388.028 + offsetX, 402.892 + offsetY));
        // Ninth Fill, after the three subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Tenth group: three subpaths. This one shares its right side, its bottom corners and its
        // bottom edge with the first group's first subpath, moved by (199.216, 3.408); 404.131
        // against 204.915 and 399.527 against 396.119 show this. Its left side runs straight up to
        // the top edge instead of ending in the three corner curves.
        operators.Add(new DraneZo.Operators.MoveTo(396.968 + offsetX, 417.215 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(403.827 + offsetX, 417.332 + offsetY));
        // Long edge from y 417.332 down to 399.527, 17.805 long, the same length as the first
        // group's matching edge.
        operators.Add(new DraneZo.Operators.LineTo(404.131 + offsetX, 399.527 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(404.149 + offsetX, 398.491 + offsetY, 404.124 + offsetX, 398.323 + offsetY, 405.109 + offsetX, 398.031 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(405.475 + offsetX, 397.926 + offsetY, 405.731 + offsetX, 397.678 + offsetY, 405.738 + offsetX, 397.286 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(405.752 + offsetX, 396.474 + offsetY, 404.829 + offsetX, 396.402 + offsetY, 404.717 + offsetX, 396.4 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(396.794 + offsetX, 396.265 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(396.682 + offsetX, 396.263 + offsetY, 395.757 + offsetX, 396.303 + offsetY, 395.743 + offsetX, 397.115 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(395.737 + offsetX, 397.507 + offsetY, 395.984 + offsetX, 397.763 + offsetY, 396.346 + offsetX, 397.882 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(397.321 + offsetX, 398.206 + offsetY, 397.29 + offsetX, 398.374 + offsetY, 397.272 + offsetX, 399.409 + offsetY));
        // The left edge rises 17.806 to the start, with no corner curves at the top.
        operators.Add(new DraneZo.Operators.LineTo(396.968 + offsetX, 417.215 + offsetY));
        // Second subpath: a small piece to the right. Its top edge, from (405.087, 417.353) to
        // (409.118, 417.422), runs 4.031 in x and 0.069 in y.
        operators.Add(new DraneZo.Operators.MoveTo(409.229 + offsetX, 410.9 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(409.231 + offsetX, 410.788 + offsetY, 409.159 + offsetX, 410.086 + offsetY, 408.319 + offsetX, 410.072 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(407.536 + offsetX, 410.058 + offsetY, 407.383 + offsetX, 410.784 + offsetY, 407.289 + offsetX, 411.398 + offsetY));
        // This curve ends at (405.114, 415.73). A 1.623 line up to y 417.353 follows.
        operators.Add(new DraneZo.Operators.CurveTo(407.011 + offsetX, 412.878 + offsetY, 406.588 + offsetX, 414.719 + offsetY, 405.114 + offsetX, 415.73 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(405.087 + offsetX, 417.353 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(409.118 + offsetX, 417.422 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(409.229 + offsetX, 410.9 + offsetY));
        // Third subpath: the matching piece to the left. Its top edge also runs 4.031 in x and
        // 0.069 in y, from (391.677, 417.124) to (395.708, 417.193).
        operators.Add(new DraneZo.Operators.MoveTo(391.677 + offsetX, 417.124 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(395.708 + offsetX, 417.193 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(395.736 + offsetX, 415.569 + offsetY));
        // Curves drop from (395.736, 415.569) through (393.711, 411.166) to (392.726, 409.805),
        // the lowest point of this piece.
        operators.Add(new DraneZo.Operators.CurveTo(394.298 + offsetX, 414.509 + offsetY, 393.937 + offsetX, 412.654 + offsetY, 393.711 + offsetX, 411.166 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(393.637 + offsetX, 410.549 + offsetY, 393.51 + offsetX, 409.819 + offsetY, 392.726 + offsetX, 409.805 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(391.886 + offsetX, 409.791 + offsetY, 391.79 + offsetX, 410.489 + offsetY, 391.788 + offsetX, 410.601 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(391.677 + offsetX, 417.124 + offsetY));
        // Tenth and last Fill, so every subpath appended by this method is followed by a Fill. Any
        // operators the caller adds after this call start after this group, not inside it.
        operators.Add(new DraneZo.Operators.Fill());
    }
}
