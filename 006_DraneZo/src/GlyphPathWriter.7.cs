/*
 * Appends one fixed outline, written out as literal coordinates, to a caller's operator list and
 * moves it by an offset the caller picks. The method adds 29 subpaths. Each opens with a MoveTo,
 * goes on with LineTo and CurveTo segments that carry on from where the previous operator ended,
 * and comes back onto its own start point. After each group of one to four subpaths it adds a
 * Fill. Nothing is stored between calls: the list passed in is the only shared data, and each call
 * appends the same operators in the same order after whatever the list already held. Several
 * outlines appear again further on with every coordinate moved by one constant amount, so editing
 * one copy does not change the others.
 */
using System.Collections.Generic;

using DraneZo;

/// <summary>
/// The class declares no fields, so the method keeps nothing from one call to the next. Two threads
/// can still interfere if they pass the same list, because List&lt;T&gt; does not synchronise
/// concurrent Add calls.
/// </summary>
internal static class GlyphPathWriter {
    /// <summary>
    /// Adds every operator to the end of operators, leaving earlier entries in place ahead of the
    /// new ones; it never reads, removes or reorders them. dx is added to each x value and dy to
    /// each y value, shaping points included, so the whole outline moves rigidly with no scaling or
    /// rotation. With dx = 10 and dy = -5, the first MoveTo lands on (214.842, 407.348). A null
    /// list throws NullReferenceException at the first Add, before anything is appended. A NaN or
    /// infinite offset is not checked and spreads into every coordinate.
    /// </summary>
    private static void AppendGlyphOutline5(
        List<Operator> operators,
        double dx,
        double dy
    )
    {
        // First subpath of the first group. Its straight pieces are one long edge and a short step
        // back to this point; everything else is curves. Across all its points x stays within
        // 204.842 to 211.315 and y within 403.92 to 412.456. That keeps it apart from the other
        // two subpaths painted by the same Fill.
        operators.Add(new DraneZo.Operators.MoveTo(204.842 + dx, 412.348 + dy));
        // The three pairs of a CurveTo are two shaping points and then the end point. The second
        // subpath shows this order: its last curve ends exactly on its own MoveTo point. Here the
        // segment runs from (204.842, 412.348) to (208.781, 411.295), bent by (205.878, 412.338)
        // and (208.053, 411.283).
        operators.Add(
            new DraneZo.Operators.CurveTo(
                205.878 + dx,
                412.338 + dy,
                208.053 + dx,
                411.283 + dy,
                208.781 + dx,
                411.295 + dy
            )
        );
        // A joint between curves stays smooth when the incoming shaping point, the joint and the
        // outgoing shaping point lie on one line. Here (208.053, 411.283), (208.781, 411.295) and
        // (209.201, 411.302) rise 0.012 over 0.728 and 0.007 over 0.42, both about 0.0166 per
        // unit. Moving one of these points without the other puts a kink at the joint. Every value
        // added here also needs its own + dx or + dy, or that point stays put when the caller
        // moves the rest.
        operators.Add(
            new DraneZo.Operators.CurveTo(
                209.201 + dx,
                411.302 + dy,
                209.366 + dx,
                411.473 + dy,
                209.527 + dx,
                411.84 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                209.689 + dx,
                412.207 + dy,
                209.881 + dx,
                412.434 + dy,
                210.273 + dx,
                412.441 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                211.169 + dx,
                412.456 + dy,
                211.184 + dx,
                411.588 + dy,
                211.186 + dx,
                411.448 + dy
            )
        );
        // Nearly parallel to the y axis: x moves 0.111 while y drops 6.495, from 411.448 to
        // 404.953. The curves on either side end and begin on exactly these two points, so moving
        // one end of this edge means moving the matching curve end as well.
        operators.Add(new DraneZo.Operators.LineTo(211.297 + dx, 404.953 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                211.3 + dx,
                404.813 + dy,
                211.315 + dx,
                403.945 + dy,
                210.419 + dx,
                403.93 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                209.831 + dx,
                403.92 + dy,
                209.487 + dx,
                404.39 + dy,
                209.366 + dx,
                404.92 + dy
            )
        );
        // The longest curve of this subpath. It sweeps from (209.366, 404.92) to (204.87,
        // 410.724), 4.496 back in x and 5.804 on in y, which brings the outline within a short
        // step of its start.
        operators.Add(
            new DraneZo.Operators.CurveTo(
                208.851 + dx,
                407.18 + dy,
                207.485 + dx,
                410.069 + dy,
                204.87 + dx,
                410.724 + dy
            )
        );
        // Closes the subpath with a step of 1.624 in y and 0.028 in x, ending on the exact MoveTo
        // values. A step of this size recurs in most of the nearby subpaths. If the start point
        // changes, this end point must change with it, or the two no longer meet.
        operators.Add(new DraneZo.Operators.LineTo(204.842 + dx, 412.348 + dy));
        // Second subpath, started without a Fill in between, so it is painted together with the
        // first. It has no closing LineTo; its last CurveTo lands on this point instead. All its y
        // values lie between 390.505 and 397.166, below the first subpath's smallest y of 403.92,
        // so the two cannot overlap.
        operators.Add(new DraneZo.Operators.MoveTo(210.619 + dx, 397.157 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                211.15 + dx,
                397.166 + dy,
                211.466 + dx,
                396.723 + dy,
                211.475 + dx,
                396.219 + dy
            )
        );
        // The widest curve here, running from (211.475, 396.219) to (205.214, 390.567). Its first
        // shaping point differs from the start by only 0.017 in x, so the curve leaves the joint
        // running almost parallel to the y axis.
        operators.Add(
            new DraneZo.Operators.CurveTo(
                211.458 + dx,
                393.922 + dy,
                208.128 + dx,
                390.505 + dy,
                205.214 + dx,
                390.567 + dy
            )
        );
        // A straight step of 1.624 in y. It is the same size as the first subpath's closing step
        // and links the outer curve to the inner curve that runs back.
        operators.Add(new DraneZo.Operators.LineTo(205.187 + dx, 392.191 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                207.334 + dx,
                392.704 + dy,
                209.13 + dx,
                394.163 + dy,
                209.71 + dx,
                396.245 + dy
            )
        );
        // Lands exactly on the MoveTo point, so this curve, not a LineTo, closes the subpath.
        // Changing its last pair without the MoveTo leaves the two ends apart.
        operators.Add(
            new DraneZo.Operators.CurveTo(
                209.87 + dx,
                396.724 + dy,
                210.031 + dx,
                397.147 + dy,
                210.619 + dx,
                397.157 + dy
            )
        );
        // Third subpath of the group. One of its shaping points, at x 194.593, is the smallest x
        // anywhere in the method. Its largest x, 203.955, is still short of the 204.842 where the
        // first subpath starts, so none of the three subpaths sharing the coming Fill overlap.
        operators.Add(new DraneZo.Operators.MoveTo(203.955 + dx, 390.546 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                197.794 + dx,
                390.552 + dy,
                194.802 + dx,
                395.178 + dy,
                194.704 + dx,
                400.917 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                194.593 + dx,
                407.384 + dy,
                198.154 + dx,
                412.037 + dy,
                203.582 + dx,
                412.326 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(203.61 + dx, 410.703 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                202.271 + dx,
                410.4 + dy,
                201.843 + dx,
                409.244 + dy,
                201.863 + dx,
                408.068 + dy
            )
        );
        // Long straight edge: 13.27 in y for 0.227 in x, between the two curves that round its
        // ends. The straight steps before and after this pair of curves are each 1.623, matching
        // the steps in the first two subpaths.
        operators.Add(new DraneZo.Operators.LineTo(202.09 + dx, 394.798 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                202.11 + dx,
                393.623 + dy,
                202.577 + dx,
                392.482 + dy,
                203.927 + dx,
                392.169 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(203.955 + dx, 390.546 + dy));
        // Paints the three subpaths above as one group. Any subpath added between the first MoveTo
        // and this point joins that group. Moving this Fill further down would pull the next
        // group's subpaths into it.
        operators.Add(new DraneZo.Operators.Fill());
        // Fourth subpath, first of the second group. The fifth subpath is this one turned half a
        // turn about (222.3995, 401.755): for every point here, the matching point there is its
        // reflection through that centre, to within 0.001. For example, (220.466, 394.469) here
        // pairs with (224.333, 409.041) there. Edit both together to keep that symmetry.
        operators.Add(new DraneZo.Operators.MoveTo(221.611 + dx, 411.011 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                220.303 + dx,
                410.512 + dy,
                220.206 + dx,
                409.67 + dy,
                220.218 + dx,
                408.97 + dy
            )
        );
        // Straight edge of 14.501 in y and 0.248 in x, joining two curves. Each curve turns the
        // outline through a short radius at one end.
        operators.Add(new DraneZo.Operators.LineTo(220.466 + dx, 394.469 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                220.478 + dx,
                393.769 + dy,
                220.604 + dx,
                392.931 + dy,
                221.928 + dx,
                392.478 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(221.956 + dx, 390.854 + dy));
        // Together with the next curve, this forms the wide side of the subpath, reaching x
        // 213.063 at y 401.595. The shaping points on either side of that joint, (213.158,
        // 396.024) and (212.968, 407.166), sit at equal steps of (-0.095, 5.571) through it, so
        // the turn there stays smooth.
        operators.Add(
            new DraneZo.Operators.CurveTo(
                216.012 + dx,
                391.284 + dy,
                213.158 + dx,
                396.024 + dy,
                213.063 + dx,
                401.595 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                212.968 + dx,
                407.166 + dy,
                215.657 + dx,
                412.001 + dy,
                221.583 + dx,
                412.634 + dy
            )
        );
        // Closes with a 1.623 step in y back to the exact start values.
        operators.Add(new DraneZo.Operators.LineTo(221.611 + dx, 411.011 + dy));
        // Fifth subpath, the half-turn copy of the fourth. Its x values start at 222.843, beyond
        // the fourth subpath's largest x of 221.956, so the two subpaths under the next Fill do
        // not overlap.
        operators.Add(new DraneZo.Operators.MoveTo(223.188 + dx, 392.499 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                224.495 + dx,
                392.997 + dy,
                224.593 + dx,
                393.839 + dy,
                224.581 + dx,
                394.539 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(224.333 + dx, 409.041 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                224.321 + dx,
                409.741 + dy,
                224.195 + dx,
                410.579 + dy,
                222.871 + dx,
                411.032 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(222.843 + dx, 412.656 + dy));
        // Mirrors the fourth subpath's wide side. Its joint (231.736, 401.914) is the reflection
        // of (213.063, 401.595) through the shared centre.
        operators.Add(
            new DraneZo.Operators.CurveTo(
                228.787 + dx,
                412.225 + dy,
                231.641 + dx,
                407.486 + dy,
                231.736 + dx,
                401.914 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                231.831 + dx,
                396.343 + dy,
                229.141 + dx,
                391.509 + dy,
                223.215 + dx,
                390.875 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(223.188 + dx, 392.499 + dy));
        // Ends the second group; only the fourth and fifth subpaths belong to it.
        operators.Add(new DraneZo.Operators.Fill());
        // Sixth subpath, first of the third group. The third and eighth groups hold the same three
        // outlines, the later copy moved by about 90.145 in x and 1.542 in y, with a few values
        // off by 0.001. Both copies are written out in full, so a change here has to be repeated
        // there to keep them alike.
        operators.Add(new DraneZo.Operators.MoveTo(235.482 + dx, 407.187 + dy));
        // A LineTo only 0.056 long in x and 0.001 in y. It is part of the shape, and the copy in
        // the eighth group has the same tiny edge. Removing it here alone makes the two copies
        // differ.
        operators.Add(new DraneZo.Operators.LineTo(235.538 + dx, 407.188 + dy));
        operators.Add(new DraneZo.Operators.LineTo(237.154 + dx, 404.416 + dy));
        // Straight run of 8.455 in y and 0.144 in x. It leads into the two curves that round this
        // end of the subpath.
        operators.Add(new DraneZo.Operators.LineTo(237.298 + dx, 395.961 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                237.806 + dx,
                392.469 + dy,
                239.579 + dx,
                393.592 + dy,
                239.6 + dx,
                392.388 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                239.615 + dx,
                391.52 + dy,
                238.466 + dx,
                391.556 + dy,
                238.158 + dx,
                391.551 + dy
            )
        );
        // Straight edge of 3.191 in x and 0.055 in y, between two pairs of curves that round the
        // corners on either side.
        operators.Add(new DraneZo.Operators.LineTo(234.967 + dx, 391.496 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                234.659 + dx,
                391.491 + dy,
                233.512 + dx,
                391.416 + dy,
                233.497 + dx,
                392.283 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                233.476 + dx,
                393.487 + dy,
                235.287 + dx,
                392.426 + dy,
                235.675 + dx,
                395.933 + dy
            )
        );
        // Closes the subpath with an edge of 11.254 in y and 0.193 in x back to the start values.
        operators.Add(new DraneZo.Operators.LineTo(235.482 + dx, 407.187 + dy));
        // Seventh subpath. After its four curves and one straight edge of 3.808 in x, it comes
        // back through a chain of four LineTo calls: 6.803 in y, a 0.056 step in x, a slanted
        // (-1.616, 2.801), and (-0.068, 3.975) onto this point.
        operators.Add(new DraneZo.Operators.MoveTo(248.441 + dx, 407.605 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                248.372 + dx,
                411.608 + dy,
                246.095 + dx,
                410.505 + dy,
                246.073 + dx,
                411.793 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                246.06 + dx,
                412.577 + dy,
                246.982 + dx,
                412.649 + dy,
                247.262 + dx,
                412.653 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(251.07 + dx, 412.719 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                251.35 + dx,
                412.723 + dy,
                252.275 + dx,
                412.683 + dy,
                252.288 + dx,
                411.899 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                252.31 + dx,
                410.612 + dy,
                249.996 + dx,
                411.636 + dy,
                250.065 + dx,
                407.633 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(250.181 + dx, 400.83 + dy));
        operators.Add(new DraneZo.Operators.LineTo(250.125 + dx, 400.829 + dy));
        operators.Add(new DraneZo.Operators.LineTo(248.509 + dx, 403.63 + dy));
        operators.Add(new DraneZo.Operators.LineTo(248.441 + dx, 407.605 + dy));
        // Eighth subpath. Its two long straight edges are diagonal. From (246.165, 391.688) to
        // (235.616, 409.178) is -10.549 in x and 17.49 in y, about 20.43 long. The closing edge
        // from (241.831, 412.561) back here is 8.389 in x and -14.027 in y. Their x change per
        // unit y, about -0.603 and -0.598, makes them nearly parallel.
        operators.Add(new DraneZo.Operators.MoveTo(250.22 + dx, 398.534 + dy));
        operators.Add(new DraneZo.Operators.LineTo(250.336 + dx, 391.759 + dy));
        operators.Add(new DraneZo.Operators.LineTo(246.165 + dx, 391.688 + dy));
        operators.Add(new DraneZo.Operators.LineTo(235.616 + dx, 409.178 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                235.155 + dx,
                409.954 + dy,
                235.008 + dx,
                410.372 + dy,
                234.079 + dx,
                410.664 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                233.6 + dx,
                410.824 + dy,
                233.234 + dx,
                410.929 + dy,
                233.223 + dx,
                411.545 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                233.209 + dx,
                412.385 + dy,
                234.049 + dx,
                412.4 + dy,
                234.636 + dx,
                412.438 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(241.831 + dx, 412.561 + dy));
        operators.Add(new DraneZo.Operators.LineTo(250.22 + dx, 398.534 + dy));
        // Ends the third group, covering the sixth to eighth subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Ninth subpath. The first subpath of the ninth group repeats its edges from (262.94,
        // 412.922) onward, moved about 93.224 in x and 1.595 in y. That later subpath replaces
        // this one's opening three curves with a single straight edge to the corner, so the two
        // share edges but not the whole shape.
        operators.Add(new DraneZo.Operators.MoveTo(256.134 + dx, 409.669 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                256.117 + dx,
                410.705 + dy,
                256.142 + dx,
                410.873 + dy,
                255.157 + dx,
                411.164 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                254.791 + dx,
                411.27 + dy,
                254.535 + dx,
                411.518 + dy,
                254.528 + dx,
                411.91 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                254.514 + dx,
                412.722 + dy,
                255.437 + dx,
                412.793 + dy,
                255.549 + dx,
                412.795 + dy
            )
        );
        // Straight edge of 7.391 in x, followed by the subpath's longest edge: 17.805 in y for
        // 0.304 in x.
        operators.Add(new DraneZo.Operators.LineTo(262.94 + dx, 412.922 + dy));
        operators.Add(new DraneZo.Operators.LineTo(263.244 + dx, 395.117 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                263.262 + dx,
                394.081 + dy,
                263.237 + dx,
                393.912 + dy,
                264.222 + dx,
                393.621 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                264.588 + dx,
                393.515 + dy,
                264.844 + dx,
                393.268 + dy,
                264.851 + dx,
                392.876 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                264.865 + dx,
                392.064 + dy,
                263.942 + dx,
                391.992 + dy,
                263.83 + dx,
                391.99 + dy
            )
        );
        // Straight edge of 7.923 in x. The twelfth subpath has an edge of exactly this size at the
        // matching place.
        operators.Add(new DraneZo.Operators.LineTo(255.907 + dx, 391.855 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                255.795 + dx,
                391.853 + dy,
                254.87 + dx,
                391.893 + dy,
                254.856 + dx,
                392.705 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                254.85 + dx,
                393.097 + dy,
                255.097 + dx,
                393.353 + dy,
                255.459 + dx,
                393.471 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                256.434 + dx,
                393.796 + dy,
                256.403 + dx,
                393.963 + dy,
                256.385 + dx,
                394.999 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(256.134 + dx, 409.669 + dy));
        // Tenth subpath. This subpath and the eleventh appear again as the second and fourth
        // subpaths of the seventh group, moved about 50.42 in x and 0.86 in y. An edit to either
        // one has a twin to update there.
        operators.Add(new DraneZo.Operators.MoveTo(264.2 + dx, 412.943 + dy));
        // Two straight edges at a right-angle-like corner: 6.243 in x, then 5.683 in y. Three
        // curves then bring the outline back to the 1.623 closing step.
        operators.Add(new DraneZo.Operators.LineTo(270.443 + dx, 413.05 + dy));
        operators.Add(new DraneZo.Operators.LineTo(270.54 + dx, 407.367 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                270.542 + dx,
                407.227 + dy,
                270.523 + dx,
                406.695 + dy,
                269.683 + dx,
                406.68 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                269.207 + dx,
                406.672 + dy,
                269.063 + dx,
                406.95 + dy,
                268.916 + dx,
                407.367 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                268.149 + dx,
                409.622 + dy,
                266.698 + dx,
                410.97 + dy,
                264.227 + dx,
                411.32 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(264.2 + dx, 412.943 + dy));
        // Eleventh subpath. Its one straight edge, 6.047 in y from (267.906, 405.81) to (268.009,
        // 399.763), sits between two runs of three curves each, before a 1.736 closing step.
        operators.Add(new DraneZo.Operators.MoveTo(264.359 + dx, 403.593 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                265.53 + dx,
                403.921 + dy,
                266.043 + dx,
                405.022 + dy,
                266.277 + dx,
                406.09 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                266.409 + dx,
                406.568 + dy,
                266.569 + dx,
                407.019 + dy,
                267.157 + dx,
                407.029 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                268.025 + dx,
                407.044 + dy,
                267.902 + dx,
                406.034 + dy,
                267.906 + dx,
                405.81 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(268.009 + dx, 399.763 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                268.013 + dx,
                399.539 + dy,
                268.171 + dx,
                398.533 + dy,
                267.303 + dx,
                398.518 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                266.715 + dx,
                398.508 + dy,
                266.539 + dx,
                398.953 + dy,
                266.391 + dx,
                399.427 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                266.121 + dx,
                400.486 + dy,
                265.57 + dx,
                401.569 + dy,
                264.389 + dx,
                401.857 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(264.359 + dx, 403.593 + dy));
        // Ends the fourth group; the tenth and eleventh subpaths are filled along with the ninth.
        operators.Add(new DraneZo.Operators.Fill());
        // Twelfth subpath, filled alone by the next Fill. It returns as the only subpath of the
        // tenth group, moved about 91.013 in x and 1.557 in y. It returns again as the first
        // subpath of the last group, moved about 122.843 in x and 2.102 in y. That last copy
        // replaces this subpath's opening three curves, and the point they start from, with a
        // square corner at (403.918, 394.387).
        operators.Add(new DraneZo.Operators.MoveTo(281.021 + dx, 395.421 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                281.039 + dx,
                394.385 + dy,
                281.014 + dx,
                394.216 + dy,
                281.999 + dx,
                393.925 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                282.365 + dx,
                393.819 + dy,
                282.621 + dx,
                393.572 + dy,
                282.628 + dx,
                393.18 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                282.642 + dx,
                392.368 + dy,
                281.719 + dx,
                392.296 + dy,
                281.607 + dx,
                392.294 + dy
            )
        );
        // Straight edge of 7.923 in x, the same size as the ninth subpath's edge at the matching
        // place.
        operators.Add(new DraneZo.Operators.LineTo(273.684 + dx, 392.159 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                273.572 + dx,
                392.157 + dy,
                272.647 + dx,
                392.197 + dy,
                272.633 + dx,
                393.009 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                272.627 + dx,
                393.401 + dy,
                272.874 + dx,
                393.657 + dy,
                273.237 + dx,
                393.775 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                274.211 + dx,
                394.1 + dy,
                274.18 + dx,
                394.268 + dy,
                274.163 + dx,
                395.303 + dy
            )
        );
        // Long edge of 14.67 in y and 0.251 in x, the same y length as the ninth subpath's closing
        // edge.
        operators.Add(new DraneZo.Operators.LineTo(273.912 + dx, 409.973 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                273.894 + dx,
                411.009 + dy,
                273.919 + dx,
                411.177 + dy,
                272.934 + dx,
                411.469 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                272.568 + dx,
                411.574 + dy,
                272.312 + dx,
                411.822 + dy,
                272.305 + dx,
                412.214 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                272.291 + dx,
                413.026 + dy,
                273.214 + dx,
                413.098 + dy,
                273.326 + dx,
                413.099 + dy
            )
        );
        // Straight edge of 7.923 in x on the other end, parallel to the earlier one to within
        // 0.002 in y, between the two sets of rounding curves.
        operators.Add(new DraneZo.Operators.LineTo(281.249 + dx, 413.235 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                281.361 + dx,
                413.237 + dy,
                282.286 + dx,
                413.197 + dy,
                282.299 + dx,
                412.385 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                282.306 + dx,
                411.993 + dy,
                282.059 + dx,
                411.737 + dy,
                281.697 + dx,
                411.618 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                280.722 + dx,
                411.294 + dy,
                280.753 + dx,
                411.126 + dy,
                280.771 + dx,
                410.09 + dy
            )
        );
        // Closes with an edge of 14.669 in y back onto the start values. It ends the only subpath
        // in its group.
        operators.Add(new DraneZo.Operators.LineTo(281.021 + dx, 395.421 + dy));
        // Ends the fifth group, which holds only the twelfth subpath.
        operators.Add(new DraneZo.Operators.Fill());
        // Thirteenth subpath. Two curves sweep out to a shaping point at x 303.629 and come back.
        // Then come a 1.623 step, a short curve, an 11.926 edge in y, another curve, and a closing
        // 1.623 step.
        operators.Add(new DraneZo.Operators.MoveTo(293.959 + dx, 413.452 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                298.717 + dx,
                413.59 + dy,
                302.749 + dx,
                410.354 + dy,
                303.208 + dx,
                403.137 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                303.629 + dx,
                396.564 + dy,
                298.964 + dx,
                392.591 + dy,
                294.317 + dx,
                392.512 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(294.289 + dx, 394.135 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                295.993 + dx,
                394.389 + dy,
                296.05 + dx,
                395.986 + dy,
                296.031 + dx,
                397.05 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(295.828 + dx, 408.976 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                295.809 + dx,
                410.04 + dy,
                295.698 + dx,
                411.634 + dy,
                293.986 + dx,
                411.829 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(293.959 + dx, 413.452 + dy));
        // Fourteenth subpath. Its closing LineTo from (292.699, 413.431) back here covers 0.358 in
        // x and -20.941 in y. Together with the fifteenth subpath's edge of the same size, it is
        // the longest straight edge in the method.
        operators.Add(new DraneZo.Operators.MoveTo(293.057 + dx, 392.49 + dy));
        operators.Add(new DraneZo.Operators.LineTo(285.946 + dx, 392.369 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                285.33 + dx,
                392.358 + dy,
                284.629 + dx,
                392.402 + dy,
                284.616 + dx,
                393.214 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                284.609 + dx,
                393.606 + dy,
                284.856 + dx,
                393.862 + dy,
                285.218 + dx,
                393.98 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                286.193 + dx,
                394.305 + dy,
                286.162 + dx,
                394.473 + dy,
                286.144 + dx,
                395.508 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(285.894 + dx, 410.178 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                285.886 + dx,
                410.598 + dy,
                285.93 + dx,
                411.355 + dy,
                285.395 + dx,
                411.514 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                284.831 + dx,
                411.7 + dy,
                284.298 + dx,
                411.775 + dy,
                284.286 + dx,
                412.475 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                284.274 + dx,
                413.203 + dy,
                284.972 + dx,
                413.299 + dy,
                285.532 + dx,
                413.308 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(292.699 + dx, 413.431 + dy));
        operators.Add(new DraneZo.Operators.LineTo(293.057 + dx, 392.49 + dy));
        // Ends the sixth group. The thirteenth and fourteenth subpaths do not overlap: the
        // fourteenth stays at x 293.057 or less, and the thirteenth begins at 293.959.
        operators.Add(new DraneZo.Operators.Fill());
        // Fifteenth subpath, opening the seventh group, which at four subpaths is the largest
        // under one Fill. It starts with three LineTo edges and ends on a CurveTo that lands
        // exactly on this point, so the next operator is already the sixteenth subpath's MoveTo.
        operators.Add(new DraneZo.Operators.MoveTo(305.969 + dx, 413.658 + dy));
        operators.Add(new DraneZo.Operators.LineTo(313.359 + dx, 413.784 + dy));
        operators.Add(new DraneZo.Operators.LineTo(313.717 + dx, 392.844 + dy));
        operators.Add(new DraneZo.Operators.LineTo(306.327 + dx, 392.717 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                306.215 + dx,
                392.715 + dy,
                305.29 + dx,
                392.755 + dy,
                305.276 + dx,
                393.567 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                305.269 + dx,
                393.959 + dy,
                305.517 + dx,
                394.216 + dy,
                305.879 + dx,
                394.334 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                306.854 + dx,
                394.659 + dy,
                306.823 + dx,
                394.826 + dy,
                306.805 + dx,
                395.862 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(306.554 + dx, 410.531 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                306.536 + dx,
                411.567 + dy,
                306.561 + dx,
                411.736 + dy,
                305.576 + dx,
                412.027 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                305.211 + dx,
                412.133 + dy,
                304.954 + dx,
                412.38 + dy,
                304.948 + dx,
                412.772 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                304.934 + dx,
                413.584 + dy,
                305.857 + dx,
                413.656 + dy,
                305.969 + dx,
                413.658 + dy
            )
        );
        // Sixteenth subpath, the tenth moved by about (50.419, 0.863). Its 6.243 and 5.683 edges
        // match the tenth's exactly.
        operators.Add(new DraneZo.Operators.MoveTo(314.619 + dx, 413.806 + dy));
        operators.Add(new DraneZo.Operators.LineTo(320.862 + dx, 413.913 + dy));
        operators.Add(new DraneZo.Operators.LineTo(320.959 + dx, 408.229 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                320.962 + dx,
                408.09 + dy,
                320.943 + dx,
                407.557 + dy,
                320.103 + dx,
                407.543 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                319.627 + dx,
                407.535 + dy,
                319.482 + dx,
                407.812 + dy,
                319.335 + dx,
                408.23 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                318.569 + dx,
                410.485 + dy,
                317.117 + dx,
                411.832 + dy,
                314.647 + dx,
                412.182 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(314.619 + dx, 413.806 + dy));
        // Seventeenth subpath. Three curves lead out, then three straight edges close it: 5.599 in
        // y, 6.439 in x, and a 1.624 step back to this point.
        operators.Add(new DraneZo.Operators.MoveTo(314.95 + dx, 394.489 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                317.212 + dx,
                394.808 + dy,
                318.922 + dx,
                396.377 + dy,
                319.639 + dx,
                398.63 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                319.828 + dx,
                399.053 + dy,
                319.988 + dx,
                399.504 + dy,
                320.492 + dx,
                399.512 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                321.388 + dx,
                399.528 + dy,
                321.319 + dx,
                398.686 + dy,
                321.321 + dx,
                398.574 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(321.416 + dx, 392.975 + dy));
        operators.Add(new DraneZo.Operators.LineTo(314.977 + dx, 392.865 + dy));
        operators.Add(new DraneZo.Operators.LineTo(314.95 + dx, 394.489 + dy));
        // Eighteenth subpath, the eleventh moved by about (50.42, 0.862). Its 6.047 edge and its
        // runs of three curves match the eleventh's.
        operators.Add(new DraneZo.Operators.MoveTo(314.779 + dx, 404.455 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                315.95 + dx,
                404.783 + dy,
                316.463 + dx,
                405.884 + dy,
                316.697 + dx,
                406.952 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                316.828 + dx,
                407.431 + dy,
                316.989 + dx,
                407.882 + dy,
                317.577 + dx,
                407.892 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                318.445 + dx,
                407.906 + dy,
                318.322 + dx,
                406.896 + dy,
                318.326 + dx,
                406.672 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(318.429 + dx, 400.625 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                318.433 + dx,
                400.401 + dy,
                318.59 + dx,
                399.396 + dy,
                317.722 + dx,
                399.381 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                317.134 + dx,
                399.371 + dy,
                316.959 + dx,
                399.816 + dy,
                316.811 + dx,
                400.289 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                316.54 + dx,
                401.349 + dy,
                315.99 + dx,
                402.432 + dy,
                314.809 + dx,
                402.72 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(314.779 + dx, 404.455 + dy));
        // Ends the seventh group, the fifteenth to eighteenth subpaths, the most under any Fill
        // here.
        operators.Add(new DraneZo.Operators.Fill());
        // Nineteenth subpath, starting the copy of the third group. The sixth subpath's first
        // point (235.482, 407.187) moved by (90.145, 1.542) gives (325.627, 408.729), written here
        // as 408.73. The copy offsets in this method all rise about 0.0171 in y per unit of x. So
        // the repeated pieces lie along a slightly tilted line, which dx and dy move but do not
        // level.
        operators.Add(new DraneZo.Operators.MoveTo(325.627 + dx, 408.73 + dy));
        operators.Add(new DraneZo.Operators.LineTo(325.683 + dx, 408.73 + dy));
        operators.Add(new DraneZo.Operators.LineTo(327.299 + dx, 405.958 + dy));
        operators.Add(new DraneZo.Operators.LineTo(327.443 + dx, 397.503 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                327.951 + dx,
                394.011 + dy,
                329.724 + dx,
                395.134 + dy,
                329.745 + dx,
                393.93 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                329.76 + dx,
                393.062 + dy,
                328.611 + dx,
                393.098 + dy,
                328.303 + dx,
                393.093 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(325.111 + dx, 393.039 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                324.804 + dx,
                393.033 + dy,
                323.657 + dx,
                392.958 + dy,
                323.642 + dx,
                393.826 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                323.621 + dx,
                395.029 + dy,
                325.432 + dx,
                393.968 + dy,
                325.82 + dx,
                397.475 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(325.627 + dx, 408.73 + dy));
        // Twentieth subpath, the seventh moved by about (90.145, 1.542). It ends with the same
        // four-LineTo chain, including the 0.056 step.
        operators.Add(new DraneZo.Operators.MoveTo(338.586 + dx, 409.147 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                338.517 + dx,
                413.151 + dy,
                336.24 + dx,
                412.047 + dy,
                336.218 + dx,
                413.335 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                336.205 + dx,
                414.119 + dy,
                337.128 + dx,
                414.191 + dy,
                337.407 + dx,
                414.196 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(341.215 + dx, 414.261 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                341.495 + dx,
                414.266 + dy,
                342.42 + dx,
                414.225 + dy,
                342.433 + dx,
                413.441 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                342.455 + dx,
                412.154 + dy,
                340.141 + dx,
                413.178 + dy,
                340.21 + dx,
                409.175 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(340.326 + dx, 402.372 + dy));
        operators.Add(new DraneZo.Operators.LineTo(340.27 + dx, 402.371 + dy));
        operators.Add(new DraneZo.Operators.LineTo(338.654 + dx, 405.172 + dy));
        operators.Add(new DraneZo.Operators.LineTo(338.586 + dx, 409.147 + dy));
        // Twenty-first subpath, the eighth moved. Its two diagonals keep the sizes of the
        // originals, about 20.43 and 16.34 long.
        operators.Add(new DraneZo.Operators.MoveTo(340.365 + dx, 400.076 + dy));
        operators.Add(new DraneZo.Operators.LineTo(340.481 + dx, 393.301 + dy));
        operators.Add(new DraneZo.Operators.LineTo(336.31 + dx, 393.23 + dy));
        operators.Add(new DraneZo.Operators.LineTo(325.761 + dx, 410.72 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                325.3 + dx,
                411.496 + dy,
                325.153 + dx,
                411.914 + dy,
                324.224 + dx,
                412.206 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                323.745 + dx,
                412.366 + dy,
                323.379 + dx,
                412.472 + dy,
                323.368 + dx,
                413.087 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                323.354 + dx,
                413.927 + dy,
                324.194 + dx,
                413.942 + dy,
                324.781 + dx,
                413.98 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(331.976 + dx, 414.103 + dy));
        operators.Add(new DraneZo.Operators.LineTo(340.365 + dx, 400.076 + dy));
        // Ends the eighth group, the copy of the third.
        operators.Add(new DraneZo.Operators.Fill());
        // Twenty-second subpath. From its second point onward it repeats the ninth subpath's
        // edges, moved about (93.224, 1.595). Its left edge, 17.805 long in y, runs straight to
        // this point, where the ninth subpath has curves.
        operators.Add(new DraneZo.Operators.MoveTo(349.305 + dx, 414.399 + dy));
        operators.Add(new DraneZo.Operators.LineTo(356.164 + dx, 414.517 + dy));
        operators.Add(new DraneZo.Operators.LineTo(356.469 + dx, 396.711 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                356.486 + dx,
                395.676 + dy,
                356.461 + dx,
                395.507 + dy,
                357.446 + dx,
                395.216 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                357.812 + dx,
                395.11 + dy,
                358.069 + dx,
                394.862 + dy,
                358.075 + dx,
                394.471 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                358.089 + dx,
                393.659 + dy,
                357.166 + dx,
                393.587 + dy,
                357.054 + dx,
                393.585 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(349.132 + dx, 393.449 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                349.02 + dx,
                393.448 + dy,
                348.095 + dx,
                393.488 + dy,
                348.081 + dx,
                394.3 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                348.074 + dx,
                394.692 + dy,
                348.322 + dx,
                394.948 + dy,
                348.684 + dx,
                395.066 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                349.659 + dx,
                395.391 + dy,
                349.628 + dx,
                395.558 + dy,
                349.61 + dx,
                396.594 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(349.305 + dx, 414.399 + dy));
        // Twenty-third subpath. Three curves lead into a 1.624 step, a 4.032 edge in x, and a
        // closing 6.523 edge in y. The twenty-fourth subpath has edges of these same three sizes.
        operators.Add(new DraneZo.Operators.MoveTo(361.567 + dx, 408.084 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                361.569 + dx,
                407.972 + dy,
                361.497 + dx,
                407.271 + dy,
                360.657 + dx,
                407.257 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                359.873 + dx,
                407.243 + dy,
                359.721 + dx,
                407.969 + dy,
                359.626 + dx,
                408.583 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                359.349 + dx,
                410.063 + dy,
                358.925 + dx,
                411.903 + dy,
                357.452 + dx,
                412.914 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(357.424 + dx, 414.538 + dy));
        operators.Add(new DraneZo.Operators.LineTo(361.456 + dx, 414.607 + dy));
        operators.Add(new DraneZo.Operators.LineTo(361.567 + dx, 408.084 + dy));
        // Twenty-fourth subpath. Its straight edges are 4.032 in x, 1.624 in y and 6.523 in y on
        // closing, the same sizes as the twenty-third subpath's, arranged on the opposite side of
        // its three curves.
        operators.Add(new DraneZo.Operators.MoveTo(344.014 + dx, 414.309 + dy));
        operators.Add(new DraneZo.Operators.LineTo(348.046 + dx, 414.378 + dy));
        operators.Add(new DraneZo.Operators.LineTo(348.073 + dx, 412.754 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                346.635 + dx,
                411.693 + dy,
                346.275 + dx,
                409.839 + dy,
                346.048 + dx,
                408.351 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                345.975 + dx,
                407.733 + dy,
                345.847 + dx,
                407.003 + dy,
                345.063 + dx,
                406.99 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                344.224 + dx,
                406.975 + dy,
                344.128 + dx,
                407.674 + dy,
                344.126 + dx,
                407.786 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(344.014 + dx, 414.309 + dy));
        // Ends the ninth group, the twenty-second to twenty-fourth subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Twenty-fifth subpath, the twelfth moved by about (91.013, 1.557), so both its 7.923
        // edges in x and its 14.67 edge in y are unchanged.
        operators.Add(new DraneZo.Operators.MoveTo(372.034 + dx, 396.978 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                372.052 + dx,
                395.942 + dy,
                372.027 + dx,
                395.773 + dy,
                373.012 + dx,
                395.482 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                373.378 + dx,
                395.376 + dy,
                373.634 + dx,
                395.129 + dy,
                373.641 + dx,
                394.737 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                373.654 + dx,
                393.925 + dy,
                372.731 + dx,
                393.853 + dy,
                372.62 + dx,
                393.851 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(364.697 + dx, 393.716 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                364.585 + dx,
                393.714 + dy,
                363.66 + dx,
                393.754 + dy,
                363.646 + dx,
                394.566 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                363.639 + dx,
                394.958 + dy,
                363.887 + dx,
                395.214 + dy,
                364.249 + dx,
                395.332 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                365.224 + dx,
                395.657 + dy,
                365.193 + dx,
                395.825 + dy,
                365.175 + dx,
                396.86 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(364.924 + dx, 411.53 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                364.906 + dx,
                412.566 + dy,
                364.932 + dx,
                412.734 + dy,
                363.947 + dx,
                413.026 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                363.581 + dx,
                413.131 + dy,
                363.324 + dx,
                413.379 + dy,
                363.318 + dx,
                413.771 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                363.304 + dx,
                414.583 + dy,
                364.227 + dx,
                414.655 + dy,
                364.339 + dx,
                414.656 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(372.262 + dx, 414.792 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                372.373 + dx,
                414.794 + dy,
                373.298 + dx,
                414.754 + dy,
                373.312 + dx,
                413.942 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                373.319 + dx,
                413.55 + dy,
                373.071 + dx,
                413.294 + dy,
                372.709 + dx,
                413.176 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                371.735 + dx,
                412.851 + dy,
                371.765 + dx,
                412.683 + dy,
                371.783 + dx,
                411.647 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(372.034 + dx, 396.978 + dy));
        // Ends the tenth group, which like the fifth holds a single subpath.
        operators.Add(new DraneZo.Operators.Fill());
        // Twenty-sixth subpath. It has two nearly parallel slanted edges: (-2.468, -9.62) from
        // this point, and (3.149, 12.347) after the curves. They are joined by a 0.084 step in x
        // and a closing edge of (0.782, -3.151).
        operators.Add(new DraneZo.Operators.MoveTo(381.593 + dx, 407.867 + dy));
        operators.Add(new DraneZo.Operators.LineTo(379.125 + dx, 398.247 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                378.706 + dx,
                396.532 + dy,
                379.106 + dx,
                396.063 + dy,
                380.065 + dx,
                395.659 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                380.517 + dx,
                395.471 + dy,
                380.911 + dx,
                395.309 + dy,
                380.921 + dx,
                394.75 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                380.935 + dx,
                393.966 + dy,
                380.038 + dx,
                393.978 + dy,
                379.478 + dx,
                393.969 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(376.259 + dx, 393.914 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                375.699 + dx,
                393.904 + dy,
                374.69 + dx,
                393.915 + dy,
                374.677 + dx,
                394.727 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                374.665 + dx,
                395.399 + dy,
                375.142 + dx,
                395.379 + dy,
                375.752 + dx,
                395.697 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                376.335 + dx,
                396.015 + dy,
                377.08 + dx,
                396.672 + dy,
                377.578 + dx,
                398.669 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(380.727 + dx, 411.016 + dy));
        operators.Add(new DraneZo.Operators.LineTo(380.811 + dx, 411.018 + dy));
        operators.Add(new DraneZo.Operators.LineTo(381.593 + dx, 407.867 + dy));
        // Twenty-seventh subpath. It opens with seven LineTo edges in a row, the longest unbroken
        // run of straight edges in the method. The last of them, (4.502, -17.622) from (387.911,
        // 415.06), is its longest.
        operators.Add(new DraneZo.Operators.MoveTo(384.733 + dx, 399.491 + dy));
        operators.Add(new DraneZo.Operators.LineTo(380.645 + dx, 399.421 + dy));
        operators.Add(new DraneZo.Operators.LineTo(381.009 + dx, 401.052 + dy));
        operators.Add(new DraneZo.Operators.LineTo(384.425 + dx, 401.11 + dy));
        operators.Add(new DraneZo.Operators.LineTo(381.386 + dx, 413.436 + dy));
        operators.Add(new DraneZo.Operators.LineTo(381.724 + dx, 414.954 + dy));
        operators.Add(new DraneZo.Operators.LineTo(387.911 + dx, 415.06 + dy));
        operators.Add(new DraneZo.Operators.LineTo(392.413 + dx, 397.438 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                392.594 + dx,
                396.657 + dy,
                392.631 + dx,
                396.126 + dy,
                393.421 + dx,
                395.803 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                393.816 + dx,
                395.642 + dy,
                394.127 + dx,
                395.451 + dy,
                394.135 + dx,
                394.947 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                394.148 + dx,
                394.192 + dy,
                393.14 + dx,
                394.202 + dy,
                392.608 + dx,
                394.193 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(385.637 + dx, 394.074 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                385.077 + dx,
                394.064 + dy,
                384.265 + dx,
                394.107 + dy,
                384.252 + dx,
                394.834 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                384.244 + dx,
                395.282 + dy,
                384.41 + dx,
                395.425 + dy,
                384.771 + dx,
                395.627 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                385.491 + dx,
                396.06 + dy,
                385.6 + dx,
                396.258 + dy,
                385.329 + dx,
                397.345 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(384.733 + dx, 399.491 + dy));
        // Ends the eleventh group, the twenty-sixth and twenty-seventh subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // Twenty-eighth subpath, the twelfth moved by about (122.843, 2.102). It starts at a
        // square corner, where the twelfth has three rounding curves, so its closing edge ends on
        // this point rather than on the twelfth subpath's start.
        operators.Add(new DraneZo.Operators.MoveTo(403.918 + dx, 394.387 + dy));
        operators.Add(new DraneZo.Operators.LineTo(396.527 + dx, 394.26 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                396.415 + dx,
                394.258 + dy,
                395.491 + dx,
                394.299 + dy,
                395.477 + dx,
                395.11 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                395.47 + dx,
                395.503 + dy,
                395.718 + dx,
                395.759 + dy,
                396.08 + dx,
                395.877 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                397.054 + dx,
                396.202 + dy,
                397.023 + dx,
                396.369 + dy,
                397.006 + dx,
                397.405 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(396.755 + dx, 412.075 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                396.737 + dx,
                413.11 + dy,
                396.762 + dx,
                413.279 + dy,
                395.777 + dx,
                413.57 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                395.411 + dx,
                413.676 + dy,
                395.155 + dx,
                413.924 + dy,
                395.148 + dx,
                414.315 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                395.134 + dx,
                415.127 + dy,
                396.057 + dx,
                415.199 + dy,
                396.169 + dx,
                415.201 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(404.092 + dx, 415.337 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                404.204 + dx,
                415.338 + dy,
                405.129 + dx,
                415.298 + dy,
                405.143 + dx,
                414.486 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                405.15 + dx,
                414.094 + dy,
                404.902 + dx,
                413.838 + dy,
                404.54 + dx,
                413.72 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                403.565 + dx,
                413.395 + dy,
                403.596 + dx,
                413.228 + dy,
                403.614 + dx,
                412.192 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(403.918 + dx, 394.387 + dy));
        // Twenty-ninth and last subpath. Three straight edges close it: 6.215 in y, 5.907 in x
        // reaching x 411.085 (the largest x in the method), and a 1.624 step back onto this point.
        operators.Add(new DraneZo.Operators.MoveTo(405.15 + dx, 396.032 + dy));
        operators.Add(
            new DraneZo.Operators.CurveTo(
                407.413 + dx,
                396.379 + dy,
                408.667 + dx,
                398.361 + dy,
                409.21 + dx,
                400.974 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                409.34 + dx,
                401.592 + dy,
                409.673 + dx,
                401.766 + dy,
                410.261 + dx,
                401.776 + dy
            )
        );
        operators.Add(
            new DraneZo.Operators.CurveTo(
                410.905 + dx,
                401.787 + dy,
                410.97 + dx,
                401.256 + dy,
                410.979 + dx,
                400.724 + dy
            )
        );
        operators.Add(new DraneZo.Operators.LineTo(411.085 + dx, 394.509 + dy));
        operators.Add(new DraneZo.Operators.LineTo(405.178 + dx, 394.408 + dy));
        operators.Add(new DraneZo.Operators.LineTo(405.15 + dx, 396.032 + dy));
        // The list ends on a Fill, so no subpath is left unpainted when the caller appends more.
        // Before the offset, all points lie within x 194.593 to 411.085 and y 390.505 to 415.338,
        // a box about 216.492 by 24.833. Passing dx = -194.593 puts the smallest x at 0.
        operators.Add(new DraneZo.Operators.Fill());
    }
}
