/*
 * Appends a fixed drawing of filled shapes to the list the caller passes in, moving all of it by a
 * translation. Each x is a literal plus dx and each y is a literal plus dy, so the same shapes can
 * be placed anywhere. The static method keeps no state of its own and changes only that list. Each
 * call adds the same 528 operators after whatever the list already holds, so calling it twice
 * draws everything twice. Each subpath starts with MoveTo, runs through LineTo and CurveTo
 * segments back to its own starting point, and each batch of subpaths is followed by a Fill.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Appends the filled outlines of a run of glyphs, shifted by the given offsets.
    /// </summary>
    private static void AppendGlyphOutline4(List<Operator> operators, double dx, double dy)
    {
        // This opens the first subpath; the offset is applied point by point. With dx = 0 and dy =
        // 0 the point is (250.834, 420.582); with dx = -250 and dy = 10 it becomes (0.834,
        // 430.582). A null list throws NullReferenceException here, before anything is appended.
        operators.Add(new MoveTo(250.834 + dx, 420.582 + dy));
        // This is a very short edge: x moves by 0.048 and y by 0.001. Such tiny steps recur
        // throughout and are part of the outline, so removing them would shift the corners they
        // join.
        operators.Add(new LineTo(250.882 + dx, 420.583 + dy));
        // The straight edges here and on the next line carry the outline from y 420.583 down to
        // 410.96 before the curves at the bottom of this subpath begin.
        operators.Add(new LineTo(252.267 + dx, 418.207 + dy));
        operators.Add(new LineTo(252.394 + dx, 410.96 + dy));
        // CurveTo takes six numbers, read as three x,y pairs: x always gets dx and y always gets
        // dy. The last pair, here (254.368, 407.898), is where the segment ends, and the next
        // CurveTo continues from it.
        operators.Add(new CurveTo(252.83 + dx, 407.967 + dy, 254.35 + dx, 408.93 + dy, 254.368 + dx, 407.898 + dy));
        operators.Add(new CurveTo(254.381 + dx, 407.154 + dy, 253.396 + dx, 407.185 + dy, 253.132 + dx, 407.181 + dy));
        // This straight edge runs from (253.132, 407.181) to (250.396, 407.133), spanning 2.736 in
        // x. It sits between two symmetric pairs of curves that round off its ends.
        operators.Add(new LineTo(250.396 + dx, 407.133 + dy));
        // This curve and the next mirror the pair on the previous lines, leading back up to the
        // point (251.002, 410.936) from which the edge rejoins the start.
        operators.Add(new CurveTo(250.133 + dx, 407.128 + dy, 249.15 + dx, 407.063 + dy, 249.137 + dx, 407.807 + dy));
        operators.Add(new CurveTo(249.119 + dx, 408.839 + dy, 250.671 + dx, 407.93 + dy, 251.002 + dx, 410.936 + dy));
        // This returns exactly to the MoveTo point. Both points are computed as the same literal
        // plus the same dx or dy, so the two double results are identical for any offset. The
        // subpath therefore closes without a separate close operator.
        operators.Add(new LineTo(250.834 + dx, 420.582 + dy));
        // This second subpath begins without a Fill in between, so it belongs to the same batch as
        // the first and is painted by the same Fill further down.
        operators.Add(new MoveTo(261.941 + dx, 420.944 + dy));
        // This uses the same curve-cap construction as the first subpath's bottom end, placed here
        // at the upper end near y 425.
        operators.Add(new CurveTo(261.881 + dx, 424.375 + dy, 259.93 + dx, 423.429 + dy, 259.91 + dx, 424.533 + dy));
        operators.Add(new CurveTo(259.898 + dx, 425.205 + dy, 260.69 + dx, 425.267 + dy, 260.929 + dx, 425.271 + dy));
        // This is the flat edge between the two caps: from x 260.929 to 264.193 at nearly constant
        // y (425.271 to 425.328).
        operators.Add(new LineTo(264.193 + dx, 425.328 + dy));
        operators.Add(new CurveTo(264.433 + dx, 425.332 + dy, 265.226 + dx, 425.298 + dy, 265.237 + dx, 424.626 + dy));
        operators.Add(new CurveTo(265.256 + dx, 423.522 + dy, 263.273 + dx, 424.4 + dy, 263.333 + dx, 420.968 + dy));
        // These two LineTo calls share y 415.137 and differ by 0.048 in x, forming a tiny flat tip
        // before the diagonal back toward the start.
        operators.Add(new LineTo(263.435 + dx, 415.137 + dy));
        operators.Add(new LineTo(263.387 + dx, 415.137 + dy));
        operators.Add(new LineTo(262 + dx, 417.537 + dy));
        operators.Add(new LineTo(261.941 + dx, 420.944 + dy));
        // The third subpath of this batch is built only from straight edges and one run of three
        // curves, and it closes at (263.469, 413.17).
        operators.Add(new MoveTo(263.469 + dx, 413.17 + dy));
        operators.Add(new LineTo(263.57 + dx, 407.363 + dy));
        operators.Add(new LineTo(259.995 + dx, 407.3 + dy));
        // This is the long diagonal of this subpath, from (259.995, 407.3) up to (250.948,
        // 422.288): about 9.05 across and 14.99 up in the literal coordinates.
        operators.Add(new LineTo(250.948 + dx, 422.288 + dy));
        operators.Add(new CurveTo(250.553 + dx, 422.954 + dy, 250.426 + dx, 423.311 + dy, 249.63 + dx, 423.562 + dy));
        operators.Add(new CurveTo(249.219 + dx, 423.698 + dy, 248.906 + dx, 423.789 + dy, 248.896 + dx, 424.317 + dy));
        operators.Add(new CurveTo(248.884 + dx, 425.037 + dy, 249.604 + dx, 425.049 + dy, 250.107 + dx, 425.082 + dy));
        operators.Add(new LineTo(256.274 + dx, 425.19 + dy));
        operators.Add(new LineTo(263.469 + dx, 413.17 + dy));
        // This paints the three subpaths added since the start of the method. Fill is built with
        // no arguments, so nothing here selects how overlapping or nested subpaths are treated.
        // Removing it would leave these subpaths to be painted by the next Fill instead.
        operators.Add(new Fill());
        // This next batch is two subpaths that face each other. This one bulges toward smaller x,
        // with its extreme point at x 266.749 in the curve pair below.
        operators.Add(new MoveTo(274.073 + dx, 424.468 + dy));
        operators.Add(new CurveTo(272.953 + dx, 424.041 + dy, 272.869 + dx, 423.319 + dy, 272.88 + dx, 422.719 + dy));
        operators.Add(new LineTo(273.097 + dx, 410.289 + dy));
        operators.Add(new CurveTo(273.107 + dx, 409.689 + dy, 273.216 + dx, 408.971 + dy, 274.35 + dx, 408.583 + dy));
        // This is a short straight step of 1.392 in y from (274.35, 408.583) down to (274.375,
        // 407.191). It joins the inner straight side to the outer curves.
        operators.Add(new LineTo(274.375 + dx, 407.191 + dy));
        // These two curves form the outer side: from (274.375, 407.191) through (266.749, 416.396)
        // to (274.049, 425.86). The mid point lies about 7.6 left of the ends.
        operators.Add(new CurveTo(269.28 + dx, 407.559 + dy, 266.832 + dx, 411.62 + dy, 266.749 + dx, 416.396 + dy));
        operators.Add(new CurveTo(266.666 + dx, 421.171 + dy, 268.97 + dx, 425.315 + dy, 274.049 + dx, 425.86 + dy));
        operators.Add(new LineTo(274.073 + dx, 424.468 + dy));
        // This is the counterpart subpath, bulging toward larger x to a maximum of 282.754. The
        // midpoint of 266.749 and 282.754 is about 274.75, so the two sides sit nearly
        // symmetrically around that x.
        operators.Add(new MoveTo(275.43 + dx, 408.602 + dy));
        operators.Add(new CurveTo(276.551 + dx, 409.03 + dy, 276.634 + dx, 409.751 + dy, 276.624 + dx, 410.351 + dy));
        operators.Add(new LineTo(276.407 + dx, 422.781 + dy));
        operators.Add(new CurveTo(276.397 + dx, 423.381 + dy, 276.288 + dx, 424.099 + dy, 275.153 + dx, 424.487 + dy));
        operators.Add(new LineTo(275.129 + dx, 425.879 + dy));
        // This outer curve pair mirrors the one in the previous subpath, running from (275.129,
        // 425.879) through (282.754, 416.675) back down to (275.455, 407.21).
        operators.Add(new CurveTo(280.224 + dx, 425.512 + dy, 282.671 + dx, 421.45 + dy, 282.754 + dx, 416.675 + dy));
        operators.Add(new CurveTo(282.838 + dx, 411.9 + dy, 280.534 + dx, 407.755 + dy, 275.455 + dx, 407.21 + dy));
        operators.Add(new LineTo(275.43 + dx, 408.602 + dy));
        // This paints the pair of facing subpaths as one batch.
        operators.Add(new Fill());
        // This subpath is made of straight stems and small curve pairs. Its long edges run between
        // y 410.588 and 425.849 at x about 288.2 to 294.3.
        operators.Add(new MoveTo(288.189 + dx, 425.747 + dy));
        operators.Add(new LineTo(294.068 + dx, 425.849 + dy));
        operators.Add(new LineTo(294.334 + dx, 410.588 + dy));
        // These three curves and the matching three further on round the foot of the stem. Each
        // set begins near 0.85 in x away from the stem and ends about 0.1 in x from the
        // neighboring straight edge.
        operators.Add(new CurveTo(294.35 + dx, 409.7 + dy, 294.328 + dx, 409.556 + dy, 295.173 + dx, 409.307 + dy));
        operators.Add(new CurveTo(295.487 + dx, 409.216 + dy, 295.706 + dx, 409.004 + dy, 295.712 + dx, 408.668 + dy));
        operators.Add(new CurveTo(295.724 + dx, 407.972 + dy, 294.933 + dx, 407.91 + dy, 294.837 + dx, 407.909 + dy));
        operators.Add(new LineTo(288.046 + dx, 407.79 + dy));
        operators.Add(new CurveTo(287.951 + dx, 407.788 + dy, 287.158 + dx, 407.823 + dy, 287.146 + dx, 408.518 + dy));
        operators.Add(new CurveTo(287.14 + dx, 408.854 + dy, 287.352 + dx, 409.074 + dy, 287.662 + dx, 409.176 + dy));
        operators.Add(new CurveTo(288.497 + dx, 409.454 + dy, 288.471 + dx, 409.598 + dy, 288.456 + dx, 410.486 + dy));
        operators.Add(new LineTo(288.189 + dx, 425.747 + dy));
        // These two small subpaths sit on either side of the one above, at x about 283.7 to 287.1
        // and 295.1 to 298.7, and share its Fill.
        operators.Add(new MoveTo(298.701 + dx, 420.338 + dy));
        operators.Add(new CurveTo(298.703 + dx, 420.242 + dy, 298.641 + dx, 419.641 + dy, 297.921 + dx, 419.628 + dy));
        operators.Add(new CurveTo(297.249 + dx, 419.616 + dy, 297.118 + dx, 420.238 + dy, 297.037 + dx, 420.765 + dy));
        operators.Add(new CurveTo(296.799 + dx, 422.033 + dy, 296.436 + dx, 423.61 + dy, 295.172 + dx, 424.477 + dy));
        operators.Add(new LineTo(295.148 + dx, 425.868 + dy));
        operators.Add(new LineTo(298.603 + dx, 425.929 + dy));
        operators.Add(new LineTo(298.701 + dx, 420.338 + dy));
        // This subpath climbs from y 419.395 to 425.728. It starts 4.535 in x to the left of the
        // stem (283.654 against 288.189).
        operators.Add(new MoveTo(283.654 + dx, 425.668 + dy));
        operators.Add(new LineTo(287.109 + dx, 425.728 + dy));
        operators.Add(new LineTo(287.134 + dx, 424.336 + dy));
        operators.Add(new CurveTo(285.901 + dx, 423.427 + dy, 285.593 + dx, 421.837 + dy, 285.399 + dx, 420.562 + dy));
        operators.Add(new CurveTo(285.336 + dx, 420.033 + dy, 285.227 + dx, 419.406 + dy, 284.556 + dx, 419.395 + dy));
        operators.Add(new CurveTo(283.836 + dx, 419.382 + dy, 283.753 + dx, 419.981 + dy, 283.751 + dx, 420.077 + dy));
        operators.Add(new LineTo(283.654 + dx, 425.668 + dy));
        // This paints the stem and its two side pieces together.
        operators.Add(new Fill());
        // The outline of this stem-shaped subpath reappears three times further on, moved by fixed
        // amounts. Against the copy that starts at (342.155, 424.001) the shift is exactly
        // (32.419, 0.566) on every point.
        operators.Add(new MoveTo(309.736 + dx, 423.435 + dy));
        operators.Add(new CurveTo(309.721 + dx, 424.323 + dy, 309.742 + dx, 424.467 + dy, 308.898 + dx, 424.716 + dy));
        operators.Add(new CurveTo(308.584 + dx, 424.807 + dy, 308.365 + dx, 425.019 + dy, 308.359 + dx, 425.355 + dy));
        operators.Add(new CurveTo(308.347 + dx, 426.051 + dy, 309.138 + dx, 426.113 + dy, 309.234 + dx, 426.114 + dy));
        // This is the top edge: from (309.234, 426.114) to (315.569, 426.225), a width of 6.335.
        // The next LineTo then drops straight to y 410.964.
        operators.Add(new LineTo(315.569 + dx, 426.225 + dy));
        operators.Add(new LineTo(315.835 + dx, 410.964 + dy));
        operators.Add(new CurveTo(315.85 + dx, 410.076 + dy, 315.829 + dx, 409.931 + dy, 316.673 + dx, 409.682 + dy));
        operators.Add(new CurveTo(316.987 + dx, 409.591 + dy, 317.207 + dx, 409.379 + dy, 317.212 + dx, 409.043 + dy));
        operators.Add(new CurveTo(317.225 + dx, 408.347 + dy, 316.434 + dx, 408.286 + dy, 316.338 + dx, 408.284 + dy));
        operators.Add(new LineTo(309.547 + dx, 408.165 + dy));
        operators.Add(new CurveTo(309.451 + dx, 408.164 + dy, 308.658 + dx, 408.198 + dy, 308.646 + dx, 408.894 + dy));
        operators.Add(new CurveTo(308.64 + dx, 409.23 + dy, 308.852 + dx, 409.45 + dy, 309.162 + dx, 409.551 + dy));
        operators.Add(new CurveTo(309.998 + dx, 409.83 + dy, 309.971 + dx, 409.973 + dy, 309.956 + dx, 410.861 + dy));
        operators.Add(new LineTo(309.736 + dx, 423.435 + dy));
        // The three subpaths from here to the next Fill are repeated further on with a shift of
        // exactly (9.97, -23.829) on every point checked: this MoveTo at (316.648, 426.244) maps
        // to (326.618, 402.414).
        operators.Add(new MoveTo(316.648 + dx, 426.244 + dy));
        operators.Add(new LineTo(321.999 + dx, 426.337 + dy));
        operators.Add(new LineTo(322.084 + dx, 421.466 + dy));
        // These curves form a rounded end between the vertical edge at x about 322.08 and the
        // point (316.673, 424.852), which lies 1.392 below the subpath's start.
        operators.Add(new CurveTo(322.086 + dx, 421.346 + dy, 322.07 + dx, 420.89 + dy, 321.351 + dx, 420.877 + dy));
        operators.Add(new CurveTo(320.943 + dx, 420.87 + dy, 320.819 + dx, 421.108 + dy, 320.692 + dx, 421.466 + dy));
        operators.Add(new CurveTo(320.034 + dx, 423.398 + dy, 318.79 + dx, 424.553 + dy, 316.673 + dx, 424.852 + dy));
        operators.Add(new LineTo(316.648 + dx, 426.244 + dy));
        // This small subpath is closed by a run of curves on both sides of one straight edge
        // between y 420.13 and 414.947. It shares the stem's Fill.
        operators.Add(new MoveTo(316.788 + dx, 418.229 + dy));
        operators.Add(new CurveTo(317.791 + dx, 418.511 + dy, 318.231 + dx, 419.454 + dy, 318.431 + dx, 420.37 + dy));
        operators.Add(new CurveTo(318.544 + dx, 420.78 + dy, 318.681 + dx, 421.167 + dy, 319.185 + dx, 421.175 + dy));
        operators.Add(new CurveTo(319.929 + dx, 421.188 + dy, 319.824 + dx, 420.322 + dy, 319.827 + dx, 420.13 + dy));
        operators.Add(new LineTo(319.918 + dx, 414.947 + dy));
        operators.Add(new CurveTo(319.921 + dx, 414.755 + dy, 320.056 + dx, 413.894 + dy, 319.312 + dx, 413.881 + dy));
        operators.Add(new CurveTo(318.808 + dx, 413.872 + dy, 318.658 + dx, 414.253 + dy, 318.531 + dx, 414.659 + dy));
        operators.Add(new CurveTo(318.299 + dx, 415.567 + dy, 317.827 + dx, 416.495 + dy, 316.814 + dx, 416.741 + dy));
        // This final edge closes the subpath from (316.814, 416.741) to its start at (316.788,
        // 418.229), a rise of 1.488.
        operators.Add(new LineTo(316.788 + dx, 418.229 + dy));
        // This paints the stem with the two pieces to its right as one batch.
        operators.Add(new Fill());
        // This batch repeats the earlier pair of facing subpaths shifted by about (56.44, 0.99).
        // For example, 274.073 and 424.468 become 330.512 and 425.454. Small differences in the
        // third decimal come from separately rounded literals.
        operators.Add(new MoveTo(330.512 + dx, 425.454 + dy));
        operators.Add(new CurveTo(329.391 + dx, 425.026 + dy, 329.308 + dx, 424.305 + dy, 329.318 + dx, 423.705 + dy));
        operators.Add(new LineTo(329.535 + dx, 411.275 + dy));
        operators.Add(new CurveTo(329.546 + dx, 410.675 + dy, 329.654 + dx, 409.957 + dy, 330.789 + dx, 409.568 + dy));
        operators.Add(new LineTo(330.813 + dx, 408.177 + dy));
        operators.Add(new CurveTo(325.719 + dx, 408.544 + dy, 323.271 + dx, 412.606 + dy, 323.188 + dx, 417.381 + dy));
        operators.Add(new CurveTo(323.105 + dx, 422.156 + dy, 325.409 + dx, 426.301 + dy, 330.488 + dx, 426.845 + dy));
        operators.Add(new LineTo(330.512 + dx, 425.454 + dy));
        // This is the right-hand counterpart, closing at (331.869, 409.587) and reaching its
        // largest x, 339.193, in the middle of the outer curve pair.
        operators.Add(new MoveTo(331.869 + dx, 409.587 + dy));
        operators.Add(new CurveTo(332.99 + dx, 410.015 + dy, 333.073 + dx, 410.736 + dy, 333.063 + dx, 411.336 + dy));
        operators.Add(new LineTo(332.846 + dx, 423.766 + dy));
        operators.Add(new CurveTo(332.835 + dx, 424.366 + dy, 332.727 + dx, 425.084 + dy, 331.592 + dx, 425.473 + dy));
        operators.Add(new LineTo(331.568 + dx, 426.864 + dy));
        operators.Add(new CurveTo(336.663 + dx, 426.497 + dy, 339.11 + dx, 422.435 + dy, 339.193 + dx, 417.66 + dy));
        operators.Add(new CurveTo(339.276 + dx, 412.885 + dy, 336.972 + dx, 408.74 + dy, 331.893 + dx, 408.195 + dy));
        operators.Add(new LineTo(331.869 + dx, 409.587 + dy));
        // This paints the second facing pair.
        operators.Add(new Fill());
        // This repeats the stem outline from the earlier batch, shifted by exactly (32.419,
        // 0.566).
        operators.Add(new MoveTo(342.155 + dx, 424.001 + dy));
        operators.Add(new CurveTo(342.14 + dx, 424.889 + dy, 342.161 + dx, 425.033 + dy, 341.317 + dx, 425.282 + dy));
        operators.Add(new CurveTo(341.003 + dx, 425.373 + dy, 340.784 + dx, 425.585 + dy, 340.778 + dx, 425.921 + dy));
        operators.Add(new CurveTo(340.766 + dx, 426.617 + dy, 341.556 + dx, 426.679 + dy, 341.652 + dx, 426.68 + dy));
        operators.Add(new LineTo(347.987 + dx, 426.791 + dy));
        operators.Add(new LineTo(348.254 + dx, 411.53 + dy));
        operators.Add(new CurveTo(348.269 + dx, 410.642 + dy, 348.248 + dx, 410.497 + dy, 349.092 + dx, 410.248 + dy));
        operators.Add(new CurveTo(349.406 + dx, 410.158 + dy, 349.625 + dx, 409.945 + dy, 349.631 + dx, 409.609 + dy));
        operators.Add(new CurveTo(349.643 + dx, 408.913 + dy, 348.853 + dx, 408.852 + dy, 348.756 + dx, 408.85 + dy));
        operators.Add(new LineTo(341.966 + dx, 408.732 + dy));
        operators.Add(new CurveTo(341.87 + dx, 408.73 + dy, 341.077 + dx, 408.764 + dy, 341.065 + dx, 409.46 + dy));
        operators.Add(new CurveTo(341.059 + dx, 409.796 + dy, 341.271 + dx, 410.016 + dy, 341.581 + dx, 410.117 + dy));
        operators.Add(new CurveTo(342.417 + dx, 410.396 + dy, 342.39 + dx, 410.539 + dy, 342.375 + dx, 411.427 + dy));
        operators.Add(new LineTo(342.155 + dx, 424.001 + dy));
        // This outline reappears in the lower band shifted by exactly (-40.95, -24.719); this
        // point (349.067, 426.81) maps to (308.117, 402.091).
        operators.Add(new MoveTo(349.067 + dx, 426.81 + dy));
        operators.Add(new LineTo(349.187 + dx, 426.812 + dy));
        // These curves run out to x 356.346 and back in to (352.202, 417.743), giving the upper
        // rounded side of this outline.
        operators.Add(new CurveTo(350.747 + dx, 426.839 + dy, 352.378 + dx, 426.915 + dy, 353.83 + dx, 426.245 + dy));
        operators.Add(new CurveTo(355.451 + dx, 425.481 + dy, 356.29 + dx, 424.175 + dy, 356.346 + dx, 422.352 + dy));
        operators.Add(new CurveTo(356.442 + dx, 419.594 + dy, 354.639 + dx, 418.362 + dy, 352.202 + dx, 417.743 + dy));
        // This tiny LineTo of 0.001 in x and -0.048 in y joins two curves at a sharp point.
        // Dropping it would merge the two curves into one smooth join.
        operators.Add(new LineTo(352.203 + dx, 417.695 + dy));
        operators.Add(new CurveTo(354.344 + dx, 417.421 + dy, 356.394 + dx, 416.832 + dy, 356.487 + dx, 414.289 + dy));
        // This short straight edge, 2.111 long in y, leads into a curve run out to x 358.515 and
        // back down to (354.522, 408.59).
        operators.Add(new LineTo(356.523 + dx, 412.178 + dy));
        operators.Add(new CurveTo(356.527 + dx, 411.962 + dy, 356.464 + dx, 411.481 + dy, 356.776 + dx, 411.486 + dy));
        operators.Add(new CurveTo(357.159 + dx, 411.493 + dy, 357.219 + dx, 412.19 + dy, 357.795 + dx, 412.2 + dy));
        operators.Add(new CurveTo(358.107 + dx, 412.206 + dy, 358.497 + dx, 411.852 + dy, 358.503 + dx, 411.516 + dy));
        operators.Add(new CurveTo(358.515 + dx, 410.82 + dy, 357.739 + dx, 409.919 + dy, 357.218 + dx, 409.502 + dy));
        operators.Add(new CurveTo(356.414 + dx, 408.816 + dy, 355.554 + dx, 408.608 + dy, 354.522 + dx, 408.59 + dy));
        operators.Add(new CurveTo(353.49 + dx, 408.573 + dy, 352.549 + dx, 408.82 + dy, 351.793 + dx, 409.551 + dy));
        operators.Add(new CurveTo(350.938 + dx, 410.4 + dy, 350.799 + dx, 411.454 + dy, 350.78 + dx, 412.582 + dy));
        operators.Add(new LineTo(350.751 + dx, 414.213 + dy));
        // This curve and the next straight step move the outline in to x about 349.2. It then
        // rises along x 350.6 to the end near (349.092, 425.394), closing at the start.
        operators.Add(new CurveTo(350.732 + dx, 415.317 + dy, 350.685 + dx, 416.661 + dy, 349.242 + dx, 416.78 + dy));
        operators.Add(new LineTo(349.217 + dx, 418.195 + dy));
        operators.Add(new CurveTo(350.511 + dx, 418.338 + dy, 350.665 + dx, 419.133 + dy, 350.645 + dx, 420.308 + dy));
        operators.Add(new LineTo(350.594 + dx, 423.212 + dy));
        operators.Add(new CurveTo(350.573 + dx, 424.412 + dy, 350.299 + dx, 424.983 + dy, 349.092 + dx, 425.394 + dy));
        operators.Add(new LineTo(349.067 + dx, 426.81 + dy));
        // This paints the stem and the subpath beside it, ending the first band of coordinates.
        // The groups above lie between about y 407 and 427.
        operators.Add(new Fill());
        // From here the coordinates drop to a second band between about y 382 and 404, starting at
        // smaller x (about 197). The same dx and dy are applied, so both bands move together.
        operators.Add(new MoveTo(205.342 + dx, 400.297 + dy));
        // These four curves trace a rounded side from (205.342, 400.297) out to x 212.661 and back
        // to (205.535, 389.211), an overall height of about 11.09.
        operators.Add(new CurveTo(207.622 + dx, 400.337 + dy, 208.97 + dx, 400.12 + dy, 210.109 + dx, 399.492 + dy));
        operators.Add(new CurveTo(211.903 + dx, 398.467 + dy, 212.626 + dx, 396.896 + dy, 212.661 + dx, 394.88 + dy));
        operators.Add(new CurveTo(212.697 + dx, 392.864 + dy, 212.028 + dx, 391.268 + dy, 210.271 + dx, 390.181 + dy));
        operators.Add(new CurveTo(209.155 + dx, 389.514 + dy, 207.815 + dx, 389.25 + dy, 205.535 + dx, 389.211 + dy));
        operators.Add(new LineTo(205.511 + dx, 390.603 + dy));
        operators.Add(new CurveTo(206.922 + dx, 390.891 + dy, 206.977 + dx, 391.876 + dy, 206.957 + dx, 393.052 + dy));
        operators.Add(new LineTo(206.893 + dx, 396.676 + dy));
        operators.Add(new CurveTo(206.875 + dx, 397.755 + dy, 206.641 + dx, 398.735 + dy, 205.366 + dx, 398.905 + dy));
        operators.Add(new LineTo(205.342 + dx, 400.297 + dy));
        // This repeats the stem outline from the first band, shifted by exactly (-111.306,
        // -25.947). For example, 309.736 becomes 198.43 and 423.435 becomes 397.488.
        operators.Add(new MoveTo(198.43 + dx, 397.488 + dy));
        operators.Add(new CurveTo(198.415 + dx, 398.376 + dy, 198.436 + dx, 398.52 + dy, 197.592 + dx, 398.77 + dy));
        operators.Add(new CurveTo(197.278 + dx, 398.86 + dy, 197.058 + dx, 399.072 + dy, 197.052 + dx, 399.408 + dy));
        operators.Add(new CurveTo(197.04 + dx, 400.104 + dy, 197.831 + dx, 400.166 + dy, 197.927 + dx, 400.168 + dy));
        operators.Add(new LineTo(204.262 + dx, 400.278 + dy));
        operators.Add(new LineTo(204.529 + dx, 385.017 + dy));
        operators.Add(new CurveTo(204.544 + dx, 384.129 + dy, 204.522 + dx, 383.984 + dy, 205.367 + dx, 383.735 + dy));
        operators.Add(new CurveTo(205.681 + dx, 383.645 + dy, 205.9 + dx, 383.432 + dy, 205.906 + dx, 383.096 + dy));
        operators.Add(new CurveTo(205.918 + dx, 382.401 + dy, 205.127 + dx, 382.339 + dy, 205.031 + dx, 382.337 + dy));
        operators.Add(new LineTo(198.24 + dx, 382.219 + dy));
        operators.Add(new CurveTo(198.145 + dx, 382.217 + dy, 197.352 + dx, 382.251 + dy, 197.34 + dx, 382.947 + dy));
        operators.Add(new CurveTo(197.334 + dx, 383.283 + dy, 197.546 + dx, 383.503 + dy, 197.856 + dx, 383.604 + dy));
        operators.Add(new CurveTo(198.691 + dx, 383.883 + dy, 198.665 + dx, 384.026 + dy, 198.65 + dx, 384.914 + dy));
        operators.Add(new LineTo(198.43 + dx, 397.488 + dy));
        // This paints the curved subpath and the stem together.
        operators.Add(new Fill());
        // This subpath reuses the cap shape from the very first subpath. Its curve run at 227.192
        // and 225.673 lies about 23.4 left of and 8.0 below the first subpath's corresponding
        // points.
        operators.Add(new MoveTo(227.628 + dx, 396.893 + dy));
        operators.Add(new CurveTo(227.192 + dx, 399.886 + dy, 225.673 + dx, 398.924 + dy, 225.655 + dx, 399.955 + dy));
        operators.Add(new CurveTo(225.642 + dx, 400.699 + dy, 226.626 + dx, 400.668 + dy, 226.89 + dx, 400.673 + dy));
        operators.Add(new LineTo(229.626 + dx, 400.721 + dy));
        operators.Add(new CurveTo(229.89 + dx, 400.725 + dy, 230.873 + dx, 400.79 + dy, 230.886 + dx, 400.047 + dy));
        operators.Add(new CurveTo(230.904 + dx, 399.015 + dy, 229.352 + dx, 399.924 + dy, 229.02 + dx, 396.918 + dy));
        operators.Add(new LineTo(229.178 + dx, 387.871 + dy));
        // This curve reaches down from (229.178, 387.871) to (224.665, 382.368). The next LineTo
        // climbs 1.416 to (224.641, 383.784).
        operators.Add(new CurveTo(229.055 + dx, 383.909 + dy, 226.225 + dx, 382.419 + dy, 224.665 + dx, 382.368 + dy));
        operators.Add(new LineTo(224.641 + dx, 383.784 + dy));
        operators.Add(new CurveTo(226.837 + dx, 384.494 + dy, 227.679 + dx, 385.757 + dy, 227.785 + dx, 387.895 + dy));
        operators.Add(new LineTo(227.628 + dx, 396.893 + dy));
        // This subpath runs from (223.587, 382.301) up a straight side at x about 215.9 to y
        // 397.792. It then crosses the top edge to x 222.139 and returns down along x about 221.9.
        operators.Add(new MoveTo(223.587 + dx, 382.301 + dy));
        operators.Add(new CurveTo(221.691 + dx, 382.268 + dy, 220.227 + dx, 382.266 + dy, 218.555 + dx, 383.149 + dy));
        operators.Add(new CurveTo(216.374 + dx, 384.311 + dy, 216.071 + dx, 385.218 + dy, 216.05 + dx, 386.418 + dy));
        operators.Add(new LineTo(215.851 + dx, 397.792 + dy));
        operators.Add(new CurveTo(215.836 + dx, 398.68 + dy, 215.857 + dx, 398.824 + dy, 215.013 + dx, 399.074 + dy));
        operators.Add(new CurveTo(214.699 + dx, 399.164 + dy, 214.479 + dx, 399.376 + dy, 214.473 + dx, 399.712 + dy));
        operators.Add(new CurveTo(214.461 + dx, 400.408 + dy, 215.252 + dx, 400.47 + dy, 215.348 + dx, 400.472 + dy));
        operators.Add(new LineTo(222.139 + dx, 400.59 + dy));
        operators.Add(new CurveTo(222.235 + dx, 400.592 + dy, 223.028 + dx, 400.558 + dy, 223.04 + dx, 399.862 + dy));
        operators.Add(new CurveTo(223.046 + dx, 399.526 + dy, 222.834 + dx, 399.306 + dy, 222.523 + dx, 399.205 + dy));
        operators.Add(new CurveTo(221.688 + dx, 398.926 + dy, 221.715 + dx, 398.783 + dy, 221.73 + dx, 397.895 + dy));
        operators.Add(new LineTo(221.932 + dx, 386.353 + dy));
        operators.Add(new CurveTo(221.936 + dx, 386.113 + dy, 221.753 + dx, 384.213 + dy, 223.562 + dx, 383.717 + dy));
        operators.Add(new LineTo(223.587 + dx, 382.301 + dy));
        // This paints the two subpaths above together.
        operators.Add(new Fill());
        // This subpath starts with a straight edge from (239.97, 382.947) left to (233.515,
        // 382.834) rather than a curve. Its closing edge is a long straight run of about 17.95
        // back down to the start.
        operators.Add(new MoveTo(239.97 + dx, 382.947 + dy));
        operators.Add(new LineTo(233.515 + dx, 382.834 + dy));
        operators.Add(new CurveTo(233.347 + dx, 382.832 + dy, 232.746 + dx, 382.869 + dy, 232.734 + dx, 383.565 + dy));
        operators.Add(new CurveTo(232.728 + dx, 383.901 + dy, 232.94 + dx, 384.121 + dy, 233.25 + dx, 384.222 + dy));
        operators.Add(new CurveTo(234.086 + dx, 384.501 + dy, 234.059 + dx, 384.644 + dy, 234.044 + dx, 385.532 + dy));
        operators.Add(new LineTo(233.824 + dx, 398.106 + dy));
        operators.Add(new CurveTo(233.809 + dx, 398.994 + dy, 233.83 + dx, 399.138 + dy, 232.986 + dx, 399.387 + dy));
        operators.Add(new CurveTo(232.672 + dx, 399.478 + dy, 232.452 + dx, 399.69 + dy, 232.447 + dx, 400.026 + dy));
        operators.Add(new CurveTo(232.434 + dx, 400.722 + dy, 233.034 + dx, 400.78 + dy, 233.202 + dx, 400.783 + dy));
        operators.Add(new LineTo(239.656 + dx, 400.896 + dy));
        operators.Add(new LineTo(239.97 + dx, 382.947 + dy));
        // This subpath alternates curves and straight edges on its inner side between x about
        // 240.7 and 243. Its outer curves reach x 248.742.
        operators.Add(new MoveTo(240.736 + dx, 400.915 + dy));
        operators.Add(new LineTo(241.48 + dx, 400.928 + dy));
        operators.Add(new CurveTo(242.992 + dx, 400.954 + dy, 244.528 + dx, 400.957 + dy, 245.932 + dx, 400.309 + dy));
        operators.Add(new CurveTo(247.432 + dx, 399.591 + dy, 248.318 + dx, 398.359 + dy, 248.348 + dx, 396.655 + dy));
        operators.Add(new CurveTo(248.394 + dx, 394.015 + dy, 246.207 + dx, 392.753 + dy, 243.886 + dx, 392.353 + dy));
        // Here the outline again takes a 0.048 step in y between two curve runs, at x about
        // 243.89.
        operators.Add(new LineTo(243.887 + dx, 392.305 + dy));
        operators.Add(new CurveTo(246.558 + dx, 391.919 + dy, 248.69 + dx, 390.78 + dy, 248.742 + dx, 387.781 + dy));
        operators.Add(new CurveTo(248.772 + dx, 386.077 + dy, 248.052 + dx, 384.72 + dy, 246.555 + dx, 383.854 + dy));
        operators.Add(new CurveTo(245.034 + dx, 382.963 + dy, 243.521 + dx, 383.009 + dy, 241.817 + dx, 382.979 + dy));
        operators.Add(new LineTo(241.049 + dx, 382.966 + dy));
        operators.Add(new LineTo(241.025 + dx, 384.358 + dy));
        operators.Add(new CurveTo(242.632 + dx, 384.458 + dy, 242.808 + dx, 385.373 + dy, 242.793 + dx, 386.237 + dy));
        operators.Add(new LineTo(242.739 + dx, 389.332 + dy));
        operators.Add(new CurveTo(242.719 + dx, 390.436 + dy, 242.437 + dx, 391.463 + dy, 240.9 + dx, 391.556 + dy));
        operators.Add(new LineTo(240.875 + dx, 392.948 + dy));
        operators.Add(new CurveTo(242.624 + dx, 393.123 + dy, 242.654 + dx, 394.155 + dy, 242.639 + dx, 395.043 + dy));
        operators.Add(new LineTo(242.597 + dx, 397.443 + dy));
        operators.Add(new CurveTo(242.579 + dx, 398.451 + dy, 242.203 + dx, 399.404 + dy, 240.76 + dx, 399.523 + dy));
        operators.Add(new LineTo(240.736 + dx, 400.915 + dy));
        // This paints the two subpaths above.
        operators.Add(new Fill());
        // These two subpaths reappear further on shifted by about (83.55, 1.46); for example,
        // (258.159, 383.265) becomes (341.713, 384.723).
        operators.Add(new MoveTo(258.159 + dx, 383.265 + dy));
        operators.Add(new LineTo(251.824 + dx, 383.154 + dy));
        operators.Add(new CurveTo(251.728 + dx, 383.152 + dy, 250.935 + dx, 383.187 + dy, 250.923 + dx, 383.882 + dy));
        operators.Add(new CurveTo(250.917 + dx, 384.218 + dy, 251.129 + dx, 384.438 + dy, 251.439 + dx, 384.54 + dy));
        operators.Add(new CurveTo(252.275 + dx, 384.818 + dy, 252.248 + dx, 384.962 + dy, 252.233 + dx, 385.85 + dy));
        operators.Add(new LineTo(252.013 + dx, 398.423 + dy));
        operators.Add(new CurveTo(251.998 + dx, 399.311 + dy, 252.019 + dx, 399.456 + dy, 251.175 + dx, 399.705 + dy));
        operators.Add(new CurveTo(250.861 + dx, 399.796 + dy, 250.641 + dx, 400.008 + dy, 250.636 + dx, 400.344 + dy));
        operators.Add(new CurveTo(250.623 + dx, 401.039 + dy, 251.415 + dx, 401.101 + dy, 251.51 + dx, 401.103 + dy));
        operators.Add(new LineTo(258.301 + dx, 401.221 + dy));
        operators.Add(new CurveTo(258.397 + dx, 401.223 + dy, 259.19 + dx, 401.189 + dy, 259.202 + dx, 400.493 + dy));
        operators.Add(new CurveTo(259.208 + dx, 400.157 + dy, 258.996 + dx, 399.937 + dy, 258.686 + dx, 399.836 + dy));
        operators.Add(new CurveTo(257.85 + dx, 399.557 + dy, 257.877 + dx, 399.414 + dy, 257.892 + dx, 398.526 + dy));
        operators.Add(new LineTo(258.159 + dx, 383.265 + dy));
        // This short subpath has a flat bottom from (264.302, 383.372) to (259.238, 383.283) and a
        // curved top reaching y 389.6.
        operators.Add(new MoveTo(259.214 + dx, 384.675 + dy));
        operators.Add(new CurveTo(261.153 + dx, 384.973 + dy, 262.228 + dx, 386.672 + dy, 262.693 + dx, 388.913 + dy));
        operators.Add(new CurveTo(262.803 + dx, 389.443 + dy, 263.089 + dx, 389.591 + dy, 263.593 + dx, 389.6 + dy));
        operators.Add(new CurveTo(264.145 + dx, 389.61 + dy, 264.201 + dx, 389.155 + dy, 264.209 + dx, 388.699 + dy));
        operators.Add(new LineTo(264.302 + dx, 383.372 + dy));
        operators.Add(new LineTo(259.238 + dx, 383.283 + dy));
        operators.Add(new LineTo(259.214 + dx, 384.675 + dy));
        // This paints the stem and its small side piece.
        operators.Add(new Fill());
        // This is a single stem subpath under its own Fill. It is drawn in a different order from
        // the other stems but with the same widths: the top edge spans 6.791 in x, from 265.956 to
        // 272.747.
        operators.Add(new MoveTo(272.557 + dx, 386.204 + dy));
        operators.Add(new CurveTo(272.573 + dx, 385.316 + dy, 272.551 + dx, 385.172 + dy, 273.396 + dx, 384.923 + dy));
        operators.Add(new CurveTo(273.709 + dx, 384.832 + dy, 273.929 + dx, 384.62 + dy, 273.935 + dx, 384.284 + dy));
        operators.Add(new CurveTo(273.947 + dx, 383.588 + dy, 273.156 + dx, 383.526 + dy, 273.06 + dx, 383.525 + dy));
        operators.Add(new LineTo(266.269 + dx, 383.406 + dy));
        operators.Add(new CurveTo(266.173 + dx, 383.405 + dy, 265.38 + dx, 383.439 + dy, 265.368 + dx, 384.135 + dy));
        operators.Add(new CurveTo(265.362 + dx, 384.471 + dy, 265.575 + dx, 384.69 + dy, 265.885 + dx, 384.792 + dy));
        operators.Add(new CurveTo(266.72 + dx, 385.07 + dy, 266.694 + dx, 385.214 + dy, 266.678 + dx, 386.102 + dy));
        operators.Add(new LineTo(266.459 + dx, 398.676 + dy));
        operators.Add(new CurveTo(266.443 + dx, 399.564 + dy, 266.465 + dx, 399.708 + dy, 265.62 + dx, 399.957 + dy));
        operators.Add(new CurveTo(265.307 + dx, 400.048 + dy, 265.087 + dx, 400.26 + dy, 265.081 + dx, 400.596 + dy));
        operators.Add(new CurveTo(265.069 + dx, 401.292 + dy, 265.86 + dx, 401.353 + dy, 265.956 + dx, 401.355 + dy));
        operators.Add(new LineTo(272.747 + dx, 401.474 + dy));
        operators.Add(new CurveTo(272.843 + dx, 401.475 + dy, 273.635 + dx, 401.441 + dy, 273.648 + dx, 400.745 + dy));
        operators.Add(new CurveTo(273.654 + dx, 400.409 + dy, 273.441 + dx, 400.19 + dy, 273.131 + dx, 400.088 + dy));
        operators.Add(new CurveTo(272.296 + dx, 399.81 + dy, 272.322 + dx, 399.666 + dy, 272.338 + dx, 398.778 + dy));
        operators.Add(new LineTo(272.557 + dx, 386.204 + dy));
        // This paints just the one stem.
        operators.Add(new Fill());
        // This batch has three subpaths. This first one is drawn mainly with curves between
        // (284.091, 402.032) and (289.626, 395.695).
        operators.Add(new MoveTo(284.091 + dx, 402.032 + dy));
        operators.Add(new CurveTo(284.979 + dx, 402.023 + dy, 286.843 + dx, 401.12 + dy, 287.467 + dx, 401.13 + dy));
        operators.Add(new CurveTo(287.827 + dx, 401.137 + dy, 287.968 + dx, 401.283 + dy, 288.107 + dx, 401.598 + dy));
        operators.Add(new CurveTo(288.245 + dx, 401.912 + dy, 288.41 + dx, 402.107 + dy, 288.746 + dx, 402.113 + dy));
        operators.Add(new CurveTo(289.514 + dx, 402.126 + dy, 289.527 + dx, 401.383 + dy, 289.529 + dx, 401.263 + dy));
        operators.Add(new LineTo(289.626 + dx, 395.695 + dy));
        operators.Add(new CurveTo(289.628 + dx, 395.576 + dy, 289.641 + dx, 394.832 + dy, 288.873 + dx, 394.818 + dy));
        operators.Add(new CurveTo(288.369 + dx, 394.809 + dy, 288.074 + dx, 395.212 + dy, 287.97 + dx, 395.667 + dy));
        operators.Add(new CurveTo(287.528 + dx, 397.603 + dy, 286.357 + dx, 400.079 + dy, 284.115 + dx, 400.64 + dy));
        operators.Add(new LineTo(284.091 + dx, 402.032 + dy));
        // This subpath closes with a CurveTo, not a LineTo, ending exactly on its MoveTo point
        // (289.046, 389.013). The same literal-plus-offset rule keeps it closed for any offset.
        operators.Add(new MoveTo(289.046 + dx, 389.013 + dy));
        operators.Add(new CurveTo(289.502 + dx, 389.02 + dy, 289.773 + dx, 388.641 + dy, 289.78 + dx, 388.209 + dy));
        operators.Add(new CurveTo(289.767 + dx, 386.241 + dy, 286.913 + dx, 383.31 + dy, 284.416 + dx, 383.363 + dy));
        operators.Add(new LineTo(284.392 + dx, 384.755 + dy));
        operators.Add(new CurveTo(286.233 + dx, 385.195 + dy, 287.771 + dx, 386.446 + dy, 288.268 + dx, 388.231 + dy));
        operators.Add(new CurveTo(288.405 + dx, 388.641 + dy, 288.542 + dx, 389.004 + dy, 289.046 + dx, 389.013 + dy));
        // This subpath forms the large curved left side, reaching x 275.404 between y 383.344 and
        // 402.013. It is painted together with the two smaller pieces above.
        operators.Add(new MoveTo(283.336 + dx, 383.344 + dy));
        operators.Add(new CurveTo(278.056 + dx, 383.348 + dy, 275.49 + dx, 387.312 + dy, 275.404 + dx, 392.231 + dy));
        operators.Add(new CurveTo(275.308 + dx, 397.774 + dy, 278.358 + dx, 401.764 + dy, 283.011 + dx, 402.013 + dy));
        operators.Add(new LineTo(283.035 + dx, 400.621 + dy));
        operators.Add(new CurveTo(281.887 + dx, 400.361 + dy, 281.521 + dx, 399.371 + dy, 281.538 + dx, 398.363 + dy));
        operators.Add(new LineTo(281.737 + dx, 386.989 + dy));
        operators.Add(new CurveTo(281.754 + dx, 385.981 + dy, 282.155 + dx, 385.004 + dy, 283.312 + dx, 384.736 + dy));
        operators.Add(new LineTo(283.336 + dx, 383.344 + dy));
        // This paints the three subpaths above.
        operators.Add(new Fill());
        // This repeats the stem outline once more, shifted by about (-8.53, -24.15) from the stem
        // that starts at (309.736, 423.435).
        operators.Add(new MoveTo(301.205 + dx, 399.282 + dy));
        operators.Add(new CurveTo(301.189 + dx, 400.17 + dy, 301.211 + dx, 400.314 + dy, 300.366 + dx, 400.564 + dy));
        operators.Add(new CurveTo(300.053 + dx, 400.654 + dy, 299.833 + dx, 400.866 + dy, 299.827 + dx, 401.202 + dy));
        operators.Add(new CurveTo(299.815 + dx, 401.898 + dy, 300.606 + dx, 401.96 + dy, 300.702 + dx, 401.962 + dy));
        operators.Add(new LineTo(307.037 + dx, 402.072 + dy));
        operators.Add(new LineTo(307.303 + dx, 386.811 + dy));
        operators.Add(new CurveTo(307.319 + dx, 385.923 + dy, 307.297 + dx, 385.779 + dy, 308.142 + dx, 385.529 + dy));
        operators.Add(new CurveTo(308.455 + dx, 385.439 + dy, 308.675 + dx, 385.227 + dy, 308.681 + dx, 384.891 + dy));
        operators.Add(new CurveTo(308.693 + dx, 384.195 + dy, 307.902 + dx, 384.133 + dy, 307.806 + dx, 384.131 + dy));
        operators.Add(new LineTo(301.015 + dx, 384.013 + dy));
        operators.Add(new CurveTo(300.919 + dx, 384.011 + dy, 300.127 + dx, 384.045 + dy, 300.115 + dx, 384.741 + dy));
        operators.Add(new CurveTo(300.109 + dx, 385.077 + dy, 300.321 + dx, 385.297 + dy, 300.631 + dx, 385.398 + dy));
        operators.Add(new CurveTo(301.466 + dx, 385.677 + dy, 301.44 + dx, 385.82 + dy, 301.424 + dx, 386.708 + dy));
        operators.Add(new LineTo(301.205 + dx, 399.282 + dy));
        // This repeats the curved outline from the first band shifted by exactly (-40.95,
        // -24.719), so 349.067 becomes 308.117 and 426.81 becomes 402.091.
        operators.Add(new MoveTo(308.117 + dx, 402.091 + dy));
        operators.Add(new LineTo(308.237 + dx, 402.093 + dy));
        operators.Add(new CurveTo(309.797 + dx, 402.12 + dy, 311.427 + dx, 402.197 + dy, 312.879 + dx, 401.526 + dy));
        operators.Add(new CurveTo(314.501 + dx, 400.762 + dy, 315.34 + dx, 399.457 + dy, 315.396 + dx, 397.634 + dy));
        operators.Add(new CurveTo(315.492 + dx, 394.875 + dy, 313.689 + dx, 393.643 + dy, 311.251 + dx, 393.025 + dy));
        operators.Add(new LineTo(311.252 + dx, 392.977 + dy));
        operators.Add(new CurveTo(313.393 + dx, 392.702 + dy, 315.444 + dx, 392.114 + dy, 315.536 + dx, 389.571 + dy));
        operators.Add(new LineTo(315.573 + dx, 387.459 + dy));
        operators.Add(new CurveTo(315.577 + dx, 387.243 + dy, 315.513 + dx, 386.762 + dy, 315.825 + dx, 386.768 + dy));
        operators.Add(new CurveTo(316.209 + dx, 386.774 + dy, 316.269 + dx, 387.471 + dy, 316.845 + dx, 387.482 + dy));
        operators.Add(new CurveTo(317.157 + dx, 387.487 + dy, 317.547 + dx, 387.134 + dy, 317.553 + dx, 386.798 + dy));
        operators.Add(new CurveTo(317.565 + dx, 386.102 + dy, 316.789 + dx, 385.2 + dy, 316.268 + dx, 384.783 + dy));
        operators.Add(new CurveTo(315.464 + dx, 384.097 + dy, 314.603 + dx, 383.89 + dy, 313.571 + dx, 383.872 + dy));
        operators.Add(new CurveTo(312.54 + dx, 383.854 + dy, 311.599 + dx, 384.101 + dy, 310.842 + dx, 384.832 + dy));
        operators.Add(new CurveTo(309.987 + dx, 385.682 + dy, 309.849 + dx, 386.735 + dy, 309.829 + dx, 387.863 + dy));
        operators.Add(new LineTo(309.801 + dx, 389.495 + dy));
        operators.Add(new CurveTo(309.782 + dx, 390.599 + dy, 309.734 + dx, 391.942 + dy, 308.292 + dx, 392.061 + dy));
        operators.Add(new LineTo(308.267 + dx, 393.477 + dy));
        operators.Add(new CurveTo(309.561 + dx, 393.619 + dy, 309.715 + dx, 394.414 + dy, 309.694 + dx, 395.59 + dy));
        operators.Add(new LineTo(309.644 + dx, 398.493 + dy));
        operators.Add(new CurveTo(309.623 + dx, 399.693 + dy, 309.349 + dx, 400.264 + dy, 308.142 + dx, 400.675 + dy));
        operators.Add(new LineTo(308.117 + dx, 402.091 + dy));
        // This paints the stem and its curved partner.
        operators.Add(new Fill());
        // This stem starts at its upper left corner and runs right 6.335 and then straight down
        // 17.949 to y 384.446. The curves that round its left foot come after the straight edges.
        operators.Add(new MoveTo(319.203 + dx, 402.285 + dy));
        operators.Add(new LineTo(325.538 + dx, 402.395 + dy));
        operators.Add(new LineTo(325.851 + dx, 384.446 + dy));
        operators.Add(new LineTo(319.516 + dx, 384.336 + dy));
        operators.Add(new CurveTo(319.42 + dx, 384.334 + dy, 318.628 + dx, 384.368 + dy, 318.616 + dx, 385.064 + dy));
        operators.Add(new CurveTo(318.61 + dx, 385.4 + dy, 318.822 + dx, 385.62 + dy, 319.132 + dx, 385.721 + dy));
        operators.Add(new CurveTo(319.967 + dx, 386 + dy, 319.941 + dx, 386.144 + dy, 319.925 + dx, 387.031 + dy));
        operators.Add(new LineTo(319.706 + dx, 399.605 + dy));
        operators.Add(new CurveTo(319.69 + dx, 400.493 + dy, 319.712 + dx, 400.638 + dy, 318.868 + dx, 400.887 + dy));
        operators.Add(new CurveTo(318.554 + dx, 400.977 + dy, 318.334 + dx, 401.189 + dy, 318.328 + dx, 401.526 + dy));
        operators.Add(new CurveTo(318.316 + dx, 402.221 + dy, 319.107 + dx, 402.283 + dy, 319.203 + dx, 402.285 + dy));
        // This and the two following subpaths repeat the three that sit in the first band at
        // (316.648, 426.244), shifted by exactly (9.97, -23.829).
        operators.Add(new MoveTo(326.618 + dx, 402.414 + dy));
        operators.Add(new LineTo(331.969 + dx, 402.508 + dy));
        operators.Add(new LineTo(332.054 + dx, 397.636 + dy));
        operators.Add(new CurveTo(332.056 + dx, 397.516 + dy, 332.04 + dx, 397.06 + dy, 331.32 + dx, 397.047 + dy));
        operators.Add(new CurveTo(330.912 + dx, 397.04 + dy, 330.788 + dx, 397.278 + dy, 330.662 + dx, 397.636 + dy));
        operators.Add(new CurveTo(330.004 + dx, 399.569 + dy, 328.76 + dx, 400.723 + dy, 326.642 + dx, 401.022 + dy));
        operators.Add(new LineTo(326.618 + dx, 402.414 + dy));
        // This piece has a flat bottom from (332.45, 384.562) back to (326.931, 384.465) and a
        // rounded top reaching y 390.178.
        operators.Add(new MoveTo(326.907 + dx, 385.857 + dy));
        operators.Add(new CurveTo(328.846 + dx, 386.131 + dy, 330.311 + dx, 387.477 + dy, 330.925 + dx, 389.408 + dy));
        operators.Add(new CurveTo(331.087 + dx, 389.771 + dy, 331.224 + dx, 390.157 + dy, 331.656 + dx, 390.164 + dy));
        operators.Add(new CurveTo(332.424 + dx, 390.178 + dy, 332.365 + dx, 389.457 + dy, 332.366 + dx, 389.361 + dy));
        operators.Add(new LineTo(332.45 + dx, 384.562 + dy));
        operators.Add(new LineTo(326.931 + dx, 384.465 + dy));
        operators.Add(new LineTo(326.907 + dx, 385.857 + dy));
        // This middle piece is the shifted copy of the small subpath in the first band at
        // (316.788, 418.229).
        operators.Add(new MoveTo(326.758 + dx, 394.4 + dy));
        operators.Add(new CurveTo(327.761 + dx, 394.681 + dy, 328.201 + dx, 395.625 + dy, 328.401 + dx, 396.54 + dy));
        operators.Add(new CurveTo(328.513 + dx, 396.951 + dy, 328.651 + dx, 397.337 + dy, 329.155 + dx, 397.346 + dy));
        operators.Add(new CurveTo(329.899 + dx, 397.359 + dy, 329.794 + dx, 396.493 + dy, 329.797 + dx, 396.301 + dy));
        operators.Add(new LineTo(329.888 + dx, 391.118 + dy));
        operators.Add(new CurveTo(329.891 + dx, 390.926 + dy, 330.026 + dx, 390.064 + dy, 329.282 + dx, 390.051 + dy));
        operators.Add(new CurveTo(328.778 + dx, 390.042 + dy, 328.627 + dx, 390.424 + dy, 328.5 + dx, 390.829 + dy));
        operators.Add(new CurveTo(328.268 + dx, 391.738 + dy, 327.796 + dx, 392.665 + dy, 326.784 + dx, 392.912 + dy));
        operators.Add(new LineTo(326.758 + dx, 394.4 + dy));
        // This paints the stem with its three side pieces.
        operators.Add(new Fill());
        // This subpath and the next repeat the stem-and-piece pair from the lower band, shifted by
        // about (83.55, 1.46).
        operators.Add(new MoveTo(341.713 + dx, 384.723 + dy));
        operators.Add(new LineTo(335.378 + dx, 384.613 + dy));
        operators.Add(new CurveTo(335.282 + dx, 384.611 + dy, 334.489 + dx, 384.645 + dy, 334.477 + dx, 385.341 + dy));
        operators.Add(new CurveTo(334.471 + dx, 385.677 + dy, 334.683 + dx, 385.897 + dy, 334.993 + dx, 385.998 + dy));
        operators.Add(new CurveTo(335.829 + dx, 386.277 + dy, 335.802 + dx, 386.421 + dy, 335.787 + dx, 387.308 + dy));
        operators.Add(new LineTo(335.567 + dx, 399.882 + dy));
        operators.Add(new CurveTo(335.552 + dx, 400.77 + dy, 335.573 + dx, 400.914 + dy, 334.729 + dx, 401.164 + dy));
        operators.Add(new CurveTo(334.415 + dx, 401.254 + dy, 334.196 + dx, 401.466 + dy, 334.19 + dx, 401.802 + dy));
        operators.Add(new CurveTo(334.177 + dx, 402.498 + dy, 334.969 + dx, 402.56 + dy, 335.065 + dx, 402.562 + dy));
        operators.Add(new LineTo(341.855 + dx, 402.68 + dy));
        operators.Add(new CurveTo(341.951 + dx, 402.682 + dy, 342.744 + dx, 402.648 + dy, 342.756 + dx, 401.952 + dy));
        operators.Add(new CurveTo(342.762 + dx, 401.616 + dy, 342.55 + dx, 401.396 + dy, 342.24 + dx, 401.295 + dy));
        operators.Add(new CurveTo(341.404 + dx, 401.016 + dy, 341.431 + dx, 400.873 + dy, 341.446 + dx, 399.985 + dy));
        operators.Add(new LineTo(341.713 + dx, 384.723 + dy));
        // This is the copy of the small piece at (259.214, 384.675). Its flat bottom runs from
        // (347.856, 384.831) to (342.792, 384.742).
        operators.Add(new MoveTo(342.768 + dx, 386.134 + dy));
        operators.Add(new CurveTo(344.707 + dx, 386.432 + dy, 345.782 + dx, 388.131 + dy, 346.247 + dx, 390.371 + dy));
        operators.Add(new CurveTo(346.357 + dx, 390.901 + dy, 346.643 + dx, 391.05 + dy, 347.147 + dx, 391.059 + dy));
        operators.Add(new CurveTo(347.699 + dx, 391.069 + dy, 347.755 + dx, 390.613 + dy, 347.763 + dx, 390.158 + dy));
        operators.Add(new LineTo(347.856 + dx, 384.831 + dy));
        operators.Add(new LineTo(342.792 + dx, 384.742 + dy));
        operators.Add(new LineTo(342.768 + dx, 386.134 + dy));
        // This paints the stem and its piece.
        operators.Add(new Fill());
        // This batch of four subpaths repeats the batch that starts at (319.203, 402.285), shifted
        // by exactly (30.115, 0.526).
        operators.Add(new MoveTo(349.318 + dx, 402.811 + dy));
        operators.Add(new LineTo(355.653 + dx, 402.921 + dy));
        operators.Add(new LineTo(355.966 + dx, 384.972 + dy));
        operators.Add(new LineTo(349.631 + dx, 384.862 + dy));
        operators.Add(new CurveTo(349.535 + dx, 384.86 + dy, 348.742 + dx, 384.894 + dy, 348.73 + dx, 385.59 + dy));
        operators.Add(new CurveTo(348.724 + dx, 385.926 + dy, 348.937 + dx, 386.146 + dy, 349.247 + dx, 386.247 + dy));
        operators.Add(new CurveTo(350.082 + dx, 386.526 + dy, 350.056 + dx, 386.669 + dy, 350.04 + dx, 387.557 + dy));
        operators.Add(new LineTo(349.821 + dx, 400.131 + dy));
        operators.Add(new CurveTo(349.805 + dx, 401.019 + dy, 349.827 + dx, 401.163 + dy, 348.982 + dx, 401.413 + dy));
        operators.Add(new CurveTo(348.669 + dx, 401.503 + dy, 348.449 + dx, 401.715 + dy, 348.443 + dx, 402.051 + dy));
        operators.Add(new CurveTo(348.431 + dx, 402.747 + dy, 349.222 + dx, 402.809 + dy, 349.318 + dx, 402.811 + dy));
        // This is the shifted copy of the top piece: (326.618, 402.414) becomes (356.733, 402.94).
        operators.Add(new MoveTo(356.733 + dx, 402.94 + dy));
        operators.Add(new LineTo(362.084 + dx, 403.033 + dy));
        operators.Add(new LineTo(362.169 + dx, 398.162 + dy));
        operators.Add(new CurveTo(362.171 + dx, 398.042 + dy, 362.155 + dx, 397.586 + dy, 361.435 + dx, 397.573 + dy));
        operators.Add(new CurveTo(361.027 + dx, 397.566 + dy, 360.903 + dx, 397.804 + dy, 360.777 + dx, 398.162 + dy));
        operators.Add(new CurveTo(360.119 + dx, 400.095 + dy, 358.875 + dx, 401.249 + dy, 356.757 + dx, 401.548 + dy));
        operators.Add(new LineTo(356.733 + dx, 402.94 + dy));
        // This is the shifted copy of the bottom piece, with its flat edge at y about 385.
        operators.Add(new MoveTo(357.022 + dx, 386.383 + dy));
        operators.Add(new CurveTo(358.961 + dx, 386.657 + dy, 360.426 + dx, 388.002 + dy, 361.04 + dx, 389.933 + dy));
        operators.Add(new CurveTo(361.202 + dx, 390.296 + dy, 361.339 + dx, 390.683 + dy, 361.771 + dx, 390.69 + dy));
        operators.Add(new CurveTo(362.539 + dx, 390.704 + dy, 362.479 + dx, 389.982 + dy, 362.481 + dx, 389.887 + dy));
        operators.Add(new LineTo(362.565 + dx, 385.087 + dy));
        operators.Add(new LineTo(357.046 + dx, 384.991 + dy));
        operators.Add(new LineTo(357.022 + dx, 386.383 + dy));
        // This is the shifted copy of the middle piece, closing at (356.873, 394.925).
        operators.Add(new MoveTo(356.873 + dx, 394.925 + dy));
        operators.Add(new CurveTo(357.876 + dx, 395.207 + dy, 358.315 + dx, 396.151 + dy, 358.516 + dx, 397.066 + dy));
        operators.Add(new CurveTo(358.628 + dx, 397.476 + dy, 358.766 + dx, 397.863 + dy, 359.269 + dx, 397.871 + dy));
        operators.Add(new CurveTo(360.013 + dx, 397.884 + dy, 359.909 + dx, 397.019 + dy, 359.912 + dx, 396.827 + dy));
        operators.Add(new LineTo(360.002 + dx, 391.643 + dy));
        operators.Add(new CurveTo(360.006 + dx, 391.452 + dy, 360.141 + dx, 390.59 + dy, 359.397 + dx, 390.577 + dy));
        operators.Add(new CurveTo(358.893 + dx, 390.568 + dy, 358.742 + dx, 390.949 + dy, 358.615 + dx, 391.355 + dy));
        operators.Add(new CurveTo(358.383 + dx, 392.263 + dy, 357.911 + dx, 393.191 + dy, 356.898 + dx, 393.438 + dy));
        operators.Add(new LineTo(356.873 + dx, 394.925 + dy));
        // This paints the four subpaths above.
        operators.Add(new Fill());
        // This subpath is mostly straight. It runs diagonally from (369.365, 397.088) to (367.252,
        // 388.842) and comes back through a 0.072-wide tip at y about 399.79.
        operators.Add(new MoveTo(369.365 + dx, 397.088 + dy));
        operators.Add(new LineTo(367.252 + dx, 388.842 + dy));
        operators.Add(new CurveTo(366.894 + dx, 387.371 + dy, 367.237 + dx, 386.969 + dy, 368.059 + dx, 386.624 + dy));
        operators.Add(new CurveTo(368.446 + dx, 386.462 + dy, 368.784 + dx, 386.324 + dy, 368.793 + dx, 385.844 + dy));
        operators.Add(new CurveTo(368.804 + dx, 385.172 + dy, 368.036 + dx, 385.183 + dy, 367.556 + dx, 385.175 + dy));
        operators.Add(new LineTo(364.797 + dx, 385.126 + dy));
        operators.Add(new CurveTo(364.317 + dx, 385.118 + dy, 363.452 + dx, 385.127 + dy, 363.44 + dx, 385.823 + dy));
        operators.Add(new CurveTo(363.43 + dx, 386.399 + dy, 363.839 + dx, 386.382 + dy, 364.362 + dx, 386.655 + dy));
        operators.Add(new CurveTo(364.861 + dx, 386.928 + dy, 365.499 + dx, 387.491 + dy, 365.926 + dx, 389.203 + dy));
        operators.Add(new LineTo(368.621 + dx, 399.787 + dy));
        operators.Add(new LineTo(368.693 + dx, 399.788 + dy));
        operators.Add(new LineTo(369.365 + dx, 397.088 + dy));
        // This subpath has sharp corners made only by LineTo calls: a short ledge of about 3.5 at
        // y near 389.9 to 391.3, then a long edge up to y 403.255 and a long diagonal back down to
        // 388.152.
        operators.Add(new MoveTo(372.058 + dx, 389.91 + dy));
        operators.Add(new LineTo(368.555 + dx, 389.849 + dy));
        operators.Add(new LineTo(368.866 + dx, 391.246 + dy));
        operators.Add(new LineTo(371.794 + dx, 391.297 + dy));
        operators.Add(new LineTo(369.185 + dx, 401.861 + dy));
        operators.Add(new LineTo(369.475 + dx, 403.163 + dy));
        operators.Add(new LineTo(374.778 + dx, 403.255 + dy));
        // This diagonal runs from (374.778, 403.255) to (378.642, 388.152), about 3.86 across and
        // 15.10 down, to the curves that round the foot at x about 380.
        operators.Add(new LineTo(378.642 + dx, 388.152 + dy));
        operators.Add(new CurveTo(378.797 + dx, 387.483 + dy, 378.829 + dx, 387.027 + dy, 379.506 + dx, 386.751 + dy));
        operators.Add(new CurveTo(379.845 + dx, 386.613 + dy, 380.112 + dx, 386.45 + dy, 380.119 + dx, 386.018 + dy));
        operators.Add(new CurveTo(380.13 + dx, 385.37 + dy, 379.266 + dx, 385.379 + dy, 378.81 + dx, 385.371 + dy));
        operators.Add(new LineTo(372.835 + dx, 385.267 + dy));
        operators.Add(new CurveTo(372.355 + dx, 385.258 + dy, 371.659 + dx, 385.294 + dy, 371.648 + dx, 385.918 + dy));
        operators.Add(new CurveTo(371.641 + dx, 386.302 + dy, 371.783 + dx, 386.424 + dy, 372.092 + dx, 386.598 + dy));
        operators.Add(new CurveTo(372.709 + dx, 386.969 + dy, 372.803 + dx, 387.138 + dy, 372.57 + dx, 388.07 + dy));
        operators.Add(new LineTo(372.058 + dx, 389.91 + dy));
        // This paints the two straight-edged subpaths.
        operators.Add(new Fill());
        // This batch is made of three curve-heavy subpaths. This one swings from (387.178,
        // 402.439) out to x 394.377 and back across to x 381.092 before closing.
        operators.Add(new MoveTo(387.178 + dx, 402.439 + dy));
        operators.Add(new CurveTo(386.271 + dx, 402.112 + dy, 385.491 + dx, 401.426 + dy, 385.508 + dx, 400.442 + dy));
        operators.Add(new CurveTo(385.529 + dx, 399.266 + dy, 386.189 + dx, 398.558 + dy, 389.064 + dx, 397.504 + dy));
        operators.Add(new CurveTo(393.34 + dx, 395.946 + dy, 394.339 + dx, 393.707 + dy, 394.377 + dx, 391.5 + dy));
        operators.Add(new CurveTo(394.442 + dx, 387.78 + dy, 391.389 + dx, 385.303 + dy, 387.839 + dx, 385.169 + dy));
        operators.Add(new LineTo(387.815 + dx, 386.56 + dy));
        operators.Add(new CurveTo(388.96 + dx, 386.94 + dy, 389.935 + dx, 387.486 + dy, 389.96 + dx, 388.806 + dy));
        operators.Add(new CurveTo(389.981 + dx, 390.319 + dy, 388.195 + dx, 390.912 + dy, 387.034 + dx, 391.395 + dy));
        operators.Add(new CurveTo(383.989 + dx, 392.615 + dy, 381.157 + dx, 393.933 + dy, 381.092 + dx, 397.701 + dy));
        operators.Add(new CurveTo(381.028 + dx, 401.348 + dy, 383.628 + dx, 403.65 + dy, 387.153 + dx, 403.831 + dy));
        operators.Add(new LineTo(387.178 + dx, 402.439 + dy));
        // This subpath, at x about 388 to 393.6, is painted by the same Fill as the other two
        // curve-heavy subpaths.
        operators.Add(new MoveTo(393.603 + dx, 398.759 + dy));
        operators.Add(new CurveTo(393.612 + dx, 398.207 + dy, 393.527 + dx, 397.605 + dy, 392.831 + dx, 397.593 + dy));
        operators.Add(new CurveTo(392.255 + dx, 397.583 + dy, 392.031 + dx, 398.035 + dy, 391.951 + dx, 398.514 + dy));
        operators.Add(new CurveTo(391.656 + dx, 400.285 + dy, 390.136 + dx, 402.083 + dy, 388.257 + dx, 402.458 + dy));
        operators.Add(new LineTo(388.233 + dx, 403.85 + dy));
        operators.Add(new CurveTo(389.745 + dx, 403.852 + dy, 391.369 + dx, 402.969 + dy, 391.633 + dx, 402.973 + dy));
        operators.Add(new CurveTo(392.257 + dx, 402.984 + dy, 392.194 + dx, 403.847 + dy, 392.818 + dx, 403.858 + dy));
        operators.Add(new CurveTo(393.562 + dx, 403.871 + dy, 393.528 + dx, 403.054 + dy, 393.531 + dx, 402.862 + dy));
        operators.Add(new LineTo(393.603 + dx, 398.759 + dy));
        // This subpath sits at the left side between y 385.15 and 391.979, closing with a straight
        // edge of 4.631 in y at x about 381.2.
        operators.Add(new MoveTo(381.212 + dx, 390.79 + dy));
        operators.Add(new CurveTo(381.203 + dx, 391.294 + dy, 381.288 + dx, 391.967 + dy, 381.96 + dx, 391.979 + dy));
        operators.Add(new CurveTo(382.439 + dx, 391.987 + dy, 382.782 + dx, 391.609 + dy, 382.861 + dx, 391.203 + dy));
        operators.Add(new CurveTo(383.231 + dx, 389.289 + dy, 384.616 + dx, 386.937 + dy, 386.735 + dx, 386.542 + dy));
        operators.Add(new LineTo(386.759 + dx, 385.15 + dy));
        operators.Add(new CurveTo(384.671 + dx, 385.161 + dy, 384.2 + dx, 385.993 + dy, 383.336 + dx, 385.978 + dy));
        operators.Add(new CurveTo(382.568 + dx, 385.965 + dy, 382.654 + dx, 385.174 + dy, 382.054 + dx, 385.164 + dy));
        operators.Add(new CurveTo(381.31 + dx, 385.151 + dy, 381.295 + dx, 386.039 + dy, 381.293 + dx, 386.159 + dy));
        operators.Add(new LineTo(381.212 + dx, 390.79 + dy));
        // This paints the three curve-heavy subpaths.
        operators.Add(new Fill());
        // This last batch repeats the four subpaths that start at (319.203, 402.285), shifted by
        // exactly (77.723, 1.357).
        operators.Add(new MoveTo(396.926 + dx, 403.642 + dy));
        operators.Add(new LineTo(403.261 + dx, 403.752 + dy));
        operators.Add(new LineTo(403.574 + dx, 385.803 + dy));
        operators.Add(new LineTo(397.239 + dx, 385.693 + dy));
        operators.Add(new CurveTo(397.143 + dx, 385.691 + dy, 396.351 + dx, 385.725 + dy, 396.339 + dx, 386.421 + dy));
        operators.Add(new CurveTo(396.333 + dx, 386.757 + dy, 396.545 + dx, 386.977 + dy, 396.855 + dx, 387.078 + dy));
        operators.Add(new CurveTo(397.69 + dx, 387.357 + dy, 397.664 + dx, 387.5 + dy, 397.648 + dx, 388.388 + dy));
        operators.Add(new LineTo(397.429 + dx, 400.962 + dy));
        operators.Add(new CurveTo(397.413 + dx, 401.85 + dy, 397.435 + dx, 401.994 + dy, 396.591 + dx, 402.244 + dy));
        operators.Add(new CurveTo(396.277 + dx, 402.334 + dy, 396.057 + dx, 402.547 + dy, 396.051 + dx, 402.882 + dy));
        operators.Add(new CurveTo(396.039 + dx, 403.578 + dy, 396.83 + dx, 403.64 + dy, 396.926 + dx, 403.642 + dy));
        // This is the shifted copy of the top piece, starting at (404.341, 403.771).
        operators.Add(new MoveTo(404.341 + dx, 403.771 + dy));
        operators.Add(new LineTo(409.692 + dx, 403.865 + dy));
        operators.Add(new LineTo(409.777 + dx, 398.993 + dy));
        operators.Add(new CurveTo(409.779 + dx, 398.873 + dy, 409.763 + dx, 398.417 + dy, 409.043 + dx, 398.404 + dy));
        operators.Add(new CurveTo(408.635 + dx, 398.397 + dy, 408.511 + dx, 398.635 + dy, 408.385 + dx, 398.993 + dy));
        operators.Add(new CurveTo(407.727 + dx, 400.926 + dy, 406.483 + dx, 402.08 + dy, 404.365 + dx, 402.379 + dy));
        operators.Add(new LineTo(404.341 + dx, 403.771 + dy));
        // This is the shifted copy of the bottom piece, with its flat edge from (410.173, 385.918)
        // to (404.654, 385.822).
        operators.Add(new MoveTo(404.63 + dx, 387.214 + dy));
        operators.Add(new CurveTo(406.569 + dx, 387.488 + dy, 408.034 + dx, 388.834 + dy, 408.648 + dx, 390.765 + dy));
        operators.Add(new CurveTo(408.81 + dx, 391.127 + dy, 408.947 + dx, 391.514 + dy, 409.379 + dx, 391.521 + dy));
        operators.Add(new CurveTo(410.147 + dx, 391.535 + dy, 410.088 + dx, 390.814 + dy, 410.089 + dx, 390.718 + dy));
        operators.Add(new LineTo(410.173 + dx, 385.918 + dy));
        operators.Add(new LineTo(404.654 + dx, 385.822 + dy));
        operators.Add(new LineTo(404.63 + dx, 387.214 + dy));
        // This is the shifted copy of the middle piece, closing at (404.481, 395.756).
        operators.Add(new MoveTo(404.481 + dx, 395.756 + dy));
        operators.Add(new CurveTo(405.484 + dx, 396.038 + dy, 405.924 + dx, 396.982 + dy, 406.124 + dx, 397.897 + dy));
        operators.Add(new CurveTo(406.237 + dx, 398.307 + dy, 406.374 + dx, 398.694 + dy, 406.878 + dx, 398.703 + dy));
        operators.Add(new CurveTo(407.622 + dx, 398.716 + dy, 407.517 + dx, 397.85 + dy, 407.52 + dx, 397.658 + dy));
        operators.Add(new LineTo(407.611 + dx, 392.475 + dy));
        operators.Add(new CurveTo(407.614 + dx, 392.283 + dy, 407.749 + dx, 391.421 + dy, 407.005 + dx, 391.408 + dy));
        operators.Add(new CurveTo(406.501 + dx, 391.399 + dy, 406.35 + dx, 391.781 + dy, 406.223 + dx, 392.186 + dy));
        operators.Add(new CurveTo(405.991 + dx, 393.094 + dy, 405.519 + dx, 394.022 + dy, 404.507 + dx, 394.269 + dy));
        operators.Add(new LineTo(404.481 + dx, 395.756 + dy));
        // This paints the last batch. The method adds nothing after it, so any operators the
        // caller appends next start a new batch.
        operators.Add(new Fill());
    }
}
