/*
 * Appends a fixed filled vector outline to the caller's operator list, moved by the offset dx, dy.
 * The method adds 256 operators to the end of the list. They are MoveTo, LineTo and CurveTo path
 * steps, split into nine runs, and each run ends with a Fill that paints every subpath built since
 * the previous Fill. Every coordinate is a literal with dx added to each x and dy added to each y,
 * so the shape is only translated, never scaled or rotated. The list is the only state involved:
 * what it already holds is left in place ahead of the new operators, and nothing is read back or
 * removed.
 */
using System.Collections.Generic;
using DraneZo;

/// <summary>
/// Has no fields, so calls share nothing but the list passed in. The method is private, so only
/// code inside this class can call it, and each call appends a complete, independent copy of the
/// outline.
/// </summary>
internal static class GlyphPathWriter
{
    /// <summary>
    /// Ajoute les opérateurs de tracé d'un glyphe, décalés de dx et dy
    /// </summary>
    /// <param name="operators">Liste d'opérateurs PDF</param>
    /// <param name="dx">Décalage horizontal</param>
    /// <param name="dy">Décalage vertical</param>
    private static void AppendGlyphPath5(List<Operator> operators, double dx, double dy)
    {
		// Starts the first of nine runs; this run has three subpaths. Each point is a literal plus
		// the offset: with dx = 10 and dy = -5 this MoveTo lands at (210.019, 408.689). With both
		// offsets at zero, the whole outline spans roughly x 193.6 to 412.7 and y 388.2 to 417.4,
		// control points included. If operators is null, the first Add throws
		// NullReferenceException and nothing is appended. A NaN offset carries into every
		// coordinate.
		operators.Add(new DraneZo.Operators.MoveTo(200.019 + dx, 413.689 + dy));
		operators.Add(new DraneZo.Operators.LineTo(208.348 + dx, 413.834 + dy));
		operators.Add(new DraneZo.Operators.LineTo(208.725 + dx, 392.214 + dy));
		// CurveTo takes two control points and then an end point. The end point becomes the
		// current point, so the next curve is drawn onward from (209.913, 390.398) without
		// restating it.
		operators.Add(new DraneZo.Operators.CurveTo(208.747 + dx, 390.956 + dy, 208.717 + dx, 390.751 + dy, 209.913 + dx, 390.398 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(210.357 + dx, 390.27 + dy, 210.669 + dx, 389.969 + dy, 210.677 + dx, 389.493 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(210.694 + dx, 388.508 + dy, 209.574 + dx, 388.42 + dy, 209.438 + dx, 388.418 + dy));
		// A straight edge across the bottom of this subpath. The curves on either side round its
		// two ends, and they mirror each other in small rounded steps.
		operators.Add(new DraneZo.Operators.LineTo(199.817 + dx, 388.25 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(199.681 + dx, 388.247 + dy, 198.558 + dx, 388.296 + dy, 198.541 + dx, 389.282 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(198.533 + dx, 389.758 + dy, 198.833 + dx, 390.069 + dy, 199.273 + dx, 390.212 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(200.456 + dx, 390.607 + dy, 200.419 + dx, 390.811 + dy, 200.397 + dx, 392.068 + dy));
		// Goes back by a straight segment to the point the MoveTo set, (200.019, 413.689), so this
		// subpath closes itself before the next MoveTo starts a new one.
		operators.Add(new DraneZo.Operators.LineTo(200.019 + dx, 413.689 + dy));
		// A MoveTo starts a new subpath without drawing, so no segment links this outline to the
		// one before it. It still belongs to the same run and is painted by the same Fill.
		operators.Add(new DraneZo.Operators.MoveTo(214.911 + dx, 406.026 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(214.914 + dx, 405.89 + dy, 214.827 + dx, 405.038 + dy, 213.807 + dx, 405.02 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(212.855 + dx, 405.004 + dy, 212.669 + dx, 405.885 + dy, 212.554 + dx, 406.631 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(212.217 + dx, 408.427 + dy, 211.702 + dx, 410.662 + dy, 209.912 + dx, 411.889 + dy));
		operators.Add(new DraneZo.Operators.LineTo(209.878 + dx, 413.861 + dy));
		operators.Add(new DraneZo.Operators.LineTo(214.773 + dx, 413.947 + dy));
		operators.Add(new DraneZo.Operators.LineTo(214.911 + dx, 406.026 + dy));
		// The third subpath of the run. It ends with a LineTo back at its own start point,
		// (193.594, 413.577).
		operators.Add(new DraneZo.Operators.MoveTo(193.594 + dx, 413.577 + dy));
		operators.Add(new DraneZo.Operators.LineTo(198.49 + dx, 413.662 + dy));
		operators.Add(new DraneZo.Operators.LineTo(198.524 + dx, 411.691 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(196.778 + dx, 410.402 + dy, 196.341 + dx, 408.15 + dy, 196.067 + dx, 406.343 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(195.978 + dx, 405.593 + dy, 195.823 + dx, 404.707 + dy, 194.872 + dx, 404.69 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(193.852 + dx, 404.672 + dy, 193.735 + dx, 405.52 + dy, 193.733 + dx, 405.656 + dy));
		operators.Add(new DraneZo.Operators.LineTo(193.594 + dx, 413.577 + dy));
		// Paints all three subpaths of the first run in one operation and ends the current path,
		// so the next MoveTo begins a fresh path. Removing a Fill would make the following Fill
		// paint both runs as a single path.
		operators.Add(new DraneZo.Operators.Fill());
		// Second run, two subpaths, each closed by a LineTo back to its start. The second subpath
		// is this one turned half a turn about (227.7935, 401.456). For example, this start point
		// (226.832, 412.695) pairs with (228.755, 390.217): the coordinates of each pair sum to
		// 455.587 and 802.912.
		operators.Add(new DraneZo.Operators.MoveTo(226.832 + dx, 412.695 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(225.245 + dx, 412.089 + dy, 225.126 + dx, 411.067 + dy, 225.141 + dx, 410.217 + dy));
		operators.Add(new DraneZo.Operators.LineTo(225.448 + dx, 392.608 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(225.463 + dx, 391.758 + dy, 225.617 + dx, 390.74 + dy, 227.225 + dx, 390.19 + dy));
		operators.Add(new DraneZo.Operators.LineTo(227.259 + dx, 388.219 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(220.041 + dx, 388.739 + dy, 216.574 + dx, 394.493 + dy, 216.456 + dx, 401.258 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(216.338 + dx, 408.023 + dy, 219.602 + dx, 413.895 + dy, 226.798 + dx, 414.667 + dy));
		operators.Add(new DraneZo.Operators.LineTo(226.832 + dx, 412.695 + dy));
		// The half-turn partner of the previous subpath. Its curve end points (230.446, 392.695)
		// and (239.131, 401.654) pair with (225.141, 410.217) and (216.456, 401.258) above, and
		// each pair keeps the same sums.
		operators.Add(new DraneZo.Operators.MoveTo(228.755 + dx, 390.217 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(230.342 + dx, 390.823 + dy, 230.46 + dx, 391.845 + dy, 230.446 + dx, 392.695 + dy));
		operators.Add(new DraneZo.Operators.LineTo(230.138 + dx, 410.304 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(230.124 + dx, 411.154 + dy, 229.97 + dx, 412.171 + dy, 228.362 + dx, 412.722 + dy));
		operators.Add(new DraneZo.Operators.LineTo(228.328 + dx, 414.693 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(235.546 + dx, 414.173 + dy, 239.013 + dx, 408.419 + dy, 239.131 + dx, 401.654 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(239.249 + dx, 394.889 + dy, 235.985 + dx, 389.017 + dy, 228.789 + dx, 388.245 + dy));
		operators.Add(new DraneZo.Operators.LineTo(228.755 + dx, 390.217 + dy));
		// Paints the two symmetric subpaths of the second run together.
		operators.Add(new DraneZo.Operators.Fill());
		// Third run, two subpaths. This first one is built from four curves, a short LineTo, a
		// straight edge from y 404.342 to 409.475, and a final LineTo back to (252.507, 414.605).
		operators.Add(new DraneZo.Operators.MoveTo(252.507 + dx, 414.605 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(255.736 + dx, 414.662 + dy, 257.646 + dx, 414.355 + dy, 259.26 + dx, 413.465 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(261.801 + dx, 412.013 + dy, 262.826 + dx, 409.787 + dy, 262.876 + dx, 406.931 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(262.926 + dx, 404.076 + dy, 261.979 + dx, 401.815 + dy, 259.49 + dx, 400.275 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(257.908 + dx, 399.329 + dy, 256.01 + dx, 398.956 + dy, 252.781 + dx, 398.9 + dy));
		operators.Add(new DraneZo.Operators.LineTo(252.746 + dx, 400.871 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(254.746 + dx, 401.28 + dy, 254.823 + dx, 402.676 + dy, 254.794 + dx, 404.342 + dy));
		operators.Add(new DraneZo.Operators.LineTo(254.705 + dx, 409.475 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(254.678 + dx, 411.005 + dy, 254.348 + dx, 412.393 + dy, 252.541 + dx, 412.634 + dy));
		operators.Add(new DraneZo.Operators.LineTo(252.507 + dx, 414.605 + dy));
		// Traces the same contour as the first subpath of the first run, shifted by about 42.63 in
		// x and 0.74 in y: (250.977, 414.579) matches (208.348, 413.834). It starts at a different
		// point on that contour, so the operator order is rotated, but it closes at its own start
		// (242.715, 410.626).
		operators.Add(new DraneZo.Operators.MoveTo(242.715 + dx, 410.626 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(242.693 + dx, 411.884 + dy, 242.723 + dx, 412.088 + dy, 241.527 + dx, 412.441 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(241.083 + dx, 412.57 + dy, 240.771 + dx, 412.87 + dy, 240.763 + dx, 413.346 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(240.746 + dx, 414.332 + dy, 241.866 + dx, 414.42 + dy, 242.002 + dx, 414.422 + dy));
		operators.Add(new DraneZo.Operators.LineTo(250.977 + dx, 414.579 + dy));
		operators.Add(new DraneZo.Operators.LineTo(251.354 + dx, 392.958 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(251.376 + dx, 391.7 + dy, 251.346 + dx, 391.496 + dy, 252.542 + dx, 391.142 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(252.986 + dx, 391.014 + dy, 253.298 + dx, 390.714 + dy, 253.306 + dx, 390.238 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(253.323 + dx, 389.252 + dy, 252.203 + dx, 389.164 + dy, 252.067 + dx, 389.162 + dy));
		operators.Add(new DraneZo.Operators.LineTo(242.446 + dx, 388.994 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(242.31 + dx, 388.992 + dy, 241.187 + dx, 389.04 + dy, 241.17 + dx, 390.026 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(241.162 + dx, 390.502 + dy, 241.462 + dx, 390.813 + dy, 241.902 + dx, 390.957 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(243.085 + dx, 391.352 + dy, 243.047 + dx, 391.555 + dy, 243.026 + dx, 392.813 + dy));
		operators.Add(new DraneZo.Operators.LineTo(242.715 + dx, 410.626 + dy));
		// Paints the third run.
		operators.Add(new DraneZo.Operators.Fill());
		// Fourth run, three subpaths. This one is mostly curves and closes with a LineTo back to
		// (285.643, 413.722).
		operators.Add(new DraneZo.Operators.MoveTo(285.643 + dx, 413.722 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(284.359 + dx, 413.257 + dy, 283.253 + dx, 412.286 + dy, 283.278 + dx, 410.892 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(283.307 + dx, 409.226 + dy, 284.242 + dx, 408.222 + dy, 288.315 + dx, 406.729 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(294.372 + dx, 404.523 + dy, 295.788 + dx, 401.351 + dy, 295.843 + dx, 398.223 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(295.935 + dx, 392.954 + dy, 291.609 + dx, 389.444 + dy, 286.58 + dx, 389.254 + dy));
		operators.Add(new DraneZo.Operators.LineTo(286.545 + dx, 391.226 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(288.168 + dx, 391.764 + dy, 289.549 + dx, 392.537 + dy, 289.584 + dx, 394.408 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(289.615 + dx, 396.55 + dy, 287.084 + dx, 397.39 + dy, 285.44 + dx, 398.076 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(281.125 + dx, 399.803 + dy, 277.114 + dx, 401.671 + dy, 277.021 + dx, 407.008 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(276.93 + dx, 412.175 + dy, 280.614 + dx, 415.436 + dy, 285.608 + dx, 415.693 + dy));
		operators.Add(new DraneZo.Operators.LineTo(285.643 + dx, 413.722 + dy));
		// A small separate subpath that starts and ends at (294.745, 408.508). It uses four curves
		// and one closing LineTo.
		operators.Add(new DraneZo.Operators.MoveTo(294.745 + dx, 408.508 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(294.759 + dx, 407.726 + dy, 294.638 + dx, 406.874 + dy, 293.652 + dx, 406.856 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(292.836 + dx, 406.842 + dy, 292.519 + dx, 407.483 + dy, 292.405 + dx, 408.161 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(291.987 + dx, 410.67 + dy, 289.834 + dx, 413.217 + dy, 287.172 + dx, 413.748 + dy));
		operators.Add(new DraneZo.Operators.LineTo(287.138 + dx, 415.72 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(289.28 + dx, 415.723 + dy, 291.58 + dx, 414.471 + dy, 291.954 + dx, 414.478 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(292.838 + dx, 414.493 + dy, 292.749 + dx, 415.716 + dy, 293.633 + dx, 415.731 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(294.687 + dx, 415.75 + dy, 294.639 + dx, 414.593 + dy, 294.644 + dx, 414.321 + dy));
		operators.Add(new DraneZo.Operators.LineTo(294.745 + dx, 408.508 + dy));
		// The last subpath of the fourth run, closed by a LineTo back to (277.191, 397.218).
		operators.Add(new DraneZo.Operators.MoveTo(277.191 + dx, 397.218 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(277.179 + dx, 397.932 + dy, 277.298 + dx, 398.886 + dy, 278.25 + dx, 398.902 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(278.93 + dx, 398.914 + dy, 279.415 + dx, 398.379 + dy, 279.528 + dx, 397.803 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(280.051 + dx, 395.091 + dy, 282.013 + dx, 391.759 + dy, 285.016 + dx, 391.199 + dy));
		operators.Add(new DraneZo.Operators.LineTo(285.05 + dx, 389.228 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(282.091 + dx, 389.244 + dy, 281.425 + dx, 390.423 + dy, 280.201 + dx, 390.401 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(279.113 + dx, 390.382 + dy, 279.234 + dx, 389.262 + dy, 278.385 + dx, 389.247 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(277.331 + dx, 389.229 + dy, 277.309 + dx, 390.487 + dy, 277.306 + dx, 390.657 + dy));
		operators.Add(new DraneZo.Operators.LineTo(277.191 + dx, 397.218 + dy));
		// Paints the three subpaths of the fourth run together.
		operators.Add(new DraneZo.Operators.Fill());
		// Fifth run, four subpaths. This first one uses no closing LineTo: its last CurveTo ends
		// exactly on the MoveTo point (299.453, 415.425), which closes it just as well.
		operators.Add(new DraneZo.Operators.MoveTo(299.453 + dx, 415.425 + dy));
		operators.Add(new DraneZo.Operators.LineTo(308.428 + dx, 415.582 + dy));
		operators.Add(new DraneZo.Operators.LineTo(308.871 + dx, 390.154 + dy));
		operators.Add(new DraneZo.Operators.LineTo(299.897 + dx, 389.997 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(299.761 + dx, 389.995 + dy, 298.638 + dx, 390.043 + dy, 298.62 + dx, 391.029 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(298.612 + dx, 391.505 + dy, 298.913 + dx, 391.816 + dy, 299.352 + dx, 391.96 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(300.536 + dx, 392.354 + dy, 300.498 + dx, 392.558 + dy, 300.476 + dx, 393.816 + dy));
		operators.Add(new DraneZo.Operators.LineTo(300.165 + dx, 411.629 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(300.143 + dx, 412.887 + dy, 300.174 + dx, 413.091 + dy, 298.978 + dx, 413.444 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(298.533 + dx, 413.573 + dy, 298.222 + dx, 413.873 + dy, 298.214 + dx, 414.349 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(298.196 + dx, 415.335 + dy, 299.317 + dx, 415.423 + dy, 299.453 + dx, 415.425 + dy));
		// Second subpath, closed by a LineTo back to (309.957, 415.608). The same shape with
		// different coordinates appears again in the eighth run.
		operators.Add(new DraneZo.Operators.MoveTo(309.957 + dx, 415.608 + dy));
		operators.Add(new DraneZo.Operators.LineTo(317.538 + dx, 415.741 + dy));
		operators.Add(new DraneZo.Operators.LineTo(317.659 + dx, 408.84 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(317.662 + dx, 408.67 + dy, 317.639 + dx, 408.023 + dy, 316.619 + dx, 408.005 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(316.041 + dx, 407.995 + dy, 315.865 + dx, 408.332 + dy, 315.686 + dx, 408.839 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(314.754 + dx, 411.577 + dy, 312.992 + dx, 413.213 + dy, 309.992 + dx, 413.637 + dy));
		operators.Add(new DraneZo.Operators.LineTo(309.957 + dx, 415.608 + dy));
		// Third subpath. It ends with two LineTo steps, the second returning to (310.367,
		// 392.152).
		operators.Add(new DraneZo.Operators.MoveTo(310.367 + dx, 392.152 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(313.114 + dx, 392.54 + dy, 315.189 + dx, 394.447 + dy, 316.06 + dx, 397.182 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(316.289 + dx, 397.696 + dy, 316.483 + dx, 398.244 + dy, 317.095 + dx, 398.254 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(318.183 + dx, 398.273 + dy, 318.099 + dx, 397.252 + dy, 318.101 + dx, 397.116 + dy));
		operators.Add(new DraneZo.Operators.LineTo(318.22 + dx, 390.317 + dy));
		operators.Add(new DraneZo.Operators.LineTo(310.401 + dx, 390.18 + dy));
		operators.Add(new DraneZo.Operators.LineTo(310.367 + dx, 392.152 + dy));
		// Fourth subpath. It ends at (310.155, 404.254) after a LineTo from (310.192, 402.146), a
		// gap of about 2.1 units along y.
		operators.Add(new DraneZo.Operators.MoveTo(310.155 + dx, 404.254 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(311.577 + dx, 404.653 + dy, 312.199 + dx, 405.99 + dy, 312.483 + dx, 407.287 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(312.643 + dx, 407.868 + dy, 312.837 + dx, 408.415 + dy, 313.551 + dx, 408.428 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(314.605 + dx, 408.446 + dy, 314.456 + dx, 407.22 + dy, 314.461 + dx, 406.948 + dy));
		operators.Add(new DraneZo.Operators.LineTo(314.589 + dx, 399.605 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(314.594 + dx, 399.333 + dy, 314.785 + dx, 398.112 + dy, 313.732 + dx, 398.094 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(313.018 + dx, 398.081 + dy, 312.804 + dx, 398.621 + dy, 312.624 + dx, 399.196 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(312.296 + dx, 400.483 + dy, 311.627 + dx, 401.797 + dy, 310.192 + dx, 402.146 + dy));
		operators.Add(new DraneZo.Operators.LineTo(310.155 + dx, 404.254 + dy));
		// Paints all four subpaths of the fifth run.
		operators.Add(new DraneZo.Operators.Fill());
		// Sixth run, three subpaths. This one closes with a LineTo back to (332.589, 416.513).
		operators.Add(new DraneZo.Operators.MoveTo(332.589 + dx, 416.513 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(333.847 + dx, 416.501 + dy, 336.488 + dx, 415.221 + dy, 337.372 + dx, 415.237 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(337.882 + dx, 415.246 + dy, 338.082 + dx, 415.453 + dy, 338.278 + dx, 415.899 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(338.474 + dx, 416.344 + dy, 338.708 + dx, 416.62 + dy, 339.184 + dx, 416.629 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(340.272 + dx, 416.648 + dy, 340.29 + dx, 415.594 + dy, 340.293 + dx, 415.424 + dy));
		operators.Add(new DraneZo.Operators.LineTo(340.43 + dx, 407.537 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(340.433 + dx, 407.367 + dy, 340.452 + dx, 406.313 + dy, 339.364 + dx, 406.294 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(338.65 + dx, 406.282 + dy, 338.232 + dx, 406.853 + dy, 338.085 + dx, 407.496 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(337.459 + dx, 410.24 + dy, 335.799 + dx, 413.747 + dy, 332.623 + dx, 414.542 + dy));
		operators.Add(new DraneZo.Operators.LineTo(332.589 + dx, 416.513 + dy));
		// Closed by its last CurveTo, which ends exactly on the MoveTo point (339.609, 398.069),
		// so no LineTo is needed.
		operators.Add(new DraneZo.Operators.MoveTo(339.609 + dx, 398.069 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(340.255 + dx, 398.08 + dy, 340.639 + dx, 397.543 + dy, 340.65 + dx, 396.931 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(340.63 + dx, 394.142 + dy, 336.588 + dx, 389.991 + dy, 333.05 + dx, 390.066 + dy));
		operators.Add(new DraneZo.Operators.LineTo(333.016 + dx, 392.037 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(335.623 + dx, 392.661 + dy, 337.803 + dx, 394.433 + dy, 338.507 + dx, 396.962 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(338.701 + dx, 397.543 + dy, 338.896 + dx, 398.057 + dy, 339.609 + dx, 398.069 + dy));
		// Last subpath of the sixth run. It closes with a LineTo back to (331.52, 390.039).
		operators.Add(new DraneZo.Operators.MoveTo(331.52 + dx, 390.039 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(324.039 + dx, 390.044 + dy, 320.405 + dx, 395.66 + dy, 320.283 + dx, 402.629 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(320.146 + dx, 410.482 + dy, 324.468 + dx, 416.134 + dy, 331.059 + dx, 416.487 + dy));
		operators.Add(new DraneZo.Operators.LineTo(331.093 + dx, 414.515 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(329.467 + dx, 414.147 + dy, 328.948 + dx, 412.743 + dy, 328.973 + dx, 411.316 + dy));
		operators.Add(new DraneZo.Operators.LineTo(329.254 + dx, 395.202 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(329.279 + dx, 393.774 + dy, 329.847 + dx, 392.39 + dy, 331.486 + dx, 392.011 + dy));
		operators.Add(new DraneZo.Operators.LineTo(331.52 + dx, 390.039 + dy));
		// Paints the sixth run.
		operators.Add(new DraneZo.Operators.Fill());
		// Seventh run, two subpaths. This first one again traces the contour from the first run,
		// shifted by about 145.19 in x and 2.535 in y: (353.538, 416.369) matches (208.348,
		// 413.834), and (353.915, 394.749) matches (208.725, 392.214).
		operators.Add(new DraneZo.Operators.MoveTo(345.276 + dx, 412.417 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(345.254 + dx, 413.674 + dy, 345.284 + dx, 413.879 + dy, 344.088 + dx, 414.232 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(343.644 + dx, 414.36 + dy, 343.332 + dx, 414.661 + dy, 343.324 + dx, 415.137 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(343.307 + dx, 416.123 + dy, 344.427 + dx, 416.21 + dy, 344.564 + dx, 416.213 + dy));
		operators.Add(new DraneZo.Operators.LineTo(353.538 + dx, 416.369 + dy));
		operators.Add(new DraneZo.Operators.LineTo(353.915 + dx, 394.749 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(353.937 + dx, 393.491 + dy, 353.907 + dx, 393.286 + dy, 355.103 + dx, 392.933 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(355.547 + dx, 392.805 + dy, 355.859 + dx, 392.504 + dy, 355.867 + dx, 392.028 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(355.884 + dx, 391.042 + dy, 354.764 + dx, 390.955 + dy, 354.628 + dx, 390.952 + dy));
		operators.Add(new DraneZo.Operators.LineTo(345.007 + dx, 390.785 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(344.871 + dx, 390.782 + dy, 343.748 + dx, 390.831 + dy, 343.731 + dx, 391.816 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(343.723 + dx, 392.292 + dy, 344.023 + dx, 392.604 + dy, 344.463 + dx, 392.747 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(345.646 + dx, 393.142 + dy, 345.609 + dx, 393.345 + dy, 345.587 + dx, 394.603 + dy));
		operators.Add(new DraneZo.Operators.LineTo(345.276 + dx, 412.417 + dy));
		// The second subpath starts with a LineTo only 0.17 units to the right. Later, a LineTo
		// from (359.509, 403.551) to (359.51, 403.483) moves even less. These short segments still
		// form edges of the outline.
		operators.Add(new DraneZo.Operators.MoveTo(355.068 + dx, 416.396 + dy));
		operators.Add(new DraneZo.Operators.LineTo(355.238 + dx, 416.399 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(357.447 + dx, 416.437 + dy, 359.758 + dx, 416.546 + dy, 361.815 + dx, 415.595 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(364.112 + dx, 414.513 + dy, 365.3 + dx, 412.664 + dy, 365.379 + dx, 410.081 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(365.516 + dx, 406.173 + dy, 362.962 + dx, 404.428 + dy, 359.509 + dx, 403.551 + dy));
		operators.Add(new DraneZo.Operators.LineTo(359.51 + dx, 403.483 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(362.543 + dx, 403.094 + dy, 365.448 + dx, 402.261 + dy, 365.579 + dx, 398.659 + dy));
		// A straight run of about 3 units along y, between curves, before the outline turns right.
		operators.Add(new DraneZo.Operators.LineTo(365.631 + dx, 395.667 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(365.636 + dx, 395.361 + dy, 365.546 + dx, 394.68 + dy, 365.988 + dx, 394.687 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(366.532 + dx, 394.697 + dy, 366.617 + dx, 395.684 + dy, 367.433 + dx, 395.699 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(367.875 + dx, 395.706 + dy, 368.427 + dx, 395.206 + dy, 368.436 + dx, 394.73 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(368.453 + dx, 393.744 + dy, 367.353 + dx, 392.467 + dy, 366.615 + dx, 391.876 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(365.476 + dx, 390.904 + dy, 364.257 + dx, 390.61 + dy, 362.795 + dx, 390.585 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(361.333 + dx, 390.559 + dy, 360.001 + dx, 390.91 + dy, 358.929 + dx, 391.946 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(357.718 + dx, 393.149 + dy, 357.522 + dx, 394.642 + dy, 357.494 + dx, 396.239 + dy));
		operators.Add(new DraneZo.Operators.LineTo(357.453 + dx, 398.551 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(357.426 + dx, 400.115 + dy, 357.359 + dx, 402.018 + dy, 355.316 + dx, 402.186 + dy));
		operators.Add(new DraneZo.Operators.LineTo(355.281 + dx, 404.192 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(357.113 + dx, 404.394 + dy, 357.332 + dx, 405.52 + dy, 357.303 + dx, 407.185 + dy));
		operators.Add(new DraneZo.Operators.LineTo(357.231 + dx, 411.299 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(357.201 + dx, 412.999 + dy, 356.813 + dx, 413.808 + dy, 355.103 + dx, 414.39 + dy));
		// Closes the subpath with a LineTo back to its MoveTo point (355.068, 416.396).
		operators.Add(new DraneZo.Operators.LineTo(355.068 + dx, 416.396 + dy));
		// Paints the seventh run.
		operators.Add(new DraneZo.Operators.Fill());
		// Eighth run. Its four subpaths repeat the fifth run's shapes, shifted by about 71.32 in x
		// and 1.245 in y: (379.748, 416.827) matches (308.428, 415.582). A few points differ by
		// 0.001 after rounding. As in the fifth run, this first subpath closes with a curve, not a
		// LineTo.
		operators.Add(new DraneZo.Operators.MoveTo(370.773 + dx, 416.67 + dy));
		operators.Add(new DraneZo.Operators.LineTo(379.748 + dx, 416.827 + dy));
		operators.Add(new DraneZo.Operators.LineTo(380.192 + dx, 391.399 + dy));
		operators.Add(new DraneZo.Operators.LineTo(371.217 + dx, 391.242 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(371.081 + dx, 391.24 + dy, 369.958 + dx, 391.288 + dy, 369.941 + dx, 392.274 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(369.933 + dx, 392.75 + dy, 370.233 + dx, 393.061 + dy, 370.673 + dx, 393.205 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(371.856 + dx, 393.6 + dy, 371.819 + dx, 393.803 + dy, 371.797 + dx, 395.061 + dy));
		operators.Add(new DraneZo.Operators.LineTo(371.486 + dx, 412.874 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(371.464 + dx, 414.132 + dy, 371.494 + dx, 414.336 + dy, 370.298 + dx, 414.69 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(369.853 + dx, 414.818 + dy, 369.542 + dx, 415.118 + dy, 369.534 + dx, 415.594 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(369.517 + dx, 416.58 + dy, 370.637 + dx, 416.668 + dy, 370.773 + dx, 416.67 + dy));
		// Matches the fifth run's second subpath, shifted by the same offset, and closes with a
		// LineTo at (381.278, 416.853).
		operators.Add(new DraneZo.Operators.MoveTo(381.278 + dx, 416.853 + dy));
		operators.Add(new DraneZo.Operators.LineTo(388.858 + dx, 416.986 + dy));
		operators.Add(new DraneZo.Operators.LineTo(388.979 + dx, 410.085 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(388.982 + dx, 409.915 + dy, 388.959 + dx, 409.268 + dy, 387.939 + dx, 409.251 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(387.361 + dx, 409.241 + dy, 387.185 + dx, 409.577 + dy, 387.007 + dx, 410.085 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(386.075 + dx, 412.823 + dy, 384.312 + dx, 414.458 + dy, 381.312 + dx, 414.882 + dy));
		operators.Add(new DraneZo.Operators.LineTo(381.278 + dx, 416.853 + dy));
		// Matches the fifth run's third subpath, and closes back at (381.687, 393.397).
		operators.Add(new DraneZo.Operators.MoveTo(381.687 + dx, 393.397 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(384.435 + dx, 393.785 + dy, 386.51 + dx, 395.692 + dy, 387.38 + dx, 398.427 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(387.609 + dx, 398.941 + dy, 387.804 + dx, 399.489 + dy, 388.415 + dx, 399.5 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(389.503 + dx, 399.518 + dy, 389.419 + dx, 398.497 + dy, 389.422 + dx, 398.361 + dy));
		operators.Add(new DraneZo.Operators.LineTo(389.54 + dx, 391.562 + dy));
		operators.Add(new DraneZo.Operators.LineTo(381.721 + dx, 391.426 + dy));
		operators.Add(new DraneZo.Operators.LineTo(381.687 + dx, 393.397 + dy));
		// Matches the fifth run's fourth subpath, and closes back at (381.476, 405.499).
		operators.Add(new DraneZo.Operators.MoveTo(381.476 + dx, 405.499 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(382.897 + dx, 405.898 + dy, 383.52 + dx, 407.235 + dy, 383.803 + dx, 408.532 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(383.963 + dx, 409.113 + dy, 384.158 + dx, 409.661 + dy, 384.871 + dx, 409.673 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(385.925 + dx, 409.691 + dy, 385.777 + dx, 408.465 + dy, 385.781 + dx, 408.193 + dy));
		operators.Add(new DraneZo.Operators.LineTo(385.91 + dx, 400.85 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(385.914 + dx, 400.578 + dy, 386.106 + dx, 399.357 + dy, 385.052 + dx, 399.339 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(384.338 + dx, 399.326 + dy, 384.124 + dx, 399.867 + dy, 383.944 + dx, 400.442 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(383.616 + dx, 401.728 + dy, 382.947 + dx, 403.043 + dy, 381.513 + dx, 403.392 + dy));
		operators.Add(new DraneZo.Operators.LineTo(381.476 + dx, 405.499 + dy));
		// Paints the eighth run.
		operators.Add(new DraneZo.Operators.Fill());
		// Ninth run. It repeats the first run exactly, shifted by 197.78 in x and 3.453 in y:
		// (397.799, 417.142) matches (200.019, 413.689). The later copies sit higher, so the runs
		// climb slightly from left to right.
		operators.Add(new DraneZo.Operators.MoveTo(397.799 + dx, 417.142 + dy));
		operators.Add(new DraneZo.Operators.LineTo(406.128 + dx, 417.287 + dy));
		operators.Add(new DraneZo.Operators.LineTo(406.505 + dx, 395.667 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(406.527 + dx, 394.409 + dy, 406.496 + dx, 394.204 + dy, 407.693 + dx, 393.851 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(408.137 + dx, 393.723 + dy, 408.448 + dx, 393.422 + dy, 408.457 + dx, 392.946 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(408.474 + dx, 391.961 + dy, 407.353 + dx, 391.873 + dy, 407.217 + dx, 391.871 + dy));
		operators.Add(new DraneZo.Operators.LineTo(397.597 + dx, 391.703 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(397.461 + dx, 391.7 + dy, 396.338 + dx, 391.749 + dy, 396.32 + dx, 392.735 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(396.312 + dx, 393.211 + dy, 396.613 + dx, 393.522 + dy, 397.052 + dx, 393.665 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(398.236 + dx, 394.06 + dy, 398.198 + dx, 394.264 + dy, 398.176 + dx, 395.521 + dy));
		operators.Add(new DraneZo.Operators.LineTo(397.799 + dx, 417.142 + dy));
		// Matches the first run's second subpath. For example, (412.691, 409.479) is (214.911,
		// 406.026) plus the same 197.78 and 3.453.
		operators.Add(new DraneZo.Operators.MoveTo(412.691 + dx, 409.479 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(412.693 + dx, 409.343 + dy, 412.606 + dx, 408.491 + dy, 411.586 + dx, 408.473 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(410.634 + dx, 408.457 + dy, 410.449 + dx, 409.337 + dy, 410.334 + dx, 410.084 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(409.996 + dx, 411.88 + dy, 409.481 + dx, 414.115 + dy, 407.692 + dx, 415.342 + dy));
		operators.Add(new DraneZo.Operators.LineTo(407.657 + dx, 417.314 + dy));
		operators.Add(new DraneZo.Operators.LineTo(412.552 + dx, 417.399 + dy));
		operators.Add(new DraneZo.Operators.LineTo(412.691 + dx, 409.479 + dy));
		// Matches the first run's third subpath, and closes back at (391.374, 417.03).
		operators.Add(new DraneZo.Operators.MoveTo(391.374 + dx, 417.03 + dy));
		operators.Add(new DraneZo.Operators.LineTo(396.269 + dx, 417.115 + dy));
		operators.Add(new DraneZo.Operators.LineTo(396.303 + dx, 415.144 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(394.558 + dx, 413.855 + dy, 394.121 + dx, 411.603 + dy, 393.846 + dx, 409.796 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(393.758 + dx, 409.046 + dy, 393.603 + dx, 408.159 + dy, 392.651 + dx, 408.143 + dy));
		operators.Add(new DraneZo.Operators.CurveTo(391.631 + dx, 408.125 + dy, 391.514 + dx, 408.973 + dy, 391.512 + dx, 409.109 + dy));
		operators.Add(new DraneZo.Operators.LineTo(391.374 + dx, 417.03 + dy));
		// The final Fill paints the ninth run, so the list is left with no unpainted path pending.
		// The method returns nothing; the caller gets the result only through the list it passed
		// in.
		operators.Add(new DraneZo.Operators.Fill());
    }
}
