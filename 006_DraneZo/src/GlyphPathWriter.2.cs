/*
 * Appends one fixed vector drawing to a caller-supplied list of path operators, moved by a
 * caller-chosen offset. AppendGlyphPath adds MoveTo, LineTo and CurveTo steps that trace closed
 * outlines, then a Fill after each group of outlines. It adds offsetX to every x and offsetY to
 * every y, so the drawing shifts as one rigid piece and is never scaled. The list is the only
 * state: operators go onto its end in a fixed order, so any consumer that replays it in order sees
 * each group's outlines before the Fill that paints them.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Holds no fields, so calls never affect one another except through the list each caller passes
/// in.
/// </summary>
internal static class GlyphPathWriter
{
    /// <summary>
    /// Appends the drawing to the end of operators and leaves existing entries untouched, so
    /// calling it twice adds two copies. A null list throws at the first Add, before anything is
    /// appended. Before any offset, the drawing spans about x 240.035 to 364.718 and y 390.606 to
    /// 419.644, roughly 124.7 by 29.0 units. With offsetX = 10 and offsetY = -5, the first point at
    /// (252.487, 417.727) becomes (262.487, 412.727).
    /// </summary>
    private static void AppendGlyphPath(List<Operator> operators, double offsetX, double offsetY)
    {
        // Each MoveTo starts a new outline. Every outline in this method ends with a LineTo back
        // to the point its MoveTo named; here the outline ends at the same (252.487, 417.727).
        operators.Add(new MoveTo(252.487 + offsetX, 417.727 + offsetY));
        // Each CurveTo takes three x/y pairs, and only the last pair becomes the current point.
        // Here the curve runs from the MoveTo point and ends at (264.379, 404.465). The next
        // CurveTo starts from there.
        operators.Add(new CurveTo(258.604+ offsetX, 417.904 + offsetY, 263.788 + offsetX, 413.744 + offsetY, 264.379 + offsetX, 404.465 + offsetY));
        operators.Add(new CurveTo(264.919 + offsetX, 396.013 + offsetY, 258.922 + offsetX, 390.906 + offsetY, 252.947 + offsetX, 390.804 + offsetY));
        // A straight segment from the curve's end at (252.947, 390.804) to (252.911, 392.891),
        // about 2.09 units long in y.
        operators.Add(new LineTo(252.911 + offsetX, 392.891 + offsetY));
        operators.Add(new CurveTo(255.102 + offsetX, 393.217 + offsetY, 255.175 + offsetX, 395.27 + offsetY, 255.151 + offsetX, 396.638 + offsetY));
        operators.Add(new LineTo(254.889 + offsetX, 411.971 + offsetY));
        operators.Add(new CurveTo(254.866 + offsetX, 413.339 + offsetY, 254.723 + offsetX, 415.389 + offsetY, 252.523 + offsetX, 415.639 + offsetY));
        // Returns to the starting point, so this outline is closed explicitly rather than
        // depending on a closing step from Fill.
        operators.Add(new LineTo(252.487 + offsetX, 417.727 + offsetY));
        // Starts a second outline in the same group. The Fill below paints it together with the
        // first one.
        operators.Add(new MoveTo(251.327 + offsetX, 390.776 + offsetY));
        operators.Add(new LineTo(242.185 + offsetX, 390.62 + offsetY));
        operators.Add(new CurveTo(241.393 + offsetX, 390.606 + offsetY, 240.492 + offsetX, 390.663 + offsetY, 240.474 + offsetX, 391.707 + offsetY));
        operators.Add(new CurveTo(240.465 + offsetX, 392.211 + offsetY, 240.784 + offsetX, 392.54 + offsetY, 241.249 + offsetX, 392.692 + offsetY));
        operators.Add(new CurveTo(242.502 + offsetX, 393.11 + offsetY, 242.463 + offsetX, 393.325 + offsetY, 242.44 + offsetX, 394.657 + offsetY));
        operators.Add(new LineTo(242.118 + offsetX, 413.517 + offsetY));
        operators.Add(new CurveTo(242.108 + offsetX, 414.057 + offsetY, 242.164 + offsetX, 415.03 + offsetY, 241.476 + offsetX, 415.235 + offsetY));
        operators.Add(new CurveTo(240.752 + offsetX, 415.474 + offsetY, 240.066 + offsetX, 415.57 + offsetY, 240.051 + offsetX, 416.47 + offsetY));
        operators.Add(new CurveTo(240.035 + offsetX, 417.406 + offsetY, 240.933 + offsetX, 417.53 + offsetY, 241.653 + offsetX, 417.542 + offsetY));
        operators.Add(new LineTo(250.867 + offsetX, 417.699 + offsetY));
        // Closes the second outline at the point its MoveTo named.
        operators.Add(new LineTo(251.327 + offsetX, 390.776 + offsetY));
        // Paints both outlines added since the start of the method. Moving this line would change
        // which outlines are painted together.
        operators.Add(new Fill());
        // Starts the second group. It also has two outlines, each closed by a final LineTo back to
        // its start.
        operators.Add(new MoveTo(269.149 + offsetX, 413.98 + offsetY));
        operators.Add(new CurveTo(269.126 + offsetX, 415.311 + offsetY, 269.159 + offsetX, 415.528 + offsetY, 267.892 + offsetX, 415.902 + offsetY));
        operators.Add(new CurveTo(267.422 + offsetX, 416.038 + offsetY, 267.092 + offsetX, 416.357 + offsetY, 267.084 + offsetX, 416.861 + offsetY));
        operators.Add(new CurveTo(267.066 + offsetX, 417.905 + offsetY, 268.252+ offsetX, 417.997 + offsetY, 268.396 + offsetX, 417.999 + offsetY));
        operators.Add(new LineTo(277.899 + offsetX, 418.162 + offsetY));
        operators.Add(new LineTo(278.29 + offsetX, 395.27 + offsetY));
        operators.Add(new CurveTo(278.313 + offsetX, 393.938 + offsetY, 278.28 + offsetX, 393.721 + offsetY, 279.547 + offsetX, 393.347 + offsetY));
        operators.Add(new CurveTo(280.017 + offsetX, 393.211 + offsetY, 280.347 + offsetX, 392.893 + offsetY, 280.355 + offsetX, 392.389 + offsetY));
        operators.Add(new CurveTo(280.373 + offsetX, 391.345 + offsetY, 279.187 + offsetX, 391.253 + offsetY, 279.043 + offsetX, 391.25 + offsetY));
        operators.Add(new LineTo(268.856 + offsetX, 391.076 + offsetY));
        operators.Add(new CurveTo(268.712 + offsetX, 391.074 + offsetY, 267.523 + offsetX, 391.125 + offsetY, 267.506 + offsetX, 392.169 + offsetY));
        operators.Add(new CurveTo(267.497 + offsetX, 392.673 + offsetY, 267.815 + offsetX, 393.003 + offsetY, 268.281 + offsetX, 393.155 + offsetY));
        operators.Add(new CurveTo(269.534 + offsetX, 393.572 + offsetY, 269.494 + offsetX, 393.787 + offsetY, 269.471 + offsetX, 395.119 + offsetY));
        // Closes the first outline of this group at (269.149, 413.98).
        operators.Add(new LineTo(269.149 + offsetX, 413.98 + offsetY));
        // The second outline of this group. It mixes short straight pieces with curves and returns
        // to (279.518, 418.189).
        operators.Add(new MoveTo(279.518 + offsetX, 418.189 + offsetY));
        // A straight piece only 0.18 units long in x, from 279.518 to 279.698.
        operators.Add(new LineTo(279.698 + offsetX, 418.193 + offsetY));
        operators.Add(new CurveTo(282.038 + offsetX, 418.232 + offsetY, 284.484 + offsetX, 418.346 + offsetY, 286.662 + offsetX, 417.339 + offsetY));
        operators.Add(new CurveTo(289.094 + offsetX, 416.193 + offsetY, 290.351 + offsetX, 414.234 + offsetY, 290.434 + offsetX, 411.499 + offsetY));
        operators.Add(new CurveTo(290.577 + offsetX, 407.361 + offsetY, 287.872 + offsetX, 405.515 + offsetY, 284.215 + offsetX, 404.588 + offsetY));
        // A near-zero straight piece, 0.001 in x and 0.072 in y. It links two curves that meet at
        // almost the same point.
        operators.Add(new LineTo(284.216 + offsetX, 404.516 + offsetY));
        operators.Add(new CurveTo(287.428 + offsetX, 404.103 + offsetY, 290.503 + offsetX, 403.219 + offsetY, 290.641 + offsetX, 399.405 + offsetY));
        operators.Add(new LineTo(290.695 + offsetX, 396.238 + offsetY));
        operators.Add(new CurveTo(290.7 + offsetX, 395.914 + offsetY, 290.604 + offsetX, 395.192 + offsetY, 291.073 + offsetX, 395.2 + offsetY));
        operators.Add(new CurveTo(291.648 + offsetX, 395.21 + offsetY, 291.738 + offsetX, 396.256 + offsetY, 292.602 + offsetX, 396.271 + offsetY));
        operators.Add(new CurveTo(293.07 + offsetX, 396.279 + offsetY, 293.655 + offsetX, 395.749 + offsetY, 293.664 + offsetX, 395.245 + offsetY));
        operators.Add(new CurveTo(293.682 + offsetX, 394.201 + offsetY, 292.517 + offsetX, 392.849 + offsetY, 291.735 + offsetX, 392.223 + offsetY));
        operators.Add(new CurveTo(290.529 + offsetX, 391.194 + offsetY, 289.238 + offsetX, 390.884 + offsetY, 287.69 + offsetX, 390.858 + offsetY));
        operators.Add(new CurveTo(286.143 + offsetX, 390.832 + offsetY, 284.732 + offsetX, 391.203+ offsetY, 283.597 + offsetX, 392.3 + offsetY));
        operators.Add(new CurveTo(282.315 + offsetX, 393.574 + offsetY, 282.108 + offsetX, 395.155 + offsetY, 282.079 + offsetX, 396.847 + offsetY));
        operators.Add(new LineTo(282.038 + offsetX, 399.294 + offsetY));
        operators.Add(new CurveTo(282.009 + offsetX, 400.95 + offsetY, 281.939 + offsetX, 402.965 + offsetY, 279.775 + offsetX, 403.144 + offsetY));
        operators.Add(new LineTo(279.739 + offsetX, 405.268 + offsetY));
        operators.Add(new CurveTo(281.68 + offsetX, 405.481 + offsetY, 281.911 + offsetX, 406.673 + offsetY, 281.881 + offsetX, 408.437 + offsetY));
        operators.Add(new LineTo(281.807 + offsetX, 412.792 + offsetY));
        operators.Add(new CurveTo(281.776 + offsetX, 414.592 + offsetY, 281.365 + offsetX, 415.449 + offsetY, 279.555 + offsetX, 416.066 + offsetY));
        // Closes the outline back at (279.518, 418.189).
        operators.Add(new LineTo(279.518 + offsetX, 418.189 + offsetY));
        // Paints the second group's two outlines.
        operators.Add(new Fill());
        // Starts the third group, a two-outline shape. The first outline is built mostly from
        // straight segments and returns to (302.53, 409.474).
        operators.Add(new MoveTo(302.53 + offsetX, 409.474 + offsetY));
        operators.Add(new LineTo(299.357 + offsetX, 397.107 + offsetY));
        operators.Add(new CurveTo(298.819 + offsetX, 394.901 + offsetY, 299.333 + offsetX, 394.298 + offsetY, 300.566 + offsetX, 393.779 + offsetY));
        operators.Add(new CurveTo(301.147 + offsetX, 393.537 + offsetY, 301.654 + offsetX, 393.329 + offsetY, 301.667 + offsetX, 392.609 + offsetY));
        operators.Add(new CurveTo(301.684 + offsetX, 391.602 + offsetY, 300.531 + offsetX, 391.618 + offsetY, 299.811 + offsetX, 391.606 + offsetY));
        operators.Add(new LineTo(295.672 + offsetX, 391.535 + offsetY));
        operators.Add(new CurveTo(294.952 + offsetX, 391.523 + offsetY, 293.656 + offsetX, 391.536 + offsetY, 293.638 + offsetX, 392.58 + offsetY));
        operators.Add(new CurveTo(293.623 + offsetX, 393.444 + offsetY, 294.236 + offsetX, 393.419 + offsetY, 295.021 + offsetX, 393.828 + offsetY));
        operators.Add(new CurveTo(295.77 + offsetX, 394.237 + offsetY, 296.728 + offsetX, 395.081 + offsetY, 297.368 + offsetX, 397.649 + offsetY));
        operators.Add(new LineTo(301.417 + offsetX, 413.524 + offsetY));
        // A straight piece 0.108 units long in x, between two longer straight segments.
        operators.Add(new LineTo(301.525 + offsetX, 413.526 + offsetY));
        // Closes the first outline of the third group.
        operators.Add(new LineTo(302.53 + offsetX, 409.474 + offsetY));
        // The second outline begins with six straight segments, then closes through curves back to
        // (306.567, 398.706).
        operators.Add(new MoveTo(306.567 + offsetX, 398.706 + offsetY));
        operators.Add(new LineTo(301.312 + offsetX, 398.616 + offsetY));
        operators.Add(new LineTo(301.78 + offsetX, 400.712 + offsetY));
        operators.Add(new LineTo(306.171 + offsetX, 400.787 + offsetY));
        operators.Add(new LineTo(302.264 + offsetX, 416.634 + offsetY));
        operators.Add(new LineTo(302.699 + offsetX, 418.586 + offsetY));
        operators.Add(new LineTo(310.653 + offsetX, 418.722 + offsetY));
        operators.Add(new LineTo(316.441 + offsetX, 396.066 + offsetY));
        operators.Add(new CurveTo(316.674 + offsetX, 395.062 + offsetY, 316.722 + offsetX, 394.379 + offsetY, 317.737 + offsetX, 393.964 + offsetY));
        operators.Add(new CurveTo(318.245 + offsetX, 393.757 + offsetY, 318.645 + offsetX, 393.512 + offsetY, 318.656 + offsetX, 392.864 + offsetY));
        operators.Add(new CurveTo(318.673 + offsetX, 391.892 + offsetY, 317.376 + offsetX, 391.906 + offsetY, 316.692 + offsetX, 391.894 + offsetY));
        operators.Add(new LineTo(307.73 + offsetX, 391.741 + offsetY));
        operators.Add(new CurveTo(307.01 + offsetX, 391.729 + offsetY, 305.965 + offsetX, 391.783 + offsetY, 305.949 + offsetX, 392.719 + offsetY));
        operators.Add(new CurveTo(305.939 + offsetX, 393.295 + offsetY, 306.152 + offsetX, 393.478 + offsetY, 306.616 + offsetX, 393.738 + offsetY));
        operators.Add(new CurveTo(307.542 + offsetX, 394.294 + offsetY, 307.682 + offsetX, 394.548 + offsetY, 307.334 + offsetX, 395.947 + offsetY));
        // Closes the second outline of the third group.
        operators.Add(new LineTo(306.567 + offsetX, 398.706 + offsetY));
        // Paints the third group.
        operators.Add(new Fill());
        // Starts the fourth group, which has three outlines, each closed at its own starting
        // point.
        operators.Add(new MoveTo(322.205 + offsetX, 414.887 + offsetY));
        operators.Add(new CurveTo(322.182 + offsetX, 416.219 + offsetY, 322.214 + offsetX, 416.436 + offsetY, 320.948 + offsetX, 416.81 + offsetY));
        operators.Add(new CurveTo(320.477 + offsetX, 416.946 + offsetY, 320.148 + offsetX, 417.265 + offsetY, 320.139 + offsetX, 417.768 + offsetY));
        operators.Add(new CurveTo(320.121 + offsetX, 418.812 + offsetY, 321.308 + offsetX, 418.905 + offsetY, 321.452 + offsetX, 418.907 + offsetY));
        operators.Add(new LineTo(330.954 + offsetX, 419.069 + offsetY));
        operators.Add(new LineTo(331.345 + offsetX, 396.177 + offsetY));
        operators.Add(new CurveTo(331.368 + offsetX, 394.846 + offsetY, 331.336 + offsetX, 394.629 + offsetY, 332.602 + offsetX, 394.255 + offsetY));
        operators.Add(new CurveTo(333.073 + offsetX, 394.119 + offsetY, 333.402 + offsetX, 393.8 + offsetY, 333.411 + offsetX, 393.297 + offsetY));
        operators.Add(new CurveTo(333.429 + offsetX, 392.253 + offsetY, 332.242 + offsetX, 392.16 + offsetY, 332.098 + offsetX, 392.158 + offsetY));
        operators.Add(new LineTo(321.912 + offsetX, 391.984 + offsetY));
        operators.Add(new CurveTo(321.768 + offsetX, 391.981 + offsetY, 320.579 + offsetX, 392.033 + offsetY, 320.561 + offsetX, 393.077 + offsetY));
        operators.Add(new CurveTo(320.552 + offsetX, 393.581 + offsetY, 320.871 + offsetX, 393.91 + offsetY, 321.336 + offsetX, 394.062 + offsetY));
        operators.Add(new CurveTo(322.589 + offsetX, 394.48 + offsetY, 322.55 + offsetX, 394.695 + offsetY, 322.527 + offsetX, 396.027 + offsetY));
        // Closes the first outline at (322.205, 414.887).
        operators.Add(new LineTo(322.205 + offsetX, 414.887 + offsetY));
        // The second outline of the fourth group starts here. Its first two straight pieces run
        // 8.026 units in x and then about 7.3 units in y.
        operators.Add(new MoveTo(332.574 + offsetX, 419.097 + offsetY));
        operators.Add(new LineTo(340.6 + offsetX, 419.234 + offsetY));
        operators.Add(new LineTo(340.725 + offsetX, 411.928 + offsetY));
        operators.Add(new CurveTo(340.728 + offsetX, 411.748 + offsetY, 340.704 + offsetX, 411.063 + offsetY, 339.624 + offsetX, 411.045 + offsetY));
        operators.Add(new CurveTo(339.012 + offsetX, 411.034 + offsetY, 338.826 + offsetX, 411.391 + offsetY, 338.637 + offsetX, 411.928 + offsetY));
        operators.Add(new CurveTo(337.651 + offsetX, 414.827 + offsetY, 335.785 + offsetX, 416.56 + offsetY, 332.609 + offsetX, 417.009 + offsetY));
        // Closes the second outline at (332.574, 419.097).
        operators.Add(new LineTo(332.574 + offsetX, 419.097 + offsetY));
        // The third outline of the fourth group. It lies between y 400.538 and 411.512 before the
        // offset.
        operators.Add(new MoveTo(332.779 + offsetX, 407.075 + offsetY));
        operators.Add(new CurveTo(334.284 + offsetX, 407.497 + offsetY, 334.944 + offsetX, 408.913 + offsetY, 335.245 + offsetX, 410.286 + offsetY));
        operators.Add(new CurveTo(335.414 + offsetX, 410.901 + offsetY, 335.62 + offsetX, 411.48 + offsetY, 336.376 + offsetX, 411.493 + offsetY));
        operators.Add(new CurveTo(337.492 + offsetX, 411.512 + offsetY, 337.334 + offsetX, 410.213 + offsetY, 337.339 + offsetX, 409.926 + offsetY));
        operators.Add(new LineTo(337.472 + offsetX, 402.151 + offsetY));
        operators.Add(new CurveTo(337.477 + offsetX, 401.863 + offsetY, 337.679 + offsetX, 400.57 + offsetY, 336.563 + offsetX, 400.551 + offsetY));
        operators.Add(new CurveTo(335.807 + offsetX, 400.538 + offsetY, 335.581 + offsetX, 401.11 + offsetY, 335.391 + offsetX, 401.719 + offsetY));
        operators.Add(new CurveTo(335.044 + offsetX, 403.082 + offsetY, 334.336 + offsetX, 404.474 + offsetY, 332.817 + offsetX, 404.844 + offsetY));
        // Closes the third outline at (332.779, 407.075).
        operators.Add(new LineTo(332.779 + offsetX, 407.075 + offsetY));
        // Paints all three outlines of the fourth group with one Fill.
        operators.Add(new Fill());
        // Starts the fifth and last group, also made of three closed outlines.
        operators.Add(new MoveTo(348.951 + offsetX, 419.377 + offsetY));
        operators.Add(new LineTo(357.77 + offsetX, 419.528 + offsetY));
        operators.Add(new LineTo(358.161 + offsetX, 396.636 + offsetY));
        operators.Add(new CurveTo(358.184 + offsetX, 395.304 + offsetY, 358.151 + offsetX, 395.088 + offsetY, 359.418 + offsetX, 394.713 + offsetY));
        operators.Add(new CurveTo(359.888 + offsetX, 394.577 + offsetY, 360.218 + offsetX, 394.259 + offsetY, 360.226 + offsetX, 393.755 + offsetY));
        operators.Add(new CurveTo(360.244 + offsetX, 392.711 + offsetY, 359.058 + offsetX, 392.619 + offsetY, 358.914 + offsetX, 392.617 + offsetY));
        operators.Add(new LineTo(348.728 + offsetX, 392.443 + offsetY));
        operators.Add(new CurveTo(348.584 + offsetX, 392.44 + offsetY, 347.395 + offsetX, 392.492 + offsetY, 347.377 + offsetX, 393.536 + offsetY));
        operators.Add(new CurveTo(347.368 + offsetX, 394.039 + offsetY, 347.686 + offsetX, 394.369 + offsetY, 348.152 + offsetX, 394.521 + offsetY));
        operators.Add(new CurveTo(349.405 + offsetX, 394.938 + offsetY, 349.365 + offsetX, 395.154 + offsetY, 349.342 + offsetX, 396.486 + offsetY));
        // Closes the first outline of the fifth group at (348.951, 419.377).
        operators.Add(new LineTo(348.951 + offsetX, 419.377 + offsetY));
        // The second outline of the last group. Its bottom edge runs from (359.389, 419.556) to
        // (364.573, 419.644), and 419.644 is the largest y in the drawing.
        operators.Add(new MoveTo(364.716 + offsetX, 411.258 + offsetY));
        operators.Add(new CurveTo(364.718 + offsetX, 411.114 + offsetY, 364.626 + offsetX, 410.212 + offsetY, 363.546 + offsetX, 410.194 + offsetY));
        operators.Add(new CurveTo(362.538 + offsetX, 410.176 + offsetY, 362.342 + offsetX, 411.109 + offsetY, 362.221 + offsetX, 411.899 + offsetY));
        operators.Add(new CurveTo(361.864 + offsetX, 413.801 + offsetY, 361.319 + offsetX, 416.168 + offsetY, 359.425 + offsetX, 417.468 + offsetY));
        operators.Add(new LineTo(359.389 + offsetX, 419.556 + offsetY));
        operators.Add(new LineTo(364.573 + offsetX, 419.644 + offsetY));
        // Closes the second outline at (364.716, 411.258).
        operators.Add(new LineTo(364.716 + offsetX, 411.258 + offsetY));
        // The third outline of the last group. It is added after the outline ending near x 364.7,
        // even though it lies further left, between x 342.148 and 347.367.
        operators.Add(new MoveTo(342.148 + offsetX, 419.261 + offsetY));
        operators.Add(new LineTo(347.332 + offsetX, 419.35 + offsetY));
        operators.Add(new LineTo(347.367 + offsetX, 417.262 + offsetY));
        operators.Add(new CurveTo(345.518 + offsetX, 415.898 + offsetY, 345.055 + offsetX, 413.514 + offsetY, 344.764 + offsetX, 411.601 + offsetY));
        operators.Add(new CurveTo(344.669 + offsetX, 410.807 + offsetY, 344.505 + offsetX, 409.868 + offsetY, 343.497 + offsetX, 409.851 + offsetY));
        operators.Add(new CurveTo(342.418 + offsetX, 409.833 + offsetY, 342.294 + offsetX, 410.731 + offsetY, 342.292 + offsetX, 410.875 + offsetY));
        // Closes the third outline at (342.148, 419.261).
        operators.Add(new LineTo(342.148 + offsetX, 419.261 + offsetY));
        // The final Fill, and nothing after it in this method paints the last group. Removing it
        // would leave the outlines from the last group in the list without a Fill after them.
        operators.Add(new Fill());
    }
}
