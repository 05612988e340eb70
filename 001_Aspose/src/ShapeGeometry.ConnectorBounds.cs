internal partial struct ShapeGeometry {
    /// <summary>
    /// Computes the box a curved connector covers on the page. The box is built from two parts. The
    /// first is the bounds of the connector's first outline path, grown by half the line width. The
    /// second is the box returned by GetArrowOutline. The four corners of each are handed to
    /// GetPointsBounds. A 10 by 20 frame with line width 2 becomes 12 by 22, starting one unit
    /// further up and left.
    /// </summary>
    internal static System.Drawing.RectangleF GetConnectorBounds(ShapeOptions2 options) {
        System.Drawing.PointF[] corners;
        System.Drawing.RectangleF rect;
        System.Drawing.Drawing2D.GraphicsPath[] paths = null;
        rect = options.GetRectangle();
        float left = rect.X;
        rect = options.GetRectangle();
        float top = rect.Y;
        rect = options.GetRectangle();
        float width = rect.Width;
        rect = options.GetRectangle();
        System.Drawing.RectangleF frame = new System.Drawing.RectangleF(left, top, width, rect.Height);
        // Only the plain, 2, and 4 curved connector types build a path here. CurvedConnector5 and
        // every other type leave paths null and fall back to the options rectangle.
        Aspose.Cells.Drawing.AutoShapeType shapeType = options.GetAutoShapeType();
        switch (shapeType) {
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
            paths = ShapeRenderer7.CreateOutlinePaths(options, frame);
            break;
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
            paths = CurvedConnector2Builder.BuildPaths(options, frame);
            break;
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
            paths = CurvedShapeRenderer.BuildOutlinePaths(options, frame);
            break;
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
            break;
        }
        System.Drawing.RectangleF bounds;
        // Only the first path of the returned array is measured. An empty array is handled the
        // same way as null.
        if (paths != null && paths.Length != 0) {
            bounds = RectangleHelper.GetBounds(paths[0]);
        } else {
            rect = options.GetRectangle();
            float fallbackLeft = rect.X;
            rect = options.GetRectangle();
            float fallbackTop = rect.Y;
            rect = options.GetRectangle();
            float fallbackWidth = rect.Width;
            rect = options.GetRectangle();
            bounds = new System.Drawing.RectangleF(fallbackLeft, fallbackTop, fallbackWidth, rect.Height);
        }
        // Half the line width is added on each side because the stroke is centred on the path. A
        // 100 wide path drawn with a 3 wide line grows by 1.5 per side to 103.
        bounds.Inflate(options.GetRightHandle().GetLineWidth() / 2f, options.GetRightHandle().GetLineWidth() / 2f);
        System.Drawing.RectangleF arrowBounds = GetArrowOutline(options);
        corners = new System.Drawing.PointF[8];
        corners[0] = new System.Drawing.PointF(bounds.Left, bounds.Top);
        corners[1] = new System.Drawing.PointF(bounds.Right, bounds.Top);
        corners[2] = new System.Drawing.PointF(bounds.Left, bounds.Bottom);
        corners[3] = new System.Drawing.PointF(bounds.Right, bounds.Bottom);
        // A plain curved connector that is taller than wide and has a shape width below 1 skips
        // the arrow box. All four arrow slots repeat the bottom right corner, so only the stroked
        // outline counts.
        if (options.GetAutoShapeType() == Aspose.Cells.Drawing.AutoShapeType.CurvedConnector && options.GetWidth() < options.GetHeight() && options.shape.Width < 1) {
            corners[4] = corners[3];
            corners[5] = corners[3];
            corners[6] = corners[3];
            corners[7] = corners[3];
        } else {
            corners[4] = new System.Drawing.PointF(arrowBounds.Left, arrowBounds.Top);
            corners[5] = new System.Drawing.PointF(arrowBounds.Right, arrowBounds.Top);
            corners[6] = new System.Drawing.PointF(arrowBounds.Left, arrowBounds.Bottom);
            corners[7] = new System.Drawing.PointF(arrowBounds.Right, arrowBounds.Bottom);
        }
        return GetPointsBounds(corners);
    }
    /// <summary>
    /// Treats ElbowConnector, and any type whose integer value lies in 37 through 40 inclusive, as
    /// the same family. The range check relies on the enum's numeric order.
    /// </summary>
    private static bool IsElbowConnector(ShapeObject shapeObject) {
        Aspose.Cells.Drawing.AutoShapeType shapeType = shapeObject.GetAutoShapeType();
        int typeCode = (int)shapeType;
        if (shapeType == Aspose.Cells.Drawing.AutoShapeType.ElbowConnector || (typeCode >= 37 && typeCode <= 40)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Works like GetConnectorBounds for a single path built by RadialShape. Its frame origin comes
    /// from GetLeft and GetTop, not from the rectangle's X and Y. Only the width and height come
    /// from GetRectangle.
    /// </summary>
    internal static System.Drawing.RectangleF GetInflatedShapeBounds(ShapeObject shapeObject) {
        float left = shapeObject.GetLeft();
        float top = shapeObject.GetTop();
        System.Drawing.RectangleF rect = shapeObject.GetRectangle();
        float width = rect.Width;
        rect = shapeObject.GetRectangle();
        float height = rect.Height;
        System.Drawing.RectangleF frame = new System.Drawing.RectangleF(left, top, width, height);
        // Indexes the first path directly. BuildPaths must return at least one path, or this
        // throws.
        System.Drawing.RectangleF bounds = RectangleHelper.GetBounds(RadialShape.BuildPaths(shapeObject, frame)[0]);
        bounds.Inflate(shapeObject.GetRightHandle().GetLineWidth() / 2f, shapeObject.GetRightHandle().GetLineWidth() / 2f);
        // The arrow head box is derived from the already inflated outline bounds, so the half line
        // width is already included.
        System.Drawing.RectangleF arrowBounds = GetArrowHeadBounds(shapeObject, bounds);
        return GetPointsBounds(new System.Drawing.PointF[]{new System.Drawing.PointF(bounds.Left, bounds.Top), new System.Drawing.PointF(bounds.Right, bounds.Top), new System.Drawing.PointF(bounds.Left, bounds.Bottom), new System.Drawing.PointF(bounds.Right, bounds.Bottom), new System.Drawing.PointF(arrowBounds.Left, arrowBounds.Top), new System.Drawing.PointF(arrowBounds.Right, arrowBounds.Top), new System.Drawing.PointF(arrowBounds.Left, arrowBounds.Bottom), new System.Drawing.PointF(arrowBounds.Right, arrowBounds.Bottom)});
    }
    /// <summary>
    /// Returns only the width and height of the axis-aligned box around the rectangle rotated by
    /// the options rotation. X and Y are always 0. Rotating a 4 by 2 rectangle by 30 degrees gives
    /// width 4·cos30 + 2·sin30 ≈ 4.464 and height 4·sin30 + 2·cos30 ≈ 3.732.
    /// </summary>
    internal static System.Drawing.RectangleF GetRotatedBoundingBox(ShapeOptions2 options) {
        float rotation;
        double width, height, first, second, quadrantLimit, angle, diagonalAngle, cornerAngle, remaining, cosPart, boxHeight, sinPart, boxWidth;
        System.Drawing.RectangleF rect = options.GetRectangle();
        rotation = options.GetRotation();
        width = rect.Width;
        height = rect.Height;
        // The diagonal angle cancels out later. In the end, angle equals rotation + 90 −
        // quadrantLimit.
        diagonalAngle = AngleConverter2.RadiansToDegrees(System.Math.Atan((double)rect.Height / (double)rect.Width));
        cornerAngle = diagonalAngle + rotation;
        // Picks the upper limit of the 90 degree band the rotation falls in. A value above 270
        // uses 360.
        if (rotation <= 90f) {
            quadrantLimit = 90d;
        } else if (rotation > 90f && rotation <= 180f) {
            quadrantLimit = 180d;
        } else if (rotation > 180f && rotation <= 270f) {
            quadrantLimit = 270d;
        } else {
            quadrantLimit = 360d;
        }
        // For a rotation of 120, angle = 90 − d − (180 − (d + 120)) = 30, whatever d is. Each band
        // is thereby reduced to an angle within that band.
        remaining = quadrantLimit - cornerAngle;
        angle = 90d - diagonalAngle - remaining;
        // In the 90 to 180 band and the band above 270, width and height swap roles. A quarter
        // turn exchanges which side projects onto which axis. At 120 degrees the 4 by 2 case
        // becomes width 3.732 and height 4.464.
        if (rotation <= 90f) {
            first = width;
            second = height;
        } else if (rotation > 90f && rotation <= 180f) {
            first = height;
            second = width;
        } else if (rotation > 180f && rotation <= 270f) {
            first = width;
            second = height;
        } else {
            first = height;
            second = width;
        }
        // Each box side sums the projections of both rectangle sides onto that axis: one through
        // sine and the other through cosine of the reduced angle.
        double firstSin = first * System.Math.Sin(AngleConverter2.DegreesToRadians(angle));
        cosPart = second * System.Math.Cos(AngleConverter2.DegreesToRadians(angle));
        boxHeight = firstSin + cosPart;
        double firstCos = first * System.Math.Cos(AngleConverter2.DegreesToRadians(angle));
        sinPart = second * System.Math.Sin(AngleConverter2.DegreesToRadians(angle));
        boxWidth = firstCos + sinPart;
        return new System.Drawing.RectangleF(0f, 0f, (float)boxWidth, (float)boxHeight);
    }
    /// <summary>
    /// Builds the outline points of a block arrow inside rect and returns the result of rotating
    /// them about the rect centre. Adjust values are read on a 100000 scale: the first sets the
    /// shaft thickness as a share of the height, and the second sets the head length.
    /// </summary>
    internal static System.Drawing.RectangleF GetAdjustedPointsBounds(System.Drawing.RectangleF rect, GeometryDefinition geometry, int direction, int rotation) {
        // Adjust values are fractions of 100000, so 50000 means one half.
        float scale = 100000f;
        float shaftHeight = 1f;
        float headStart = 1f;
        System.Collections.ArrayList points = new System.Collections.ArrayList();
        float aspect = rect.Width / rect.Height;
        // A geometry with fewer than two adjust values, or no geometry at all, uses 50000 for both
        // values. A single adjust value is ignored.
        if (geometry != null) {
            if (geometry.AdjustValues.Count > 1) {
                shaftHeight = rect.Height * System.Convert.ToSingle(geometry.AdjustValues[0]) / scale;
                // For wide rects the head length scales with the height, because the division by
                // the aspect ratio cancels the width. For a 200 by 100 rect with defaults,
                // shaftHeight is 50 and headStart is 200·(1 − 50000/200000) = 150, so the head
                // spans the last 50 units. Tall rects use aspect 1, so the head length is a share
                // of the width.
                if (rect.Width < rect.Height) {
                    aspect = 1f;
                }
                headStart = rect.Width * (1f - System.Convert.ToSingle(geometry.AdjustValues[1]) / (scale * aspect));
            } else {
                shaftHeight = rect.Height * (50000f / scale);
                if (rect.Width < rect.Height) {
                    aspect = 1f;
                }
                headStart = rect.Width * (1f - 50000f / (scale * aspect));
            }
        } else {
            shaftHeight = rect.Height * (50000f / scale);
            if (rect.Width < rect.Height) {
                aspect = 1f;
            }
            headStart = rect.Width * (1f - 50000f / (scale * aspect));
        }
        // A zero or negative shaft with a head that has no length leaves only four points: the
        // left midpoint and the top, middle and bottom of the right edge.
        if (shaftHeight <= 0f && headStart == rect.Width) {
            points.Add(new System.Drawing.PointF(rect.X, rect.Height / 2f + rect.Y));
            points.Add(new System.Drawing.PointF(rect.Width + rect.X, rect.Y));
            points.Add(new System.Drawing.PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
            points.Add(new System.Drawing.PointF(rect.Width + rect.X, rect.Height + rect.Y));
        } else if (shaftHeight <= 0f && headStart <= 0f) {
            points.Add(new System.Drawing.PointF(rect.X, rect.Y));
            points.Add(new System.Drawing.PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
            points.Add(new System.Drawing.PointF(rect.X, rect.Height + rect.Y));
        } else {
            // Direction 1 or 2 gives a seven-point arrow pointing right, with the shaft centred
            // vertically and the head starting at headStart. Any direction outside 1 to 4 adds no
            // points.
            switch (direction) {
            case 1:
            case 2:
                points.Add(new System.Drawing.PointF(rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(headStart + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(headStart + rect.X, rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(headStart + rect.X, rect.Height + rect.Y));
                points.Add(new System.Drawing.PointF(headStart + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
                break;
            // Direction 3 or 4 mirrors the arrow so the tip sits at the left edge. The head base
            // is at width − headStart, so in the 200 by 100 example the head again spans 50 units.
            case 3:
            case 4:
                points.Add(new System.Drawing.PointF(rect.X, rect.Height / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width - headStart + rect.X, rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width - headStart + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + shaftHeight + rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width - headStart + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
                points.Add(new System.Drawing.PointF(rect.Width - headStart + rect.X, rect.Height + rect.Y));
                break;
            }
        }
        // The ArrayList is turned into an array before the rotation is applied about the rect
        // centre by the given whole-degree angle.
        System.Drawing.PointF[] pointArray = BrushFactory2.ToPointArray(points);
        System.Drawing.PointF center = new System.Drawing.PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
        return BrushFactory2.RotatePointsAbout(pointArray, center, (float)rotation);
    }
    /// <summary>
    /// Looks up the arrow head length and width for one line end. Closed heads are Triangle,
    /// Stealth, Diamond and Oval. Any length other than Short or Medium is treated as long. Any
    /// width other than Narrow or Medium is treated as wide.
    /// </summary>
    private static void SetArrowSize(ArrowKind kind, ArrowLengthSize length, ArrowHeightKind width, LineEndSettings line, ref float arrowLength, ref float arrowWidth) {
        bool isClosedHead = kind == ArrowKind.Triangle || kind == ArrowKind.Stealth || kind == ArrowKind.Diamond || kind == ArrowKind.Oval;
        // Lines up to 1 wide use a per-kind table. Thicker lines use a two-value table that
        // depends only on closed versus other heads, not on the actual line width.
        if (line.GetLineWidth() <= 1f) {
            if (length == ArrowLengthSize.Short) {
                arrowLength = isClosedHead ? 4.5f : 6.5f;
            } else if (length == ArrowLengthSize.Medium) {
                switch (kind) {
                case ArrowKind.Triangle:
                case ArrowKind.Stealth:
                    arrowLength = 7f;
                    break;
                case ArrowKind.Diamond:
                case ArrowKind.Oval:
                    arrowLength = 13f;
                    break;
                default:
                    arrowLength = 9f;
                    break;
                }
            } else {
                // Long heads: Stealth and Oval reach 23, while Triangle, Diamond and all other
                // kinds use 12.5.
                switch (kind) {
                case ArrowKind.Triangle:
                case ArrowKind.Diamond:
                    arrowLength = 12.5f;
                    break;
                case ArrowKind.Stealth:
                case ArrowKind.Oval:
                    arrowLength = 23f;
                    break;
                default:
                    arrowLength = 12.5f;
                    break;
                }
            }
            // Each width branch returns as soon as it is set, so the later width tables are never
            // reached.
            if (width == ArrowHeightKind.Narrow) {
                switch (kind) {
                case ArrowKind.Triangle:
                case ArrowKind.Stealth:
                    arrowWidth = 4.5f;
                    return;
                case ArrowKind.Diamond:
                case ArrowKind.Oval:
                    arrowWidth = 6.5f;
                    return;
                default:
                    arrowWidth = 6f;
                    return;
                }
            }
            if (width == ArrowHeightKind.Medium) {
                switch (kind) {
                case ArrowKind.Triangle:
                case ArrowKind.Stealth:
                    arrowWidth = 7f;
                    return;
                case ArrowKind.Diamond:
                case ArrowKind.Oval:
                    arrowWidth = 10f;
                    return;
                default:
                    arrowWidth = 8.5f;
                    return;
                }
            }
            // Wide heads on thin lines: only Diamond and Oval get 18. All other kinds use 12.5.
            switch (kind) {
            case ArrowKind.Diamond:
            case ArrowKind.Oval:
                arrowWidth = 18f;
                return;
            default:
                arrowWidth = 12.5f;
                return;
            }
        }
        // On a thick line, a Medium Oval head gets length 8, while an open head of Medium length
        // gets 14.
        if (length == ArrowLengthSize.Short) {
            arrowLength = isClosedHead ? 4f : 10f;
        } else if (length == ArrowLengthSize.Medium) {
            arrowLength = isClosedHead ? 8f : 14f;
        } else {
            arrowLength = isClosedHead ? 16f : 20f;
        }
        if (width == ArrowHeightKind.Narrow) {
            arrowWidth = isClosedHead ? 4f : 10f;
            return;
        }
        if (width == ArrowHeightKind.Medium) {
            arrowWidth = isClosedHead ? 8f : 14f;
            return;
        }
        arrowWidth = isClosedHead ? 16f : 20f;
    }
    /// <summary>
    /// Returns four extra spacing values that allow for arrow heads and line width. The slots
    /// depend on the effective rotation after flips are folded in. Rotations other than 0, 90, 180
    /// and 270 match no case and leave all four slots at 0.
    /// </summary>
    internal static float[] GetTextMargins(ShapeOptions2 options, bool ignoreRotation) {
        float[] margins = new float[4];
        int rotation;
        bool verticalFlip, horizontalFlip;
        float beginWidth = 0f;
        float beginLength = 0f;
        float endWidth = 0f;
        float endLength = 0f;
        // A line end with no arrow keeps length and width at 0, so it adds nothing to the sums
        // below.
        if (options.GetRightHandle().GetBeginArrowKind() != ArrowKind.None) {
            SetArrowSize(options.GetRightHandle().GetBeginArrowKind(), options.GetRightHandle().GetBeginArrowLength(), options.GetRightHandle().GetBeginArrowWidth(), options.GetRightHandle(), ref beginLength, ref beginWidth);
        }
        if (options.GetRightHandle().GetEndArrowKind() != ArrowKind.None) {
            SetArrowSize(options.GetRightHandle().GetEndArrowKind(), options.GetRightHandle().GetEndArrowLength(), options.GetRightHandle().GetEndArrowWidth(), options.GetRightHandle(), ref endLength, ref endWidth);
        }
        // Only Diamond and Oval heads add half their width to the margins. Other heads count
        // through their length alone.
        bool beginExtends = options.GetRightHandle().GetBeginArrowKind() == ArrowKind.Diamond || options.GetRightHandle().GetBeginArrowKind() == ArrowKind.Oval;
        bool endExtends = options.GetRightHandle().GetEndArrowKind() == ArrowKind.Diamond || options.GetRightHandle().GetEndArrowKind() == ArrowKind.Oval;
        rotation = ignoreRotation ? 0 : options.GetRotation();
        // IsLocked2 is read as the vertical flip and IsPrinted as the horizontal flip. This
        // matches GetFlipRotateMatrix, where they negate the y and x axes.
        verticalFlip = options.IsLocked2();
        horizontalFlip = options.IsPrinted();
        // Folds rotation and flip pairs into an equivalent rotation so the switch needs fewer
        // cases. For example, rotation 0 with only a horizontal flip is treated as 180 with a
        // vertical flip. Combinations not listed keep their original values.
        if (rotation == 0 && options.IsPrinted() && !options.IsLocked2()) {
            rotation = 180;
            verticalFlip = true;
            horizontalFlip = false;
        } else if (rotation == 0 && options.IsPrinted() && options.IsLocked2()) {
            rotation = 180;
            horizontalFlip = false;
            verticalFlip = false;
        } else if (rotation == 90 && options.IsPrinted() && !options.IsLocked2()) {
            rotation = 270;
            horizontalFlip = false;
            verticalFlip = true;
        } else if (rotation == 90 && !options.IsPrinted() && options.IsLocked2()) {
            rotation = 270;
            horizontalFlip = true;
            verticalFlip = false;
        } else if (rotation == 180 && options.IsPrinted() && !options.IsLocked2()) {
            rotation = 0;
            horizontalFlip = false;
            verticalFlip = true;
        } else if (rotation == 180 && options.IsPrinted() && options.IsLocked2()) {
            rotation = 0;
            horizontalFlip = false;
            verticalFlip = false;
        } else if (rotation == 270 && options.IsPrinted() && options.IsLocked2()) {
            rotation = 90;
            horizontalFlip = false;
            verticalFlip = false;
        }
        // With no rotation or flips, a thin line of width 1 with a Medium by Medium Oval end arrow
        // gives length 13 and width 10. The result is {0, 0, 5, 7.5}.
        switch (rotation) {
        case 0:
            margins[0] = beginExtends ? -beginWidth / 2f : 0f;
            margins[1] = verticalFlip ? -endLength / 2f : 0f;
            margins[2] = (beginExtends ? beginWidth / 2f : 0f) + (endExtends ? endWidth / 2f : 0f);
            margins[3] = beginLength / 2f + endLength / 2f + options.GetRightHandle().GetLineWidth();
            break;
        // At 90 and 270 the two extent sums swap slots compared with 0 and 180, because the line
        // runs along the other axis.
        case 90:
            if (verticalFlip & horizontalFlip) {
                margins[0] = -beginLength / 2f;
            } else {
                margins[0] = -endLength / 2f;
            }
            if (verticalFlip & horizontalFlip) {
                margins[1] = endExtends ? endWidth / 2f : 0f;
            } else {
                margins[1] = beginExtends ? beginWidth / 2f : 0f;
            }
            margins[2] = beginLength / 2f + endLength / 2f + options.GetRightHandle().GetLineWidth();
            margins[3] = (beginExtends ? beginWidth / 2f : 0f) + (endExtends ? endWidth / 2f : 0f);
            break;
        case 180:
            margins[0] = endExtends ? -endWidth / 2f : 0f;
            margins[1] = verticalFlip ? -beginLength / 2f : 0f;
            margins[2] = (beginExtends ? beginWidth / 2f : 0f) + (endExtends ? endWidth / 2f : 0f);
            margins[3] = beginLength / 2f + endLength / 2f + options.GetRightHandle().GetLineWidth();
            break;
        // Here the horizontal flip alone decides which end's length is used for slot 0.
        case 270:
            margins[0] = horizontalFlip ? -beginLength / 2f : -endLength / 2f;
            if (verticalFlip) {
                margins[1] = endExtends ? endWidth / 2f : 0f;
            } else {
                margins[1] = beginExtends ? beginWidth / 2f : 0f;
            }
            margins[2] = beginLength / 2f + endLength / 2f + options.GetRightHandle().GetLineWidth();
            margins[3] = (beginExtends ? beginWidth / 2f : 0f) + (endExtends ? endWidth / 2f : 0f);
            break;
        }
        return margins;
    }
    /// <summary>
    /// Builds a one-path custom geometry whose only adjust value comes from the frame. It then
    /// returns the first path laid out in a box at GetLeft and GetTop with the rectangle's size.
    /// </summary>
    internal static System.Drawing.Drawing2D.GraphicsPath GetCustomGeometryPath(ShapeOptions2 options) {
        long adjust = 0L;
        // A missing frame and a frame with no adjust values both fall back to 50000, half of the
        // 100000 scale.
        if (options.GetFrame() != null && options.GetFrame().AdjustValues.Count > 0) {
            adjust = System.Convert.ToInt64(options.GetFrame().AdjustValues[0]);
            // A negative adjust is made positive only when the shape is horizontally flipped, not
            // rotated by 180 and taller than wide.
            if (options.IsPrinted() && options.GetRotation() != 180 && adjust < 0L && options.GetWidth() < options.GetHeight()) {
                adjust = System.Math.Abs(adjust);
            }
        } else {
            adjust = 50000L;
        }
        // The adjust value feeds the single named dimension. The remaining guides, path commands
        // and bounds are fixed constants passed straight through.
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[]{new Dimension(StringTable.GetString(-301429113), adjust)}, new ColorStop[]{new ColorStop(StringTable.GetString(-301288831), BorderStyle.None, -27273042329602L, 27273042316901L, 100000L, false)}, (ShapePath3[])null, new GradientPoint[]{new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329612L, -27273042329607L)}, new PathDefinition[]{new PathDefinition(new FormulaOperator[]{FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.LineTo}, new long[]{-27273042329608L, -27273042329609L, -27273042329612L, -27273042329609L, -27273042329612L, -27273042329611L, -27273042329610L, -27273042329611L}, 0L, 0L, ArcDirection.Normal, true, true)}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
        geometry.SetKind(CustomKind.Custom);
        float left = options.GetLeft();
        float top = options.GetTop();
        System.Drawing.RectangleF rect = options.GetRectangle();
        float width = rect.Width;
        rect = options.GetRectangle();
        float height = rect.Height;
        System.Drawing.RectangleF frame = new System.Drawing.RectangleF(left, top, width, height);
        // The first path is indexed directly, so GetPaths must return at least one path.
        return geometry.GetPaths(frame.X, frame.Y, frame.Width, frame.Height)[0];
    }
    /// <summary>
    /// Computes the rotated, stroke-inflated box of a left, right, up or down block arrow. Any
    /// other shape type yields the unrotated frame, inflated by half the line width.
    /// </summary>
    internal static System.Drawing.RectangleF GetArrowBounds(ShapeOptions2 options) {
        System.Drawing.RectangleF frame;
        System.Drawing.RectangleF rect = options.GetRectangle();
        float left = rect.X;
        rect = options.GetRectangle();
        float top = rect.Y;
        rect = options.GetRectangle();
        float width = rect.Width;
        rect = options.GetRectangle();
        // The frame is captured before the zero-size corrections below. It keeps the original
        // size, and only the options object gets the corrected values.
        frame = new System.Drawing.RectangleF(left, top, width, rect.Height);
        rect = options.GetRectangle();
        // A zero width is replaced by the shape's point width converted to pixels. If that is
        // still zero, a width of 0.001 is used, so the path builders never see a zero size. This
        // changes the options object for later callers too.
        if (rect.Width == 0f) {
            options.SetWidth(DrawingUtils.PointsToPixelsDouble(options.shape.WidthPt));
            if (options.GetWidth() == 0f) {
                options.SetWidth(0.001f);
            }
        }
        rect = options.GetRectangle();
        if (rect.Height == 0f) {
            options.SetHeight(DrawingUtils.PointsToPixelsDouble(options.shape.HeightPt));
            if (options.GetHeight() == 0f) {
                options.SetHeight(0.001f);
            }
        }
        System.Drawing.Drawing2D.GraphicsPath path = null;
        Aspose.Cells.Drawing.AutoShapeType shapeType = options.GetAutoShapeType();
        // UpArrow uses the first path from TabShape, and the other three arrows use their own
        // builders. All are called with false as the third argument.
        switch (shapeType) {
        case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
            path = RightArrowBuilder.BuildPath(options, frame, false);
            break;
        case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
            path = DownArrowBuilder.BuildPath(options, frame, false);
            break;
        case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
            path = TabShape.BuildPaths(options, frame, false)[0];
            break;
        case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
            path = ArrowShape2.BuildArrowPath(options, frame, false);
            break;
        }
        System.Drawing.PointF[] points;
        System.Drawing.RectangleF bounds;
        // Rotates the path points about the shape centre, then disposes the path because its
        // points have already been copied out.
        if (path != null) {
            points = path.PathPoints;
            using (System.Drawing.Drawing2D.Matrix rotationMatrix = GetRotationMatrix(options)) {
                rotationMatrix.TransformPoints(points);
            }
            path.Dispose();
            bounds = BrushFactory2.GetBoundingRectangle(points);
        } else {
            // Without a path the frame is used as it is, with no rotation applied.
            bounds = frame;
        }
        // Half the line width is added on each side, as in the other bounds methods.
        bounds.Inflate(options.GetRightHandle().GetLineWidth() / 2f, options.GetRightHandle().GetLineWidth() / 2f);
        return bounds;
    }
    /// <summary>
    /// Returns a new Matrix that rotates about the centre of the options box, which the caller must
    /// dispose. Translate and Rotate prepend by default, so points are first moved by minus the
    /// centre, then rotated, then moved back.
    /// </summary>
    internal static System.Drawing.Drawing2D.Matrix GetRotationMatrix(ShapeOptions2 options) {
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(options.GetLeft(), options.GetTop(), options.GetWidth(), options.GetHeight());
        System.Drawing.PointF center = new System.Drawing.PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
        matrix.Translate(DrawingUtils.KeepSize(center.X), DrawingUtils.KeepSize(center.Y));
        matrix.Rotate((float)options.GetRotation());
        matrix.Translate(-DrawingUtils.KeepSize(center.X), -DrawingUtils.KeepSize(center.Y));
        return matrix;
    }
    /// <summary>
    /// Returns a new Matrix that mirrors the shape across its own centre and rotates it about that
    /// centre. The caller must dispose it.
    /// </summary>
    internal static System.Drawing.Drawing2D.Matrix GetFlipRotateMatrix(ShapeOptions2 options) {
        float centerX, centerY;
        // For vertical text that does not keep its orientation, the centre coordinates are
        // swapped, because the text box is laid out with width and height exchanged.
        if (!options.KeepTextOrientation) {
            if (options.IsVerticalText()) {
                centerX = options.GetTop() + options.GetHeight() / 2f;
                centerY = options.GetLeft() + options.GetWidth() / 2f;
            } else {
                centerX = options.GetLeft() + options.GetWidth() / 2f;
                centerY = options.GetTop() + options.GetHeight() / 2f;
            }
        } else {
            centerX = options.GetLeft() + options.GetWidth() / 2f;
            centerY = options.GetTop() + options.GetHeight() / 2f;
        }
        // The scale of −1 with an offset of twice the centre mirrors across the centre line. With
        // centreX 50, x = 10 maps to −10 + 100 = 90. IsPrinted mirrors x and IsLocked2 mirrors y.
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(options.IsPrinted() ? -1 : 1, 0f, 0f, options.IsLocked2() ? -1 : 1, options.IsPrinted() ? DrawingUtils.KeepSize(centerX * 2f) : 0f, options.IsLocked2() ? DrawingUtils.KeepSize(centerY * 2f) : 0f);
        // RotateAt prepends, so points are rotated before they are mirrored. When exactly one axis
        // is mirrored, the angle is negated because a single mirror reverses the turning
        // direction. Two mirrors keep the original sign.
        matrix.RotateAt((float)(options.IsPrinted() ^ options.IsLocked2() ? -options.GetRotation() : options.GetRotation()), new System.Drawing.PointF(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY)));
        return matrix;
    }
}
