internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Appends a fixed vector outline to the caller's operator list, shifted by offsetX and
    /// offsetY. It adds after whatever the list already holds and never reads or clears it, so
    /// calling it twice adds the outline twice. A null list throws on the first Add. Every
    /// coordinate is a constant plus the matching offset, so the shape is only moved, never scaled.
    /// The constants span x 248.758 to 358.535 and y 387.649 to 421.396. With offsetX = -248.758
    /// and offsetY = -387.649, the box starts at (0, 0) and measures about 109.777 by 33.747.
    /// </summary>
    private static void AddGlyphOutline(System.Collections.Generic.List<DraneZo.Operator> operators, double offsetX, double offsetY)
    {
        // Each MoveTo starts a new subpath. With offsetX = 10 and offsetY = -5, this point becomes
        // (269.521, 412.906), and every later point shifts by the same pair. NaN or infinite
        // offsets are not checked and pass into every coordinate.
        operators.Add(new DraneZo.Operators.MoveTo(259.521 + offsetX, 417.906 + offsetY));
        // CurveTo takes three x/y pairs, and the last pair is where the segment ends. This one
        // ends at (256.599, 414.411), and the next CurveTo continues from that point.
        operators.Add(new DraneZo.Operators.CurveTo(257.935 + offsetX, 417.332 + offsetY, 256.569 + offsetX, 416.132 + offsetY, 256.599 + offsetX, 414.411 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(256.635 + offsetX, 412.353 + offsetY, 257.791 + offsetX, 411.113 + offsetY, 262.822 + offsetX, 409.268 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(270.304 + offsetX, 406.543 + offsetY, 272.053 + offsetX, 402.625 + offsetY, 272.12 + offsetX, 398.761 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(272.234 + offsetX, 392.252 + offsetY, 266.891 + offsetX, 387.916 + offsetY, 260.678 + offsetX, 387.682 + offsetY));
        // A short straight LineTo joins two curved runs. Here it bridges about 2.4 units in y,
        // from 387.682 to 390.118.
        operators.Add(new DraneZo.Operators.LineTo(260.635 + offsetX, 390.118 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(262.64 + offsetX, 390.783 + offsetY, 264.346 + offsetX, 391.737 + offsetY, 264.389 + offsetX, 394.048 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(264.427 + offsetX, 396.695 + offsetY, 261.301 + offsetX, 397.732 + offsetY, 259.27 + offsetX, 398.579 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(253.94 + offsetX, 400.712 + offsetY, 248.985 + offsetX, 403.02 + offsetY, 248.87 + offsetX, 409.613 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(248.758 + offsetX, 415.996 + offsetY, 253.309 + offsetX, 420.024 + offsetY, 259.478 + offsetX, 420.342 + offsetY));
        // Each subpath in this method ends with a LineTo back to its own MoveTo point, which here
        // is (259.521, 417.906). The outline is closed by this explicit segment rather than by a
        // separate close operator. When editing a MoveTo, change its matching closing LineTo too,
        // or the outline gains a stray edge or gap.
        operators.Add(new DraneZo.Operators.LineTo(259.521 + offsetX, 417.906 + offsetY));
        // This is the second subpath of the first group, and it later returns to this same point,
        // (270.765, 411.465).
        operators.Add(new DraneZo.Operators.MoveTo(270.765 + offsetX, 411.465 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(270.781 + offsetX, 410.499 + offsetY, 270.632 + offsetX, 409.447 + offsetY, 269.414 + offsetX, 409.425 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(268.406 + offsetX, 409.408 + offsetY, 268.014 + offsetX, 410.199 + offsetY, 267.874 + offsetX, 411.037 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(267.358 + offsetX, 414.136 + offsetY, 264.698 + offsetX, 417.282 + offsetY, 261.41 + offsetX, 417.939 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(261.368 + offsetX, 420.375 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(264.014 + offsetX, 420.379 + offsetY, 266.856 + offsetX, 418.832 + offsetY, 267.318 + offsetX, 418.84 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(268.409 + offsetX, 418.859 + offsetY, 268.299 + offsetX, 420.369 + offsetY, 269.391 + offsetX, 420.389 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(270.693 + offsetX, 420.411 + offsetY, 270.634 + offsetX, 418.982 + offsetY, 270.639 + offsetX, 418.646 + offsetY));
        // Closes the second subpath. Its three curves before the last straight edge stay within
        // about 9.3 units of y, from 411.037 to 420.411.
        operators.Add(new DraneZo.Operators.LineTo(270.765 + offsetX, 411.465 + offsetY));
        // This is the third subpath of the first group. Like the two before it, it is painted by
        // the next Fill.
        operators.Add(new DraneZo.Operators.MoveTo(249.081 + offsetX, 397.519 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(249.065 + offsetX, 398.401 + offsetY, 249.213 + offsetX, 399.58 + offsetY, 250.389 + offsetX, 399.6 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(251.229 + offsetX, 399.615 + offsetY, 251.828 + offsetX, 398.953 + offsetY, 251.967 + offsetX, 398.242 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(252.613 + offsetX, 394.892 + offsetY, 255.037 + offsetX, 390.776 + offsetY, 258.746 + offsetX, 390.085 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(258.788 + offsetX, 387.649 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(255.133 + offsetX, 387.669 + offsetY, 254.31 + offsetX, 389.125 + offsetY, 252.798 + offsetX, 389.099 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(251.454 + offsetX, 389.075 + offsetY, 251.604 + offsetX, 387.692 + offsetY, 250.555 + offsetX, 387.673 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(249.253 + offsetX, 387.651 + offsetY, 249.226 + offsetX, 389.204 + offsetY, 249.222 + offsetX, 389.414 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(249.081 + offsetX, 397.519 + offsetY));
        // Fill paints the subpaths added since the method began, which are the three started by
        // the MoveTo calls above. Moving this Fill or inserting another among them changes which
        // outlines are painted together, and so how overlapping outlines combine.
        operators.Add(new DraneZo.Operators.Fill());
        // The second group starts here with two subpaths that are roughly point-symmetric about
        // (288.68, 404.51). For example, this MoveTo at (287.488, 418.394) pairs with the next one
        // at (289.863, 390.628), and their midpoint is (288.6755, 404.511).
        operators.Add(new DraneZo.Operators.MoveTo(287.488 + offsetX, 418.394 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(285.527 + offsetX, 417.646 + offsetY, 285.381 + offsetX, 416.383 + offsetY, 285.399 + offsetX, 415.333 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(285.779 + offsetX, 393.581 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(285.797 + offsetX, 392.531 + offsetY, 285.987 + offsetX, 391.274 + offsetY, 287.973 + offsetX, 390.595 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(288.016 + offsetX, 388.159 + offsetY));
        // These two curves form the outer sweep of the subpath, from y 388.159 through 404.267 to
        // 420.83. The straight LineTo above and below them sets the inner edge.
        operators.Add(new DraneZo.Operators.CurveTo(279.099 + offsetX, 388.802 + offsetY, 274.817 + offsetX, 395.91 + offsetY, 274.671 + offsetX, 404.267 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(274.525 + offsetX, 412.624 + offsetY, 278.557 + offsetX, 419.877 + offsetY, 287.446 + offsetX, 420.83 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(287.488 + offsetX, 418.394 + offsetY));
        // This mirror subpath follows the same pattern of curve, line, curve and closing LineTo as
        // the one above, with each point reflected through the shared centre.
        operators.Add(new DraneZo.Operators.MoveTo(289.863 + offsetX, 390.628 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(291.824 + offsetX, 391.376 + offsetY, 291.97 + offsetX, 392.639 + offsetY, 291.952 + offsetX, 393.689 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(291.572 + offsetX, 415.441 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(291.554 + offsetX, 416.491 + offsetY, 291.364 + offsetX, 417.748 + offsetY, 289.378 + offsetX, 418.427 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(289.336 + offsetX, 420.863 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(298.252 + offsetX, 420.22 + offsetY, 302.534 + offsetX, 413.112 + offsetY, 302.68 + offsetX, 404.755 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(302.826 + offsetX, 396.399 + offsetY, 298.794 + offsetX, 389.145 + offsetY, 289.905 + offsetX, 388.192 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(289.863 + offsetX, 390.628 + offsetY));
        // Ends the second group. Only the two subpaths started after the previous Fill belong to
        // it.
        operators.Add(new DraneZo.Operators.Fill());
        // The third group opens with a straight edge of about 11.086 units in x, from 318.198 to
        // 307.112, before its curves begin.
        operators.Add(new DraneZo.Operators.MoveTo(318.198 + offsetX, 389.316 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(307.112 + offsetX, 389.123 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(306.944 + offsetX, 389.12 + offsetY, 305.557 + offsetX, 389.18 + offsetY, 305.535 + offsetX, 390.398 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.525 + offsetX, 390.985 + offsetY, 305.896 + offsetX, 391.37 + offsetY, 306.439 + offsetX, 391.548 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(307.901 + offsetX, 392.035 + offsetY, 307.855 + offsetX, 392.286 + offsetY, 307.828 + offsetX, 393.84 + offsetY));
        // This is a long, nearly vertical edge. Its x changes by only 0.384 over 22.004 units of
        // y, from 393.84 to 415.844, so changing one end alone tilts it visibly.
        operators.Add(new DraneZo.Operators.LineTo(307.444 + offsetX, 415.844 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(307.417 + offsetX, 417.398 + offsetY, 307.454 + offsetX, 417.651 + offsetY, 305.977 + offsetX, 418.087 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.428 + offsetX, 418.246 + offsetY, 305.043 + offsetX, 418.617 + offsetY, 305.033 + offsetX, 419.205 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.012 + offsetX, 420.423 + offsetY, 306.396 + offsetX, 420.531 + offsetY, 306.564 + offsetX, 420.534 + offsetY));
        // A second straight edge, about 11.2 units long, runs across the top at y near 420.6,
        // opposite the opening edge at y near 389.2.
        operators.Add(new DraneZo.Operators.LineTo(318.448 + offsetX, 420.741 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(318.616 + offsetX, 420.744 + offsetY, 320.003 + offsetX, 420.684 + offsetY, 320.024 + offsetX, 419.466 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(320.035 + offsetX, 418.879 + offsetY, 319.663 + offsetX, 418.494 + offsetY, 319.12 + offsetX, 418.316 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(317.659 + offsetX, 417.829 + offsetY, 317.705 + offsetX, 417.578 + offsetY, 317.732 + offsetX, 416.024 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(318.198 + offsetX, 389.316 + offsetY));
        // This subpath has three curves and then three LineTo calls, the last of which returns to
        // (320.045, 391.785).
        operators.Add(new DraneZo.Operators.MoveTo(320.045 + offsetX, 391.785 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(323.439 + offsetX, 392.306 + offsetY, 325.319 + offsetX, 395.279 + offsetY, 326.133 + offsetX, 399.2 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(326.327 + offsetX, 400.128 + offsetY, 326.826 + offsetX, 400.388 + offsetY, 327.708 + offsetX, 400.404 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(328.674 + offsetX, 400.421 + offsetY, 328.772 + offsetX, 399.624 + offsetY, 328.786 + offsetX, 398.826 + offsetY));
        // Two LineTo calls in a row make straight edges that meet in a sharp corner at (328.948,
        // 389.504), because no curve smooths the join.
        operators.Add(new DraneZo.Operators.LineTo(328.948 + offsetX, 389.504 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(320.088 + offsetX, 389.349 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(320.045 + offsetX, 391.785 + offsetY));
        // Ends the third group of two subpaths.
        operators.Add(new DraneZo.Operators.Fill());
        // The fourth group begins here. The first two curves of this subpath cover the group's
        // whole height in one sweep, from y 421.188 down to 389.777.
        operators.Add(new DraneZo.Operators.MoveTo(344.021 + offsetX, 421.188 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(351.159 + offsetX, 421.396 + offsetY, 357.208 + offsetX, 416.545 + offsetY, 357.901 + offsetX, 405.719 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(358.535 + offsetX, 395.859 + offsetY, 351.54 + offsetX, 389.898 + offsetY, 344.569 + offsetX, 389.777 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(344.527 + offsetX, 392.212 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(347.082 + offsetX, 392.593 + offsetY, 347.167 + offsetX, 394.989 + offsetY, 347.139 + offsetX, 396.585 + offsetY));
        // This straight edge runs about 17.9 units in y, from 396.585 to 414.474. It connects the
        // two short curves that turn the inner side back toward the ends.
        operators.Add(new DraneZo.Operators.LineTo(346.827 + offsetX, 414.474 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(346.799 + offsetX, 416.069 + offsetY, 346.631 + offsetX, 418.461 + offsetY, 344.064 + offsetX, 418.752 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(344.021 + offsetX, 421.188 + offsetY));
        // This is the last subpath. It is closed by two LineTo calls, and the second one returns
        // to (342.68, 389.744).
        operators.Add(new DraneZo.Operators.MoveTo(342.68 + offsetX, 389.744 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(332.013 + offsetX, 389.558 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(331.089 + offsetX, 389.542 + offsetY, 330.038 + offsetX, 389.607 + offsetY, 330.017 + offsetX, 390.825 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(330.007 + offsetX, 391.413 + offsetY, 330.378 + offsetX, 391.797 + offsetY, 330.921 + offsetX, 391.975 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(332.383 + offsetX, 392.463 + offsetY, 332.336 + offsetX, 392.714 + offsetY, 332.309 + offsetX, 394.267 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(331.926 + offsetX, 416.272 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(331.914 + offsetX, 416.902 + offsetY, 331.979 + offsetX, 418.037 + offsetY, 331.176 + offsetX, 418.275 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(330.331 + offsetX, 418.555 + offsetY, 329.531 + offsetX, 418.667 + offsetY, 329.513 + offsetX, 419.716 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(329.494 + offsetX, 420.808 + offsetY, 330.542 + offsetX, 420.952 + offsetY, 331.382 + offsetX, 420.967 + offsetY));
        // These two straight edges meet at (342.132, 421.155). The second runs about 31.411 units
        // in y back to the start point.
        operators.Add(new DraneZo.Operators.LineTo(342.132 + offsetX, 421.155 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(342.68 + offsetX, 389.744 + offsetY));
        // Paints the fourth group's two subpaths. It is the last operator added, so the method
        // always leaves the list ending on a Fill, with each of its subpaths covered by one.
        operators.Add(new DraneZo.Operators.Fill());
    }
}
