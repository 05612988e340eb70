/*
 * Appends a fixed vector outline to a list of drawing operators supplied by the caller, shifted by
 * an offset. The single method adds 18 subpaths. Each one starts with MoveTo, is built from LineTo
 * and CurveTo segments, and ends back at its own start point. The subpaths are split into 7
 * groups, and each group ends with a Fill entry. Every hard-coded x has offsetX added and every
 * hard-coded y has offsetY added, so the offset only translates the drawing and never changes its
 * shape or size. The list is never read or cleared, only appended to in a fixed order, so calling
 * the method twice on one list adds the whole outline twice.
 */
using DraneZo;
using System.Collections.Generic;

internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Appends roughly two hundred operators in order and returns nothing. The result is the new
    /// entries at the end of operators. With offsetX = 0 and offsetY = 0 the points are exactly the
    /// literals. With offsetX = 10 and offsetY = -5, the first MoveTo becomes (239.924, 410.349). A
    /// NaN or infinite offset flows into every coordinate, because each one is a plain double
    /// addition. A null list makes the first Add throw NullReferenceException before anything is
    /// appended.
    /// </summary>
    private static void AppendGlyphOutline3(List<DraneZo.Operator> operators, double offsetX, double offsetY)
    {
      // First subpath of the first group. MoveTo sets the point where the following segments
      // begin. The first LineTo goes from (229.924, 415.349) to (238.371, 415.493), which is 8.447
      // across and 0.144 up. That is a slope of about 0.017, so this near-horizontal edge is
      // slightly tilted in the literals themselves rather than by any transform here.
      operators.Add(new DraneZo.Operators.MoveTo(229.924 + offsetX, 415.349 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(238.371 + offsetX, 415.493 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(238.78 + offsetX, 391.561 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(230.333 + offsetX, 391.417 + offsetY));
      // CurveTo takes six numbers, read as three x,y pairs. The last pair is the end of the
      // segment, and the next segment continues from it. Here that end is (229.132, 392.389), and
      // the following curve's first pair sits right beside it.
      operators.Add(new DraneZo.Operators.CurveTo(230.205 + offsetX, 391.415 + offsetY, 229.148 + offsetX, 391.461 + offsetY, 229.132 + offsetX, 392.389 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(229.125 + offsetX, 392.837 + offsetY, 229.408 + offsetX, 393.129 + offsetY, 229.821 + offsetX, 393.265 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(230.935 + offsetX, 393.636 + offsetY, 230.9 + offsetX, 393.827 + offsetY, 230.88 + offsetX, 395.011 + offsetY));
      // Long near-vertical edge running from y 395.011 up to y 411.776, a span of 16.765 units,
      // while x drifts by only 0.287. The curves before and after it form small rounded corners at
      // each end.
      operators.Add(new DraneZo.Operators.LineTo(230.593 + offsetX, 411.776 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(230.573 + offsetX, 412.96 + offsetY, 230.602 + offsetX, 413.152 + offsetY, 229.476 + offsetX, 413.485 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(229.058 + offsetX, 413.606 + offsetY, 228.765 + offsetX, 413.889 + offsetY, 228.757 + offsetX, 414.337 + offsetY));
      // The last pair of this curve is (229.924, 415.349), the same point the MoveTo set. This
      // closes the subpath without a separate close operator. If you edit one of the two copies,
      // you must edit the other, or the outline is left with a gap.
      operators.Add(new DraneZo.Operators.CurveTo(228.741 + offsetX, 415.265 + offsetY, 229.796 + offsetX, 415.347 + offsetY, 229.924 + offsetX, 415.349 + offsetY));

      // A second MoveTo starts a new subpath that is not joined to the previous one. Each subpath
      // needs its MoveTo first, because LineTo and CurveTo only continue from the current point.
      // This one runs right from x 239.811 to 246.945, then down to y 409.145 before curving back.
      operators.Add(new DraneZo.Operators.MoveTo(239.811 + offsetX, 415.518 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(246.945 + offsetX, 415.64 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(247.056 + offsetX, 409.145 + offsetY));
      // Three curves lead from the bottom of the right edge back toward the left. They end at
      // (239.842, 413.662), only 1.856 below the start point, and the final LineTo then closes
      // that short gap.
      operators.Add(new DraneZo.Operators.CurveTo(247.059 + offsetX, 408.985 + offsetY, 247.037 + offsetX, 408.377 + offsetY, 246.078 + offsetX, 408.36 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(245.534 + offsetX, 408.351 + offsetY, 245.368 + offsetX, 408.668 + offsetY, 245.2 + offsetX, 409.145 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(244.324 + offsetX, 411.723 + offsetY, 242.665 + offsetX, 413.263 + offsetY, 239.842 + offsetX, 413.662 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(239.811 + offsetX, 415.518 + offsetY));

      // Third subpath, the lower counterpart of the one above. It starts at (240.188, 393.442),
      // curves up and right to (247.469, 398.111), then returns through straight edges at y
      // 391.712 and 391.586 to its start.
      operators.Add(new DraneZo.Operators.MoveTo(240.188 + offsetX, 393.442 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(242.774 + offsetX, 393.806 + offsetY, 244.727 + offsetX, 395.599 + offsetY, 245.548 + offsetX, 398.174 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(245.763 + offsetX, 398.658 + offsetY, 245.947 + offsetX, 399.173 + offsetY, 246.523 + offsetX, 399.183 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(247.546 + offsetX, 399.2 + offsetY, 247.467 + offsetX, 398.239 + offsetY, 247.469 + offsetX, 398.111 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(247.578 + offsetX, 391.712 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(240.219 + offsetX, 391.586 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(240.188 + offsetX, 393.442 + offsetY));

      // Fourth subpath, a small closed shape lying between y 402.848 and 408.776 and between x
      // 239.993 and about 244.348. It ends with a LineTo from (240.027, 402.848) back up to the
      // start at (239.993, 404.832).
      operators.Add(new DraneZo.Operators.MoveTo(239.993 + offsetX, 404.832 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(241.331 + offsetX, 405.207 + offsetY, 241.917 + offsetX, 406.465 + offsetY, 242.185 + offsetX, 407.686 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(242.335 + offsetX, 408.232 + offsetY, 242.519 + offsetX, 408.747 + offsetY, 243.191 + offsetX, 408.759 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(244.182 + offsetX, 408.776 + offsetY, 244.042 + offsetX, 407.621 + offsetY, 244.046 + offsetX, 407.365 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(244.164 + offsetX, 400.454 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(244.169 + offsetX, 400.198 + offsetY, 244.348 + offsetX, 399.049 + offsetY, 243.357 + offsetX, 399.033 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(242.685 + offsetX, 399.021 + offsetY, 242.484 + offsetX, 399.53 + offsetY, 242.315 + offsetX, 400.071 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(242.006 + offsetX, 401.282 + offsetY, 241.377 + offsetX, 402.519 + offsetY, 240.027 + offsetX, 402.848 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(239.993 + offsetX, 404.832 + offsetY));
      // Fill is appended after all four subpaths of this group, so it comes after them as one run
      // of operators. Any subpath added after it belongs to the next group. Moving this line would
      // change which subpaths precede which Fill.
      operators.Add(new DraneZo.Operators.Fill());

      // Second group, made of three subpaths. The first is the largest. It starts at (268.607,
      // 395.336), and its rounded corners lead into two long slanted edges.
      operators.Add(new DraneZo.Operators.MoveTo(268.607 + offsetX, 395.336 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(268.905 + offsetX, 394.765 + offsetY, 269.039 + offsetX, 394.415 + offsetY, 269.652 + offsetX, 394.105 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(270.104 + offsetX, 393.889 + offsetY, 270.459 + offsetX, 393.703 + offsetY, 270.469 + offsetX, 393.127 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(270.486 + offsetX, 392.103 + offsetY, 269.238 + offsetX, 392.082 + offsetY, 268.503 + offsetX, 392.07 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(261.048 + offsetX, 391.942 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(260.28 + offsetX, 391.929 + offsetY, 258.843 + offsetX, 391.745 + offsetY, 258.823 + offsetX, 392.928 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(258.809 + offsetX, 393.728 + offsetY, 259.897 + offsetX, 393.715 + offsetY, 259.884 + offsetX, 394.483 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(259.875 + offsetX, 395.059 + offsetY, 259.679 + offsetX, 395.279 + offsetY, 259.446 + offsetX, 395.787 + offsetY));
      // Slanted edge from (259.446, 395.787) to (250.875, 412.283), which moves 8.571 left while
      // rising 16.496. The closing LineTo of this subpath runs nearly parallel to it, from
      // (259.834, 412.436) to (268.607, 395.336).
      operators.Add(new DraneZo.Operators.LineTo(250.875 + offsetX, 412.283 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(250.478 + offsetX, 413.077 + offsetY, 250.41 + offsetX, 413.299 + offsetY, 249.634 + offsetX, 413.734 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(249.247 + offsetX, 413.952 + offsetY, 248.988 + offsetX, 414.075 + offsetY, 248.98 + offsetX, 414.587 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(248.96 + offsetX, 415.739 + offsetY, 250.209 + offsetX, 415.696 + offsetY, 251.041 + offsetX, 415.711 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(258.431 + offsetX, 415.837 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(259.231 + offsetX, 415.85 + offsetY, 260.479 + offsetX, 415.872 + offsetY, 260.498 + offsetX, 414.784 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(260.513 + offsetX, 413.92 + offsetY, 259.516 + offsetX, 414.159 + offsetY, 259.53 + offsetX, 413.327 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(259.537 + offsetX, 412.943 + offsetY, 259.668 + offsetX, 412.753 + offsetY, 259.834 + offsetX, 412.436 + offsetY));
      // This point equals the MoveTo point, so the first subpath of the group closes here.
      operators.Add(new DraneZo.Operators.LineTo(268.607 + offsetX, 395.336 + offsetY));

      // Second subpath of the group, starting at (262.663, 409.828). Its curves round off the
      // upper right. The two final LineTo calls go down to (263.656, 407.893) and back to the
      // start, so the shape ends in a short straight tail.
      operators.Add(new DraneZo.Operators.MoveTo(262.663 + offsetX, 409.828 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(263.127 + offsetX, 410.764 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(263.469 + offsetX, 411.346 + offsetY, 263.844 + offsetX, 411.865 + offsetY, 263.832 + offsetX, 412.536 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(263.819 + offsetX, 413.304 + offsetY, 263.429 + offsetX, 413.682 + offsetY, 262.784 + offsetX, 413.991 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(262.364 + offsetX, 414.208 + offsetY, 262.009 + offsetX, 414.394 + offsetY, 261.999 + offsetX, 414.938 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(261.996 + offsetX, 415.161 + offsetY, 262.087 + offsetX, 415.419 + offsetY, 262.244 + offsetX, 415.582 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(262.59 + offsetX, 415.94 + offsetY, 263.007 + offsetX, 415.915 + offsetY, 263.455 + offsetX, 415.922 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(267.742 + offsetX, 415.996 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(268.254 + offsetX, 416.004 + offsetY, 269.278 + offsetX, 415.99 + offsetY, 269.291 + offsetX, 415.222 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(269.303 + offsetX, 414.55 + offsetY, 268.763 + offsetX, 414.317 + offsetY, 268.255 + offsetX, 414.052 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(267.21 + offsetX, 413.426 + offsetY, 266.614 + offsetX, 412.712 + offsetY, 265.991 + offsetX, 411.709 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(263.656 + offsetX, 407.893 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(262.663 + offsetX, 409.828 + offsetY));

      // Third subpath, the lower counterpart of the previous one. It starts at (256.552, 398.49)
      // and curves around through y 391.774. It ends with LineTo to (255.526, 400.457) and then
      // back to the start.
      operators.Add(new DraneZo.Operators.MoveTo(256.552 + offsetX, 398.49 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(255.992 + offsetX, 397.521 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(255.65 + offsetX, 396.939 + offsetY, 254.869 + offsetX, 395.805 + offsetY, 254.882 + offsetX, 395.069 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(254.908 + offsetX, 393.534 + offsetY, 256.786 + offsetX, 394.142 + offsetY, 256.808 + offsetX, 392.862 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(256.814 + offsetX, 392.51 + offsetY, 256.564 + offsetX, 392.154 + offsetY, 256.279 + offsetX, 391.989 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(255.961 + offsetX, 391.823 + offsetY, 255.257 + offsetX, 391.843 + offsetY, 254.937 + offsetX, 391.838 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(251.193 + offsetX, 391.774 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(250.586 + offsetX, 391.764 + offsetY, 249.593 + offsetX, 391.779 + offsetY, 249.579 + offsetX, 392.611 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(249.569 + offsetX, 393.218 + offsetY, 249.981 + offsetX, 393.418 + offsetY, 250.458 + offsetX, 393.618 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(251.57 + offsetX, 394.085 + offsetY, 252.072 + offsetX, 394.669 + offsetY, 252.695 + offsetX, 395.672 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(255.526 + offsetX, 400.457 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(256.552 + offsetX, 398.49 + offsetY));
      // Ends the second group, after its three subpaths.
      operators.Add(new DraneZo.Operators.Fill());

      // Third group, made of two subpaths. The first starts at (282.523, 416.249) and bulges to
      // the right as far as x 292.326 through four curves. It reaches down to (282.776, 401.467)
      // before turning back inward.
      operators.Add(new DraneZo.Operators.MoveTo(282.523 + offsetX, 416.249 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(285.563 + offsetX, 416.301 + offsetY, 287.36 + offsetX, 416.011 + offsetY, 288.879 + offsetX, 415.173 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(291.27 + offsetX, 413.806 + offsetY, 292.234 + offsetX, 411.71 + offsetY, 292.28 + offsetX, 409.022 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(292.326 + offsetX, 406.335 + offsetY, 291.434 + offsetX, 404.207 + offsetY, 289.091 + offsetX, 402.759 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(287.602 + offsetX, 401.87 + offsetY, 285.815 + offsetX, 401.519 + offsetY, 282.776 + offsetX, 401.467 + offsetY));
      // Turns back along the inner side. A short LineTo of 1.856 goes up, then a curve and a
      // straight edge run from y 406.588 to 411.419. The curve leaves that edge at about x 284.6,
      // so this subpath has a band about 2 units wide between its inner and outer curves.
      operators.Add(new DraneZo.Operators.LineTo(282.744 + offsetX, 403.323 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(284.626 + offsetX, 403.707 + offsetY, 284.699 + offsetX, 405.021 + offsetY, 284.673 + offsetX, 406.588 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(284.59 + offsetX, 411.419 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(284.566 + offsetX, 412.859 + offsetY, 284.255 + offsetX, 414.166 + offsetY, 282.555 + offsetX, 414.393 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(282.523 + offsetX, 416.249 + offsetY));

      // Second subpath of the group. It has the same outline as the subpath that opens the fifth
      // group, shifted by (37.722, 0.645). For example, 273.306 + 37.722 = 311.028 and 412.507 +
      // 0.645 = 413.152. The two are separate literals, so editing one does not change the other.
      operators.Add(new DraneZo.Operators.MoveTo(273.306 + offsetX, 412.507 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(273.286 + offsetX, 413.691 + offsetY, 273.315 + offsetX, 413.883 + offsetY, 272.189 + offsetX, 414.216 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(271.771 + offsetX, 414.337 + offsetY, 271.478 + offsetX, 414.62 + offsetY, 271.47 + offsetX, 415.068 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(271.454 + offsetX, 415.996 + offsetY, 272.509 + offsetX, 416.078 + offsetY, 272.637 + offsetX, 416.08 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(281.084 + offsetX, 416.224 + offsetY));
      // Long near-vertical edge from y 416.224 down to y 395.875, about 20.35 units, shifting only
      // 0.347 in x.
      operators.Add(new DraneZo.Operators.LineTo(281.431 + offsetX, 395.875 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(281.452 + offsetX, 394.692 + offsetY, 281.423 + offsetX, 394.499 + offsetY, 282.549 + offsetX, 394.166 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(282.967 + offsetX, 394.045 + offsetY, 283.26 + offsetX, 393.763 + offsetY, 283.267 + offsetX, 393.315 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(283.283 + offsetX, 392.387 + offsetY, 282.228 + offsetX, 392.305 + offsetY, 282.1 + offsetX, 392.302 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(273.046 + offsetX, 392.148 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(272.918 + offsetX, 392.146 + offsetY, 271.861 + offsetX, 392.192 + offsetY, 271.845 + offsetX, 393.12 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(271.837 + offsetX, 393.567 + offsetY, 272.121 + offsetX, 393.86 + offsetY, 272.534 + offsetX, 393.995 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(273.648 + offsetX, 394.366 + offsetY, 273.613 + offsetX, 394.558 + offsetY, 273.592 + offsetX, 395.742 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(273.306 + offsetX, 412.507 + offsetY));
      // Ends the third group, after its two subpaths.
      operators.Add(new DraneZo.Operators.Fill());

      // Fourth group, made of a single subpath. It is a tall bar with rounded flared ends,
      // spanning y 392.546 to 416.633 and about x 294.714 to 306.543. The straight sides sit at x
      // near 304.4 to 304.7 and 296.6 to 296.9.
      operators.Add(new DraneZo.Operators.MoveTo(304.691 + offsetX, 396.273 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(304.712 + offsetX, 395.09 + offsetY, 304.683 + offsetX, 394.897 + offsetY, 305.809 + offsetX, 394.564 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(306.227 + offsetX, 394.443 + offsetY, 306.52 + offsetX, 394.16 + offsetY, 306.527 + offsetX, 393.712 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(306.543 + offsetX, 392.785 + offsetY, 305.488 + offsetX, 392.703 + offsetY, 305.36 + offsetX, 392.7 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(296.306 + offsetX, 392.546 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(296.178 + offsetX, 392.544 + offsetY, 295.121 + offsetX, 392.589 + offsetY, 295.105 + offsetX, 393.517 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(295.098 + offsetX, 393.965 + offsetY, 295.381 + offsetX, 394.258 + offsetY, 295.794 + offsetX, 394.393 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(296.908 + offsetX, 394.764 + offsetY, 296.873 + offsetX, 394.956 + offsetY, 296.853 + offsetX, 396.14 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(296.566 + offsetX, 412.905 + offsetY));
      // The upper flared end copies the curves of the lower one, with the y values mirrored around
      // the bar. For example, the lower flare reaches y 392.785 and the upper flare reaches y
      // 416.394.
      operators.Add(new DraneZo.Operators.CurveTo(296.546 + offsetX, 414.089 + offsetY, 296.575 + offsetX, 414.281 + offsetY, 295.449 + offsetX, 414.614 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(295.031 + offsetX, 414.735 + offsetY, 294.738 + offsetX, 415.018 + offsetY, 294.73 + offsetX, 415.466 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(294.714 + offsetX, 416.394 + offsetY, 295.769 + offsetX, 416.476 + offsetY, 295.897 + offsetX, 416.478 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(304.952 + offsetX, 416.633 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(305.08 + offsetX, 416.635 + offsetY, 306.137 + offsetX, 416.589 + offsetY, 306.152 + offsetX, 415.661 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(306.16 + offsetX, 415.213 + offsetY, 305.877 + offsetX, 414.92 + offsetY, 305.463 + offsetX, 414.785 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(304.349 + offsetX, 414.414 + offsetY, 304.385 + offsetX, 414.223 + offsetY, 304.405 + offsetX, 413.039 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(304.691 + offsetX, 396.273 + offsetY));
      // Ends the fourth group, which contains only one subpath.
      operators.Add(new DraneZo.Operators.Fill());

      // Fifth group, made of two subpaths. The first is the shifted copy of the subpath that
      // closes the third group's outline set. Its straight right edge at x 318.805 to 319.153
      // meets the next subpath's start at x 320.245, leaving a 1.44 gap.
      operators.Add(new DraneZo.Operators.MoveTo(311.028 + offsetX, 413.152 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(311.008 + offsetX, 414.336 + offsetY, 311.036 + offsetX, 414.529 + offsetY, 309.91 + offsetX, 414.861 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(309.492 + offsetX, 414.982 + offsetY, 309.199 + offsetX, 415.265 + offsetY, 309.192 + offsetX, 415.713 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(309.176 + offsetX, 416.641 + offsetY, 310.231 + offsetX, 416.723 + offsetY, 310.359 + offsetX, 416.725 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(318.805 + offsetX, 416.87 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(319.153 + offsetX, 396.521 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(319.173 + offsetX, 395.337 + offsetY, 319.144 + offsetX, 395.145 + offsetY, 320.27 + offsetX, 394.812 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(320.688 + offsetX, 394.691 + offsetY, 320.981 + offsetX, 394.408 + offsetY, 320.989 + offsetX, 393.96 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(321.005 + offsetX, 393.032 + offsetY, 319.95 + offsetX, 392.95 + offsetY, 319.822 + offsetX, 392.948 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(310.767 + offsetX, 392.793 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(310.639 + offsetX, 392.791 + offsetY, 309.583 + offsetX, 392.837 + offsetY, 309.567 + offsetX, 393.765 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(309.559 + offsetX, 394.213 + offsetY, 309.842 + offsetX, 394.506 + offsetY, 310.256 + offsetX, 394.641 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(311.37 + offsetX, 395.012 + offsetY, 311.334 + offsetX, 395.203 + offsetY, 311.314 + offsetX, 396.387 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(311.028 + offsetX, 413.152 + offsetY));

      // Second subpath of the fifth group. It starts at (320.245, 416.894) and bulges right
      // through curves to x 329.948. It then comes back to an inward point at (324.42, 404.804).
      operators.Add(new DraneZo.Operators.MoveTo(320.245 + offsetX, 416.894 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(320.405 + offsetX, 416.897 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(322.485 + offsetX, 416.932 + offsetY, 324.659 + offsetX, 417.034 + offsetY, 326.595 + offsetX, 416.138 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(328.757 + offsetX, 415.119 + offsetY, 329.874 + offsetX, 413.378 + offsetY, 329.948 + offsetX, 410.947 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(330.075 + offsetX, 407.269 + offsetY, 327.671 + offsetX, 405.628 + offsetY, 324.42 + offsetX, 404.804 + offsetY));
      // Very short step of 0.064 in y. The two curves on either side meet here, so the outline has
      // a sharp notch instead of a smooth join.
      operators.Add(new DraneZo.Operators.LineTo(324.421 + offsetX, 404.74 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(327.276 + offsetX, 404.373 + offsetY, 330.01 + offsetX, 403.587 + offsetY, 330.131 + offsetX, 400.197 + offsetY));
      // Straight stretch from y 400.197 to 397.381. After it come four curves that swing out to x
      // 332.835 and back, forming a small hooked end before the path returns left along y 392.6.
      operators.Add(new DraneZo.Operators.LineTo(330.18 + offsetX, 397.381 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(330.184 + offsetX, 397.093 + offsetY, 330.099 + offsetX, 396.452 + offsetY, 330.515 + offsetX, 396.459 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(331.027 + offsetX, 396.468 + offsetY, 331.108 + offsetX, 397.397 + offsetY, 331.875 + offsetX, 397.41 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(332.291 + offsetX, 397.417 + offsetY, 332.811 + offsetX, 396.946 + offsetY, 332.819 + offsetX, 396.498 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(332.835 + offsetX, 395.57 + offsetY, 331.799 + offsetX, 394.368 + offsetY, 331.105 + offsetX, 393.813 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(330.032 + offsetX, 392.898 + offsetY, 328.885 + offsetX, 392.622 + offsetY, 327.509 + offsetX, 392.599 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(326.133 + offsetX, 392.576 + offsetY, 324.879 + offsetX, 392.906 + offsetY, 323.871 + offsetX, 393.881 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(322.731 + offsetX, 395.014 + offsetY, 322.547 + offsetX, 396.419 + offsetY, 322.521 + offsetX, 397.922 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(322.484 + offsetX, 400.098 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(322.459 + offsetX, 401.57 + offsetY, 322.396 + offsetX, 403.361 + offsetY, 320.474 + offsetX, 403.52 + offsetY));
      // Short LineTo from (320.474, 403.52) to (320.441, 405.408). This is the only straight join
      // between the lower and upper inner curves on the left side.
      operators.Add(new DraneZo.Operators.LineTo(320.441 + offsetX, 405.408 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(322.166 + offsetX, 405.598 + offsetY, 322.372 + offsetX, 406.657 + offsetY, 322.345 + offsetX, 408.225 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(322.279 + offsetX, 412.096 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(322.252 + offsetX, 413.696 + offsetY, 321.887 + offsetX, 414.458 + offsetY, 320.277 + offsetX, 415.006 + offsetY));
      // Returns exactly to (320.245, 416.894), the MoveTo point, which closes the subpath.
      operators.Add(new DraneZo.Operators.LineTo(320.245 + offsetX, 416.894 + offsetY));
      // Ends the fifth group, after its two subpaths.
      operators.Add(new DraneZo.Operators.Fill());

      // Sixth group, made of four subpaths that repeat the first group point for point, moved by
      // about (105.103, 1.798). For example, 229.924 + 105.103 = 335.027 and 415.349 + 1.798 =
      // 417.147. The literals are repeated rather than derived from the first group, so a change
      // to one group does not reach the other.
      operators.Add(new DraneZo.Operators.MoveTo(335.027 + offsetX, 417.147 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(343.473 + offsetX, 417.292 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(343.882 + offsetX, 393.359 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(335.436 + offsetX, 393.215 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(335.308 + offsetX, 393.213 + offsetY, 334.251 + offsetX, 393.259 + offsetY, 334.235 + offsetX, 394.187 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(334.227 + offsetX, 394.635 + offsetY, 334.51 + offsetX, 394.928 + offsetY, 334.924 + offsetX, 395.063 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(336.038 + offsetX, 395.434 + offsetY, 336.003 + offsetX, 395.625 + offsetY, 335.982 + offsetX, 396.809 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(335.696 + offsetX, 413.574 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(335.676 + offsetX, 414.758 + offsetY, 335.704 + offsetX, 414.951 + offsetY, 334.579 + offsetX, 415.283 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(334.16 + offsetX, 415.404 + offsetY, 333.868 + offsetX, 415.687 + offsetY, 333.86 + offsetX, 416.135 + offsetY));
      // Ends at (335.027, 417.147), the MoveTo point, as its counterpart in the first group ends
      // at its own start.
      operators.Add(new DraneZo.Operators.CurveTo(333.844 + offsetX, 417.063 + offsetY, 334.899 + offsetX, 417.145 + offsetY, 335.027 + offsetX, 417.147 + offsetY));

      // Counterpart of the first group's second subpath, starting at (344.913, 417.316). Its
      // offset is (105.102, 1.798) from (239.811, 415.518).
      operators.Add(new DraneZo.Operators.MoveTo(344.913 + offsetX, 417.316 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(352.048 + offsetX, 417.438 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(352.159 + offsetX, 410.943 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(352.162 + offsetX, 410.783 + offsetY, 352.14 + offsetX, 410.175 + offsetY, 351.18 + offsetX, 410.158 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(350.636 + offsetX, 410.149 + offsetY, 350.471 + offsetX, 410.466 + offsetY, 350.303 + offsetX, 410.943 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(349.427 + offsetX, 413.521 + offsetY, 347.768 + offsetX, 415.061 + offsetY, 344.945 + offsetX, 415.461 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(344.913 + offsetX, 417.316 + offsetY));

      // Counterpart of the first group's third subpath. The start at (345.29, 395.24) is offset by
      // (105.102, 1.798) from (240.188, 393.442).
      operators.Add(new DraneZo.Operators.MoveTo(345.29 + offsetX, 395.24 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(347.876 + offsetX, 395.604 + offsetY, 349.83 + offsetX, 397.398 + offsetY, 350.65 + offsetX, 399.972 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(350.866 + offsetX, 400.456 + offsetY, 351.049 + offsetX, 400.971 + offsetY, 351.625 + offsetX, 400.981 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(352.649 + offsetX, 400.998 + offsetY, 352.569 + offsetX, 400.037 + offsetY, 352.571 + offsetX, 399.909 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(352.681 + offsetX, 393.51 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(345.322 + offsetX, 393.384 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(345.29 + offsetX, 395.24 + offsetY));

      // Counterpart of the first group's fourth subpath. The start at (345.096, 406.63) is offset
      // by (105.103, 1.798) from (239.993, 404.832).
      operators.Add(new DraneZo.Operators.MoveTo(345.096 + offsetX, 406.63 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(346.434 + offsetX, 407.005 + offsetY, 347.02 + offsetX, 408.263 + offsetY, 347.287 + offsetX, 409.484 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(347.438 + offsetX, 410.03 + offsetY, 347.621 + offsetX, 410.545 + offsetY, 348.293 + offsetX, 410.557 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(349.285 + offsetX, 410.574 + offsetY, 349.145 + offsetX, 409.419 + offsetY, 349.149 + offsetX, 409.163 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(349.267 + offsetX, 402.253 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(349.271 + offsetX, 401.997 + offsetY, 349.451 + offsetX, 400.847 + offsetY, 348.459 + offsetX, 400.831 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(347.787 + offsetX, 400.819 + offsetY, 347.587 + offsetX, 401.328 + offsetY, 347.417 + offsetX, 401.869 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(347.109 + offsetX, 403.08 + offsetY, 346.479 + offsetX, 404.317 + offsetY, 345.13 + offsetX, 404.646 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(345.096 + offsetX, 406.63 + offsetY));
      // Ends the sixth group, after its four subpaths.
      operators.Add(new DraneZo.Operators.Fill());

      // Seventh and last group, made of two subpaths. The first starts at (365.614, 417.67) and
      // sweeps right through two curves to x 376.665. It ends at (366.022, 393.738), making one
      // large rounded side.
      operators.Add(new DraneZo.Operators.MoveTo(365.614 + offsetX, 417.67 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(371.052 + offsetX, 417.827 + offsetY, 375.659 + offsetX, 414.129 + offsetY, 376.184 + offsetX, 405.881 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(376.665 + offsetX, 398.368 + offsetY, 371.334 + offsetX, 393.829 + offsetY, 366.022 + offsetX, 393.738 + offsetY));
      // Turns back up the inside with a 1.856 step and a straight edge from y 398.924 to 412.554.
      // The outer sweep reaches about x 376, so this subpath is a crescent-like band about 8 to 9
      // units wide at its widest.
      operators.Add(new DraneZo.Operators.LineTo(365.991 + offsetX, 395.594 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(367.938 + offsetX, 395.883 + offsetY, 368.003 + offsetX, 397.708 + offsetY, 367.982 + offsetX, 398.924 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(367.749 + offsetX, 412.554 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(367.729 + offsetX, 413.77 + offsetY, 367.601 + offsetX, 415.592 + offsetY, 365.645 + offsetX, 415.815 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(365.614 + offsetX, 417.67 + offsetY));

      // Second subpath of the last group. It runs left from (364.583, 393.714) to 356.456, curves,
      // climbs along x near 356.4 to 356.7, and crosses along y near 417.5.
      operators.Add(new DraneZo.Operators.MoveTo(364.583 + offsetX, 393.714 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(356.456 + offsetX, 393.575 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(355.752 + offsetX, 393.563 + offsetY, 354.951 + offsetX, 393.613 + offsetY, 354.935 + offsetX, 394.541 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(354.928 + offsetX, 394.989 + offsetY, 355.211 + offsetX, 395.282 + offsetY, 355.625 + offsetX, 395.417 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(356.738 + offsetX, 395.788 + offsetY, 356.703 + offsetX, 395.979 + offsetY, 356.683 + offsetX, 397.163 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(356.396 + offsetX, 413.928 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(356.388 + offsetX, 414.408 + offsetY, 356.438 + offsetX, 415.273 + offsetY, 355.826 + offsetX, 415.455 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(355.183 + offsetX, 415.668 + offsetY, 354.573 + offsetX, 415.754 + offsetY, 354.559 + offsetX, 416.553 + offsetY));
      operators.Add(new DraneZo.Operators.CurveTo(354.545 + offsetX, 417.385 + offsetY, 355.343 + offsetX, 417.495 + offsetY, 355.983 + offsetX, 417.506 + offsetY));
      // LineTo to (364.174, 417.646) and then back down to the start at (364.583, 393.714). The
      // straight right edge is 23.932 tall and lies just left of the first subpath's start at x
      // 365.614.
      operators.Add(new DraneZo.Operators.LineTo(364.174 + offsetX, 417.646 + offsetY));
      operators.Add(new DraneZo.Operators.LineTo(364.583 + offsetX, 393.714 + offsetY));
      // Final entry. Because this Fill is the last operator appended, no subpath is added after
      // the last Fill.
      operators.Add(new DraneZo.Operators.Fill());
    }
}
