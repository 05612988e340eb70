/*
 * Builds, for each annotation icon kind, a fresh list of drawing operators that draws that icon in
 * a box of about 20 by 20 units. GetIconOperators is the single entry point: it switches on the
 * TextIcon value and calls one builder. Each builder returns a newly allocated list literal, so no
 * state is shared between calls or between icons. The builders set stroke gray, line width, miter
 * limit, cap and a translation matrix, then trace paths relative to that translation. Once
 * translated, the coordinates in every list fall between 0 and 20 on both axes. Nothing is drawn
 * here; callers receive the operators as data.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using Operators = DraneZo.Operators;

/// <summary>
/// Processes pre-defined text annotation icons
/// </summary>
internal sealed class TextIconAppearance
{
    /// <summary>
    /// Maps one TextIcon value to its builder and returns that builder's list. Each call returns a
    /// new list, so a caller may append to it or reorder it without affecting later calls. The
    /// switch has no default branch. A TextIcon value outside the eleven cases, such as a value
    /// cast from an integer, leaves list at its initial null, and the method returns null. Callers
    /// must therefore handle null.
    /// </summary>
    internal List<Operator> GetIconOperators(TextIcon iconId)
    {
        List<Operator> list = null;
        switch (iconId)
        {
            case TextIcon.Key:
                list = CreateKeyIcon();
                break;
            case TextIcon.Cross:
                list = CreateCrossIcon();
                break;
            case TextIcon.Check:
                list = CreateCheckIcon();
                break;
            case TextIcon.Circle:
                list = CreateCircleIcon();
                break;
            case TextIcon.Comment:
                list = CreateCommentIcon();
                break;
            case TextIcon.Help:
                list = CreateHelpIcon();
                break;
            case TextIcon.Insert:
                list = CreateInsertIcon();
                break;
            case TextIcon.NewParagraph:
                list = CreateNewParagraphIcon();
                break;
            case TextIcon.Note:
                list = CreateNoteIcon();
                break;
            case TextIcon.Paragraph:
                list = CreateParagraphIcon();
                break;
            case TextIcon.Star:
                list = CreateStarIcon();
                break;
        }

        return list;
    }

    /// <summary>
    /// Translates the origin to (6.5, 12.6729). The top point (0.001, 5.138) lands at about (6.501,
    /// 17.811), and the lowest point (-0.085, -12.483) lands at (6.415, 0.19). The outline has
    /// curves for the rounded top and a zigzag of LineTo steps down the lower part. It is filled
    /// and stroked inside a GSave/GRestore pair. No fill color is set before that first fill, so it
    /// uses whatever fill color the caller's state carries. SetGray(1.0) then fills the inner
    /// four-curve loop, from (0,0) up to y 3.306, in white over the top. The translation is set
    /// outside the saved block, so it still applies to that loop.
    /// </summary>
    private List<Operator> CreateKeyIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new SetFlat(0.0),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                6.5,
                12.6729
            ),
            new SetLineWidth(0.59),
            new GSave(),
            new MoveTo(0.001, 5.138),
            new CurveTo(
                -2.543,
                5.138,
                -4.604,
                3.077,
                -4.604,
                0.534
            ),
            new CurveTo(
                -4.604,
                -1.368,
                -3.449,
                -3.001,
                -1.802,
                -3.702
            ),
            new LineTo(-1.802, -4.712),
            new LineTo(-0.795, -5.719),
            new LineTo(-1.896, -6.82),
            new LineTo(-0.677, -8.039),
            new LineTo(-1.595, -8.958),
            new LineTo(-0.602, -9.949),
            new LineTo(-1.479, -10.829),
            new LineTo(-0.085, -12.483),
            new LineTo(1.728, -10.931),
            new LineTo(1.728, -3.732),
            new CurveTo(
                1.737,
                -3.728,
                1.75,
                -3.724,
                1.76,
                -3.721
            ),
            new CurveTo(
                3.429,
                -3.03,
                4.604,
                -1.385,
                4.604,
                0.534
            ),
            new CurveTo(
                4.604,
                3.077,
                2.542,
                5.138,
                0.001,
                5.138
            ),
            new FillStroke(),
            new GRestore(),
            new SetGray(1.0),
            new MoveTo(0.0, 0.0),
            new CurveTo(
                -1.076,
                0.0,
                -1.95,
                0.874,
                -1.95,
                1.95
            ),
            new CurveTo(
                -1.95,
                3.028,
                -1.076,
                3.306,
                0.0,
                3.306
            ),
            new CurveTo(
                1.077,
                3.306,
                1.95,
                3.028,
                1.95,
                1.95
            ),
            new CurveTo(
                1.95,
                0.874,
                1.077,
                0.0,
                0.0,
                0.0
            ),
            new ClosePathFillStroke()
        };

    /// <summary>
    /// Twelve LineTo corners outline an X-shaped polygon centered at local (-9.192, 6.364). The
    /// translation (18.6924, 3.1357) moves the extremes to x 0.3084 to 18.6924 and y 0.3077 to
    /// 18.6917; for example, (-18.384, 0.0) maps to (0.3084, 3.1357). Each arm's end edge steps
    /// 2.828 on both axes, which makes it 4.0 units long. ClosePath returns the polygon to (0,0)
    /// before ClosePathFillStroke fills and strokes it. There is no GSave here, so the stroke
    /// settings and the translation stay in effect after the list.
    /// </summary>
    private List<Operator> CreateCrossIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetLineWidth(0.59),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                18.6924,
                3.1357
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(-6.363, 6.364),
            new LineTo(0.0, 12.728),
            new LineTo(-2.828, 15.556),
            new LineTo(-9.192, 9.192),
            new LineTo(-15.556, 15.556),
            new LineTo(-18.384, 12.728),
            new LineTo(-12.02, 6.364),
            new LineTo(-18.384, 0.0),
            new LineTo(-15.556, -2.828),
            new LineTo(-9.192, 3.535),
            new LineTo(-2.828, -2.828),
            new ClosePath(),
            new ClosePathFillStroke()
        };

    /// <summary>
    /// Translates by (7.1836, 1.2061) and traces one closed outline from local (0,0). CurveTo1 and
    /// CurveTo2 take two points each instead of the three that CurveTo takes. The last two LineTo
    /// steps reach left to x -6.883 (about 0.30 after translation) and up to y 9.177, forming the
    /// shorter left arm. The farthest right point is x 11.31 (18.49 absolute), and the top is y
    /// 17.587 (18.79 absolute). ClosePath and then ClosePathFillStroke close the outline, fill it
    /// and stroke it. The fill color is not set in this list.
    /// </summary>
    private List<Operator> CreateCheckIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetLineWidth(0.59),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                7.1836,
                1.2061
            ),
            new MoveTo(0.0, 0.0),
            new CurveTo1(
                6.691,
                11.152,
                11.31,
                14.196
            ),
            new CurveTo(
                10.773,
                15.201,
                9.626,
                16.892,
                8.155,
                17.587
            ),
            new CurveTo2(
                2.293,
                10.706,
                -0.255,
                4.205
            ),
            new LineTo(-4.525, 9.177),
            new LineTo(-6.883, 5.608),
            new ClosePath(),
            new ClosePathFillStroke()
        };

    /// <summary>
    /// The translation to (9.999, 3.6387) comes first and sits outside the GSave, so it still holds
    /// after GRestore and both circles share it. The outer circle has center (0, 6.363) and a
    /// radius of about 9.756, so after translation it spans x 0.243 to 19.756 and y 0.2437 to
    /// 19.7577. Each of its four CurveTo segments covers a quarter turn. It is filled and stroked
    /// inside the saved block. SetLineCap is set again after GRestore because the first call was
    /// made inside the saved block and is undone by the restore. The inner white circle, with a
    /// radius of about 6.36 and the same center, is filled over the outer one and leaves a ring.
    /// </summary>
    private List<Operator> CreateCircleIcon() =>
        new()
        {
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                9.999,
                3.6387
            ),
            new SetGrayStroke(0.0),
            new SetMiterLimit(4.0),
            new SetLineWidth(0.59),
            new GSave(),
            new SetLineCap(Operators.LineCap.ButtCap),
            new MoveTo(0.0, 16.119),
            new CurveTo(
                -5.388,
                16.119,
                -9.756,
                11.751,
                -9.756,
                6.363
            ),
            new CurveTo(
                -9.756,
                0.973,
                -5.388,
                -3.395,
                0.0,
                -3.395
            ),
            new CurveTo(
                5.391,
                -3.395,
                9.757,
                0.973,
                9.757,
                6.363
            ),
            new CurveTo(
                9.757,
                11.751,
                5.391,
                16.119,
                0.0,
                16.119
            ),
            new ClosePathFillStroke(),
            new GRestore(),
            new SetGray(1.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new MoveTo(0.0, 0.0),
            new CurveTo(
                -3.513,
                0.0,
                -6.36,
                2.85,
                -6.36,
                6.363
            ),
            new CurveTo(
                -6.36,
                9.875,
                -3.513,
                12.724,
                0.0,
                12.724
            ),
            new CurveTo(
                3.514,
                12.724,
                6.363,
                9.875,
                6.363,
                6.363
            ),
            new CurveTo(
                6.363,
                2.85,
                3.514,
                0.0,
                0.0,
                0.0
            ),
            new ClosePathFillStroke()
        };

    /// <summary>
    /// Unlike the other builders, this one scales by 20 instead of translating, so its coordinates
    /// are fractions of a 20-unit box. The backing square Re(0.0625, 0.0625, 0.875, 0.875) covers
    /// 1.25 to 18.75 on both axes and is filled in whatever fill color the caller has set. Inside
    /// GSave, the fill turns white (RGB 1,1,1) for a box from (4, 6) to (16, 16) and a triangle
    /// below it with corners (10, 6), (7, 3) and (7, 6). After GRestore the color reverts. The two
    /// thin Re bars, 8 by 0.8 units at y 12 and 6 by 0.8 units at y 10, are queued together and
    /// painted by the single final Fill. No stroke operator appears in this list.
    /// </summary>
    private List<Operator> CreateCommentIcon() =>
        new()
        {
            new ConcatenateMatrix(
                20.0,
                0.0,
                0.0,
                20.0,
                0.0,
                0.0
            ),
            new Re(0.0625, 0.0625, 0.875, 0.875),
            new Fill(),
            new GSave(),
            new SetRGBColor(1.0, 1.0, 1.0),
            new Re(0.2, 0.3, 0.6, 0.5),
            new Fill(),
            new MoveTo(0.5, 0.3),
            new LineTo(0.35, 0.15),
            new LineTo(0.35, 0.3),
            new ClosePath(),
            new Fill(),
            new GRestore(),
            new Re(0.3, 0.6, 0.4, 0.04),
            new Re(0.3, 0.5, 0.3, 0.04),
            new Fill()
        };

    /// <summary>
    /// Declared internal static, so unlike the other builders it can be called without an instance.
    /// SetLineWidth runs before the GSave and survives the GRestore. The gray stroke, flatness,
    /// miter limit, cap and translation (12.1465, 10.5137) are set inside the GSave, so all of them
    /// are repeated after GRestore for the second part. The first part is a circle with a radius of
    /// about 9.86, centered at local (-2.146, -0.453), which is about (10.0, 10.06) absolute; it is
    /// filled and stroked. The second part, filled white, has two subpaths: a hooked outline that
    /// returns to (0,0), and a rounded blob below it from y -6.863 to -3.516. The second MoveTo
    /// starts the blob, and ClosePathFillStroke paints both subpaths at once.
    /// </summary>
    internal static List<Operator> CreateHelpIcon() =>
        new()
        {
            new SetLineWidth(0.59),
            new GSave(),
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                12.1465,
                10.5137
            ),
            new MoveTo(-2.146, 9.403),
            new CurveTo(
                -7.589,
                9.403,
                -12.001,
                4.99,
                -12.001,
                -0.453
            ),
            new CurveTo(
                -12.001,
                -5.895,
                -7.589,
                -10.309,
                -2.146,
                -10.309
            ),
            new CurveTo(
                3.296,
                -10.309,
                7.709,
                -5.895,
                7.709,
                -0.453
            ),
            new CurveTo(
                7.709,
                4.99,
                3.296,
                9.403,
                -2.146,
                9.403
            ),
            new ClosePath(),
            new FillStroke(),
            new GRestore(),
            new SetGray(1.0),
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                12.1465,
                10.5137
            ),
            new MoveTo(0.0, 0.0),
            new CurveTo(
                -0.682,
                -0.756,
                -0.958,
                -1.472,
                -0.938,
                -2.302
            ),
            new LineTo(-0.938, -2.632),
            new LineTo(-3.385, -2.632),
            new LineTo(-3.403, -2.154),
            new CurveTo(
                -3.459,
                -1.216,
                -3.147,
                -0.259,
                -2.316,
                0.716
            ),
            new CurveTo(
                -1.729,
                1.433,
                -1.251,
                2.022,
                -1.251,
                2.647
            ),
            new CurveTo(
                -1.251,
                3.291,
                -1.674,
                3.715,
                -2.594,
                3.751
            ),
            new CurveTo(
                -3.202,
                3.751,
                -3.937,
                3.531,
                -4.417,
                3.2
            ),
            new LineTo(-5.041, 5.205),
            new CurveTo(
                -4.361,
                5.591,
                -3.274,
                5.959,
                -1.968,
                5.959
            ),
            new CurveTo(
                0.46,
                5.959,
                1.563,
                4.616,
                1.563,
                3.089
            ),
            new CurveTo(
                1.563,
                1.691,
                0.699,
                0.771,
                0.0,
                0.0
            ),
            new MoveTo(-2.227, -6.863),
            new LineTo(-2.245, -6.863),
            new CurveTo(
                -3.202,
                -6.863,
                -3.864,
                -6.146,
                -3.864,
                -5.189
            ),
            new CurveTo(
                -3.864,
                -4.196,
                -3.182,
                -3.516,
                -2.227,
                -3.516
            ),
            new CurveTo(
                -1.233,
                -3.516,
                -0.589,
                -4.196,
                -0.57,
                -5.189
            ),
            new CurveTo(
                -0.57,
                -6.146,
                -1.233,
                -6.863,
                -2.227,
                -6.863
            ),
            new ClosePathFillStroke()
        };

    /// <summary>
    /// Draws a single triangle. Its apex at local (0,0) is placed at (8.5386, 19.8545) by the
    /// translation, near the top of the box. Its base corners (-8.39, -19.719) and (8.388, -19.719)
    /// land at about (0.1486, 0.1355) and (16.9266, 0.1355). ClosePath returns to the apex before
    /// ClosePathFillStroke fills the outline and strokes it at line width 0.59 in stroke gray 0.
    /// The fill uses the caller's current fill color, which this list does not set.
    /// </summary>
    private List<Operator> CreateInsertIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetLineWidth(0.59),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                8.5386,
                19.8545
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(-8.39, -19.719),
            new LineTo(8.388, -19.719),
            new ClosePath(),
            new ClosePathFillStroke()
        };

    /// <summary>
    /// Uses line width 0.58, where most builders use 0.59. It has three GSave/GRestore blocks, each
    /// with its own translation, so the offsets do not add up. The second block's (1.1909, 6.2949),
    /// for example, is measured from the caller's origin and not from the first block's (6.4995,
    /// 20.0). The first block is a triangle with its apex at (6.4995, 20.0) and its base at y
    /// 7.287; it is filled and stroked. The second and third blocks only Fill, with no stroke, in
    /// the caller's fill color. The second block has one outline that ends back at its start. The
    /// third has two closed subpaths, begun by separate MoveTo calls and handed to one Fill.
    /// </summary>
    private List<Operator> CreateNewParagraphIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetLineWidth(0.58),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                6.4995,
                20.0
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(-6.205, -12.713),
            new LineTo(6.205, -12.713),
            new ClosePath(),
            new ClosePathFillStroke(),
            new GRestore(),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                1.1909,
                6.2949
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(1.278, 0.0),
            new CurveTo(
                1.353,
                0.0,
                1.362,
                -0.02,
                1.391,
                -0.066
            ),
            new CurveTo(
                2.128,
                -1.363,
                3.78,
                -4.275,
                3.966,
                -4.713
            ),
            new LineTo(3.985, -4.713),
            new CurveTo(
                3.976,
                -4.453,
                3.957,
                -3.91,
                3.957,
                -3.137
            ),
            new LineTo(3.957, -0.076),
            new CurveTo(
                3.957,
                -0.02,
                3.976,
                0.0,
                4.041,
                0.0
            ),
            new LineTo(4.956, 0.0),
            new CurveTo(
                5.021,
                0.0,
                5.04,
                -0.029,
                5.04,
                -0.084
            ),
            new LineTo(5.04, -6.049),
            new CurveTo(
                5.04,
                -6.113,
                5.021,
                -6.133,
                4.947,
                -6.133
            ),
            new LineTo(3.695, -6.133),
            new CurveTo(
                3.621,
                -6.133,
                3.611,
                -6.113,
                3.574,
                -6.066
            ),
            new CurveTo(
                3.052,
                -4.955,
                1.353,
                -2.063,
                0.971,
                -1.186
            ),
            new LineTo(0.961, -1.186),
            new CurveTo(
                0.999,
                -1.68,
                0.999,
                -2.146,
                1.008,
                -3.025
            ),
            new LineTo(1.008, -6.049),
            new CurveTo(
                1.008,
                -6.104,
                0.989,
                -6.133,
                0.933,
                -6.133
            ),
            new LineTo(0.009, -6.133),
            new CurveTo(
                -0.046,
                -6.133,
                -0.075,
                -6.123,
                -0.075,
                -6.049
            ),
            new LineTo(-0.075, -0.066),
            new CurveTo(
                -0.075,
                -0.02,
                -0.056,
                0.0,
                0.0,
                0.0
            ),
            new Fill(),
            new GRestore(),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                9.1367,
                3.0273
            ),
            new MoveTo(0.0, 0.0),
            new CurveTo(
                0.075,
                0.0,
                0.215,
                -0.008,
                0.645,
                -0.008
            ),
            new CurveTo(
                1.4,
                -0.008,
                2.119,
                0.281,
                2.119,
                1.213
            ),
            new CurveTo(
                2.119,
                1.969,
                1.633,
                2.381,
                0.737,
                2.381
            ),
            new CurveTo(
                0.354,
                2.381,
                0.075,
                2.371,
                0.0,
                2.361
            ),
            new ClosePath(),
            new MoveTo(-1.146, 3.201),
            new CurveTo(
                -1.146,
                3.238,
                -1.129,
                3.268,
                -1.082,
                3.268
            ),
            new CurveTo(
                -0.709,
                3.275,
                0.02,
                3.285,
                0.729,
                3.285
            ),
            new CurveTo(
                2.613,
                3.285,
                3.248,
                2.314,
                3.258,
                1.232
            ),
            new CurveTo(
                3.258,
                -0.27,
                2.007,
                -0.914,
                0.607,
                -0.914
            ),
            new CurveTo(
                0.327,
                -0.914,
                0.057,
                -0.914,
                0.0,
                -0.904
            ),
            new LineTo(0.0, -2.789),
            new CurveTo(
                0.0,
                -2.836,
                -0.019,
                -2.865,
                -0.074,
                -2.865
            ),
            new LineTo(-1.082, -2.865),
            new CurveTo(
                -1.119,
                -2.865,
                -1.146,
                -2.846,
                -1.146,
                -2.799
            ),
            new ClosePath(),
            new Fill(),
            new GRestore()
        };

    /// <summary>
    /// Uses line width 0.61. The first GSave block traces a rectangle with rounded corners of
    /// radius about 0.784. With the translation (16.959, 1.3672), it spans x 1.263 to 16.959 and y
    /// 0.5822 to 19.4182, and it is filled and stroked. Each of the four further blocks translates
    /// to its own start point and strokes, without filling, a horizontal segment 9.418 long. The
    /// start heights 13.9243, 11.2207, 8.5176 and 5.8135 are about 2.70 apart. Each segment sits in
    /// its own GSave/GRestore, so its translation is undone before the next one applies; otherwise
    /// the offsets would accumulate and push the lines outside the box.
    /// </summary>
    private List<Operator> CreateNoteIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetLineWidth(0.61),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                16.959,
                1.3672
            ),
            new MoveTo(0.0, 0.0),
            new CurveTo(
                0.0,
                -0.434,
                -0.352,
                -0.785,
                -0.784,
                -0.785
            ),
            new LineTo(-14.911, -0.785),
            new CurveTo(
                -15.345,
                -0.785,
                -15.696,
                -0.434,
                -15.696,
                0.0
            ),
            new LineTo(-15.696, 17.266),
            new CurveTo(
                -15.696,
                17.699,
                -15.345,
                18.051,
                -14.911,
                18.051
            ),
            new LineTo(-0.784, 18.051),
            new CurveTo(
                -0.352,
                18.051,
                0.0,
                17.699,
                0.0,
                17.266
            ),
            new ClosePath(),
            new ClosePathFillStroke(),
            new GRestore(),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                4.4023,
                13.9243
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(9.418, 0.0),
            new Stroke(),
            new GRestore(),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                4.4019,
                11.2207
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(9.418, 0.0),
            new Stroke(),
            new GRestore(),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                4.4023,
                8.5176
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(9.418, 0.0),
            new Stroke(),
            new GRestore(),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                4.4023,
                5.8135
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(9.418, 0.0),
            new Stroke(),
            new GRestore()
        };

    /// <summary>
    /// The glyph outline is traced inside a GSave/GRestore under the translation (11.6787, 2.6582).
    /// That translation is therefore gone before the circle's own translation (19.6973, 10.0005) is
    /// applied. The glyph reaches from y 0 to 14.475 locally (2.66 to 17.13 absolute) and is filled
    /// and stroked. After the restore, a circle with a radius of about 9.66 is traced with four
    /// quarter-turn curves and closed. Its center is local (-9.663, 0), about (10.03, 10.0)
    /// absolute. It ends with Stroke rather than a fill, so only its outline is painted and the
    /// glyph inside stays visible. The second translation is not wrapped in GSave, so it remains in
    /// effect when the list ends.
    /// </summary>
    private List<Operator> CreateParagraphIcon() =>
        new()
        {
            new SetFlat(0.0),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new SetGrayStroke(0.0),
            new SetLineWidth(0.59),
            new GSave(),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                11.6787,
                2.6582
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(-1.141, 0.0),
            new CurveTo(
                -1.227,
                0.0,
                -1.244,
                0.052,
                -1.227,
                0.139
            ),
            new CurveTo(
                -0.656,
                1.157,
                -0.52,
                2.505,
                -0.52,
                3.317
            ),
            new LineTo(-0.52, 3.594),
            new CurveTo(
                -2.833,
                3.783,
                -5.441,
                4.838,
                -5.441,
                8.309
            ),
            new CurveTo(
                -5.441,
                10.778,
                -3.714,
                12.626,
                -0.57,
                13.024
            ),
            new CurveTo(
                -0.535,
                13.508,
                -0.381,
                14.129,
                -0.242,
                14.389
            ),
            new CurveTo(
                -0.207,
                14.44,
                -0.174,
                14.475,
                -0.104,
                14.475
            ),
            new LineTo(1.088, 14.475),
            new CurveTo(
                1.156,
                14.475,
                1.191,
                14.458,
                1.175,
                14.372
            ),
            new CurveTo(
                1.105,
                14.095,
                0.881,
                13.127,
                0.881,
                12.402
            ),
            new CurveTo(
                0.881,
                9.431,
                0.932,
                7.324,
                0.95,
                4.06
            ),
            new CurveTo(
                0.95,
                2.298,
                0.708,
                0.813,
                0.189,
                0.07
            ),
            new CurveTo(
                0.155,
                0.034,
                0.103,
                0.0,
                0.0,
                0.0
            ),
            new ClosePathFillStroke(),
            new GRestore(),
            new SetGray(1.0),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                19.6973,
                10.0005
            ),
            new MoveTo(0.0, 0.0),
            new CurveTo(
                0.0,
                -5.336,
                -4.326,
                -9.662,
                -9.663,
                -9.662
            ),
            new CurveTo(
                -14.998,
                -9.662,
                -19.324,
                -5.336,
                -19.324,
                0.0
            ),
            new CurveTo(
                -19.324,
                5.335,
                -14.998,
                9.662,
                -9.663,
                9.662
            ),
            new CurveTo(
                -4.326,
                9.662,
                0.0,
                5.335,
                0.0,
                0.0
            ),
            new ClosePath(),
            new Stroke()
        };

    /// <summary>
    /// Draws a ten-point closed polygon that starts at the top point, local (0,0), which the
    /// translation places at (9.999, 18.8838). The points alternate between outer tips, such as
    /// (9.867, -7.168) and (6.099, -18.768), and inner corners, such as (3.051, -6.178) and (0.0,
    /// -15.562). The lowest tips, at y -18.768, land at about 0.1158 absolute, and the side tips
    /// span x 0.133 to 19.866. ClosePathFillStroke joins the last corner (-3.048, -6.178) back to
    /// the top point, then fills and strokes the shape.
    /// </summary>
    private List<Operator> CreateStarIcon() =>
        new()
        {
            new SetGrayStroke(0.0),
            new SetFlat(0.0),
            new SetLineWidth(0.59),
            new SetMiterLimit(4.0),
            new SetLineCap(Operators.LineCap.ButtCap),
            new ConcatenateMatrix(
                1.0,
                0.0,
                0.0,
                1.0,
                9.999,
                18.8838
            ),
            new MoveTo(0.0, 0.0),
            new LineTo(3.051, -6.178),
            new LineTo(9.867, -7.168),
            new LineTo(4.934, -11.978),
            new LineTo(6.099, -18.768),
            new LineTo(0.0, -15.562),
            new LineTo(-6.097, -18.768),
            new LineTo(-4.933, -11.978),
            new LineTo(-9.866, -7.168),
            new LineTo(-3.048, -6.178),
            new ClosePathFillStroke()
        };
}
