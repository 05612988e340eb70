/*
 * Appends one fixed vector drawing to a caller-owned list of DraneZo.Operator entries, moved by a
 * caller-chosen offset. Every point is a hard-coded coordinate pair to which offsetX and offsetY
 * are added, so the drawing is translated but never scaled or turned. The entries go in as 33
 * runs. Each run opens with a MoveTo and comes back to its own first point, and a Fill entry
 * follows each of 12 groups of runs. Nothing is read or cleared: the list is the only state, and
 * each call grows it by the same 374 entries in the same order.
 */
using System.Collections.Generic;

internal static partial class GlyphPathWriter
{
    /// <summary>
    /// Adds 374 entries to the end of operators and returns nothing. Entries already in the list
    /// stay where they are, so calling it twice yields two identical copies one after the other.
    /// operators must not be null, because the first Add would throw NullReferenceException before
    /// anything is appended. The offsets may be any double, negative included. Each value is
    /// computed as constant plus offset, so a NaN or infinite offset spreads into every coordinate
    /// on its axis. Being private static, the method is reachable only from within GlyphPathWriter.
    /// </summary>
    private static void AppendGlyphOutline(List<DraneZo.Operator> operators, double offsetX, double offsetY)
    {
        // Opens the first run at (197.799, 412.311) before offset. With offsetX = 10 and offsetY =
        // -20 the entry carries (207.799, 392.311). Every later coordinate shifts by the same 10
        // and -20, so the runs keep their relative positions exactly. The raw coordinates, control
        // points included, span x from about 196.8 to 409.1 and y from about 392.9 to 415.8, a box
        // roughly 212 wide and 23 tall.
        operators.Add(new DraneZo.Operators.MoveTo(197.799 + offsetX, 412.311 + offsetY));
        // This step moves 6.863 in x and rises 0.117 in y, a ratio of about 0.017. The next LineTo
        // drops 19.444 while moving 0.332 right, the same ratio turned a quarter. Many edges in
        // the method share this ratio, which fits the whole drawing being turned by roughly one
        // degree in its hard-coded coordinates. An added point must carry the same tilt to line up
        // with its neighbours.
        operators.Add(new DraneZo.Operators.LineTo(204.662 + offsetX, 412.428 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(204.994 + offsetX, 392.984 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(198.131 + offsetX, 392.866 + offsetY));
        // CurveTo takes six values as three x,y pairs: offsetX goes on the first, third and fifth,
        // offsetY on the second, fourth and sixth. With offsets (10, -20) this entry becomes
        // (208.027, 372.865, 207.169, 372.902, 207.156, 373.656). Putting an offset on the wrong
        // position would move only that one point and bend the curve out of shape.
        operators.Add(new DraneZo.Operators.CurveTo(198.027 + offsetX, 392.865 + offsetY, 197.169 + offsetX, 392.902 + offsetY, 197.156 + offsetX, 393.656 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(197.15 + offsetX, 394.02 + offsetY, 197.379 + offsetX, 394.258 + offsetY, 197.716 + offsetX, 394.367 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(198.621 + offsetX, 394.669 + offsetY, 198.592 + offsetX, 394.824 + offsetY, 198.576 + offsetX, 395.786 + offsetY));
        // The long straight side of the run is 13.622 tall, from 395.786 to 409.408. It sits
        // between two curve triples that nearly mirror each other, one approaching x ≈ 198.6 from
        // below and one leaving it toward the top, each with a control step of about 0.9 in x.
        operators.Add(new DraneZo.Operators.LineTo(198.343 + offsetX, 409.408 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(198.326 + offsetX, 410.37 + offsetY, 198.35 + offsetX, 410.526 + offsetY, 197.435 + offsetX, 410.797 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(197.095 + offsetX, 410.895 + offsetY, 196.857 + offsetX, 411.125 + offsetY, 196.851 + offsetX, 411.489 + offsetY));
        // The last pair repeats the MoveTo point (197.799, 412.311) exactly, which is how this run
        // returns to where it began. If either value were edited, the run would end away from its
        // start by that amount. The same start-equals-end pairing holds for all 33 runs in the
        // method.
        operators.Add(new DraneZo.Operators.CurveTo(196.838 + offsetX, 412.243 + offsetY, 197.695 + offsetX, 412.309 + offsetY, 197.799 + offsetX, 412.311 + offsetY));
        // The first group's second run starts 1.17 to the right of the first run's top corner at
        // (204.662, 412.428), so the two runs share no points. Its closing LineTo climbs exactly
        // 1.507 in y back to this start, and the run that follows has an edge of the same 1.507
        // length.
        operators.Add(new DraneZo.Operators.MoveTo(205.832 + offsetX, 412.448 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(211.629 + offsetX, 412.547 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(211.719 + offsetX, 407.27 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(211.721 + offsetX, 407.14 + offsetY, 211.703 + offsetX, 406.646 + offsetY, 210.924 + offsetX, 406.633 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(210.482 + offsetX, 406.625 + offsetY, 210.347 + offsetX, 406.883 + offsetY, 210.211 + offsetX, 407.271 + offsetY));
        // This curve goes from (210.211, 407.271) to (205.857, 410.941), 4.354 left and 3.67 up,
        // with its control points bowing the segment. The LineTo after it then covers the
        // remaining 1.507 to the start.
        operators.Add(new DraneZo.Operators.CurveTo(209.499 + offsetX, 409.365 + offsetY, 208.151 + offsetX, 410.616 + offsetY, 205.857 + offsetX, 410.941 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(205.832 + offsetX, 412.448 + offsetY));
        // The third run opens on its own MoveTo rather than continuing from the previous point, so
        // nothing joins (205.832, 412.448) to here. Its closing LineTo runs from (206.164,
        // 393.004) up 1.507 to this start, the same length as the short edge of the run before it.
        operators.Add(new DraneZo.Operators.MoveTo(206.138 + offsetX, 394.511 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(208.24 + offsetX, 394.807 + offsetY, 209.827 + offsetX, 396.265 + offsetY, 210.493 + offsetX, 398.356 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(210.668 + offsetX, 398.749 + offsetY, 210.817 + offsetX, 399.168 + offsetY, 211.285 + offsetX, 399.176 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(212.117 + offsetX, 399.19 + offsetY, 212.052 + offsetX, 398.409 + offsetY, 212.054 + offsetX, 398.305 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(212.143 + offsetX, 393.106 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(206.164 + offsetX, 393.004 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(206.138 + offsetX, 394.511 + offsetY));
        // The fourth run lies between the two previous ones in y, spanning roughly 399.0 to 407.0,
        // while those lie near 393.0 to 399.2 and 406.6 to 412.5. Its short closing edge is 1.612
        // tall, from (206.008, 402.154) to this start.
        operators.Add(new DraneZo.Operators.MoveTo(205.98 + offsetX, 403.766 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(207.067 + offsetX, 404.07 + offsetY, 207.544 + offsetX, 405.093 + offsetY, 207.761 + offsetX, 406.085 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(207.883 + offsetX, 406.529 + offsetY, 208.032 + offsetX, 406.947 + offsetY, 208.578 + offsetX, 406.957 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(209.384 + offsetX, 406.97 + offsetY, 209.27 + offsetX, 406.032 + offsetY, 209.273 + offsetX, 405.824 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(209.369 + offsetX, 400.209 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(209.373 + offsetX, 400.001 + offsetY, 209.519 + offsetX, 399.068 + offsetY, 208.713 + offsetX, 399.054 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(208.167 + offsetX, 399.045 + offsetY, 208.004 + offsetX, 399.458 + offsetY, 207.866 + offsetX, 399.898 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(207.616 + offsetX, 400.881 + offsetY, 207.104 + offsetX, 401.887 + offsetY, 206.008 + offsetX, 402.154 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(205.98 + offsetX, 403.766 + offsetY));
        // First of 12 Fill entries, placed after four runs. The later Fill entries follow 3, 2, 4,
        // 2, 1, 3, 4, 3, 3, 2 and 2 runs, which with these four make the 33 MoveTo entries. Moving
        // a Fill earlier or later would shift runs from one group into its neighbour.
        operators.Add(new DraneZo.Operators.Fill());
        // The second group has three runs. This first run reaches furthest right, to x 230.756,
        // and the later runs lie to its left, so runs within a group are not listed left to right.
        // Only the order inside each run must be kept, since each point follows on from the one
        // before.
        operators.Add(new DraneZo.Operators.MoveTo(229.229 + offsetX, 396.05 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(229.471 + offsetX, 395.586 + offsetY, 229.58 + offsetX, 395.302 + offsetY, 230.078 + offsetX, 395.051 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(230.445 + offsetX, 394.875 + offsetY, 230.734 + offsetX, 394.724 + offsetY, 230.742 + offsetX, 394.256 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(230.756 + offsetX, 393.424 + offsetY, 229.742 + offsetX, 393.407 + offsetY, 229.144 + offsetX, 393.397 + offsetY));
        // A straight bottom edge 6.057 long, from x 229.144 to 223.087. Its y falls 0.104 over
        // that width, the same 0.017 tilt seen elsewhere.
        operators.Add(new DraneZo.Operators.LineTo(223.087 + offsetX, 393.293 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(222.463 + offsetX, 393.282 + offsetY, 221.296 + offsetX, 393.133 + offsetY, 221.279 + offsetX, 394.094 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(221.268 + offsetX, 394.744 + offsetY, 222.152 + offsetX, 394.733 + offsetY, 222.142 + offsetX, 395.357 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(222.134 + offsetX, 395.825 + offsetY, 221.975 + offsetX, 396.004 + offsetY, 221.786 + offsetX, 396.417 + offsetY));
        // A long diagonal, 6.964 left and 13.403 up, from (221.786, 396.417) to (214.822, 409.82).
        // The matching diagonal comes later, from (222.1, 409.944) back down to the start point,
        // so the run encloses a slanted band between the two.
        operators.Add(new DraneZo.Operators.LineTo(214.822 + offsetX, 409.82 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(214.499 + offsetX, 410.465 + offsetY, 214.443 + offsetX, 410.646 + offsetY, 213.813 + offsetX, 410.999 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(213.498 + offsetX, 411.176 + offsetY, 213.288 + offsetX, 411.276 + offsetY, 213.281 + offsetX, 411.692 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(213.265 + offsetX, 412.628 + offsetY, 214.28 + offsetX, 412.593 + offsetY, 214.956 + offsetX, 412.605 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(220.961 + offsetX, 412.707 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(221.611 + offsetX, 412.718 + offsetY, 222.625 + offsetX, 412.736 + offsetY, 222.64 + offsetX, 411.852 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(222.652 + offsetX, 411.15 + offsetY, 221.842 + offsetX, 411.344 + offsetY, 221.854 + offsetX, 410.668 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(221.859 + offsetX, 410.356 + offsetY, 221.966 + offsetX, 410.202 + offsetY, 222.1 + offsetX, 409.944 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(229.229 + offsetX, 396.05 + offsetY));
        // The second run of the group is a smaller piece spanning x about 223.9 to 229.8 and y
        // about 406.3 to 412.8. Like every run, it closes by returning to its MoveTo point, here
        // through the two LineTo entries that end at (224.399, 407.825).
        operators.Add(new DraneZo.Operators.MoveTo(224.399 + offsetX, 407.825 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(224.776 + offsetX, 408.586 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(225.054 + offsetX, 409.059 + offsetY, 225.359 + offsetX, 409.48 + offsetY, 225.349 + offsetX, 410.026 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(225.339 + offsetX, 410.65 + offsetY, 225.021 + offsetX, 410.956 + offsetY, 224.497 + offsetX, 411.207 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(224.156 + offsetX, 411.384 + offsetY, 223.867 + offsetX, 411.535 + offsetY, 223.86 + offsetX, 411.977 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(223.857 + offsetX, 412.159 + offsetY, 223.931 + offsetX, 412.368 + offsetY, 224.059 + offsetX, 412.5 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(224.34 + offsetX, 412.791 + offsetY, 224.678 + offsetX, 412.771 + offsetY, 225.042 + offsetX, 412.777 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(228.526 + offsetX, 412.837 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(228.942 + offsetX, 412.844 + offsetY, 229.774 + offsetX, 412.832 + offsetY, 229.785 + offsetX, 412.208 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(229.794 + offsetX, 411.662 + offsetY, 229.355 + offsetX, 411.473 + offsetY, 228.943 + offsetX, 411.257 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(228.093 + offsetX, 410.749 + offsetY, 227.609 + offsetX, 410.169 + offsetY, 227.103 + offsetX, 409.354 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(225.206 + offsetX, 406.253 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(224.399 + offsetX, 407.825 + offsetY));
        // The third run is the leftmost of the group, with x about 213.8 to 219.6. It is built
        // like the previous run: a short LineTo, a chain of curves, a straight edge, three curves,
        // then two LineTo entries back to the start.
        operators.Add(new DraneZo.Operators.MoveTo(219.434 + offsetX, 398.613 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(218.979 + offsetX, 397.826 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(218.701 + offsetX, 397.353 + offsetY, 218.067 + offsetX, 396.432 + offsetY, 218.077 + offsetX, 395.834 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(218.098 + offsetX, 394.586 + offsetY, 219.624 + offsetX, 395.08 + offsetY, 219.642 + offsetX, 394.04 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(219.647 + offsetX, 393.754 + offsetY, 219.444 + offsetX, 393.465 + offsetY, 219.212 + offsetX, 393.331 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(218.954 + offsetX, 393.197 + offsetY, 218.382 + offsetX, 393.213 + offsetY, 218.122 + offsetX, 393.208 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(215.081 + offsetX, 393.156 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(214.587 + offsetX, 393.148 + offsetY, 213.78 + offsetX, 393.16 + offsetY, 213.769 + offsetX, 393.836 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(213.76 + offsetX, 394.33 + offsetY, 214.095 + offsetX, 394.492 + offsetY, 214.483 + offsetX, 394.654 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(215.386 + offsetX, 395.034 + offsetY, 215.794 + offsetX, 395.509 + offsetY, 216.301 + offsetX, 396.323 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(218.6 + offsetX, 400.211 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(219.434 + offsetX, 398.613 + offsetY));
        // Second Fill, after three runs. The next MoveTo, at x 240.536, starts the third group.
        operators.Add(new DraneZo.Operators.Fill());
        // The third group has two runs. This first run traces a rounded side with four consecutive
        // curves that go from (240.536, 413.042) down to (240.741, 401.032), 12.01 in y. A 1.508
        // LineTo and an inner straight edge then bring it back.
        operators.Add(new DraneZo.Operators.MoveTo(240.536 + offsetX, 413.042 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(243.005 + offsetX, 413.084 + offsetY, 244.466 + offsetX, 412.849 + offsetY, 245.699 + offsetX, 412.168 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(247.643 + offsetX, 411.057 + offsetY, 248.426 + offsetX, 409.354 + offsetY, 248.463 + offsetX, 407.171 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(248.5 + offsetX, 404.987 + offsetY, 247.776 + offsetX, 403.259 + offsetY, 245.872 + offsetX, 402.082 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(244.662 + offsetX, 401.359 + offsetY, 243.211 + offsetX, 401.074 + offsetY, 240.741 + offsetX, 401.032 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(240.715 + offsetX, 402.54 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(242.244 + offsetX, 402.852 + offsetY, 242.304 + offsetX, 403.919 + offsetY, 242.282 + offsetX, 405.193 + offsetY));
        // An inner straight edge of 3.925 in y, running alongside the outer curves. With the curve
        // after it and the closing LineTo of 1.508, it returns to (240.536, 413.042).
        operators.Add(new DraneZo.Operators.LineTo(242.215 + offsetX, 409.118 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(242.195 + offsetX, 410.288 + offsetY, 241.943 + offsetX, 411.35 + offsetY, 240.562 + offsetX, 411.534 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(240.536 + offsetX, 413.042 + offsetY));
        // The second run of the group starts left of the first, at x 233.047. Its right side, at x
        // about 239.4 to 239.6, comes within about 1 unit of the first run's left end near 240.5
        // but shares no point with it.
        operators.Add(new DraneZo.Operators.MoveTo(233.047 + offsetX, 410.002 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(233.03 + offsetX, 410.964 + offsetY, 233.054 + offsetX, 411.12 + offsetY, 232.139 + offsetX, 411.39 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(231.799 + offsetX, 411.489 + offsetY, 231.561 + offsetX, 411.719 + offsetY, 231.555 + offsetX, 412.082 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(231.542 + offsetX, 412.836 + offsetY, 232.399 + offsetX, 412.903 + offsetY, 232.503 + offsetX, 412.905 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(239.366 + offsetX, 413.022 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(239.649 + offsetX, 396.489 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(239.665 + offsetX, 395.527 + offsetY, 239.642 + offsetX, 395.371 + offsetY, 240.556 + offsetX, 395.1 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(240.896 + offsetX, 395.002 + offsetY, 241.134 + offsetX, 394.772 + offsetY, 241.14 + offsetX, 394.408 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(241.153 + offsetX, 393.654 + offsetY, 240.296 + offsetX, 393.587 + offsetY, 240.192 + offsetX, 393.586 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(232.836 + offsetX, 393.46 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(232.732 + offsetX, 393.458 + offsetY, 231.873 + offsetX, 393.495 + offsetY, 231.86 + offsetX, 394.249 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(231.854 + offsetX, 394.613 + offsetY, 232.084 + offsetX, 394.851 + offsetY, 232.42 + offsetX, 394.961 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(233.325 + offsetX, 395.263 + offsetY, 233.296 + offsetX, 395.418 + offsetY, 233.28 + offsetX, 396.38 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(233.047 + offsetX, 410.002 + offsetY));
        // Third Fill, after two runs.
        operators.Add(new DraneZo.Operators.Fill());
        // The fourth group repeats the first group's four runs, shifted by about (53.395, 0.913)
        // to within 0.001. For example, (197.799, 412.311) becomes (251.194, 413.224) and
        // (204.662, 412.428) becomes (258.057, 413.342). The segment kinds come in the same order,
        // so a shape change to one copy must be made to each copy to keep them alike. The shift's
        // ratio, 0.913 / 53.395 ≈ 0.017, places this copy along the same tilt.
        operators.Add(new DraneZo.Operators.MoveTo(251.194 + offsetX, 413.224 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(258.057 + offsetX, 413.342 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(258.389 + offsetX, 393.897 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(251.526 + offsetX, 393.78 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(251.422 + offsetX, 393.778 + offsetY, 250.564 + offsetX, 393.815 + offsetY, 250.551 + offsetX, 394.569 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(250.545 + offsetX, 394.933 + offsetY, 250.774 + offsetX, 395.171 + offsetY, 251.111 + offsetX, 395.281 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(252.016 + offsetX, 395.582 + offsetY, 251.987 + offsetX, 395.738 + offsetY, 251.971 + offsetX, 396.7 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(251.738 + offsetX, 410.322 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(251.721 + offsetX, 411.283 + offsetY, 251.745 + offsetX, 411.44 + offsetY, 250.83 + offsetX, 411.71 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(250.49 + offsetX, 411.808 + offsetY, 250.252 + offsetX, 412.038 + offsetY, 250.246 + offsetX, 412.402 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(250.233 + offsetX, 413.156 + offsetY, 251.09 + offsetX, 413.223 + offsetY, 251.194 + offsetX, 413.224 + offsetY));
        // Copy of the first group's second run. Its closing LineTo climbs 1.508, from (259.253,
        // 411.854) to here.
        operators.Add(new DraneZo.Operators.MoveTo(259.227 + offsetX, 413.362 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(265.024 + offsetX, 413.461 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(265.114 + offsetX, 408.184 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(265.116 + offsetX, 408.054 + offsetY, 265.099 + offsetX, 407.559 + offsetY, 264.319 + offsetX, 407.546 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(263.877 + offsetX, 407.539 + offsetY, 263.742 + offsetX, 407.796 + offsetY, 263.606 + offsetX, 408.184 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(262.894 + offsetX, 410.278 + offsetY, 261.546 + offsetX, 411.529 + offsetY, 259.253 + offsetX, 411.854 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(259.227 + offsetX, 413.362 + offsetY));
        // Copy of the third run: the curve (206.138, 394.511)→(210.493, 398.356) reappears here as
        // (259.533, 395.425)→(263.888, 399.27).
        operators.Add(new DraneZo.Operators.MoveTo(259.533 + offsetX, 395.425 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(261.634 + offsetX, 395.721 + offsetY, 263.222 + offsetX, 397.178 + offsetY, 263.888 + offsetX, 399.27 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(264.063 + offsetX, 399.663 + offsetY, 264.212 + offsetX, 400.081 + offsetY, 264.68 + offsetX, 400.089 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(265.512 + offsetX, 400.104 + offsetY, 265.448 + offsetX, 399.322 + offsetY, 265.449 + offsetX, 399.218 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(265.538 + offsetX, 394.019 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(259.559 + offsetX, 393.917 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(259.533 + offsetX, 395.425 + offsetY));
        // Copy of the fourth run, with the same short closing edge of 1.612, from 403.067 to
        // 404.679.
        operators.Add(new DraneZo.Operators.MoveTo(259.375 + offsetX, 404.679 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(260.462 + offsetX, 404.984 + offsetY, 260.939 + offsetX, 406.006 + offsetY, 261.156 + offsetX, 406.998 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(261.278 + offsetX, 407.442 + offsetY, 261.427 + offsetX, 407.861 + offsetY, 261.973 + offsetX, 407.87 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(262.779 + offsetX, 407.884 + offsetY, 262.665 + offsetX, 406.946 + offsetY, 262.668 + offsetX, 406.738 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(262.764 + offsetX, 401.123 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(262.768 + offsetX, 400.915 + offsetY, 262.914 + offsetX, 399.981 + offsetY, 262.108 + offsetX, 399.967 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(261.562 + offsetX, 399.958 + offsetY, 261.399 + offsetX, 400.371 + offsetY, 261.262 + offsetX, 400.811 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(261.011 + offsetX, 401.795 + offsetY, 260.499 + offsetX, 402.8 + offsetY, 259.403 + offsetX, 403.067 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(259.375 + offsetX, 404.679 + offsetY));
        // Fourth Fill, closing the copied group of four runs.
        operators.Add(new DraneZo.Operators.Fill());
        // The fifth group has two runs. This first run repeats the third group's second run
        // shifted by (36.134, 0.618): (233.047, 410.002) becomes (269.181, 410.62) and (239.366,
        // 413.022) becomes (275.5, 413.64). Both have straight sides 16.533 tall, here from 413.64
        // to 397.107.
        operators.Add(new DraneZo.Operators.MoveTo(269.181 + offsetX, 410.62 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(269.164 + offsetX, 411.582 + offsetY, 269.188 + offsetX, 411.738 + offsetY, 268.273 + offsetX, 412.008 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(267.933 + offsetX, 412.107 + offsetY, 267.695 + offsetX, 412.337 + offsetY, 267.689 + offsetX, 412.701 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(267.676 + offsetX, 413.454 + offsetY, 268.533 + offsetX, 413.521 + offsetY, 268.637 + offsetX, 413.523 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(275.5 + offsetX, 413.64 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(275.783 + offsetX, 397.107 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(275.799 + offsetX, 396.145 + offsetY, 275.776 + offsetX, 395.989 + offsetY, 276.69 + offsetX, 395.718 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(277.03 + offsetX, 395.62 + offsetY, 277.268 + offsetX, 395.39 + offsetY, 277.274 + offsetX, 395.026 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(277.287 + offsetX, 394.272 + offsetY, 276.43 + offsetX, 394.206 + offsetY, 276.326 + offsetX, 394.204 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(268.97 + offsetX, 394.078 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(268.866 + offsetX, 394.076 + offsetY, 268.007 + offsetX, 394.114 + offsetY, 267.994 + offsetX, 394.868 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(267.988 + offsetX, 395.232 + offsetY, 268.218 + offsetX, 395.469 + offsetY, 268.554 + offsetX, 395.579 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(269.459 + offsetX, 395.881 + offsetY, 269.43 + offsetX, 396.036 + offsetY, 269.414 + offsetX, 396.998 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(269.181 + offsetX, 410.62 + offsetY));
        // The second run of the group is the longest in the method, with 21 segments after its
        // MoveTo. It opens with a LineTo of only 0.13 in x and 0.003 in y. Without that step, the
        // curve after it would follow on from (276.67, 413.66) instead.
        operators.Add(new DraneZo.Operators.MoveTo(276.67 + offsetX, 413.66 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(276.8 + offsetX, 413.663 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(278.49 + offsetX, 413.691 + offsetY, 280.256 + offsetX, 413.774 + offsetY, 281.829 + offsetX, 413.046 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(283.585 + offsetX, 412.218 + offsetY, 284.494 + offsetX, 410.804 + offsetY, 284.553 + offsetX, 408.828 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(284.656 + offsetX, 405.84 + offsetY, 282.703 + offsetX, 404.506 + offsetY, 280.062 + offsetX, 403.837 + offsetY));
        // A LineTo of just 0.001 in x and -0.052 in y joins two curves. It is a real segment, not
        // a repeated point, so removing it would leave the next curve continuing from (280.062,
        // 403.837).
        operators.Add(new DraneZo.Operators.LineTo(280.063 + offsetX, 403.785 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(282.382 + offsetX, 403.487 + offsetY, 284.604 + offsetX, 402.848 + offsetY, 284.703 + offsetX, 400.094 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(284.742 + offsetX, 397.806 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(284.746 + offsetX, 397.572 + offsetY, 284.677 + offsetX, 397.051 + offsetY, 285.015 + offsetX, 397.057 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(285.431 + offsetX, 397.064 + offsetY, 285.496 + offsetX, 397.819 + offsetY, 286.12 + offsetX, 397.83 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(286.457 + offsetX, 397.836 + offsetY, 286.88 + offsetX, 397.453 + offsetY, 286.886 + offsetX, 397.089 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(286.899 + offsetX, 396.335 + offsetY, 286.058 + offsetX, 395.358 + offsetY, 285.493 + offsetX, 394.907 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(284.622 + offsetX, 394.164 + offsetY, 283.69 + offsetX, 393.94 + offsetY, 282.572 + offsetX, 393.921 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(281.454 + offsetX, 393.901 + offsetY, 280.435 + offsetX, 394.17 + offsetY, 279.616 + offsetX, 394.962 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(278.69 + offsetX, 395.882 + offsetY, 278.54 + offsetX, 397.024 + offsetY, 278.52 + offsetX, 398.246 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(278.489 + offsetX, 400.014 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(278.469 + offsetX, 401.209 + offsetY, 278.418 + offsetX, 402.665 + offsetY, 276.855 + offsetX, 402.794 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(276.829 + offsetX, 404.328 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(278.231 + offsetX, 404.482 + offsetY, 278.398 + offsetX, 405.343 + offsetY, 278.376 + offsetX, 406.616 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(278.323 + offsetX, 409.762 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(278.3 + offsetX, 411.062 + offsetY, 278.004 + offsetX, 411.681 + offsetY, 276.696 + offsetX, 412.126 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(276.67 + offsetX, 413.66 + offsetY));
        // Fifth Fill, after the two runs of the fifth group.
        operators.Add(new DraneZo.Operators.Fill());
        // The sixth group is a single run. Its top and bottom straight edges are each 7.357 wide
        // (288.888 to 296.245 and 296.577 to 289.22). Its two long sides are about 13.62 tall, and
        // triples of curves join each side to the straight edges.
        operators.Add(new DraneZo.Operators.MoveTo(296.033 + offsetX, 397.453 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(296.05 + offsetX, 396.492 + offsetY, 296.026 + offsetX, 396.335 + offsetY, 296.941 + offsetX, 396.065 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(297.281 + offsetX, 395.967 + offsetY, 297.519 + offsetX, 395.737 + offsetY, 297.525 + offsetX, 395.373 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(297.538 + offsetX, 394.619 + offsetY, 296.681 + offsetX, 394.552 + offsetY, 296.577 + offsetX, 394.55 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(289.22 + offsetX, 394.425 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(289.116 + offsetX, 394.423 + offsetY, 288.258 + offsetX, 394.46 + offsetY, 288.245 + offsetX, 395.214 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(288.238 + offsetX, 395.578 + offsetY, 288.468 + offsetX, 395.816 + offsetY, 288.805 + offsetX, 395.926 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(289.71 + offsetX, 396.227 + offsetY, 289.681 + offsetX, 396.383 + offsetY, 289.664 + offsetX, 397.345 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(289.432 + offsetX, 410.966 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(289.415 + offsetX, 411.928 + offsetY, 289.439 + offsetX, 412.085 + offsetY, 288.524 + offsetX, 412.355 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(288.184 + offsetX, 412.453 + offsetY, 287.946 + offsetX, 412.683 + offsetY, 287.94 + offsetX, 413.047 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(287.927 + offsetX, 413.801 + offsetY, 288.784 + offsetX, 413.868 + offsetY, 288.888 + offsetX, 413.869 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(296.245 + offsetX, 413.995 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(296.349 + offsetX, 413.997 + offsetY, 297.207 + offsetX, 413.96 + offsetY, 297.22 + offsetX, 413.206 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(297.227 + offsetX, 412.842 + offsetY, 296.997 + offsetX, 412.604 + offsetY, 296.66 + offsetX, 412.494 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(295.755 + offsetX, 412.193 + offsetY, 295.784 + offsetX, 412.037 + offsetY, 295.801 + offsetX, 411.075 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(296.033 + offsetX, 397.453 + offsetY));
        // Sixth Fill. It covers only that one run, the smallest group in the method.
        operators.Add(new DraneZo.Operators.Fill());
        // The seventh group has three runs. This first run opens with a LineTo of only 0.052 in x,
        // then slants to (303.319, 403.247) and descends to (303.396, 398.776). The two short
        // steps give it a narrow flat top rather than a single point.
        operators.Add(new DraneZo.Operators.MoveTo(301.738 + offsetX, 407.51 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(301.79 + offsetX, 407.511 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(303.319 + offsetX, 403.247 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(303.396 + offsetX, 398.776 + offsetY));
        // This curve pair leads to a bottom edge 2.964 wide, from 304.194 to 301.23. The run then
        // rises back near x ≈ 301.9 to its start.
        operators.Add(new DraneZo.Operators.CurveTo(303.867 + offsetX, 395.533 + offsetY, 305.513 + offsetX, 396.576 + offsetY, 305.533 + offsetX, 395.458 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(305.546 + offsetX, 394.652 + offsetY, 304.48 + offsetX, 394.686 + offsetY, 304.194 + offsetX, 394.681 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(301.23 + offsetX, 394.63 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(300.944 + offsetX, 394.625 + offsetY, 299.879 + offsetX, 394.555 + offsetY, 299.866 + offsetX, 395.361 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(299.846 + offsetX, 396.479 + offsetY, 301.527 + offsetX, 395.493 + offsetY, 301.888 + offsetX, 398.75 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(301.738 + offsetX, 407.51 + offsetY));
        // The second run starts further right, at x 312.362. Its top edge is 6.863 wide, the same
        // width as the first group's top edge from 197.799 to 204.662.
        operators.Add(new DraneZo.Operators.MoveTo(312.362 + offsetX, 414.271 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(319.225 + offsetX, 414.388 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(319.329 + offsetX, 414.39 + offsetY, 320.187 + offsetX, 414.353 + offsetY, 320.2 + offsetX, 413.599 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(320.207 + offsetX, 413.235 + offsetY, 319.977 + offsetX, 412.997 + offsetY, 319.64 + offsetX, 412.887 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(318.736 + offsetX, 412.586 + offsetY, 318.764 + offsetX, 412.43 + offsetY, 318.781 + offsetX, 411.468 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(319.013 + offsetX, 397.846 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(319.03 + offsetX, 396.885 + offsetY, 319.007 + offsetX, 396.728 + offsetY, 319.921 + offsetX, 396.458 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(320.261 + offsetX, 396.36 + offsetY, 320.499 + offsetX, 396.13 + offsetY, 320.505 + offsetX, 395.766 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(320.518 + offsetX, 395.012 + offsetY, 319.661 + offsetX, 394.945 + offsetY, 319.557 + offsetX, 394.943 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(312.2 + offsetX, 394.818 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(312.096 + offsetX, 394.816 + offsetY, 311.238 + offsetX, 394.853 + offsetY, 311.225 + offsetX, 395.607 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(311.219 + offsetX, 395.971 + offsetY, 311.449 + offsetX, 396.209 + offsetY, 311.785 + offsetX, 396.319 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(312.69 + offsetX, 396.62 + offsetY, 312.661 + offsetX, 396.776 + offsetY, 312.645 + offsetX, 397.737 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(312.362 + offsetX, 414.271 + offsetY));
        // The third run lies left of the second and is built almost entirely from LineTo entries,
        // with only four curves at the end to return to (300.534, 414.069). Two of its steps move
        // just 0.052 in x, from 310.055 to 310.107 and from 311.203 to 311.255, giving short flat
        // segments at those corners.
        operators.Add(new DraneZo.Operators.MoveTo(300.534 + offsetX, 414.069 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(307.137 + offsetX, 414.181 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(310.055 + offsetX, 406.248 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(310.107 + offsetX, 406.249 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(311.203 + offsetX, 410.585 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(311.255 + offsetX, 410.585 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(311.336 + offsetX, 405.854 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(308.223 + offsetX, 394.75 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(307.469 + offsetX, 394.737 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(301.761 + offsetX, 410.735 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(301.624 + offsetX, 411.123 + offsetY, 301.488 + offsetX, 411.511 + offsetY, 301.274 + offsetX, 411.845 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(301.033 + offsetX, 412.231 + offsetY, 300.924 + offsetX, 412.541 + offsetY, 300.482 + offsetX, 412.56 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(300.169 + offsetX, 412.58 + offsetY, 299.466 + offsetX, 412.62 + offsetY, 299.456 + offsetX, 413.244 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(299.442 + offsetX, 414.05 + offsetY, 300.222 + offsetX, 414.063 + offsetY, 300.534 + offsetX, 414.069 + offsetY));
        // Seventh Fill, after three runs.
        operators.Add(new DraneZo.Operators.Fill());
        // The eighth group repeats the first group again, shifted by about (125.351, 2.145):
        // (197.799, 412.311) becomes (323.15, 414.456). Relative to the fourth group the shift is
        // (71.956, 1.232). Both shifts keep the 0.017 tilt, so the three copies lie along one
        // sloping line.
        operators.Add(new DraneZo.Operators.MoveTo(323.15 + offsetX, 414.456 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(330.013 + offsetX, 414.573 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(330.346 + offsetX, 395.128 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(323.483 + offsetX, 395.011 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(323.379 + offsetX, 395.009 + offsetY, 322.52 + offsetX, 395.046 + offsetY, 322.507 + offsetX, 395.8 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(322.501 + offsetX, 396.164 + offsetY, 322.731 + offsetX, 396.402 + offsetY, 323.067 + offsetX, 396.512 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(323.972 + offsetX, 396.813 + offsetY, 323.943 + offsetX, 396.969 + offsetY, 323.927 + offsetX, 397.931 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(323.694 + offsetX, 411.552 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(323.678 + offsetX, 412.514 + offsetY, 323.701 + offsetX, 412.671 + offsetY, 322.786 + offsetX, 412.941 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(322.447 + offsetX, 413.039 + offsetY, 322.208 + offsetX, 413.269 + offsetY, 322.202 + offsetX, 413.633 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(322.189 + offsetX, 414.387 + offsetY, 323.046 + offsetX, 414.454 + offsetY, 323.15 + offsetX, 414.456 + offsetY));
        // Copy of the second run. Its top edge is again 5.797 wide, from 331.183 to 336.98,
        // matching 205.832 to 211.629.
        operators.Add(new DraneZo.Operators.MoveTo(331.183 + offsetX, 414.593 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(336.98 + offsetX, 414.692 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(337.07 + offsetX, 409.415 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(337.073 + offsetX, 409.285 + offsetY, 337.055 + offsetX, 408.79 + offsetY, 336.275 + offsetX, 408.777 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(335.833 + offsetX, 408.77 + offsetY, 335.699 + offsetX, 409.027 + offsetY, 335.562 + offsetX, 409.415 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(334.85 + offsetX, 411.509 + offsetY, 333.503 + offsetX, 412.76 + offsetY, 331.209 + offsetX, 413.085 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(331.183 + offsetX, 414.593 + offsetY));
        // Copy of the third run. Its bottom LineTo from (337.495, 395.25) to (331.516, 395.148) is
        // 5.979 wide, as is (212.143, 393.106) to (206.164, 393.004).
        operators.Add(new DraneZo.Operators.MoveTo(331.49 + offsetX, 396.656 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(333.591 + offsetX, 396.952 + offsetY, 335.178 + offsetX, 398.409 + offsetY, 335.844 + offsetX, 400.501 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(336.02 + offsetX, 400.894 + offsetY, 336.169 + offsetX, 401.312 + offsetY, 336.637 + offsetX, 401.32 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(337.469 + offsetX, 401.335 + offsetY, 337.404 + offsetX, 400.553 + offsetY, 337.406 + offsetX, 400.449 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(337.495 + offsetX, 395.25 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(331.516 + offsetX, 395.148 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(331.49 + offsetX, 396.656 + offsetY));
        // Copy of the fourth run, ending with a closing edge of 1.611, from 404.299 to 405.91.
        operators.Add(new DraneZo.Operators.MoveTo(331.332 + offsetX, 405.91 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(332.418 + offsetX, 406.215 + offsetY, 332.895 + offsetX, 407.237 + offsetY, 333.112 + offsetX, 408.229 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(333.234 + offsetX, 408.673 + offsetY, 333.383 + offsetX, 409.092 + offsetY, 333.929 + offsetX, 409.101 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(334.735 + offsetX, 409.115 + offsetY, 334.621 + offsetX, 408.177 + offsetY, 334.625 + offsetX, 407.969 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(334.721 + offsetX, 402.354 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(334.724 + offsetX, 402.146 + offsetY, 334.87 + offsetX, 401.212 + offsetY, 334.064 + offsetX, 401.198 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(333.518 + offsetX, 401.189 + offsetY, 333.355 + offsetX, 401.602 + offsetY, 333.218 + offsetX, 402.042 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(332.967 + offsetX, 403.026 + offsetY, 332.456 + offsetX, 404.031 + offsetY, 331.359 + offsetX, 404.299 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(331.332 + offsetX, 405.91 + offsetY));
        // Eighth Fill, closing the third copy of the first group.
        operators.Add(new DraneZo.Operators.Fill());
        // The ninth group has three runs. This first run is only partly a copy of the seventh
        // group's first run. Its bottom curves and LineTo match that run shifted by about (39.696,
        // 0.679), so (301.23, 394.63) becomes (340.926, 395.309). The point after its start
        // differs, though: (342.957, 407.305) sits about 3.4 higher than (303.319, 403.247)
        // shifted would.
        operators.Add(new DraneZo.Operators.MoveTo(341.405 + offsetX, 409.879 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(341.457 + offsetX, 409.88 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(342.957 + offsetX, 407.305 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(343.091 + offsetX, 399.455 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(343.563 + offsetX, 396.212 + offsetY, 345.209 + offsetX, 397.255 + offsetY, 345.228 + offsetX, 396.137 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(345.242 + offsetX, 395.331 + offsetY, 344.175 + offsetX, 395.365 + offsetY, 343.889 + offsetX, 395.36 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(340.926 + offsetX, 395.309 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(340.64 + offsetX, 395.304 + offsetY, 339.575 + offsetX, 395.234 + offsetY, 339.561 + offsetX, 396.04 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(339.542 + offsetX, 397.158 + offsetY, 341.223 + offsetX, 396.172 + offsetY, 341.583 + offsetX, 399.429 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(341.405 + offsetX, 409.879 + offsetY));
        // The second run starts with a curve from (353.438, 410.267), whose control points reach y
        // 413.984, down to (351.239, 414.156). A matching curve on the right rises into (354.945,
        // 410.293).
        operators.Add(new DraneZo.Operators.MoveTo(353.438 + offsetX, 410.267 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(353.374 + offsetX, 413.984 + offsetY, 351.259 + offsetX, 412.96 + offsetY, 351.239 + offsetX, 414.156 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(351.227 + offsetX, 414.884 + offsetY, 352.083 + offsetX, 414.95 + offsetY, 352.344 + offsetX, 414.955 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(355.879 + offsetX, 415.015 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(356.139 + offsetX, 415.02 + offsetY, 356.998 + offsetX, 414.982 + offsetY, 357.01 + offsetX, 414.254 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(357.03 + offsetX, 413.059 + offsetY, 354.882 + offsetX, 414.01 + offsetY, 354.945 + offsetX, 410.293 + offsetY));
        // These LineTo entries step 0.052 left, slant 1.5 left and 2.6 up, then climb 3.691 back
        // to the start, so the run closes with straight segments only.
        operators.Add(new DraneZo.Operators.LineTo(355.053 + offsetX, 403.976 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(355.001 + offsetX, 403.975 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(353.501 + offsetX, 406.576 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(353.438 + offsetX, 410.267 + offsetY));
        // The third run is a slanted bar. From (355.09, 401.844) it goes down 6.291 and left
        // 3.874. It then runs 9.795 left and 16.241 up along a diagonal, rounds the foot with
        // three curves, follows a 6.681 edge, and returns along a second diagonal.
        operators.Add(new DraneZo.Operators.MoveTo(355.09 + offsetX, 401.844 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(355.198 + offsetX, 395.553 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(351.324 + offsetX, 395.487 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(341.529 + offsetX, 411.728 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(341.101 + offsetX, 412.448 + offsetY, 340.964 + offsetX, 412.836 + offsetY, 340.101 + offsetX, 413.107 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(339.657 + offsetX, 413.256 + offsetY, 339.317 + offsetX, 413.354 + offsetY, 339.307 + offsetX, 413.926 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(339.294 + offsetX, 414.706 + offsetY, 340.074 + offsetX, 414.719 + offsetY, 340.619 + offsetX, 414.754 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(347.3 + offsetX, 414.869 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(355.09 + offsetX, 401.844 + offsetY));
        // Ninth Fill, after three runs.
        operators.Add(new DraneZo.Operators.Fill());
        // The tenth group has three runs. This first run's right side and lower curves repeat the
        // fifth group's first run shifted by about (94.261, 1.613), so (275.783, 397.107) becomes
        // (370.043, 398.719). Its top-left differs: it begins with a straight 6.369 top edge where
        // the earlier run has three curves.
        operators.Add(new DraneZo.Operators.MoveTo(363.392 + offsetX, 415.144 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(369.761 + offsetX, 415.253 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(370.043 + offsetX, 398.719 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(370.06 + offsetX, 397.758 + offsetY, 370.036 + offsetX, 397.601 + offsetY, 370.951 + offsetX, 397.331 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(371.291 + offsetX, 397.233 + offsetY, 371.529 + offsetX, 397.003 + offsetY, 371.535 + offsetX, 396.639 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(371.548 + offsetX, 395.885 + offsetY, 370.691 + offsetX, 395.818 + offsetY, 370.587 + offsetX, 395.816 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(363.23 + offsetX, 395.691 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(363.126 + offsetX, 395.689 + offsetY, 362.267 + offsetX, 395.726 + offsetY, 362.254 + offsetX, 396.48 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(362.248 + offsetX, 396.844 + offsetY, 362.478 + offsetX, 397.082 + offsetY, 362.814 + offsetX, 397.192 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(363.719 + offsetX, 397.493 + offsetY, 363.691 + offsetX, 397.649 + offsetY, 363.674 + offsetX, 398.611 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(363.392 + offsetX, 415.144 + offsetY));
        // The second run lies on the right, with a 3.744-wide straight top edge from (370.93,
        // 415.273) to (374.674, 415.337) and curves along its inner side.
        operators.Add(new DraneZo.Operators.MoveTo(374.777 + offsetX, 409.28 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(374.779 + offsetX, 409.176 + offsetY, 374.712 + offsetX, 408.525 + offsetY, 373.932 + offsetX, 408.511 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(373.204 + offsetX, 408.499 + offsetY, 373.063 + offsetX, 409.172 + offsetY, 372.975 + offsetX, 409.743 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(372.718 + offsetX, 411.117 + offsetY, 372.324 + offsetX, 412.826 + offsetY, 370.956 + offsetX, 413.765 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(370.93 + offsetX, 415.273 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(374.674 + offsetX, 415.337 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(374.777 + offsetX, 409.28 + offsetY));
        // The third run mirrors the second across the first run. Its top edge is also 3.744 wide,
        // from 358.478 to 362.222, and its inner curves step by similar amounts in the opposite x
        // direction.
        operators.Add(new DraneZo.Operators.MoveTo(358.478 + offsetX, 415.06 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(362.222 + offsetX, 415.124 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(362.248 + offsetX, 413.616 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(360.912 + offsetX, 412.631 + offsetY, 360.578 + offsetX, 410.909 + offsetY, 360.367 + offsetX, 409.527 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(360.299 + offsetX, 408.954 + offsetY, 360.181 + offsetX, 408.276 + offsetY, 359.453 + offsetX, 408.264 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(358.673 + offsetX, 408.25 + offsetY, 358.584 + offsetX, 408.899 + offsetY, 358.582 + offsetX, 409.003 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(358.478 + offsetX, 415.06 + offsetY));
        // Tenth Fill, after three runs.
        operators.Add(new DraneZo.Operators.Fill());
        // The eleventh group has two runs. This first run slants down 8.932 and left 2.292 from
        // its start, then rounds its foot with curves around a 2.989 bottom edge. It rises along a
        // matching slant to (380.949, 411.804) and steps 0.078 right before returning.
        operators.Add(new DraneZo.Operators.MoveTo(381.753 + offsetX, 408.879 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(379.461 + offsetX, 399.947 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(379.073 + offsetX, 398.354 + offsetY, 379.444 + offsetX, 397.918 + offsetY, 380.334 + offsetX, 397.543 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(380.754 + offsetX, 397.369 + offsetY, 381.12 + offsetX, 397.219 + offsetY, 381.129 + offsetX, 396.699 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(381.142 + offsetX, 395.971 + offsetY, 380.309 + offsetX, 395.983 + offsetY, 379.789 + offsetX, 395.974 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(376.8 + offsetX, 395.923 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(376.28 + offsetX, 395.914 + offsetY, 375.344 + offsetX, 395.924 + offsetY, 375.331 + offsetX, 396.678 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(375.32 + offsetX, 397.302 + offsetY, 375.762 + offsetX, 397.283 + offsetY, 376.329 + offsetX, 397.579 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(376.87 + offsetX, 397.874 + offsetY, 377.562 + offsetX, 398.484 + offsetY, 378.024 + offsetX, 400.338 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(380.949 + offsetX, 411.804 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(381.027 + offsetX, 411.805 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(381.753 + offsetX, 408.879 + offsetY));
        // The second run is drawn mainly with LineTo entries. It makes a 3.795 step left, jogs of
        // 0.338 and 0.314 in x, and a 5.745 top edge to (387.619, 415.558). A long slant then
        // drops 16.362 to (391.8, 399.196) before curves round its right foot.
        operators.Add(new DraneZo.Operators.MoveTo(384.668 + offsetX, 401.102 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(380.873 + offsetX, 401.037 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(381.211 + offsetX, 402.551 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(384.383 + offsetX, 402.605 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(381.56 + offsetX, 414.051 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(381.874 + offsetX, 415.46 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(387.619 + offsetX, 415.558 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(391.8 + offsetX, 399.196 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(391.968 + offsetX, 398.47 + offsetY, 392.003 + offsetX, 397.977 + offsetY, 392.736 + offsetX, 397.677 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(393.102 + offsetX, 397.528 + offsetY, 393.391 + offsetX, 397.351 + offsetY, 393.399 + offsetX, 396.883 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(393.411 + offsetX, 396.181 + offsetY, 392.475 + offsetX, 396.191 + offsetY, 391.981 + offsetX, 396.182 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(385.508 + offsetX, 396.072 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(384.988 + offsetX, 396.063 + offsetY, 384.234 + offsetX, 396.102 + offsetY, 384.222 + offsetX, 396.778 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(384.215 + offsetX, 397.194 + offsetY, 384.369 + offsetX, 397.326 + offsetY, 384.704 + offsetX, 397.514 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(385.373 + offsetX, 397.916 + offsetY, 385.474 + offsetX, 398.099 + offsetY, 385.222 + offsetX, 399.109 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(384.668 + offsetX, 401.102 + offsetY));
        // Eleventh Fill, after two runs.
        operators.Add(new DraneZo.Operators.Fill());
        // The twelfth and last group has two runs. The first group's runs start at a top corner,
        // but this one starts on its bottom edge at (402.483, 396.362) and moves left 6.862. Its
        // sides are 13.622 tall between the curve triples.
        operators.Add(new DraneZo.Operators.MoveTo(402.483 + offsetX, 396.362 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(395.621 + offsetX, 396.245 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(395.517 + offsetX, 396.243 + offsetY, 394.658 + offsetX, 396.28 + offsetY, 394.645 + offsetX, 397.034 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(394.639 + offsetX, 397.398 + offsetY, 394.869 + offsetX, 397.636 + offsetY, 395.205 + offsetX, 397.746 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(396.11 + offsetX, 398.047 + offsetY, 396.081 + offsetX, 398.203 + offsetY, 396.065 + offsetX, 399.165 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(395.832 + offsetX, 412.787 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(395.815 + offsetX, 413.748 + offsetY, 395.839 + offsetX, 413.905 + offsetY, 394.924 + offsetX, 414.175 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(394.584 + offsetX, 414.273 + offsetY, 394.346 + offsetX, 414.503 + offsetY, 394.34 + offsetX, 414.867 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(394.327 + offsetX, 415.621 + offsetY, 395.184 + offsetX, 415.688 + offsetY, 395.288 + offsetX, 415.69 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(402.645 + offsetX, 415.815 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(402.749 + offsetX, 415.817 + offsetY, 403.608 + offsetX, 415.78 + offsetY, 403.621 + offsetX, 415.026 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(403.627 + offsetX, 414.662 + offsetY, 403.397 + offsetX, 414.424 + offsetY, 403.061 + offsetX, 414.314 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(402.156 + offsetX, 414.013 + offsetY, 402.184 + offsetX, 413.857 + offsetY, 402.201 + offsetX, 412.896 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(402.483 + offsetX, 396.362 + offsetY));
        // The last run has a large curve from (403.628, 397.89) out to (407.398, 402.479) and a
        // straight right edge 5.771 tall, from 402.247 down to 396.476. A 5.485 bottom edge and a
        // 1.508 closing edge finish it.
        operators.Add(new DraneZo.Operators.MoveTo(403.628 + offsetX, 397.89 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(405.728 + offsetX, 398.212 + offsetY, 406.893 + offsetX, 400.052 + offsetY, 407.398 + offsetX, 402.479 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(407.518 + offsetX, 403.053 + offsetY, 407.827 + offsetX, 403.214 + offsetY, 408.373 + offsetX, 403.224 + offsetY));
        operators.Add(new DraneZo.Operators.CurveTo(408.971 + offsetX, 403.234 + offsetY, 409.031 + offsetX, 402.741 + offsetY, 409.04 + offsetX, 402.247 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(409.138 + offsetX, 396.476 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(403.653 + offsetX, 396.382 + offsetY));
        operators.Add(new DraneZo.Operators.LineTo(403.628 + offsetX, 397.89 + offsetY));
        // The twelfth Fill ends the last group. After the method returns it is the list's final
        // entry, so every run has a Fill after it.
        operators.Add(new DraneZo.Operators.Fill());
    }
}
