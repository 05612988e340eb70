/*
 * Holds several unrelated internal helpers. KeyAgreementMath clamps 32-byte scalars and runs a
 * ladder-style scalar multiplication over FieldMath limb arrays; its shared-secret and public-key
 * methods call ScalarMult and ScalarBaseMult. PositionedItemList scales sizes and keeps running
 * totals. RightArrowBuilder turns one set of adjustment values into fill and outline paths,
 * text-content bounds and a four-point outline, for arrows pointing right or left. FieldNames
 * builds a fixed tree of ObjectIdentifier values from one root.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;

/// <summary>
/// Pairs two strings that are set once in the constructor and read directly through the fields.
/// </summary>
internal sealed class SheetNameEntry {

    internal string LeftText;

    internal string RightText;
    internal SheetNameEntry(string leftText, string rightText)
    {
        LeftText = leftText;
        RightText = rightText;
    }
}
internal static class KeyAgreementMath {

    /// <summary>
    /// ScalarMult writes all 32 bytes at resultOffset before the check, so the result buffer is
    /// filled even when false is returned; the return value is the negation of ArrayCopier.acro
    /// over those 32 bytes.
    /// </summary>
    public static bool TryComputeSharedSecret(byte[] privateKey, int privateOffset, byte[] publicKey, int publicOffset, byte[] result, int resultOffset)
    {
        ScalarMult(privateKey, privateOffset, publicKey, publicOffset, result, resultOffset);
        return !ArrayCopier.acro(result, resultOffset, 32);
    }

    /// <summary>
    /// Modifies the caller's array in place: the low three bits of byte 0 and the top bit of byte
    /// 31 are cleared, and the next bit of byte 31 is set. For example, 0xFF in both bytes becomes
    /// 0xF8 and 0x7F.
    /// </summary>
    public static void ClampScalar(byte[] scalar)
    {
        if (scalar == null) {
            throw new System.ArgumentNullException(StringTable.xjd(-301830384));
        }
        if (scalar.Length != 32) {
            throw new System.ArgumentException(StringTable.xjd(-301284531));
        }
        scalar[0] &= 248;
        scalar[31] &= 127;
        scalar[31] |= 64;
    }

    /// <summary>
    /// Reads the 32 bytes as eight 32-bit words, one word per 4-byte step from offset. It then
    /// applies the same masks as ClampScalar at word level, so callers need not clamp first:
    /// 4294967288 clears bits 0 to 2, 2147483647 clears bit 255 and 1073741824 sets bit 254.
    /// </summary>
    private static void DecodeScalar(byte[] scalar, int offset, uint[] words)
    {
        for (int index = 0; index < 8; index++) {
            words[index] = FieldMath.blmc(scalar, offset + index * 4);
        }
        words[0] &= 4294967288u;
        words[7] &= 2147483647u;
        words[7] |= 1073741824u;
    }

    /// <summary>
    /// Checks both arguments and the length before drawing any random bytes, then clamps the fresh
    /// bytes so the result always has the fixed bit pattern that DecodeScalar would also impose.
    /// </summary>
    public static void GenerateRandomScalar(RandomSource3 random, byte[] scalar)
    {
        if (random == null) {
            throw new System.ArgumentNullException(StringTable.xjd(-301830387));
        }
        if (scalar == null) {
            throw new System.ArgumentNullException(StringTable.xjd(-301830278));
        }
        if (scalar.Length != 32) {
            throw new System.ArgumentException(StringTable.xjd(-301284531));
        }
        random.NextBytes(scalar);
        ClampScalar(scalar);
    }

    public static void ComputePublicKey(byte[] scalar, int scalarOffset, byte[] result, int resultOffset)
    {
        ScalarBaseMult(scalar, scalarOffset, result, resultOffset);
    }

    /// <summary>
    /// Updates x and z in place using two scratch limb arrays. ScalarMult runs it three times after
    /// the main loop to handle the low scalar bits that the loop never reads.
    /// </summary>
    private static void DoublePoint(int[] x, int[] z)
    {
        int[] sum = FieldMath.blmc();
        int[] difference = FieldMath.blmc();
        FieldMath.blmc(x, z, sum, difference);
        FieldMath.blml(sum, sum);
        FieldMath.blml(difference, difference);
        FieldMath.blmd(sum, difference, x);
        FieldMath.blmf(sum, difference, sum);
        FieldMath.blmc(sum, 121666, z);
        FieldMath.blmc(z, difference, z);
        FieldMath.blmd(z, sum, z);
    }

    public static void Initialize()
    {
        CryptoConstants.azsp();
    }

    /// <summary>
    /// Each of the three buffers is passed to ArrayCopier.acsd with length 32 before any
    /// arithmetic. The scalar is copied into words, so the caller's bytes are not clamped in place.
    /// </summary>
    public static void ScalarMult(byte[] scalar, int scalarOffset, byte[] point, int pointOffset, byte[] result, int resultOffset)
    {
        ArrayCopier.acsd<byte>(scalar, scalarOffset, 32);
        ArrayCopier.acsd<byte>(point, pointOffset, 32);
        ArrayCopier.acsd<byte>(result, resultOffset, 32);

        uint[] scalarWords = new uint[8];
        DecodeScalar(scalar, scalarOffset, scalarWords);

        // u keeps the decoded input point for the whole ladder; it is used again in every
        // iteration.
        int[] u = FieldMath.blmc();
        FieldMath.blme(point, pointOffset, u, 0);

        int[] x2 = FieldMath.blmc();
        FieldMath.blmc(u, 0, x2, 0);

        // The two working pairs start as (u, 1) and (1, 0), with swap set to 1 so that the first
        // swap decision also covers bit 254, which clamping always sets.
        int[] z2 = FieldMath.blmc();
        z2[0] = 1;

        int[] x3 = FieldMath.blmc();
        x3[0] = 1;

        int[] z3 = FieldMath.blmc();
        int[] t1 = FieldMath.blmc();
        int[] t2 = FieldMath.blmc();

        // bitIndex is decremented before each bit is read, so the loop reads bits 253 down to 2,
        // which is 252 iterations. Bits 0 to 2 are always zero after clamping, and the three later
        // doublings handle them.
        int bitIndex = 254;
        int swap = 1;
        do {
            FieldMath.blmc(x3, z3, t1, x3);
            FieldMath.blmc(x2, z2, z3, x2);
            FieldMath.blmd(t1, x2, t1);
            FieldMath.blmd(x3, z3, x3);
            FieldMath.blml(z3, z3);
            FieldMath.blml(x2, x2);
            FieldMath.blmf(z3, x2, t2);
            FieldMath.blmc(t2, 121666, z2);
            FieldMath.blmc(z2, x2, z2);
            FieldMath.blmd(z2, t2, z2);
            FieldMath.blmd(x2, z3, x2);
            FieldMath.blmc(t1, x3, x3, z3);
            FieldMath.blml(x3, x3);
            FieldMath.blml(z3, z3);
            FieldMath.blmd(z3, u, z3);
            bitIndex--;
            // Locates the bit inside the word array: for bitIndex 200, word is 6 and shift is 8.
            int word = bitIndex >> 5;
            int shift = bitIndex & 31;
            int bit = (int)(scalarWords[word] >> shift) & 1;
            // swap becomes nonzero only when this bit differs from the previous one. That value is
            // passed to the two FieldMath.blmc calls on the (x2, x3) and (z2, z3) pairs. The
            // current bit is then kept for the next comparison.
            swap ^= bit;
            FieldMath.blmc(swap, x2, x3);
            FieldMath.blmc(swap, z2, z3);
            swap = bit;
        } while (bitIndex >= 3);

        // One doubling for each of the three cleared low bits.
        for (int round = 0; round < 3; round++) {
            DoublePoint(x2, z2);
        }

        // Combines x2 with a value derived from z2 into one coordinate, then serializes it into
        // the 32 result bytes.
        FieldMath.blme(z2, z2);
        FieldMath.blmd(x2, z2, x2);
        FieldMath.blme(x2);
        FieldMath.blmc(x2, result, resultOffset);
    }

    /// <summary>
    /// Does not run the ladder. CryptoConstants.azsp fills y and z from the scalar, and those
    /// values are then combined and encoded into 32 bytes at resultOffset, following the same final
    /// pattern as ScalarMult.
    /// </summary>
    public static void ScalarBaseMult(byte[] scalar, int scalarOffset, byte[] result, int resultOffset)
    {
        ArrayCopier.acsd<byte>(scalar, scalarOffset, 32);
        ArrayCopier.acsd<byte>(result, resultOffset, 32);
        int[] y = FieldMath.blmc();
        int[] z = FieldMath.blmc();
        CryptoConstants.azsp(scalar, scalarOffset, y, z);
        FieldMath.blmc(z, y, y, z);
        FieldMath.blme(z, z);
        FieldMath.blmd(y, z, y);
        FieldMath.blme(y);
        FieldMath.blmc(y, result, resultOffset);
    }
}
/// <summary>
/// Sizes are scaled and converted when they are added, not when they are read. Each BorderInfo
/// stores its own converted size and the running totals, which include that item.
/// </summary>
internal sealed class PositionedItemList {
    private int totalWidth;
    private int totalHeight;
    private readonly System.Collections.ArrayList items;
    private readonly float scale;
    public PositionedItemList(float scale)
    {
        items = new System.Collections.ArrayList();
        this.scale = scale;
    }

    /// <summary>
    /// An out-of-range index returns null instead of throwing, so callers must check for null.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public BorderInfo this[int index] {
        get {
            if (index < 0 || index >= items.Count) {
                return null;
            }
            return (BorderInfo)items[index];
        }
    }

    /// <summary>
    /// The int sizes are multiplied by the float scale before conversion. Example: if the converted
    /// widths are 100 and then 50, the second item gets width 50 and running width 150.
    /// </summary>
    public void AddItem(int width, int height, bool first, bool second)
    {
        int scaledWidth = UnitConverter2.PointsToTwipsRounded((double)(width * scale));
        int scaledHeight = UnitConverter2.PointsToTwipsRounded((double)(height * scale));
        totalWidth += scaledWidth;
        totalHeight += scaledHeight;
        BorderInfo item = new BorderInfo(scaledWidth, scaledHeight, totalWidth, totalHeight, first, second);
        items.Add(item);
    }

    public int GetItemCount()
    {
        return items.Count;
    }
}
internal sealed class RightArrowBuilder : ShapeBase {

    internal RightArrowBuilder(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
    {
    }

    /// <summary>
    /// Two adjustment values give the shaft thickness (first) and the head start (second); the
    /// default for both is 50000. Example with adjustScale 100000 and 200x100 bounds: shaftHeight
    /// is 100*0.5=50, ratio is 2, and headStart is 200*(1-50000/200000)=150. A shape narrower than
    /// it is tall uses ratio 1.
    /// </summary>
    internal static System.Drawing.Drawing2D.GraphicsPath CreateArrowPath(ShapeObject shape, System.Drawing.RectangleF bounds, bool forFill)
    {
        float adjustScale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        float shaftHeight = 1f;
        float headStart = 1f;
        System.Drawing.PointF[] points = new System.Drawing.PointF[7];
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        float ratio = bounds.Width / bounds.Height;
        if (shape.GetFrame() != null) {
            if (shape.GetFrame().buyr.Count > 1) {
                shaftHeight = bounds.Height * System.Convert.ToSingle(shape.GetFrame().buyr[0]) / adjustScale;
                if (bounds.Width < bounds.Height) {
                    ratio = 1f;
                }
                headStart = bounds.Width * (1f - System.Convert.ToSingle(shape.GetFrame().buyr[1]) / (adjustScale * ratio));
            }
            else {
                shaftHeight = bounds.Height * (50000f / adjustScale);
                if (bounds.Width < bounds.Height) {
                    ratio = 1f;
                }
                headStart = bounds.Width * (1f - 50000f / (adjustScale * ratio));
            }
        }
        else {
            shaftHeight = bounds.Height * (50000f / adjustScale);
            if (bounds.Width < bounds.Height) {
                ratio = 1f;
            }
            headStart = bounds.Width * (1f - 50000f / (adjustScale * ratio));
        }
        // A zero-thickness shaft with no head has nothing to fill, so fill requests get null.
        // Outline requests instead get open strokes: a midline from the left edge to the right
        // edge, a full-height line on the right edge, and a repeat of its lower half. This path is
        // never closed or transformed.
        if (shaftHeight <= 0f && headStart == bounds.Width) {
            if (forFill) {
                return null;
            }
            points[0] = new System.Drawing.PointF(bounds.X, bounds.Height / 2f + bounds.Y);
            points[1] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Y);
            points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
            points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
            path.AddLine(points[0], points[2]);
            path.AddLine(points[1], points[3]);
            path.AddLine(points[2], points[3]);
            return path;
        }
        else if (headStart <= 0f) {
            bool tipLeft = shape.xau == 3 || shape.xau == 4;
            points[0] = new System.Drawing.PointF(tipLeft ? bounds.Width + bounds.X : bounds.X, bounds.Y);
            points[1] = new System.Drawing.PointF(tipLeft ? bounds.X : bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
            points[2] = new System.Drawing.PointF(tipLeft ? bounds.Width + bounds.X : bounds.X, bounds.Height + bounds.Y);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[0]);
            return path;
        }
        else {
            int direction = shape.xau;
            // Directions 1 and 2 trace seven points clockwise, from the shaft's top-left corner to
            // the tip on the right edge and back along the bottom of the shaft. Directions 3 and 4
            // mirror the shape with the tip on the left, measuring headStart from the right edge.
            if (direction == 1 || direction == 2) {
                points[0] = new System.Drawing.PointF(bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
                points[1] = new System.Drawing.PointF(headStart + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
                points[2] = new System.Drawing.PointF(headStart + bounds.X, bounds.Y);
                points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
                points[4] = new System.Drawing.PointF(headStart + bounds.X, bounds.Height + bounds.Y);
                points[5] = new System.Drawing.PointF(headStart + bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
                points[6] = new System.Drawing.PointF(bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
            }
            else if (direction == 3 || direction == 4) {
                points[0] = new System.Drawing.PointF(bounds.X, bounds.Height / 2f + bounds.Y);
                points[1] = new System.Drawing.PointF(bounds.Width - headStart + bounds.X, bounds.Y);
                points[2] = new System.Drawing.PointF(bounds.Width - headStart + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
                points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
                points[4] = new System.Drawing.PointF(bounds.Width + bounds.X, (bounds.Height - shaftHeight) / 2f + shaftHeight + bounds.Y);
                points[5] = new System.Drawing.PointF(bounds.Width - headStart + bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
                points[6] = new System.Drawing.PointF(bounds.Width - headStart + bounds.X, bounds.Height + bounds.Y);
            }
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[5]);
            path.AddLine(points[5], points[6]);
            path.AddLine(points[6], points[0]);
            path.CloseFigure();
            // Only this full-arrow branch applies the shape's transform; the degenerate paths
            // above are returned untransformed.
            if (shape.xbn != null && shape.xbn.bdpj != null) {
                path.Transform(shape.xbn.bdpj);
            }
            return path;
        }
    }

    /// <summary>
    /// Repeats the shaft and head calculation from CreateArrowPath, using the context rectangle and
    /// ShapeScale, and places it at bucg and buch. Only direction 1 computes bounds. For any other
    /// direction, the incoming bounds are returned unchanged.
    /// </summary>
    internal override System.Drawing.RectangleF GetContentBounds(System.Drawing.RectangleF bounds)
    {
        float shaftHeight = 1f;
        float headStart = 1f;
        float left = bucg;
        float top = buch;
        System.Drawing.PointF[] points = new System.Drawing.PointF[7];
        float ratio = base.RenderContext2.GetRectangle().Width / base.RenderContext2.GetRectangle().Height;
        if (base.RenderContext2.GetFrame() != null) {
            if (base.RenderContext2.GetFrame().buyr.Count > 1) {
                shaftHeight = base.RenderContext2.GetRectangle().Height * System.Convert.ToSingle(base.RenderContext2.GetFrame().buyr[0]) / ShapeScale;
                if (base.RenderContext2.GetRectangle().Width < base.RenderContext2.GetRectangle().Height) {
                    ratio = 1f;
                }
                headStart = base.RenderContext2.GetRectangle().Width * (1f - System.Convert.ToSingle(base.RenderContext2.GetFrame().buyr[1]) / (ShapeScale * ratio));
            }
            else {
                shaftHeight = base.RenderContext2.GetRectangle().Height * (50000f / ShapeScale);
                if (base.RenderContext2.GetRectangle().Width < base.RenderContext2.GetRectangle().Height) {
                    ratio = 1f;
                }
                headStart = base.RenderContext2.GetRectangle().Width * (1f - 50000f / (ShapeScale * ratio));
            }
        }
        else {
            shaftHeight = base.RenderContext2.GetRectangle().Height * (50000f / ShapeScale);
            if (base.RenderContext2.GetRectangle().Width < base.RenderContext2.GetRectangle().Height) {
                ratio = 1f;
            }
            headStart = base.RenderContext2.GetRectangle().Width * (1f - 50000f / (ShapeScale * ratio));
        }
        System.Drawing.RectangleF area = new System.Drawing.RectangleF(left, top, base.RenderContext2.GetRectangle().Width, base.RenderContext2.GetRectangle().Height);
        // Both degenerate cases give empty bounds. The second case needs both values at or below
        // zero, which is a narrower condition than the triangle case in CreateArrowPath.
        if (shaftHeight <= 0f && headStart == area.Width) {
            return System.Drawing.RectangleF.Empty;
        }
        else if (shaftHeight <= 0f && headStart <= 0f) {
            return System.Drawing.RectangleF.Empty;
        }
        else {
            int direction = base.RenderContext2.xau;
            switch (direction) {
                case 1:
                    points[0] = new System.Drawing.PointF(area.X, (area.Height - shaftHeight) / 2f + area.Y);
                    points[1] = new System.Drawing.PointF(headStart + area.X, (area.Height - shaftHeight) / 2f + area.Y);
                    points[2] = new System.Drawing.PointF(headStart + area.X, area.Y);
                    points[3] = new System.Drawing.PointF(area.Width + area.X, area.Height / 2f + area.Y);
                    points[6] = new System.Drawing.PointF(area.X, area.Height - (area.Height - shaftHeight) / 2f + area.Y);
                    // Uses similar triangles to find how far along the upper head edge it reaches
                    // the top of the shaft. Example: 200x100 area, shaft 50, headStart 150:
                    // (25/50)*50=25, so the result is 175 wide and 50 tall, covering the shaft
                    // plus that part of the head.
                    float headOverlap = (points[1].Y - points[2].Y) * (points[3].X - points[1].X) / (points[3].Y - points[2].Y);
                    bounds.X = points[0].X;
                    bounds.Y = points[0].Y;
                    bounds.Width = points[1].X - points[0].X + headOverlap;
                    bounds.Height = points[6].Y - points[0].Y;
                    break;
            }
            return bounds;
        }
    }

    /// <summary>
    /// All drawing happens between GraphicsCanvas.Save and RestoreState, so the antialiasing
    /// setting does not leak to later shapes. Fill and outline are drawn separately, each with its
    /// own freshly built path, and the outline is drawn on top.
    /// </summary>
    internal override void Draw()
    {
        float left = bucg;
        float top = buch;
        System.Drawing.RectangleF rectangle = RenderContext2.GetRectangle();
        float width = rectangle.Width;
        rectangle = RenderContext2.GetRectangle();
        System.Drawing.RectangleF area = new System.Drawing.RectangleF(left, top, width, rectangle.Height);
        System.Drawing.Drawing2D.GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        if (!RenderContext2.GetLeftHandle().aqmb()) {
            System.Drawing.Drawing2D.GraphicsPath fillPath = CreateArrowPath(RenderContext2, area, true);
            if (fillPath != null) {
                bool rotateFill = false;
                // When bucn is set and the fill is a gradient whose tgv check is false, the
                // gradient angle is temporarily reduced by the shape rotation. The original angle
                // is restored right after filling, so the shape's stored fill is left unchanged.
                if (!RenderContext2.GetLeftHandle().aqmb() && RenderContext2.GetLeftHandle().aqmd().azfr() == FillKind3.Gradient && !RenderContext2.GetLeftHandle().aqmd().azfq().tgv()) {
                    rotateFill = true;
                }
                float originalAngle = RenderContext2.GetLeftHandle().aqmd().azfq().tgx();
                if (bucn & rotateFill) {
                    AngleSetting angle = RenderContext2.GetLeftHandle().aqmd().azfq();
                    angle.tgu(angle.tgx() - RenderContext2.GetRotation());
                }
                System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), fillPath);
                GraphicsCanvas.FillPath(brush, fillPath);
                brush.Dispose();
                fillPath.Dispose();
                if (bucn & rotateFill) {
                    RenderContext2.GetLeftHandle().aqmd().azfq().tgu(originalAngle);
                }
            }
        }
        if (!RenderContext2.GetRightHandle().bera()) {
            // Called with forFill false, CreateArrowPath returns a path on every branch, so no
            // null check is needed here.
            System.Drawing.Drawing2D.GraphicsPath outlinePath = CreateArrowPath(RenderContext2, area, false);
            LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
            GraphicsCanvas.DrawPath(pen, outlinePath);
            outlinePath.Dispose();
        }
        Aspose.Cells.Hyperlink hyperlink = RenderContext2.shape.Hyperlink;
        if (hyperlink != null && hyperlink.Address != null && RenderContext2.xax) {
            GraphicsCanvas.Annotate(RenderContext2.GetRectangle(), hyperlink.Address);
        }
        // lef runs before the graphics state is restored, so it still sees the saved antialiasing
        // settings.
        lef();
        GraphicsCanvas.RestoreState(state);
    }

    /// <summary>
    /// With no children, clipped vertical overflow and non-centered alignment, the bounds stay in
    /// place and negative sizes are raised to 0.001. Otherwise the box is resized to height while
    /// keeping its vertical center: Y 40, height 20, target 60 gives offset 20, so the new Y is 20
    /// and the height is 60.
    /// </summary>
    internal override System.Drawing.RectangleF AdjustTextBounds(System.Drawing.RectangleF bounds, int height)
    {
        if (RenderContext2.GetChildren().Count == 0 && RenderContext2.shape.TextVerticalOverflow == Aspose.Cells.Drawing.Texts.TextOverflowType.Clip && RenderContext2.GetVerticalAlignment() != Aspose.Cells.TextAlignmentType.Center) {
            if (bounds.Width < 0f) {
                bounds.Width = 0.001f;
            }
            if (bounds.Height < 0f) {
                bounds.Height = 0.001f;
            }
        }
        else {
            float offset = (height - bounds.Height) / 2f;
            bounds = new System.Drawing.RectangleF(bounds.X, bounds.Y - offset, bounds.Width, (float)height);
        }
        return bounds;
    }

    /// <summary>
    /// Returns four points: head base top, left middle, head base bottom, and the tip at the right
    /// middle. The head length is a fraction of the smaller side, 0.5 by default, or the second
    /// adjust value when at least two are present. Example: 100x40 bounds give a head length of 20,
    /// so the head starts at x=80.
    /// </summary>
    internal static System.Drawing.PointF[] CreateArrowPoints(System.Drawing.RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
    {
        float left = bounds.X;
        float top = bounds.Y;
        float right = bounds.X + bounds.Width;
        float bottom = bounds.Y + bounds.Height;
        float middleY = top + bounds.Height / 2f;
        float width = bounds.Width;
        float height = bounds.Height;
        float headLength = System.Math.Min(width, height) * 0.5f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1) {
            headLength = System.Math.Min(width, height) * (float)geometry.ShapeAdjustValues[1].Value;
        }
        return new System.Drawing.PointF[]{
            new System.Drawing.PointF(right - headLength, top),
            new System.Drawing.PointF(left, middleY),
            new System.Drawing.PointF(right - headLength, bottom),
            new System.Drawing.PointF(right, middleY)
        };
    }
}
/// <summary>
/// Abstract, with a protected constructor, so it cannot be instantiated. It only holds static
/// identifiers.
/// </summary>
internal abstract class FieldNames {

    public static readonly ObjectIdentifier RootName = new ObjectIdentifier(StringTable.xjd(-301741467));

    /// <summary>
    /// The child identifiers depend on RootName being initialized first, which the declaration
    /// order guarantees for static field initializers.
    /// </summary>
    public static readonly ObjectIdentifier FirstChildName = RootName.ausj(StringTable.xjd(-301362082));

    public static readonly ObjectIdentifier SecondChildName = RootName.ausj(StringTable.xjd(-301377800));

    public static readonly ObjectIdentifier ThirdChildName = RootName.ausj(StringTable.xjd(-301262335));

    public static readonly ObjectIdentifier FourthChildName = RootName.ausj(StringTable.xjd(-301293011));

    public static readonly ObjectIdentifier FifthChildName = RootName.ausj(StringTable.xjd(-300956103));
    protected FieldNames()
    {
    }
}
