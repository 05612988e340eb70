/*
 * Appends a fixed vector drawing to a caller-supplied operator list, moved by an offset. The
 * single method emits nine subpaths. Each subpath opens with a MoveTo, is traced with straight
 * LineTo segments and cubic CurveTo segments, and ends with a segment back to its own start point.
 * Four Fill operators paint them in groups of two, three, one and three subpaths. Every coordinate
 * is a literal plus dx or dy, so the caller decides where the drawing lands but cannot scale or
 * rotate it here. Operators are only added, never removed or reordered, so their position in the
 * list is the drawing order.
 */
using System.Collections.Generic;
using DraneZo;

internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Appends to the end of operators without clearing it. A null list throws on the first Add,
    /// before anything is written. dx is added to every x and dy to every y. For example, dx = 10
    /// and dy = -5 move the first MoveTo from (260.885, 408.775) to (270.885, 403.775). The method
    /// holds no state, so calling it twice appends the whole drawing twice.
    /// </summary>
    private static void AppendGlyphPath3(List<Operator> operators, double dx, double dy) {
        // Starts the first subpath of the first filled group. Its last LineTo returns to exactly
        // this point, closing the outline with a segment rather than a separate close operator.
        operators.Add(new DraneZo.Operators.MoveTo(260.885 + dx, 408.775 + dy));
        operators.Add(new DraneZo.Operators.LineTo(257.713 + dx, 396.41 + dy));
        // Each CurveTo takes six numbers: two control points, then the end point. The curve starts
        // from the current point left by the previous operator, so moving or dropping any line
        // here changes the shape that follows it.
        operators.Add(new DraneZo.Operators.CurveTo(257.175 + dx, 394.205 + dy, 257.689 + dx, 393.602 + dy, 258.922 + dx, 393.083 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(259.502 + dx, 392.841 + dy, 260.009 + dx, 392.634 + dy, 260.022 + dx, 391.914 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(260.039 + dx, 390.906 + dy, 258.887 + dx, 390.923 + dy, 258.167 + dx, 390.91 + dy));
        operators.Add(new DraneZo.Operators.LineTo(254.029 + dx, 390.84 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(253.309 + dx, 390.827 + dy, 252.013 + dx, 390.841 + dy, 251.995 + dx, 391.885 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(251.981 + dx, 392.748 + dy, 252.593 + dx, 392.723 + dy, 253.378 + dx, 393.132 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(254.127 + dx, 393.541 + dy, 255.084 + dx, 394.385 + dy, 255.724 + dx, 396.952 + dy));
        // These two points differ by only 0.108 in x and 0.002 in y, giving a very short edge at
        // the largest y of this subpath before the outline returns to its start.
        operators.Add(new DraneZo.Operators.LineTo(259.772 + dx, 412.823 + dy));
        operators.Add(new DraneZo.Operators.LineTo(259.88 + dx, 412.825 + dy));
        operators.Add(new DraneZo.Operators.LineTo(260.885 + dx, 408.775 + dy));
        // A second MoveTo begins a new subpath without painting the first. Both are painted
        // together by the Fill below, so how their overlap is treated depends on that Fill's rule.
        operators.Add(new DraneZo.Operators.MoveTo(264.921 + dx, 398.009 + dy));
        operators.Add(new DraneZo.Operators.LineTo(259.667 + dx, 397.919 + dy));
        operators.Add(new DraneZo.Operators.LineTo(260.135 + dx, 400.015 + dy));
        operators.Add(new DraneZo.Operators.LineTo(264.526 + dx, 400.09 + dy));
        operators.Add(new DraneZo.Operators.LineTo(260.619 + dx, 415.933 + dy));
        operators.Add(new DraneZo.Operators.LineTo(261.054 + dx, 417.884 + dy));
        operators.Add(new DraneZo.Operators.LineTo(269.006 + dx, 418.02 + dy));
        // The long straight edge from (269.006, 418.02) down to (274.793, 395.37) is followed by a
        // run of curves and one LineTo that come back along the base to (264.921, 398.009).
        operators.Add(new DraneZo.Operators.LineTo(274.793 + dx, 395.37 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(275.026 + dx, 394.366 + dy, 275.074 + dx, 393.683 + dy, 276.089 + dx, 393.268 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(276.596 + dx, 393.061 + dy, 276.996 + dx, 392.816 + dy, 277.007 + dx, 392.168 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(277.024 + dx, 391.197 + dy, 275.728 + dx, 391.211 + dy, 275.044 + dx, 391.199 + dy));
        operators.Add(new DraneZo.Operators.LineTo(266.084 + dx, 391.046 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(265.364 + dx, 391.033 + dy, 264.319 + dx, 391.087 + dy, 264.303 + dx, 392.023 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(264.294 + dx, 392.599 + dy, 264.506 + dx, 392.783 + dy, 264.97 + dx, 393.042 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(265.896 + dx, 393.598 + dy, 266.036 + dx, 393.853 + dy, 265.688 + dx, 395.25 + dy));
        operators.Add(new DraneZo.Operators.LineTo(264.921 + dx, 398.009 + dy));
        // Paints the two subpaths built so far. The next MoveTo begins a fresh group, so the
        // earlier outlines are not painted again.
        operators.Add(new DraneZo.Operators.Fill());
        // Starts the second group. It has three subpaths, beginning here, at (297.234, 411.268)
        // and at (278.649, 399.324), and all three are painted by one Fill.
        operators.Add(new DraneZo.Operators.MoveTo(287.601 + dx, 416.791 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(286.242 + dx, 416.299 + dy, 285.071 + dx, 415.272 + dy, 285.096 + dx, 413.796 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(285.127 + dx, 412.033 + dy, 286.117 + dx, 410.97 + dy, 290.427 + dx, 409.388 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(296.838 + dx, 407.05 + dy, 298.336 + dx, 403.692 + dy, 298.392 + dx, 400.381 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(298.488 + dx, 394.804 + dy, 293.908 + dx, 391.09 + dy, 288.584 + dx, 390.891 + dy));
        operators.Add(new DraneZo.Operators.LineTo(288.548 + dx, 392.978 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(290.266 + dx, 393.547 + dy, 291.728 + dx, 394.364 + dy, 291.766 + dx, 396.344 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(291.799 + dx, 398.613 + dy, 289.12 + dx, 399.503 + dy, 287.38 + dx, 400.229 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(282.813 + dx, 402.059 + dy, 278.568 + dx, 404.038 + dy, 278.472 + dx, 409.688 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(278.378 + dx, 415.157 + dy, 282.279 + dx, 418.607 + dy, 287.565 + dx, 418.878 + dy));
        operators.Add(new DraneZo.Operators.LineTo(287.601 + dx, 416.791 + dy));
        // Opens the second subpath of the group. It ends with the LineTo back to (297.234,
        // 411.268) before the next MoveTo.
        operators.Add(new DraneZo.Operators.MoveTo(297.234 + dx, 411.268 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(297.248 + dx, 410.44 + dy, 297.12 + dx, 409.538 + dy, 296.076 + dx, 409.521 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(295.213 + dx, 409.506 + dy, 294.877 + dx, 410.184 + dy, 294.757 + dx, 410.902 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(294.315 + dx, 413.558 + dy, 292.038 + dx, 416.255 + dy, 289.22 + dx, 416.818 + dy));
        operators.Add(new DraneZo.Operators.LineTo(289.185 + dx, 418.905 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(291.452 + dx, 418.908 + dy, 293.887 + dx, 417.582 + dy, 294.283 + dx, 417.589 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(295.218 + dx, 417.605 + dy, 295.124 + dx, 418.899 + dy, 296.06 + dx, 418.915 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(297.175 + dx, 418.934 + dy, 297.124 + dx, 417.709 + dy, 297.129 + dx, 417.421 + dy));
        operators.Add(new DraneZo.Operators.LineTo(297.234 + dx, 411.268 + dy));
        // Opens the third subpath of the group. Its final LineTo to (278.649, 399.324) closes it
        // just before the Fill.
        operators.Add(new DraneZo.Operators.MoveTo(278.649 + dx, 399.324 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(278.636 + dx, 400.079 + dy, 278.763 + dx, 401.09 + dy, 279.77 + dx, 401.107 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(280.49 + dx, 401.119 + dy, 281.004 + dx, 400.552 + dy, 281.122 + dx, 399.942 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(281.675 + dx, 397.072 + dy, 283.751 + dx, 393.544 + dy, 286.929 + dx, 392.95 + dy));
        operators.Add(new DraneZo.Operators.LineTo(286.964 + dx, 390.863 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(283.832 + dx, 390.881 + dy, 283.127 + dx, 392.129 + dy, 281.832 + dx, 392.107 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(280.68 + dx, 392.087 + dy, 280.809 + dx, 390.902 + dy, 279.909 + dx, 390.886 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(278.793 + dx, 390.867 + dy, 278.77 + dx, 392.199 + dy, 278.767 + dx, 392.379 + dy));
        operators.Add(new DraneZo.Operators.LineTo(278.649 + dx, 399.324 + dy));
        // Paints the three subpaths of the second group together.
        operators.Add(new DraneZo.Operators.Fill());
        // The third group is a single subpath. It has four runs of three curves, and each run is
        // separated from the next by one straight LineTo, for example from (325.387, 392.06) to
        // (315.203, 391.886).
        operators.Add(new DraneZo.Operators.MoveTo(324.634 + dx, 396.079 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(324.657 + dx, 394.747 + dy, 324.625 + dx, 394.531 + dy, 325.891 + dx, 394.157 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(326.362 + dx, 394.021 + dy, 326.691 + dx, 393.702 + dy, 326.699 + dx, 393.199 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(326.717 + dx, 392.155 + dy, 325.531 + dx, 392.063 + dy, 325.387 + dx, 392.06 + dy));
        operators.Add(new DraneZo.Operators.LineTo(315.203 + dx, 391.886 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(315.059 + dx, 391.884 + dy, 313.871 + dx, 391.935 + dy, 313.853 + dx, 392.979 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(313.844 + dx, 393.483 + dy, 314.163 + dx, 393.812 + dy, 314.628 + dx, 393.964 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(315.881 + dx, 394.382 + dy, 315.841 + dx, 394.597 + dy, 315.818 + dx, 395.928 + dy));
        // The straight run from y 395.928 to 414.784 keeps x nearly constant, changing by only
        // 0.322. The matching LineTo on the other side does the same.
        operators.Add(new DraneZo.Operators.LineTo(315.496 + dx, 414.784 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(315.473 + dx, 416.116 + dy, 315.505 + dx, 416.332 + dy, 314.239 + dx, 416.707 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(313.769 + dx, 416.843 + dy, 313.44 + dx, 417.161 + dy, 313.431 + dx, 417.665 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(313.413 + dx, 418.708 + dy, 314.599 + dx, 418.801 + dy, 314.743 + dx, 418.803 + dy));
        operators.Add(new DraneZo.Operators.LineTo(324.927 + dx, 418.977 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(325.071 + dx, 418.979 + dy, 326.26 + dx, 418.928 + dy, 326.277 + dx, 417.884 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(326.286 + dx, 417.38 + dy, 325.968 + dx, 417.051 + dy, 325.503 + dx, 416.899 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(324.25 + dx, 416.482 + dy, 324.289 + dx, 416.266 + dy, 324.312 + dx, 414.935 + dy));
        operators.Add(new DraneZo.Operators.LineTo(324.634 + dx, 396.079 + dy));
        // Paints only the subpath opened at (324.634, 396.079).
        operators.Add(new DraneZo.Operators.Fill());
        // The fourth group repeats the second group's three outlines moved by about 51.027 in x
        // and 0.873 in y. For example, 287.601 + 51.027 = 338.628 and 416.791 + 0.873 = 417.664.
        // The numbers are written out separately, so editing one group does not change the other.
        operators.Add(new DraneZo.Operators.MoveTo(338.628 + dx, 417.664 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(337.268 + dx, 417.172 + dy, 336.098 + dx, 416.145 + dy, 336.123 + dx, 414.669 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(336.153 + dx, 412.906 + dy, 337.143 + dx, 411.843 + dy, 341.454 + dx, 410.261 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(347.865 + dx, 407.923 + dy, 349.362 + dx, 404.565 + dy, 349.419 + dx, 401.254 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(349.514 + dx, 395.676 + dy, 344.934 + dx, 391.963 + dy, 339.61 + dx, 391.764 + dy));
        operators.Add(new DraneZo.Operators.LineTo(339.574 + dx, 393.851 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(341.293 + dx, 394.42 + dy, 342.754 + dx, 395.237 + dy, 342.793 + dx, 397.217 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(342.826 + dx, 399.486 + dy, 340.147 + dx, 400.376 + dy, 338.407 + dx, 401.102 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(333.84 + dx, 402.932 + dy, 329.595 + dx, 404.911 + dy, 329.498 + dx, 410.56 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(329.405 + dx, 416.03 + dy, 333.305 + dx, 419.48 + dy, 338.592 + dx, 419.751 + dy));
        operators.Add(new DraneZo.Operators.LineTo(338.628 + dx, 417.664 + dy));
        // Matches the second group's subpath that opens at (297.234, 411.268), moved by the same
        // amounts: 297.234 + 51.027 = 348.261 and 411.268 + 0.873 = 412.141.
        operators.Add(new DraneZo.Operators.MoveTo(348.261 + dx, 412.141 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(348.275 + dx, 411.313 + dy, 348.146 + dx, 410.411 + dy, 347.103 + dx, 410.393 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(346.239 + dx, 410.379 + dy, 345.904 + dx, 411.057 + dy, 345.783 + dx, 411.775 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(345.342 + dx, 414.431 + dy, 343.064 + dx, 417.128 + dy, 340.247 + dx, 417.691 + dy));
        operators.Add(new DraneZo.Operators.LineTo(340.211 + dx, 419.778 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(342.479 + dx, 419.781 + dy, 344.913 + dx, 418.455 + dy, 345.309 + dx, 418.462 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(346.245 + dx, 418.478 + dy, 346.151 + dx, 419.772 + dy, 347.086 + dx, 419.788 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(348.202 + dx, 419.807 + dy, 348.151 + dx, 418.582 + dy, 348.156 + dx, 418.294 + dy));
        operators.Add(new DraneZo.Operators.LineTo(348.261 + dx, 412.141 + dy));
        // Matches the subpath that opens at (278.649, 399.324). Here the x shift works out to
        // 51.026 because of rounding in the literals, and the y shift is 0.873.
        operators.Add(new DraneZo.Operators.MoveTo(329.675 + dx, 400.197 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(329.662 + dx, 400.952 + dy, 329.789 + dx, 401.962 + dy, 330.797 + dx, 401.98 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(331.516 + dx, 401.992 + dy, 332.03 + dx, 401.425 + dy, 332.148 + dx, 400.815 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(332.701 + dx, 397.945 + dy, 334.777 + dx, 394.417 + dy, 337.955 + dx, 393.823 + dy));
        operators.Add(new DraneZo.Operators.LineTo(337.991 + dx, 391.736 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(334.859 + dx, 391.754 + dy, 334.154 + dx, 393.002 + dy, 332.858 + dx, 392.98 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(331.707 + dx, 392.96 + dy, 331.835 + dx, 391.775 + dy, 330.935 + dx, 391.759 + dy));
        operators.Add(new DraneZo.Operators.CurveTo(329.82 + dx, 391.74 + dy, 329.797 + dx, 393.072 + dy, 329.794 + dx, 393.252 + dy));
        operators.Add(new DraneZo.Operators.LineTo(329.675 + dx, 400.197 + dy));
        // This is the last operator appended, so the list ends with a painted path and no open
        // subpath.
        operators.Add(new DraneZo.Operators.Fill());
    }
}
