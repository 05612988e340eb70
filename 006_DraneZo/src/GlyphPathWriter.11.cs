/*
 * Appends one fixed vector outline to a caller's operator list, translated by an (x, y) offset.
 * The method writes subpaths, each a MoveTo followed by LineTo and CurveTo segments, and ends each
 * run of subpaths with a Fill. There are sixteen Fill operators in all, so the outline is written
 * as sixteen painted groups. Every literal coordinate is added to x or y, so the whole drawing
 * moves rigidly, with no scaling or flipping. The list is the only state touched: nothing is
 * cleared or read back, and operators land after whatever the list already holds, in exactly the
 * order written.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Static, with no fields. The only state involved is the list handed to the method, so calls that
/// use different lists do not affect each other.
/// </summary>
internal static class GlyphPathWriter
{
	/// <summary>
	/// Appends in place instead of returning a new list. A null list throws NullReferenceException
	/// at the first Add, before anything is appended. Calling this twice on the same list appends
	/// the whole outline twice. Worked translation: with x = 10 and y = -5, the first MoveTo lands
	/// at (238.108, 416.645). A NaN or infinite offset passes into every coordinate unchanged.
	/// </summary>
	private static void AppendPathOperators(List<Operator> list, double x, double y)
	{
		// Starts the first subpath. The LineTo at the end of this subpath comes back to this exact
		// point, so the outline closes by geometry rather than through a separate close operator.
		list.Add(new MoveTo(228.108 + x, 421.645 + y));
		// Each CurveTo takes three coordinate pairs. The third pair is where the next operator
		// carries on: here the following CurveTo continues from (227.27, 422.927) before the
		// offset.
		list.Add(new CurveTo(228.093 + x, 422.533 + y, 228.115 + x, 422.677 + y, 227.27 + x, 422.927 + y));
		list.Add(new CurveTo(226.957 + x, 423.017 + y, 226.737 + x, 423.23 + y, 226.731 + x, 423.566 + y));
		// This curve ends at (227.606, 424.325), and the straight edge below starts from there.
		list.Add(new CurveTo(226.719 + x, 424.262 + y, 227.51 + x, 424.323 + y, 227.606 + x, 424.325 + y));
		// A LineTo gives only its end point. Its start is wherever the previous operator finished,
		// so reordering any two Add calls changes the shape, not just the drawing order.
		list.Add(new LineTo(233.941 + x, 424.433 + y));
		list.Add(new LineTo(234.202 + x, 409.172 + y));
		list.Add(new CurveTo(234.217 + x, 408.284 + y, 234.196 + x, 408.139 + y, 235.04 + x, 407.89 + y));
		list.Add(new CurveTo(235.354 + x, 407.799 + y, 235.573 + x, 407.587 + y, 235.579 + x, 407.251 + y));
		list.Add(new CurveTo(235.591 + x, 406.555 + y, 234.8 + x, 406.493 + y, 234.704 + x, 406.492 + y));
		// Every point in this subpath is offset the same way. Editing one literal moves a single
		// point and bends the outline around it instead of shifting the shape.
		list.Add(new LineTo(227.913 + x, 406.376 + y));
		list.Add(new CurveTo(227.817 + x, 406.374 + y, 227.025 + x, 406.409 + y, 227.013 + x, 407.104 + y));
		list.Add(new CurveTo(227.007 + x, 407.44 + y, 227.219 + x, 407.66 + y, 227.529 + x, 407.761 + y));
		list.Add(new CurveTo(228.365 + x, 408.04 + y, 228.338 + x, 408.183 + y, 228.323 + x, 409.071 + y));
		// Returns to the subpath's MoveTo point (228.108, 421.645). If only one of the two points
		// is edited, the outline no longer meets itself.
		list.Add(new LineTo(228.108 + x, 421.645 + y));
		// A new MoveTo begins a separate subpath. It is still painted by the same Fill further
		// down, together with the subpaths before and after it.
		list.Add(new MoveTo(235.021 + x, 424.451 + y));
		list.Add(new LineTo(240.372 + x, 424.543 + y));
		list.Add(new LineTo(240.456 + x, 419.672 + y));
		list.Add(new CurveTo(240.458 + x, 419.552 + y, 240.441 + x, 419.095 + y, 239.721 + x, 419.083 + y));
		list.Add(new CurveTo(239.314 + x, 419.076 + y, 239.189 + x, 419.314 + y, 239.063 + x, 419.672 + y));
		list.Add(new CurveTo(238.406 + x, 421.605 + y, 237.162 + x, 422.76 + y, 235.045 + x, 423.06 + y));
		// Closes this subpath at its own starting point (235.021, 424.451).
		list.Add(new LineTo(235.021 + x, 424.451 + y));
		// This is the third subpath in the first group. Like the other two, it finishes where it
		// began, at (235.158, 416.437).
		list.Add(new MoveTo(235.158 + x, 416.437 + y));
		list.Add(new CurveTo(236.161 + x, 416.718 + y, 236.601 + x, 417.662 + y, 236.802 + x, 418.577 + y));
		list.Add(new CurveTo(236.915 + x, 418.987 + y, 237.052 + x, 419.373 + y, 237.556 + x, 419.382 + y));
		list.Add(new CurveTo(238.3 + x, 419.395 + y, 238.195 + x, 418.529 + y, 238.198 + x, 418.337 + y));
		list.Add(new LineTo(238.287 + x, 413.154 + y));
		list.Add(new CurveTo(238.29 + x, 412.962 + y, 238.425 + x, 412.1 + y, 237.681 + x, 412.087 + y));
		list.Add(new CurveTo(237.177 + x, 412.079 + y, 237.026 + x, 412.46 + y, 236.899 + x, 412.866 + y));
		list.Add(new CurveTo(236.668 + x, 413.774 + y, 236.196 + x, 414.702 + y, 235.184 + x, 414.949 + y));
		list.Add(new LineTo(235.158 + x, 416.437 + y));
		// Ends the first group. It covers the three subpaths added since the method began, and
		// everything after it belongs to the next group.
		list.Add(new Fill());
		// The second group holds two subpaths. Each is closed by a short LineTo back to its own
		// start.
		list.Add(new MoveTo(248.885 + x, 423.656 + y));
		list.Add(new CurveTo(247.764 + x, 423.229 + y, 247.68 + x, 422.508 + y, 247.69 + x, 421.908 + y));
		list.Add(new LineTo(247.903 + x, 409.478 + y));
		list.Add(new CurveTo(247.913 + x, 408.878 + y, 248.021 + x, 408.16 + y, 249.156 + x, 407.771 + y));
		list.Add(new LineTo(249.18 + x, 406.379 + y));
		// Two long CurveTo steps take this subpath from (249.18, 406.379) through (241.558,
		// 415.586) to (248.861, 425.048). Only then does the short LineTo return it to the start.
		list.Add(new CurveTo(244.085 + x, 406.748 + y, 241.639 + x, 410.811 + y, 241.558 + x, 415.586 + y));
		list.Add(new CurveTo(241.476 + x, 420.361 + y, 243.781 + x, 424.505 + y, 248.861 + x, 425.048 + y));
		list.Add(new LineTo(248.885 + x, 423.656 + y));
		// This second subpath lies just to the right of the first: its x values run from about
		// 249.9 to 257.7 before the offset, while the first subpath's stay below about 249.2.
		list.Add(new MoveTo(250.236 + x, 407.79 + y));
		list.Add(new CurveTo(251.357 + x, 408.217 + y, 251.44 + x, 408.938 + y, 251.43 + x, 409.538 + y));
		list.Add(new LineTo(251.218 + x, 421.968 + y));
		list.Add(new CurveTo(251.207 + x, 422.568 + y, 251.099 + x, 423.286 + y, 249.964 + x, 423.675 + y));
		list.Add(new LineTo(249.941 + x, 425.067 + y));
		list.Add(new CurveTo(255.036 + x, 424.698 + y, 257.481 + x, 420.635 + y, 257.563 + x, 415.86 + y));
		list.Add(new CurveTo(257.644 + x, 411.085 + y, 255.339 + x, 406.941 + y, 250.26 + x, 406.398 + y));
		list.Add(new LineTo(250.236 + x, 407.79 + y));
		// Ends the group begun at the MoveTo to (248.885, 423.656). It covers the pair of subpaths
		// since then.
		list.Add(new Fill());
		// Repeats the outline of the method's first subpath, moved by (32.419, 0.554). Worked:
		// 260.527 - 228.108 = 32.419 and 422.199 - 421.645 = 0.554, and the later points keep the
		// same differences to within a thousandth.
		list.Add(new MoveTo(260.527 + x, 422.199 + y));
		list.Add(new CurveTo(260.512 + x, 423.087 + y, 260.534 + x, 423.232 + y, 259.689 + x, 423.481 + y));
		list.Add(new CurveTo(259.376 + x, 423.572 + y, 259.156 + x, 423.784 + y, 259.15 + x, 424.12 + y));
		list.Add(new CurveTo(259.138 + x, 424.816 + y, 259.929 + x, 424.878 + y, 260.025 + x, 424.879 + y));
		list.Add(new LineTo(266.36 + x, 424.987 + y));
		list.Add(new LineTo(266.621 + x, 409.726 + y));
		list.Add(new CurveTo(266.636 + x, 408.838 + y, 266.615 + x, 408.694 + y, 267.459 + x, 408.444 + y));
		list.Add(new CurveTo(267.773 + x, 408.354 + y, 267.992 + x, 408.141 + y, 267.998 + x, 407.805 + y));
		list.Add(new CurveTo(268.01 + x, 407.11 + y, 267.219 + x, 407.048 + y, 267.123 + x, 407.046 + y));
		list.Add(new LineTo(260.332 + x, 406.93 + y));
		list.Add(new CurveTo(260.236 + x, 406.929 + y, 259.443 + x, 406.963 + y, 259.431 + x, 407.659 + y));
		list.Add(new CurveTo(259.426 + x, 407.995 + y, 259.638 + x, 408.215 + y, 259.948 + x, 408.316 + y));
		list.Add(new CurveTo(260.784 + x, 408.594 + y, 260.757 + x, 408.738 + y, 260.742 + x, 409.626 + y));
		list.Add(new LineTo(260.527 + x, 422.199 + y));
		// The second subpath of this group starts and ends at (267.44, 425.006).
		list.Add(new MoveTo(267.44 + x, 425.006 + y));
		list.Add(new LineTo(267.56 + x, 425.008 + y));
		list.Add(new CurveTo(269.12 + x, 425.035 + y, 270.751 + x, 425.111 + y, 272.202 + x, 424.439 + y));
		list.Add(new CurveTo(273.824 + x, 423.675 + y, 274.662 + x, 422.369 + y, 274.717 + x, 420.546 + y));
		list.Add(new CurveTo(274.812 + x, 417.787 + y, 273.009 + x, 416.556 + y, 270.571 + x, 415.938 + y));
		// This LineTo is only 0.048 long in y and joins two curves. Without it, the next CurveTo
		// would start from (270.571, 415.938) and the outline would shift slightly.
		list.Add(new LineTo(270.572 + x, 415.89 + y));
		list.Add(new CurveTo(272.713 + x, 415.615 + y, 274.763 + x, 415.026 + y, 274.855 + x, 412.483 + y));
		list.Add(new LineTo(274.891 + x, 410.371 + y));
		// In this stretch, several short curves run close together around y 409.7 to 410.4. All of
		// them are ordinary CurveTo steps with the same offset rule.
		list.Add(new CurveTo(274.895 + x, 410.156 + y, 274.831 + x, 409.674 + y, 275.143 + x, 409.68 + y));
		list.Add(new CurveTo(275.527 + x, 409.686 + y, 275.587 + x, 410.383 + y, 276.163 + x, 410.393 + y));
		list.Add(new CurveTo(276.475 + x, 410.399 + y, 276.865 + x, 410.045 + y, 276.871 + x, 409.709 + y));
		list.Add(new CurveTo(276.883 + x, 409.013 + y, 276.106 + x, 408.112 + y, 275.585 + x, 407.695 + y));
		list.Add(new CurveTo(274.78 + x, 407.009 + y, 273.92 + x, 406.802 + y, 272.888 + x, 406.785 + y));
		list.Add(new CurveTo(271.856 + x, 406.767 + y, 270.916 + x, 407.015 + y, 270.159 + x, 407.746 + y));
		list.Add(new CurveTo(269.305 + x, 408.596 + y, 269.167 + x, 409.65 + y, 269.147 + x, 410.777 + y));
		list.Add(new LineTo(269.119 + x, 412.409 + y));
		list.Add(new CurveTo(269.101 + x, 413.513 + y, 269.054 + x, 414.856 + y, 267.612 + x, 414.976 + y));
		list.Add(new LineTo(267.587 + x, 416.392 + y));
		list.Add(new CurveTo(268.881 + x, 416.534 + y, 269.035 + x, 417.328 + y, 269.015 + x, 418.504 + y));
		list.Add(new LineTo(268.966 + x, 421.408 + y));
		list.Add(new CurveTo(268.945 + x, 422.607 + y, 268.671 + x, 423.179 + y, 267.464 + x, 423.59 + y));
		list.Add(new LineTo(267.44 + x, 425.006 + y));
		// Ends the group of two subpaths that began at the MoveTo to (260.527, 422.199).
		list.Add(new Fill());
		// The first subpath of this group starts at (293.98, 425.46) and curves out to an x of
		// about 301.3 before coming back.
		list.Add(new MoveTo(293.98 + x, 425.46 + y));
		list.Add(new CurveTo(296.259 + x, 425.499 + y, 297.607 + x, 425.282 + y, 298.746 + x, 424.653 + y));
		list.Add(new CurveTo(300.54 + x, 423.628 + y, 301.263 + x, 422.056 + y, 301.297 + x, 420.04 + y));
		list.Add(new CurveTo(301.332 + x, 418.025 + y, 300.663 + x, 416.429 + y, 298.905 + x, 415.343 + y));
		list.Add(new CurveTo(297.789 + x, 414.676 + y, 296.449 + x, 414.413 + y, 294.169 + x, 414.374 + y));
		list.Add(new LineTo(294.145 + x, 415.766 + y));
		list.Add(new CurveTo(295.557 + x, 416.054 + y, 295.612 + x, 417.039 + y, 295.592 + x, 418.215 + y));
		list.Add(new LineTo(295.53 + x, 421.838 + y));
		list.Add(new CurveTo(295.511 + x, 422.918 + y, 295.279 + x, 423.898 + y, 294.004 + x, 424.068 + y));
		list.Add(new LineTo(293.98 + x, 425.46 + y));
		// Repeats the method's first outline again, moved by (58.959, 1.009) from it. Worked:
		// 287.067 - 228.108 = 58.959.
		list.Add(new MoveTo(287.067 + x, 422.654 + y));
		list.Add(new CurveTo(287.052 + x, 423.541 + y, 287.073 + x, 423.686 + y, 286.229 + x, 423.935 + y));
		list.Add(new CurveTo(285.915 + x, 424.026 + y, 285.696 + x, 424.238 + y, 285.69 + x, 424.574 + y));
		list.Add(new CurveTo(285.678 + x, 425.27 + y, 286.469 + x, 425.332 + y, 286.565 + x, 425.333 + y));
		list.Add(new LineTo(292.9 + x, 425.442 + y));
		list.Add(new LineTo(293.161 + x, 410.18 + y));
		list.Add(new CurveTo(293.176 + x, 409.292 + y, 293.154 + x, 409.148 + y, 293.999 + x, 408.898 + y));
		list.Add(new CurveTo(294.312 + x, 408.808 + y, 294.532 + x, 408.595 + y, 294.538 + x, 408.259 + y));
		list.Add(new CurveTo(294.55 + x, 407.564 + y, 293.759 + x, 407.502 + y, 293.663 + x, 407.5 + y));
		list.Add(new LineTo(286.872 + x, 407.384 + y));
		list.Add(new CurveTo(286.776 + x, 407.383 + y, 285.983 + x, 407.417 + y, 285.971 + x, 408.113 + y));
		list.Add(new CurveTo(285.966 + x, 408.449 + y, 286.178 + x, 408.669 + y, 286.488 + x, 408.77 + y));
		list.Add(new CurveTo(287.323 + x, 409.048 + y, 287.297 + x, 409.192 + y, 287.282 + x, 410.08 + y));
		list.Add(new LineTo(287.067 + x, 422.654 + y));
		// Ends the group of two subpaths that began at the MoveTo to (293.98, 425.46).
		list.Add(new Fill());
		// This subpath begins and ends at (316.265, 422.049). Its last segment is the LineTo back
		// to it.
		list.Add(new MoveTo(316.265 + x, 422.049 + y));
		list.Add(new CurveTo(315.83 + x, 425.042 + y, 314.31 + x, 424.08 + y, 314.292 + x, 425.111 + y));
		list.Add(new CurveTo(314.28 + x, 425.855 + y, 315.264 + x, 425.824 + y, 315.528 + x, 425.829 + y));
		list.Add(new LineTo(318.264 + x, 425.875 + y));
		list.Add(new CurveTo(318.528 + x, 425.88 + y, 319.511 + x, 425.945 + y, 319.523 + x, 425.201 + y));
		list.Add(new CurveTo(319.541 + x, 424.169 + y, 317.989 + x, 425.079 + y, 317.657 + x, 422.073 + y));
		list.Add(new LineTo(317.811 + x, 413.026 + y));
		// A single CurveTo spans from (317.811, 413.026) to (313.297, 407.524), so the two
		// intermediate pairs shape that whole stretch.
		list.Add(new CurveTo(317.687 + x, 409.064 + y, 314.856 + x, 407.575 + y, 313.297 + x, 407.524 + y));
		list.Add(new LineTo(313.272 + x, 408.94 + y));
		list.Add(new CurveTo(315.469 + x, 409.65 + y, 316.311 + x, 410.912 + y, 316.419 + x, 413.05 + y));
		list.Add(new LineTo(316.265 + x, 422.049 + y));
		// The second subpath of this group returns to (312.218, 407.458) through the final LineTo
		// before the Fill.
		list.Add(new MoveTo(312.218 + x, 407.458 + y));
		list.Add(new CurveTo(310.322 + x, 407.425 + y, 308.858 + x, 407.424 + y, 307.187 + x, 408.308 + y));
		list.Add(new CurveTo(305.006 + x, 409.471 + y, 304.703 + x, 410.378 + y, 304.682 + x, 411.578 + y));
		list.Add(new LineTo(304.488 + x, 422.952 + y));
		list.Add(new CurveTo(304.473 + x, 423.84 + y, 304.494 + x, 423.984 + y, 303.65 + x, 424.233 + y));
		list.Add(new CurveTo(303.336 + x, 424.324 + y, 303.117 + x, 424.536 + y, 303.111 + x, 424.872 + y));
		list.Add(new CurveTo(303.099 + x, 425.568 + y, 303.89 + x, 425.63 + y, 303.986 + x, 425.631 + y));
		list.Add(new LineTo(310.777 + x, 425.747 + y));
		list.Add(new CurveTo(310.873 + x, 425.749 + y, 311.666 + x, 425.715 + y, 311.678 + x, 425.019 + y));
		list.Add(new CurveTo(311.683 + x, 424.683 + y, 311.471 + x, 424.463 + y, 311.161 + x, 424.362 + y));
		list.Add(new CurveTo(310.325 + x, 424.083 + y, 310.352 + x, 423.94 + y, 310.367 + x, 423.052 + y));
		list.Add(new LineTo(310.564 + x, 411.51 + y));
		list.Add(new CurveTo(310.568 + x, 411.27 + y, 310.385 + x, 409.371 + y, 312.194 + x, 408.874 + y));
		list.Add(new LineTo(312.218 + x, 407.458 + y));
		// Ends the group of two subpaths that began at the MoveTo to (316.265, 422.049).
		list.Add(new Fill());
		// Unlike most subpaths here, this one opens with a LineTo straight after the MoveTo. It
		// ends with a LineTo back to (328.601, 408.098).
		list.Add(new MoveTo(328.601 + x, 408.098 + y));
		list.Add(new LineTo(322.146 + x, 407.988 + y));
		list.Add(new CurveTo(321.978 + x, 407.985 + y, 321.377 + x, 408.023 + y, 321.366 + x, 408.719 + y));
		list.Add(new CurveTo(321.36 + x, 409.055 + y, 321.572 + x, 409.274 + y, 321.882 + x, 409.375 + y));
		list.Add(new CurveTo(322.718 + x, 409.654 + y, 322.691 + x, 409.797 + y, 322.676 + x, 410.685 + y));
		list.Add(new LineTo(322.461 + x, 423.259 + y));
		list.Add(new CurveTo(322.446 + x, 424.147 + y, 322.467 + x, 424.291 + y, 321.623 + x, 424.541 + y));
		list.Add(new CurveTo(321.31 + x, 424.632 + y, 321.09 + x, 424.844 + y, 321.084 + x, 425.18 + y));
		list.Add(new CurveTo(321.072 + x, 425.876 + y, 321.671 + x, 425.934 + y, 321.839 + x, 425.937 + y));
		list.Add(new LineTo(328.294 + x, 426.047 + y));
		list.Add(new LineTo(328.601 + x, 408.098 + y));
		// The second subpath of this group starts and ends at (329.374, 426.065).
		list.Add(new MoveTo(329.374 + x, 426.065 + y));
		list.Add(new LineTo(330.118 + x, 426.078 + y));
		list.Add(new CurveTo(331.63 + x, 426.104 + y, 333.166 + x, 426.106 + y, 334.569 + x, 425.458 + y));
		list.Add(new CurveTo(336.069 + x, 424.74 + y, 336.955 + x, 423.507 + y, 336.984 + x, 421.803 + y));
		list.Add(new CurveTo(337.029 + x, 419.163 + y, 334.842 + x, 417.902 + y, 332.521 + x, 417.502 + y));
		list.Add(new LineTo(332.522 + x, 417.454 + y));
		list.Add(new CurveTo(335.193 + x, 417.068 + y, 337.324 + x, 415.928 + y, 337.375 + x, 412.929 + y));
		list.Add(new CurveTo(337.405 + x, 411.225 + y, 336.684 + x, 409.868 + y, 335.186 + x, 409.003 + y));
		// This curve ends at (330.449, 408.13). The two LineTo steps that follow each change by
		// less than 1.4 in y or 0.8 in x.
		list.Add(new CurveTo(333.665 + x, 408.113 + y, 332.152 + x, 408.159 + y, 330.449 + x, 408.13 + y));
		list.Add(new LineTo(329.681 + x, 408.117 + y));
		list.Add(new LineTo(329.657 + x, 409.508 + y));
		list.Add(new CurveTo(331.263 + x, 409.608 + y, 331.44 + x, 410.523 + y, 331.425 + x, 411.387 + y));
		list.Add(new LineTo(331.372 + x, 414.482 + y));
		list.Add(new CurveTo(331.353 + x, 415.586 + y, 331.072 + x, 416.613 + y, 329.534 + x, 416.707 + y));
		list.Add(new LineTo(329.51 + x, 418.099 + y));
		list.Add(new CurveTo(331.259 + x, 418.273 + y, 331.29 + x, 419.306 + y, 331.275 + x, 420.193 + y));
		list.Add(new LineTo(331.234 + x, 422.593 + y));
		list.Add(new CurveTo(331.216 + x, 423.601 + y, 330.84 + x, 424.554 + y, 329.398 + x, 424.674 + y));
		list.Add(new LineTo(329.374 + x, 426.065 + y));
		// Ends the group of two subpaths that began at the MoveTo to (328.601, 408.098).
		list.Add(new Fill());
		// Its literals match the subpath at the MoveTo to (273.916, 383.159) further down, offset
		// by (72.874, 25.25). That later copy is also moved by its own shift.
		list.Add(new MoveTo(346.79 + x, 408.409 + y));
		list.Add(new LineTo(340.455 + x, 408.301 + y));
		list.Add(new CurveTo(340.359 + x, 408.299 + y, 339.566 + x, 408.334 + y, 339.555 + x, 409.03 + y));
		list.Add(new CurveTo(339.549 + x, 409.366 + y, 339.761 + x, 409.585 + y, 340.071 + x, 409.687 + y));
		list.Add(new CurveTo(340.907 + x, 409.965 + y, 340.88 + x, 410.109 + y, 340.865 + x, 410.996 + y));
		list.Add(new LineTo(340.65 + x, 423.57 + y));
		list.Add(new CurveTo(340.635 + x, 424.458 + y, 340.657 + x, 424.603 + y, 339.812 + x, 424.852 + y));
		list.Add(new CurveTo(339.499 + x, 424.943 + y, 339.279 + x, 425.155 + y, 339.273 + x, 425.491 + y));
		list.Add(new CurveTo(339.261 + x, 426.187 + y, 340.052 + x, 426.248 + y, 340.148 + x, 426.25 + y));
		list.Add(new LineTo(346.939 + x, 426.366 + y));
		list.Add(new CurveTo(347.035 + x, 426.368 + y, 347.828 + x, 426.333 + y, 347.84 + x, 425.637 + y));
		list.Add(new CurveTo(347.845 + x, 425.301 + y, 347.633 + x, 425.082 + y, 347.323 + x, 424.98 + y));
		list.Add(new CurveTo(346.488 + x, 424.702 + y, 346.514 + x, 424.559 + y, 346.529 + x, 423.671 + y));
		list.Add(new LineTo(346.79 + x, 408.409 + y));
		// A small subpath of three CurveTo steps followed by three LineTo steps, closed at
		// (347.846, 409.82).
		list.Add(new MoveTo(347.846 + x, 409.82 + y));
		list.Add(new CurveTo(349.785 + x, 410.117 + y, 350.86 + x, 411.815 + y, 351.326 + x, 414.056 + y));
		list.Add(new CurveTo(351.437 + x, 414.586 + y, 351.722 + x, 414.734 + y, 352.226 + x, 414.743 + y));
		list.Add(new CurveTo(352.778 + x, 414.752 + y, 352.834 + x, 414.297 + y, 352.842 + x, 413.841 + y));
		list.Add(new LineTo(352.933 + x, 408.514 + y));
		list.Add(new LineTo(347.87 + x, 408.428 + y));
		list.Add(new LineTo(347.846 + x, 409.82 + y));
		// Ends the group of two subpaths that began at the MoveTo to (346.79, 408.409).
		list.Add(new Fill());
		// This group holds a single subpath that starts and ends at (361.19, 411.344).
		list.Add(new MoveTo(361.19 + x, 411.344 + y));
		list.Add(new CurveTo(361.205 + x, 410.456 + y, 361.183 + x, 410.312 + y, 362.027 + x, 410.062 + y));
		list.Add(new CurveTo(362.341 + x, 409.971 + y, 362.561 + x, 409.759 + y, 362.566 + x, 409.423 + y));
		list.Add(new CurveTo(362.578 + x, 408.727 + y, 361.787 + x, 408.666 + y, 361.691 + x, 408.664 + y));
		list.Add(new LineTo(354.901 + x, 408.548 + y));
		list.Add(new CurveTo(354.805 + x, 408.547 + y, 354.012 + x, 408.581 + y, 354 + x, 409.277 + y));
		list.Add(new CurveTo(353.994 + x, 409.613 + y, 354.206 + x, 409.832 + y, 354.517 + x, 409.934 + y));
		list.Add(new CurveTo(355.352 + x, 410.212 + y, 355.326 + x, 410.356 + y, 355.31 + x, 411.243 + y));
		list.Add(new LineTo(355.096 + x, 423.817 + y));
		list.Add(new CurveTo(355.081 + x, 424.705 + y, 355.102 + x, 424.85 + y, 354.258 + x, 425.099 + y));
		list.Add(new CurveTo(353.944 + x, 425.19 + y, 353.724 + x, 425.402 + y, 353.719 + x, 425.738 + y));
		list.Add(new CurveTo(353.707 + x, 426.434 + y, 354.498 + x, 426.495 + y, 354.594 + x, 426.497 + y));
		list.Add(new LineTo(361.385 + x, 426.613 + y));
		list.Add(new CurveTo(361.481 + x, 426.615 + y, 362.273 + x, 426.58 + y, 362.285 + x, 425.884 + y));
		list.Add(new CurveTo(362.291 + x, 425.549 + y, 362.079 + x, 425.329 + y, 361.768 + x, 425.228 + y));
		list.Add(new CurveTo(360.933 + x, 424.949 + y, 360.959 + x, 424.806 + y, 360.975 + x, 423.918 + y));
		list.Add(new LineTo(361.19 + x, 411.344 + y));
		// Ends a group with one subpath, so this Fill covers only the outline begun at the MoveTo
		// just above.
		list.Add(new Fill());
		// The first of three subpaths painted by the next Fill.
		list.Add(new MoveTo(372.728 + x, 427.167 + y));
		list.Add(new CurveTo(373.617 + x, 427.159 + y, 375.48 + x, 426.254 + y, 376.104 + x, 426.265 + y));
		list.Add(new CurveTo(376.464 + x, 426.271 + y, 376.606 + x, 426.417 + y, 376.744 + x, 426.732 + y));
		list.Add(new CurveTo(376.883 + x, 427.046 + y, 377.048 + x, 427.241 + y, 377.384 + x, 427.247 + y));
		list.Add(new CurveTo(378.152 + x, 427.26 + y, 378.164 + x, 426.516 + y, 378.166 + x, 426.396 + y));
		list.Add(new LineTo(378.262 + x, 420.829 + y));
		list.Add(new CurveTo(378.263 + x, 420.709 + y, 378.276 + x, 419.965 + y, 377.508 + x, 419.952 + y));
		list.Add(new CurveTo(377.004 + x, 419.944 + y, 376.71 + x, 420.346 + y, 376.606 + x, 420.801 + y));
		list.Add(new CurveTo(376.165 + x, 422.737 + y, 374.994 + x, 425.214 + y, 372.752 + x, 425.775 + y));
		list.Add(new LineTo(372.728 + x, 427.167 + y));
		// This subpath has four CurveTo steps and one LineTo. The second curve reaches out to
		// (373.047, 408.499), and the last curve ends back at (377.68, 414.146).
		list.Add(new MoveTo(377.68 + x, 414.146 + y));
		list.Add(new CurveTo(378.135 + x, 414.154 + y, 378.406 + x, 413.775 + y, 378.413 + x, 413.343 + y));
		list.Add(new CurveTo(378.399 + x, 411.374 + y, 375.545 + x, 408.445 + y, 373.047 + x, 408.499 + y));
		list.Add(new LineTo(373.024 + x, 409.89 + y));
		list.Add(new CurveTo(374.865 + x, 410.33 + y, 376.403 + x, 411.58 + y, 376.901 + x, 413.365 + y));
		list.Add(new CurveTo(377.038 + x, 413.775 + y, 377.176 + x, 414.138 + y, 377.68 + x, 414.146 + y));
		// This third subpath is still part of the current group, because no Fill comes between it
		// and the two before it.
		list.Add(new MoveTo(371.968 + x, 408.48 + y));
		list.Add(new CurveTo(366.687 + x, 408.486 + y, 364.123 + x, 412.451 + y, 364.039 + x, 417.37 + y));
		list.Add(new CurveTo(363.944 + x, 422.913 + y, 366.996 + x, 426.901 + y, 371.649 + x, 427.149 + y));
		list.Add(new LineTo(371.672 + x, 425.757 + y));
		list.Add(new CurveTo(370.525 + x, 425.497 + y, 370.158 + x, 424.507 + y, 370.175 + x, 423.499 + y));
		list.Add(new LineTo(370.369 + x, 412.125 + y));
		list.Add(new CurveTo(370.387 + x, 411.117 + y, 370.787 + x, 410.14 + y, 371.944 + x, 409.872 + y));
		list.Add(new LineTo(371.968 + x, 408.48 + y));
		// This is the last Fill of the stretch whose unshifted y values lie roughly between 406
		// and 428. The groups after it lie roughly between 382 and 403.
		list.Add(new Fill());
		// Repeats the method's first outline, moved by (21.095, -23.642). Worked: 249.203 -
		// 228.108 = 21.095 and 398.003 - 421.645 = -23.642.
		list.Add(new MoveTo(249.203 + x, 398.003 + y));
		list.Add(new CurveTo(249.188 + x, 398.89 + y, 249.21 + x, 399.035 + y, 248.365 + x, 399.284 + y));
		list.Add(new CurveTo(248.052 + x, 399.375 + y, 247.832 + x, 399.587 + y, 247.826 + x, 399.923 + y));
		list.Add(new CurveTo(247.815 + x, 400.619 + y, 248.606 + x, 400.681 + y, 248.702 + x, 400.682 + y));
		list.Add(new LineTo(255.037 + x, 400.79 + y));
		list.Add(new LineTo(255.297 + x, 385.529 + y));
		list.Add(new CurveTo(255.313 + x, 384.641 + y, 255.291 + x, 384.497 + y, 256.135 + x, 384.247 + y));
		list.Add(new CurveTo(256.449 + x, 384.157 + y, 256.669 + x, 383.944 + y, 256.674 + x, 383.608 + y));
		list.Add(new CurveTo(256.686 + x, 382.913 + y, 255.895 + x, 382.851 + y, 255.799 + x, 382.849 + y));
		list.Add(new LineTo(249.008 + x, 382.733 + y));
		list.Add(new CurveTo(248.912 + x, 382.732 + y, 248.12 + x, 382.766 + y, 248.108 + x, 383.462 + y));
		list.Add(new CurveTo(248.102 + x, 383.798 + y, 248.314 + x, 384.018 + y, 248.625 + x, 384.119 + y));
		list.Add(new CurveTo(249.46 + x, 384.397 + y, 249.434 + x, 384.541 + y, 249.418 + x, 385.429 + y));
		list.Add(new LineTo(249.203 + x, 398.003 + y));
		// Repeats the subpath at the MoveTo to (267.44, 425.006), moved by (-11.324, -24.197).
		// Worked: 256.116 - 267.44 = -11.324.
		list.Add(new MoveTo(256.116 + x, 400.809 + y));
		list.Add(new LineTo(256.236 + x, 400.811 + y));
		list.Add(new CurveTo(257.796 + x, 400.838 + y, 259.427 + x, 400.913 + y, 260.879 + x, 400.242 + y));
		list.Add(new CurveTo(262.5 + x, 399.478 + y, 263.338 + x, 398.172 + y, 263.393 + x, 396.349 + y));
		list.Add(new CurveTo(263.489 + x, 393.59 + y, 261.685 + x, 392.359 + y, 259.248 + x, 391.741 + y));
		list.Add(new LineTo(259.248 + x, 391.693 + y));
		list.Add(new CurveTo(261.389 + x, 391.418 + y, 263.44 + x, 390.829 + y, 263.531 + x, 388.286 + y));
		list.Add(new LineTo(263.567 + x, 386.174 + y));
		list.Add(new CurveTo(263.571 + x, 385.958 + y, 263.507 + x, 385.477 + y, 263.819 + x, 385.483 + y));
		list.Add(new CurveTo(264.203 + x, 385.489 + y, 264.263 + x, 386.186 + y, 264.839 + x, 386.196 + y));
		list.Add(new CurveTo(265.151 + x, 386.202 + y, 265.541 + x, 385.848 + y, 265.547 + x, 385.512 + y));
		list.Add(new CurveTo(265.559 + x, 384.816 + y, 264.782 + x, 383.915 + y, 264.261 + x, 383.498 + y));
		list.Add(new CurveTo(263.457 + x, 382.812 + y, 262.596 + x, 382.605 + y, 261.564 + x, 382.588 + y));
		list.Add(new CurveTo(260.533 + x, 382.57 + y, 259.592 + x, 382.818 + y, 258.836 + x, 383.549 + y));
		list.Add(new CurveTo(257.981 + x, 384.399 + y, 257.843 + x, 385.453 + y, 257.824 + x, 386.58 + y));
		list.Add(new LineTo(257.796 + x, 388.212 + y));
		list.Add(new CurveTo(257.777 + x, 389.316 + y, 257.73 + x, 390.659 + y, 256.288 + x, 390.779 + y));
		list.Add(new LineTo(256.264 + x, 392.194 + y));
		list.Add(new CurveTo(257.557 + x, 392.336 + y, 257.712 + x, 393.131 + y, 257.692 + x, 394.307 + y));
		list.Add(new LineTo(257.642 + x, 397.211 + y));
		list.Add(new CurveTo(257.622 + x, 398.41 + y, 257.348 + x, 398.982 + y, 256.141 + x, 399.393 + y));
		list.Add(new LineTo(256.116 + x, 400.809 + y));
		// Ends the group of two subpaths that began at the MoveTo to (249.203, 398.003).
		list.Add(new Fill());
		// These locals move only the group that follows. Both are subtracted there, so each of its
		// points shifts 14.695 toward smaller x and 0.5 toward smaller y, on top of x and y.
		double shiftX = 14.695;
		double shiftY = 0.5;
		// Worked: 281.528 - 14.695 = 266.833 and 401.244 - 0.5 = 400.744, and the caller's x and y
		// are then added to these.
		list.Add(new MoveTo(281.528 - shiftX + x, 401.244 - shiftY + y));
		list.Add(new LineTo(287.863 - shiftX + x, 401.352 - shiftY + y));
		// Straight edges make up most of this subpath. Its curves appear only on its smaller-x
		// side, where x is between about 280.6 and 282.3 before the shift.
		list.Add(new LineTo(288.17 - shiftX + x, 383.403 - shiftY + y));
		list.Add(new LineTo(281.835 - shiftX + x, 383.295 - shiftY + y));
		list.Add(new CurveTo(281.739 - shiftX + x, 383.293 - shiftY + y, 280.946 - shiftX + x, 383.328 - shiftY + y, 280.934 - shiftX + x, 384.024 - shiftY + y));
		list.Add(new CurveTo(280.929 - shiftX + x, 384.359 - shiftY + y, 281.141 - shiftX + x, 384.579 - shiftY + y, 281.451 - shiftX + x, 384.681 - shiftY + y));
		list.Add(new CurveTo(282.287 - shiftX + x, 384.959 - shiftY + y, 282.26 - shiftX + x, 385.102 - shiftY + y, 282.245 - shiftX + x, 385.99 - shiftY + y));
		list.Add(new LineTo(282.03 - shiftX + x, 398.564 - shiftY + y));
		list.Add(new CurveTo(282.015 - shiftX + x, 399.452 - shiftY + y, 282.036 - shiftX + x, 399.596 - shiftY + y, 281.192 - shiftX + x, 399.846 - shiftY + y));
		list.Add(new CurveTo(280.878 - shiftX + x, 399.936 - shiftY + y, 280.659 - shiftX + x, 400.149 - shiftY + y, 280.653 - shiftX + x, 400.485 - shiftY + y));
		list.Add(new CurveTo(280.641 - shiftX + x, 401.181 - shiftY + y, 281.432 - shiftX + x, 401.242 - shiftY + y, 281.528 - shiftX + x, 401.244 - shiftY + y));
		// The second of four subpaths in this group. All four use the same shiftX and shiftY, so
		// they stay aligned with one another.
		list.Add(new MoveTo(288.943 - shiftX + x, 401.37 - shiftY + y));
		list.Add(new LineTo(294.294 - shiftX + x, 401.462 - shiftY + y));
		list.Add(new LineTo(294.377 - shiftX + x, 396.591 - shiftY + y));
		list.Add(new CurveTo(294.379 - shiftX + x, 396.471 - shiftY + y, 294.363 - shiftX + x, 396.014 - shiftY + y, 293.643 - shiftX + x, 396.002 - shiftY + y));
		list.Add(new CurveTo(293.235 - shiftX + x, 395.995 - shiftY + y, 293.111 - shiftX + x, 396.233 - shiftY + y, 292.985 - shiftX + x, 396.591 - shiftY + y));
		list.Add(new CurveTo(292.328 - shiftX + x, 398.524 - shiftY + y, 291.084 - shiftX + x, 399.679 - shiftY + y, 288.967 - shiftX + x, 399.979 - shiftY + y));
		list.Add(new LineTo(288.943 - shiftX + x, 401.37 - shiftY + y));
		// The third subpath is closed by the LineTo back to (289.226, 384.813), minus the shift.
		list.Add(new MoveTo(289.226 - shiftX + x, 384.813 - shiftY + y));
		list.Add(new CurveTo(291.165 - shiftX + x, 385.086 - shiftY + y, 292.631 - shiftX + x, 386.432 - shiftY + y, 293.246 - shiftX + x, 388.362 - shiftY + y));
		list.Add(new CurveTo(293.408 - shiftX + x, 388.725 - shiftY + y, 293.545 - shiftX + x, 389.112 - shiftY + y, 293.977 - shiftX + x, 389.119 - shiftY + y));
		list.Add(new CurveTo(294.745 - shiftX + x, 389.132 - shiftY + y, 294.685 - shiftX + x, 388.411 - shiftY + y, 294.687 - shiftX + x, 388.315 - shiftY + y));
		list.Add(new LineTo(294.769 - shiftX + x, 383.516 - shiftY + y));
		list.Add(new LineTo(289.25 - shiftX + x, 383.422 - shiftY + y));
		list.Add(new LineTo(289.226 - shiftX + x, 384.813 - shiftY + y));
		// The fourth subpath is closed at (289.08, 393.356), minus the shift.
		list.Add(new MoveTo(289.08 - shiftX + x, 393.356 - shiftY + y));
		list.Add(new CurveTo(290.083 - shiftX + x, 393.637 - shiftY + y, 290.523 - shiftX + x, 394.581 - shiftY + y, 290.724 - shiftX + x, 395.496 - shiftY + y));
		list.Add(new CurveTo(290.836 - shiftX + x, 395.906 - shiftY + y, 290.974 - shiftX + x, 396.293 - shiftY + y, 291.478 - shiftX + x, 396.301 - shiftY + y));
		list.Add(new CurveTo(292.222 - shiftX + x, 396.314 - shiftY + y, 292.116 - shiftX + x, 395.448 - shiftY + y, 292.12 - shiftX + x, 395.256 - shiftY + y));
		list.Add(new LineTo(292.208 - shiftX + x, 390.073 - shiftY + y));
		list.Add(new CurveTo(292.212 - shiftX + x, 389.881 - shiftY + y, 292.346 - shiftX + x, 389.019 - shiftY + y, 291.602 - shiftX + x, 389.006 - shiftY + y));
		list.Add(new CurveTo(291.099 - shiftX + x, 388.998 - shiftY + y, 290.948 - shiftX + x, 389.379 - shiftY + y, 290.821 - shiftX + x, 389.785 - shiftY + y));
		list.Add(new CurveTo(290.59 - shiftX + x, 390.693 - shiftY + y, 290.118 - shiftX + x, 391.621 - shiftY + y, 289.105 - shiftX + x, 391.868 - shiftY + y));
		list.Add(new LineTo(289.08 - shiftX + x, 393.356 - shiftY + y));
		// Ends the group of four shifted subpaths that began at the MoveTo to (281.528, 401.244),
		// minus the shift.
		list.Add(new Fill());
		// Reassigned before the next group reads it. Because shiftX is negative and is subtracted,
		// every x below moves 14.924 toward larger x. A shiftY of zero leaves y as written.
		shiftX = -14.924;
		shiftY = 0.0;
		// Worked: 273.916 - (-14.924) = 288.84, and then x is added. In the literals, this outline
		// repeats the one at the MoveTo to (346.79, 408.409), offset by (-72.874, -25.25).
		list.Add(new MoveTo(273.916 + x - shiftX, 383.159 + y - shiftY));
		list.Add(new LineTo(267.582 + x - shiftX, 383.051 + y - shiftY));
		list.Add(new CurveTo(267.486 + x - shiftX, 383.049 + y - shiftY, 266.693 + x - shiftX, 383.084 + y - shiftY, 266.681 + x - shiftX, 383.78 + y - shiftY));
		list.Add(new CurveTo(266.675 + x - shiftX, 384.116 + y - shiftY, 266.888 + x - shiftX, 384.335 + y - shiftY, 267.198 + x - shiftX, 384.437 + y - shiftY));
		list.Add(new CurveTo(268.033 + x - shiftX, 384.715 + y - shiftY, 268.007 + x - shiftX, 384.858 + y - shiftY, 267.991 + x - shiftX, 385.746 + y - shiftY));
		list.Add(new LineTo(267.777 + x - shiftX, 398.32 + y - shiftY));
		list.Add(new CurveTo(267.761 + x - shiftX, 399.208 + y - shiftY, 267.783 + x - shiftX, 399.352 + y - shiftY, 266.939 + x - shiftX, 399.602 + y - shiftY));
		list.Add(new CurveTo(266.625 + x - shiftX, 399.693 + y - shiftY, 266.405 + x - shiftX, 399.905 + y - shiftY, 266.4 + x - shiftX, 400.241 + y - shiftY));
		list.Add(new CurveTo(266.388 + x - shiftX, 400.937 + y - shiftY, 267.179 + x - shiftX, 400.998 + y - shiftY, 267.275 + x - shiftX, 401.0 + y - shiftY));
		list.Add(new LineTo(274.066 + x - shiftX, 401.116 + y - shiftY));
		list.Add(new CurveTo(274.162 + x - shiftX, 401.118 + y - shiftY, 274.954 + x - shiftX, 401.083 + y - shiftY, 274.966 + x - shiftX, 400.387 + y - shiftY));
		list.Add(new CurveTo(274.972 + x - shiftX, 400.051 + y - shiftY, 274.76 + x - shiftX, 399.832 + y - shiftY, 274.449 + x - shiftX, 399.73 + y - shiftY));
		list.Add(new CurveTo(273.614 + x - shiftX, 399.452 + y - shiftY, 273.64 + x - shiftX, 399.309 + y - shiftY, 273.656 + x - shiftX, 398.421 + y - shiftY));
		list.Add(new LineTo(273.916 + x - shiftX, 383.159 + y - shiftY));
		// The second subpath of this group uses the same shift, so it stays in place relative to
		// the first.
		list.Add(new MoveTo(274.973 + x - shiftX, 384.569 + y - shiftY));
		list.Add(new CurveTo(276.912 + x - shiftX, 384.867 + y - shiftY, 277.987 + x - shiftX, 386.565 + y - shiftY, 278.453 + x - shiftX, 388.806 + y - shiftY));
		list.Add(new CurveTo(278.563 + x - shiftX, 389.335 + y - shiftY, 278.849 + x - shiftX, 389.484 + y - shiftY, 279.353 + x - shiftX, 389.493 + y - shiftY));
		list.Add(new CurveTo(279.905 + x - shiftX, 389.502 + y - shiftY, 279.961 + x - shiftX, 389.047 + y - shiftY, 279.968 + x - shiftX, 388.591 + y - shiftY));
		list.Add(new LineTo(280.059 + x - shiftX, 383.264 + y - shiftY));
		list.Add(new LineTo(274.996 + x - shiftX, 383.178 + y - shiftY));
		list.Add(new LineTo(274.973 + x - shiftX, 384.569 + y - shiftY));
		// Ends the group of two subpaths that began at the MoveTo to (273.916, 383.159), plus the
		// shift. shiftX and shiftY are not read after this, so the groups below use only x and y.
		list.Add(new Fill());
		// Repeats the four-subpath outline of the earlier shifted group, but without the shift
		// variables. Its literals are moved by (15.79, 0.27) instead. Worked: 297.318 - 281.528 =
		// 15.79.
		list.Add(new MoveTo(297.318 + x, 401.514 + y));
		list.Add(new LineTo(303.652 + x, 401.622 + y));
		list.Add(new LineTo(303.959 + x, 383.673 + y));
		list.Add(new LineTo(297.624 + x, 383.565 + y));
		list.Add(new CurveTo(297.528 + x, 383.563 + y, 296.736 + x, 383.598 + y, 296.724 + x, 384.294 + y));
		list.Add(new CurveTo(296.718 + x, 384.63 + y, 296.93 + x, 384.849 + y, 297.241 + x, 384.951 + y));
		list.Add(new CurveTo(298.076 + x, 385.229 + y, 298.049 + x, 385.372 + y, 298.034 + x, 386.26 + y));
		list.Add(new LineTo(297.819 + x, 398.834 + y));
		list.Add(new CurveTo(297.804 + x, 399.722 + y, 297.826 + x, 399.866 + y, 296.981 + x, 400.116 + y));
		list.Add(new CurveTo(296.668 + x, 400.207 + y, 296.448 + x, 400.419 + y, 296.442 + x, 400.755 + y));
		list.Add(new CurveTo(296.431 + x, 401.451 + y, 297.222 + x, 401.512 + y, 297.318 + x, 401.514 + y));
		// The second of four subpaths, closed at (304.732, 401.641).
		list.Add(new MoveTo(304.732 + x, 401.641 + y));
		list.Add(new LineTo(310.083 + x, 401.732 + y));
		list.Add(new LineTo(310.167 + x, 396.861 + y));
		list.Add(new CurveTo(310.169 + x, 396.741 + y, 310.152 + x, 396.285 + y, 309.433 + x, 396.272 + y));
		list.Add(new CurveTo(309.025 + x, 396.265 + y, 308.901 + x, 396.503 + y, 308.774 + x, 396.861 + y));
		list.Add(new CurveTo(308.117 + x, 398.794 + y, 306.873 + x, 399.949 + y, 304.756 + x, 400.249 + y));
		list.Add(new LineTo(304.732 + x, 401.641 + y));
		// The third subpath, closed at (305.015, 385.083).
		list.Add(new MoveTo(305.015 + x, 385.083 + y));
		list.Add(new CurveTo(306.955 + x, 385.357 + y, 308.42 + x, 386.702 + y, 309.035 + x, 388.633 + y));
		list.Add(new CurveTo(309.197 + x, 388.995 + y, 309.334 + x, 389.382 + y, 309.766 + x, 389.389 + y));
		list.Add(new CurveTo(310.534 + x, 389.402 + y, 310.474 + x, 388.681 + y, 310.476 + x, 388.585 + y));
		list.Add(new LineTo(310.558 + x, 383.786 + y));
		list.Add(new LineTo(305.039 + x, 383.692 + y));
		list.Add(new LineTo(305.015 + x, 385.083 + y));
		// The fourth subpath, closed at (304.869, 393.626).
		list.Add(new MoveTo(304.869 + x, 393.626 + y));
		list.Add(new CurveTo(305.873 + x, 393.907 + y, 306.312 + x, 394.851 + y, 306.513 + x, 395.766 + y));
		list.Add(new CurveTo(306.626 + x, 396.176 + y, 306.763 + x, 396.563 + y, 307.267 + x, 396.571 + y));
		list.Add(new CurveTo(308.011 + x, 396.584 + y, 307.906 + x, 395.718 + y, 307.909 + x, 395.526 + y));
		list.Add(new LineTo(307.998 + x, 390.343 + y));
		list.Add(new CurveTo(308.001 + x, 390.151 + y, 308.136 + x, 389.289 + y, 307.392 + x, 389.277 + y));
		list.Add(new CurveTo(306.888 + x, 389.268 + y, 306.737 + x, 389.649 + y, 306.61 + x, 390.055 + y));
		list.Add(new CurveTo(306.379 + x, 390.963 + y, 305.907 + x, 391.891 + y, 304.895 + x, 392.138 + y));
		list.Add(new LineTo(304.869 + x, 393.626 + y));
		// Ends the group of four subpaths that began at the MoveTo to (297.318, 401.514).
		list.Add(new Fill());
		// This first subpath alternates between straight edges and short runs of three curves. It
		// closes with a LineTo back to (317.362, 395.784).
		list.Add(new MoveTo(317.362 + x, 395.784 + y));
		list.Add(new LineTo(315.247 + x, 387.539 + y));
		list.Add(new CurveTo(314.888 + x, 386.069 + y, 315.231 + x, 385.666 + y, 316.053 + x, 385.32 + y));
		list.Add(new CurveTo(316.439 + x, 385.159 + y, 316.778 + x, 385.021 + y, 316.786 + x, 384.541 + y));
		list.Add(new CurveTo(316.797 + x, 383.869 + y, 316.029 + x, 383.88 + y, 315.549 + x, 383.872 + y));
		list.Add(new LineTo(312.79 + x, 383.824 + y));
		list.Add(new CurveTo(312.31 + x, 383.816 + y, 311.446 + x, 383.826 + y, 311.434 + x, 384.521 + y));
		list.Add(new CurveTo(311.424 + x, 385.097 + y, 311.832 + x, 385.08 + y, 312.356 + x, 385.353 + y));
		list.Add(new CurveTo(312.855 + x, 385.626 + y, 313.493 + x, 386.189 + y, 313.92 + x, 387.9 + y));
		// The next two LineTo steps are 0.072 apart in x, which gives the outline a very short
		// edge before it returns to the start.
		list.Add(new LineTo(316.62 + x, 398.484 + y));
		list.Add(new LineTo(316.692 + x, 398.485 + y));
		list.Add(new LineTo(317.362 + x, 395.784 + y));
		// This subpath is built mostly from seven consecutive LineTo steps. Its curves sit only
		// where y is around 384 to 387.
		list.Add(new MoveTo(320.053 + x, 388.605 + y));
		list.Add(new LineTo(316.549 + x, 388.545 + y));
		list.Add(new LineTo(316.862 + x, 389.943 + y));
		list.Add(new LineTo(319.789 + x, 389.993 + y));
		list.Add(new LineTo(317.184 + x, 400.558 + y));
		list.Add(new LineTo(317.474 + x, 401.859 + y));
		list.Add(new LineTo(322.777 + x, 401.949 + y));
		list.Add(new LineTo(326.636 + x, 386.845 + y));
		list.Add(new CurveTo(326.791 + x, 386.176 + y, 326.823 + x, 385.72 + y, 327.5 + x, 385.444 + y));
		list.Add(new CurveTo(327.838 + x, 385.306 + y, 328.105 + x, 385.142 + y, 328.112 + x, 384.71 + y));
		list.Add(new CurveTo(328.124 + x, 384.063 + y, 327.259 + x, 384.072 + y, 326.803 + x, 384.064 + y));
		list.Add(new LineTo(320.828 + x, 383.962 + y));
		list.Add(new CurveTo(320.348 + x, 383.954 + y, 319.652 + x, 383.99 + y, 319.641 + x, 384.614 + y));
		list.Add(new CurveTo(319.634 + x, 384.998 + y, 319.776 + x, 385.12 + y, 320.086 + x, 385.293 + y));
		list.Add(new CurveTo(320.703 + x, 385.664 + y, 320.796 + x, 385.833 + y, 320.564 + x, 386.766 + y));
		list.Add(new LineTo(320.053 + x, 388.605 + y));
		// Ends the group of two subpaths that began at the MoveTo to (317.362, 395.784).
		list.Add(new Fill());
		// The first of three subpaths that share the next Fill. It is made of curves, apart from
		// the LineTo at (335.808, 385.25) and the closing LineTo.
		list.Add(new MoveTo(335.177 + x, 401.129 + y));
		list.Add(new CurveTo(334.27 + x, 400.802 + y, 333.49 + x, 400.116 + y, 333.507 + x, 399.133 + y));
		list.Add(new CurveTo(333.527 + x, 397.957 + y, 334.187 + x, 397.248 + y, 337.061 + x, 396.193 + y));
		list.Add(new CurveTo(341.337 + x, 394.634 + y, 342.335 + x, 392.395 + y, 342.373 + x, 390.187 + y));
		list.Add(new CurveTo(342.436 + x, 386.468 + y, 339.382 + x, 383.991 + y, 335.832 + x, 383.858 + y));
		list.Add(new LineTo(335.808 + x, 385.25 + y));
		list.Add(new CurveTo(336.954 + x, 385.63 + y, 337.929 + x, 386.175 + y, 337.954 + x, 387.495 + y));
		list.Add(new CurveTo(337.976 + x, 389.008 + y, 336.19 + x, 389.601 + y, 335.03 + x, 390.086 + y));
		list.Add(new CurveTo(331.984 + x, 391.306 + y, 329.154 + x, 392.625 + y, 329.089 + x, 396.393 + y));
		list.Add(new CurveTo(329.027 + x, 400.04 + y, 331.628 + x, 402.341 + y, 335.153 + x, 402.521 + y));
		list.Add(new LineTo(335.177 + x, 401.129 + y));
		// The second subpath follows the same curves-then-LineTo pattern and closes at (341.601,
		// 397.447).
		list.Add(new MoveTo(341.601 + x, 397.447 + y));
		list.Add(new CurveTo(341.61 + x, 396.895 + y, 341.524 + x, 396.293 + y, 340.828 + x, 396.281 + y));
		list.Add(new CurveTo(340.253 + x, 396.271 + y, 340.029 + x, 396.724 + y, 339.949 + x, 397.202 + y));
		list.Add(new CurveTo(339.654 + x, 398.974 + y, 338.135 + x, 400.772 + y, 336.257 + x, 401.148 + y));
		list.Add(new LineTo(336.233 + x, 402.54 + y));
		list.Add(new CurveTo(337.745 + x, 402.541 + y, 339.368 + x, 401.657 + y, 339.632 + x, 401.662 + y));
		list.Add(new CurveTo(340.256 + x, 401.672 + y, 340.193 + x, 402.535 + y, 340.817 + x, 402.546 + y));
		list.Add(new CurveTo(341.561 + x, 402.559 + y, 341.527 + x, 401.742 + y, 341.53 + x, 401.55 + y));
		list.Add(new LineTo(341.601 + x, 397.447 + y));
		// The third subpath closes with a LineTo back to (329.207, 389.482).
		list.Add(new MoveTo(329.207 + x, 389.482 + y));
		list.Add(new CurveTo(329.199 + x, 389.986 + y, 329.283 + x, 390.659 + y, 329.955 + x, 390.671 + y));
		list.Add(new CurveTo(330.435 + x, 390.679 + y, 330.777 + x, 390.301 + y, 330.856 + x, 389.894 + y));
		list.Add(new CurveTo(331.225 + x, 387.98 + y, 332.609 + x, 385.628 + y, 334.728 + x, 385.232 + y));
		list.Add(new LineTo(334.752 + x, 383.84 + y));
		list.Add(new CurveTo(332.664 + x, 383.852 + y, 332.193 + x, 384.684 + y, 331.33 + x, 384.67 + y));
		list.Add(new CurveTo(330.562 + x, 384.656 + y, 330.647 + x, 383.866 + y, 330.047 + x, 383.856 + y));
		list.Add(new CurveTo(329.304 + x, 383.843 + y, 329.288 + x, 384.731 + y, 329.286 + x, 384.851 + y));
		list.Add(new LineTo(329.207 + x, 389.482 + y));
		// Ends the group of three subpaths that began at the MoveTo to (335.177, 401.129).
		list.Add(new Fill());
		// Repeats the four-subpath outline of the group at (297.318, 401.514), moved by (47.608,
		// 0.814). Worked: 344.926 - 297.318 = 47.608.
		list.Add(new MoveTo(344.926 + x, 402.328 + y));
		list.Add(new LineTo(351.261 + x, 402.437 + y));
		list.Add(new LineTo(351.567 + x, 384.488 + y));
		list.Add(new LineTo(345.232 + x, 384.379 + y));
		list.Add(new CurveTo(345.137 + x, 384.378 + y, 344.344 + x, 384.412 + y, 344.332 + x, 385.108 + y));
		list.Add(new CurveTo(344.326 + x, 385.444 + y, 344.538 + x, 385.664 + y, 344.849 + x, 385.765 + y));
		list.Add(new CurveTo(345.684 + x, 386.043 + y, 345.658 + x, 386.187 + y, 345.642 + x, 387.075 + y));
		list.Add(new LineTo(345.428 + x, 399.649 + y));
		list.Add(new CurveTo(345.413 + x, 400.536 + y, 345.434 + x, 400.681 + y, 344.59 + x, 400.931 + y));
		list.Add(new CurveTo(344.276 + x, 401.021 + y, 344.056 + x, 401.233 + y, 344.051 + x, 401.569 + y));
		list.Add(new CurveTo(344.039 + x, 402.265 + y, 344.83 + x, 402.327 + y, 344.926 + x, 402.328 + y));
		// The second of four subpaths, closed at (352.341, 402.455).
		list.Add(new MoveTo(352.341 + x, 402.455 + y));
		list.Add(new LineTo(357.692 + x, 402.547 + y));
		list.Add(new LineTo(357.775 + x, 397.675 + y));
		list.Add(new CurveTo(357.777 + x, 397.555 + y, 357.761 + x, 397.099 + y, 357.041 + x, 397.087 + y));
		list.Add(new CurveTo(356.633 + x, 397.08 + y, 356.509 + x, 397.318 + y, 356.383 + x, 397.676 + y));
		list.Add(new CurveTo(355.726 + x, 399.609 + y, 354.482 + x, 400.763 + y, 352.364 + x, 401.063 + y));
		list.Add(new LineTo(352.341 + x, 402.455 + y));
		// The third subpath, closed at (352.623, 385.898).
		list.Add(new MoveTo(352.623 + x, 385.898 + y));
		list.Add(new CurveTo(354.563 + x, 386.171 + y, 356.028 + x, 387.516 + y, 356.643 + x, 389.447 + y));
		list.Add(new CurveTo(356.805 + x, 389.81 + y, 356.943 + x, 390.196 + y, 357.375 + x, 390.204 + y));
		list.Add(new CurveTo(358.142 + x, 390.217 + y, 358.083 + x, 389.496 + y, 358.084 + x, 389.4 + y));
		list.Add(new LineTo(358.166 + x, 384.6 + y));
		list.Add(new LineTo(352.647 + x, 384.506 + y));
		list.Add(new LineTo(352.623 + x, 385.898 + y));
		// The fourth subpath, closed at (352.478, 394.44).
		list.Add(new MoveTo(352.478 + x, 394.44 + y));
		list.Add(new CurveTo(353.481 + x, 394.722 + y, 353.921 + x, 395.665 + y, 354.121 + x, 396.581 + y));
		list.Add(new CurveTo(354.234 + x, 396.991 + y, 354.371 + x, 397.377 + y, 354.875 + x, 397.386 + y));
		list.Add(new CurveTo(355.619 + x, 397.398 + y, 355.514 + x, 396.533 + y, 355.517 + x, 396.341 + y));
		list.Add(new LineTo(355.606 + x, 391.158 + y));
		list.Add(new CurveTo(355.609 + x, 390.966 + y, 355.744 + x, 390.104 + y, 355.0 + x, 390.091 + y));
		list.Add(new CurveTo(354.496 + x, 390.082 + y, 354.346 + x, 390.464 + y, 354.219 + x, 390.87 + y));
		list.Add(new CurveTo(353.987 + x, 391.778 + y, 353.515 + x, 392.706 + y, 352.503 + x, 392.953 + y));
		list.Add(new LineTo(352.478 + x, 394.44 + y));
		// The final Fill, so the method leaves the list ending on a Fill rather than an unfinished
		// path.
		list.Add(new Fill());
	}
}
