/// <summary>
/// Turns drawing calls into a stream of command objects written to resources, covering transform
/// setup blocks, path segments (moves, curves, polylines) and text runs. Drawing methods open a
/// block through StartBlock when isReady is false, and EndBlock closes it. BeginSession writes its
/// one-time header only on the first block of this writer, because sessionStarted is kept.
/// BeginStroke sets inPath, so the segments that follow share one path until CommitTransform closes
/// it. needsMoveTo makes the next segment begin with a move and drop its duplicated start point.
/// Text is placed by WriteTextTransform and then split by SplitLines into one positioned string per
/// line.
/// </summary>
internal sealed class PageTransformWriter : ContextBase2 {
    /// <summary>
    /// Outer transform set by SetBaseTransform or ResetTransform. Both transform writers compose it
    /// with the inner transform, prepending the inner one so that it is applied first.
    /// </summary>
    private TransformInfo baseTransform;

    /// <summary>
    /// Inner per-shape transform. ApplyTransformEdit sets it, and ResetTransform and
    /// CommitTransform put it back to identity. Text passes its own transform in its place.
    /// </summary>
    private TransformInfo shapeTransform;

    /// <summary>
    /// Set by the constructor, then overwritten by every WriteTransform or WriteTextTransform call
    /// with the first two values of the bounds array they write.
    /// </summary>
    private System.Drawing.PointF startPoint;

    private System.Drawing.PointF endPoint;

    /// <summary>
    /// True from BeginSession until EndBlock, so drawing calls can open a block lazily, and
    /// ResetTransform closes one only when it exists.
    /// </summary>
    private bool isReady;

    /// <summary>
    /// Once true, BeginSession skips the provider and handler and writes the value 0 instead of 1.
    /// </summary>
    private bool sessionStarted;

    /// <summary>
    /// While true, EmitCurve and EmitPolyline neither apply their own stroke style nor close the
    /// block, so the segments join one path.
    /// </summary>
    private bool inPath;

    /// <summary>
    /// Set by each BeginStroke call and cleared by the first segment that writes its own move.
    /// </summary>
    private bool needsMoveTo;

    /// <summary>
    /// Seeds startPoint as (left, top − originY) and endPoint as (right, originY), so the getters
    /// return values before any transform is written. Left and originY are divided by 0.75, while
    /// right and top are only scaled.
    /// </summary>
    public PageTransformWriter(IPageContent page) : base(page) {
        baseTransform = new TransformInfo();
        shapeTransform = new TransformInfo();
        float originY;
        float left = PageGeometry.ScaleByFourteenPointOne(page.GetResources().GetPageInfo().GetMargins().GetLeft()) / 0.75f;
        originY = PageGeometry.ScaleByFourteenPointOne(page.GetResources().GetPageInfo().GetOrigin().Y) / 0.75f;
        System.Drawing.SizeF pageSize = page.GetResources().GetPageSize();
        float right = PageGeometry.ScaleByFourteenPointOne(pageSize.Width - page.GetResources().GetPageInfo().GetMargins().GetRight());
        pageSize = page.GetResources().GetPageSize();
        float top = PageGeometry.ScaleByFourteenPointOne(pageSize.Height - page.GetResources().GetPageInfo().GetMargins().GetTop());
        startPoint = new System.Drawing.PointF(left, top - originY);
        endPoint = new System.Drawing.PointF(right, originY);
    }

    /// <summary>
    /// Nothing is written here. The new base transform takes effect the next time a transform is
    /// written.
    /// </summary>
    public void SetBaseTransform(StyledElement3 element, TransformInfo transform) {
        baseTransform = transform;
    }

    /// <summary>
    /// Dropping the shape transform resets it to identity until ApplyTransformEdit or CommitTransform
    /// sets it again, so the next write places content by the base transform alone.
    /// </summary>
    public void ResetTransform(StyledElement3 element, TransformInfo transform) {
        baseTransform = transform;
        shapeTransform = new TransformInfo();
        // Closing the open block forces the next drawing call to open a new one, which writes the
        // new base transform.
        if (isReady) {
            Reset();
        }
    }

    /// <summary>
    /// With no block open, the new transform is written by StartBlock as part of opening one.
    /// Otherwise it is rewritten inside the current block.
    /// </summary>
    public void ApplyTransformEdit(GraphicsPath2 path) {
        // A path with no tree keeps the previous shape transform. Clip bounds are then set on that
        // kept transform.
        if (path.GetTree() != null) {
            shapeTransform = new TransformInfo(path.GetTree());
        }
        if (path.GetClipPath() != null) {
            shapeTransform.SetClipBounds(PdfPageWriter.ComputeBounds(path.GetClipPath()));
        }
        if (!isReady) {
            StartBlock();
            return;
        }
        RefreshTransform();
    }

    /// <summary>
    /// Closes a pending path with operator 2 before the paint and style are written, so they apply
    /// to the finished path. It then restores image and form state, resets the shape transform,
    /// rewrites the transform and ends the block.
    /// </summary>
    public void CommitTransform(GraphicsPath2 path) {
        if (inPath) {
            WriteOperator(2);
            inPath = false;
            needsMoveTo = false;
        }
        if (path.GetStrokePaint() != null) {
            context.GetImages().Apply(path.GetStrokePaint(), true);
            ModeSetting3 mode = new ModeSetting3();
            mode.SetMode(path.GetFillRule());
            mode.IsEnabled = true;
            resources.Write(mode);
        }
        if (path.GetStrokeStyle() != null) {
            context.GetForms().Apply(path.GetStrokeStyle(), true);
            EmptyTemplate template = new EmptyTemplate();
            resources.Write(template);
        }
        // Both restores run even when neither Apply call above ran.
        context.GetImages().Restore(true);
        context.GetForms().Restore(true);
        shapeTransform = new TransformInfo();
        RefreshTransform();
        EndBlock();
    }

    /// <summary>
    /// Only the call that starts a path writes anything. It writes a move to the first child's
    /// start point and then operator 0. Later calls while a path is open only set needsMoveTo.
    /// </summary>
    public void BeginStroke(ClosedPath path) {
        if (!isReady) {
            StartBlock();
        }
        if (!inPath) {
            // No move is written when the path has no children, when the first child is a point
            // path with no points, or when the first child is of any other kind. Operator 0 is
            // still written.
            if (path.GetChildCount() > 0) {
                Node5 first = path[0];
                bool noStart = true;
                System.Drawing.PointF start = System.Drawing.PointF.Empty;
                if (first is PointPath points && points.GetPoints().Count > 0) {
                    start = points.GetPoints()[0];
                    noStart = false;
                } else if (first is PathShape3 shape) {
                    start = shape.GetGeometry().GetStartPoint();
                    noStart = false;
                }
                if (!noStart) {
                    MoveTo(start.X, start.Y);
                    FloatArrayBlock block = new FloatArrayBlock();
                    resources.Write(block);
                }
            }
            WriteOperator(0);
            inPath = true;
        }
        // Set on every call, so the next curve or polyline starts with its own move even inside an
        // open path.
        needsMoveTo = true;
    }

    /// <summary>
    /// Neither isReady nor inPath is checked here. An open path first moves back to its first
    /// child's start point, then operator 1 ends the stroke.
    /// </summary>
    public void EndStroke(ClosedPath path) {
        if (!path.IsClosed()) {
            System.Drawing.PointF start = GetFirstPoint(path);
            MoveTo(start.X, start.Y);
        }
        WriteOperator(1);
    }

    /// <summary>
    /// Outside a path, the shape's style is applied as a width-1 stroke, and the block is closed
    /// after the curve, so a lone curve forms a complete block.
    /// </summary>
    public void EmitCurve(PathShape3 shape) {
        if (!isReady) {
            StartBlock();
        }
        if (!inPath && shape.GetStyle() != null) {
            StrokeStyle5 style = new StrokeStyle5(new SolidFillBrush(shape.GetStyle()), 1f);
            context.GetForms().Apply(style, true);
        }
        CubicBezier curve = shape.GetGeometry();
        float[] coordinates = new float[8];
        coordinates[0] = curve.GetStartPoint().X;
        coordinates[1] = curve.GetStartPoint().Y;
        coordinates[2] = curve.GetControlPoint1().X;
        coordinates[3] = curve.GetControlPoint1().Y;
        coordinates[4] = curve.GetControlPoint2().X;
        coordinates[5] = curve.GetControlPoint2().Y;
        coordinates[6] = curve.GetEndPoint().X;
        coordinates[7] = curve.GetEndPoint().Y;
        // The move already carries the start point, so only the last six values are kept, for
        // example [sx,sy,c1x,c1y,c2x,c2y,ex,ey] becomes [c1x,c1y,c2x,c2y,ex,ey].
        if (!inPath || needsMoveTo) {
            MoveTo(curve.GetStartPoint().X, curve.GetStartPoint().Y);
            FloatArrayBlock block = new FloatArrayBlock();
            resources.Write(block);
            float[] all = coordinates;
            coordinates = new float[6];
            System.Array.Copy(all, 2, coordinates, 0, coordinates.Length);
            needsMoveTo = false;
        }
        CurveCommand command = new CurveCommand();
        command.SetPoints(coordinates);
        command.IsEnabled = true;
        resources.Write(command);
        if (!inPath) {
            EndBlock();
        }
    }

    /// <summary>
    /// The path must hold at least one point, because the first point is read whenever a move is
    /// needed.
    /// </summary>
    public void EmitPolyline(PointPath path) {
        if (!isReady) {
            StartBlock();
        }
        float[] coordinates;
        int index;
        FloatArrayBlock block;
        if (!inPath && path.GetLineStyle() != null) {
            StrokeStyle5 style = new StrokeStyle5(new SolidFillBrush(path.GetLineStyle()), 1f);
            context.GetForms().Apply(style, true);
        }
        // Each point is flattened into an x,y pair, so three points give six values.
        coordinates = new float[path.GetPoints().Count * 2];
        index = 0;
        for (int i = 0; i < path.GetPoints().Count; i++) {
            System.Drawing.PointF point = path.GetPoints()[i];
            coordinates[index++] = point.X;
            coordinates[index++] = point.Y;
        }
        // This test is the same as !inPath || needsMoveTo. Moving to the first point shortens the
        // array by one pair, so six values become four, and a single point leaves an empty array.
        if (!inPath || inPath && needsMoveTo) {
            System.Drawing.PointF first = path.GetPoints()[0];
            MoveTo(first.X, first.Y);
            float[] all = coordinates;
            coordinates = new float[(path.GetPoints().Count - 1) * 2];
            System.Array.Copy(all, 2, coordinates, 0, coordinates.Length);
            needsMoveTo = false;
        }
        block = new FloatArrayBlock();
        block.SetValues(coordinates);
        block.IsEnabled = true;
        resources.Write(block);
        if (!inPath) {
            EndBlock();
        }
    }

    /// <summary>
    /// Writes the text transform, font, optional spacing and tracker, then one move, text and move
    /// back per line, and finally reset tokens. The block is left open.
    /// </summary>
    public void RenderTextBlock(TextBlock2 block) {
        if (!isReady) {
            StartBlock();
        }
        PositionTracker tracker;
        float skewAngle = 0f;
        OffsetPair rotation;
        TransformInfo textTransform = null;
        float scaleX;
        float scaleY;
        if (block.GetTree() != null) {
            TransformInfo original = new TransformInfo(block.GetTree());
            // A rotation that is not a multiple of 90 is split up. For example, 120° leaves a
            // residual of 30°, the matrix copy is rotated by −30° to 90°, and the 30° is written
            // per line as an offset pair.
            if (original.GetRotationAngle() % 90f != 0f) {
                TransformMatrix4 matrix = block.GetTree().Copy();
                matrix.Rotate(-original.GetRotationAngle() % 90f, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                textTransform = new TransformInfo(matrix);
                skewAngle = original.GetRotationAngle() % 90f;
            } else {
                textTransform = original;
            }
        } else {
            textTransform = new TransformInfo();
        }
        if (block.GetClipPath() != null) {
            textTransform.SetClipBounds(PdfPageWriter.ComputeBounds(block.GetClipPath()));
        }
        TransformInfo written = WriteTextTransform(textTransform);
        scaleX = written.GetScaleX();
        scaleY = written.GetScaleY();
        // Mirrors WriteTransform: the Y scale is negated at 90° and the X scale at 270° before the
        // font is selected with them.
        if (written.GetRotationAngle() == 90f) {
            scaleY = -scaleY;
        } else if (written.GetRotationAngle() == 270f) {
            scaleX = -scaleX;
        }
        rotation = null;
        OffsetPair resetOffset = new OffsetPair();
        if (skewAngle != 0f) {
            // For a 30° residual, cos is about 0.866 and the vertical offset −sin is −0.5.
            float cos = (float)System.Math.Cos(skewAngle * System.Math.PI / 180d);
            if (skewAngle == 90f || skewAngle == 270f) {
                cos = 0f;
            }
            float sin = -(float)System.Math.Sin(skewAngle * System.Math.PI / 180d);
            if (skewAngle == 180f) {
                sin = 0f;
            }
            rotation = new OffsetPair();
            rotation.SetHorizontalOffset(cos);
            rotation.SetVerticalOffset(sin);
            rotation.IsEnabled = true;
        }
        context.GetLayers().SelectFont(block.GetFont(), scaleX, scaleY);
        // Spacing is the space width minus the tolerance, and it is written only when its
        // magnitude lies in [0.1, 1]. A width of 2.5 with tolerance 2 writes 0.5, while tolerance
        // 1 gives 1.5, which is skipped.
        if (block.GetTolerance() != 0f) {
            float spacing = block.GetFont().GetCharWidth(' ') - block.GetTolerance();
            if (System.Math.Abs(spacing) >= 0.1f && System.Math.Abs(spacing) <= 1f) {
                PositionValue position = new PositionValue();
                position.SetOffsetX(spacing);
                position.IsEnabled = true;
                resources.Write(position);
            }
        }
        // Index 0 means both the transform and the outline are non-empty, with the offset set to
        // the outline's tracked index. Index 2 means the transform alone and index 1 the outline
        // alone. When neither is present, nothing is written.
        tracker = new PositionTracker();
        if (!block.GetTransform().IsEmpty()) {
            context.GetActions().Track(block.GetTransform(), true);
            if (block.GetOutline() != null && !block.GetOutline().IsEmpty()) {
                int outlineIndex = context.GetActions().Track(block.GetOutline(), true);
                tracker.SetIndex(0);
                tracker.SetOffset(outlineIndex);
            } else {
                tracker.SetIndex(2);
            }
            tracker.IsEnabled = true;
        } else if (block.GetOutline() != null && !block.GetOutline().IsEmpty()) {
            int outlineIndex = context.GetActions().Track(block.GetOutline(), true);
            tracker.SetIndex(1);
            tracker.SetOffset(outlineIndex);
            tracker.IsEnabled = true;
        }
        if (tracker.IsEnabled) {
            resources.Write(tracker);
        }
        SeparatorSpec separator = new SeparatorSpec();
        System.Collections.Generic.IList<TextBlock2> lines = SplitLines(block, scaleX, scaleY, skewAngle);
        int lineIndex = 0;
        foreach (TextBlock2 line in lines) {
            // The first line is shifted by size × 0.125. Later lines divide that by the absolute
            // scale, so with size 12 and scaleX 2 the x shift is 0.75 instead of 1.5. y uses a
            // further factor of 0.32.
            float factorX = 0.125f / System.Math.Abs(scaleX);
            float factorY = 0.125f / System.Math.Abs(scaleY);
            if (lineIndex == 0) {
                factorX = 0.125f;
                factorY = 0.125f;
            }
            float x = line.GetLocation().X - block.GetFont().GetSize() * factorX;
            float y = line.GetLocation().Y - block.GetFont().GetSize() * factorY * 0.32f;
            FloatVector moveIn = new FloatVector();
            moveIn.SetValues(new float[]{x, y});
            resources.Write(moveIn);
            if (rotation != null) {
                resources.Write(rotation);
            }
            TerminatedText text = new TerminatedText();
            text.SetTerminator(separator);
            text.SetText(line.GetText());
            resources.Write(text);
            if (rotation != null) {
                resources.Write(resetOffset);
            }
            // Moving back by the negated amounts returns to the same origin, so each line's move
            // is relative to that origin and not to the previous line.
            FloatVector moveOut = new FloatVector();
            moveOut.SetValues(new float[]{-x, -y});
            resources.Write(moveOut);
            lineIndex++;
        }
        // Default-constructed tokens are written after all lines to reset the tracker, position,
        // pair setting and label.
        PositionTracker trackerReset = new PositionTracker();
        resources.Write(trackerReset);
        PositionValue positionReset = new PositionValue();
        resources.Write(positionReset);
        FloatPairSetting pairReset = new FloatPairSetting();
        resources.Write(pairReset);
        LabeledToken label = new LabeledToken();
        resources.Write(label);
    }

    /// <summary>
    /// ReadLine splits on \r\n, \n or \r, and an empty text yields an empty list. Each line's
    /// location is divided by 0.75 and rotated by angle, and its size is measured from the font.
    /// </summary>
    private System.Collections.Generic.IList<TextBlock2> SplitLines(TextBlock2 block, float scaleX, float scaleY, float angle) {
        System.Collections.Generic.List<TextBlock2> result = new System.Collections.Generic.List<TextBlock2>();
        float offset;
        System.Collections.Generic.List<string> lines;
        System.Drawing.PointF location;
        System.IO.TextReader reader = new System.IO.StringReader(block.GetText());
        string line = null;
        offset = 0f;
        lines = new System.Collections.Generic.List<string>();
        try {
            while ((line = reader.ReadLine()) != null) {
                lines.Add(line);
            }
            reader.Close();
        } catch (System.IO.IOException) {
            // Nothing has been added to result at this point, so an IOException always returns the
            // whole block as a single line.
            if (result.Count == 0) {
                result.Add(block);
                return result;
            }
        }

        // For a negative Y scale, the lines are reversed, the font size is added to y and the
        // offset steps downward, so the text stacks the other way.
        if (scaleY < 0f) {
            lines.Reverse();
        }
        System.Drawing.PointF position;
        float step;
        System.Drawing.SizeF size;
        TextBlock2 lineBlock;
        foreach (string text in lines) {
            location = block.GetLocation();
            // At angle 0 with location (75, 150) and line height 15, the first line lands at (100,
            // 200) and the second at (100, 220).
            position = RotatePoint(location.X / 0.75f, (location.Y + offset) / 0.75f, angle);
            if (scaleY < 0f) {
                location = block.GetLocation();
                position = RotatePoint(location.X / 0.75f, (location.Y + offset + block.GetFont().GetSize()) / 0.75f, angle);
            }
            size = block.GetFont().MeasureString(text);
            lineBlock = new TextBlock2(block.GetFont(), block.GetTransform(), block.GetOutline(), position, text, size, block.GetTolerance());
            result.Add(lineBlock);
            step = block.GetFont().GetLineHeight();
            if (scaleY < 0f) {
                step = -block.GetFont().GetLineHeight();
            }
            offset += step;
        }
        return result;
    }

    private System.Drawing.PointF RotatePoint(float x, float y, float angle) {
        // The point is converted to polar form and rotated by angle degrees. Atan2 keeps the
        // quadrant, including for points on the Y axis.
        double radius = System.Math.Sqrt(System.Math.Pow(x, 2d) + System.Math.Pow(y, 2d));
        double current = System.Math.Atan2(y, x);
        // The sine and cosine of π/2 − (θ + a) equal cos(θ + a) and sin(θ + a), so the result is
        // (r·cos(θ + a), r·sin(θ + a)). For example, (1, 0) at 90° gives about (0, 1).
        double rotated = System.Math.PI / 2d - (current + angle * System.Math.PI / 180d);
        float newX = (float)(System.Math.Sin(rotated) * radius);
        float newY = (float)(System.Math.Cos(rotated) * radius);
        return new System.Drawing.PointF(newX, newY);
    }

    /// <summary>
    /// Returns true when the transform has a clip, when any nested child is a path kind, or when
    /// there is text under unequal X and Y scales. The third flag is not consulted.
    /// </summary>
    public bool NeedsRedraw(TransformInfo transform, StyledElement3 element) {
        bool[] kinds = new bool[3];
        ScanElementKinds(element, kinds);
        if (!transform.GetClipBounds().IsEmpty) {
            return true;
        }
        if (kinds[0]) {
            return true;
        }
        if (transform.GetScaleX() != transform.GetScaleY() && kinds[1]) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The array needs at least three slots and is never cleared, so the caller supplies a fresh
    /// one. Flag 0 marks path kinds. Flag 1 marks text. Flag 2 marks any child that is not a path
    /// kind, including text and groups.
    /// </summary>
    public void ScanElementKinds(StyledElement3 element, bool[] kinds) {
        for (int i = 0; i < element.GetChildCount(); i++) {
            Node5 child = element[i];
            if (child is GraphicsPath2 || child is ClosedPath || child is PointPath || child is PathShape3) {
                kinds[0] = true;
            } else {
                if (child is TextBlock2) {
                    kinds[1] = true;
                } else if (child is StyledElement3 group) {
                    // Only groups are descended into, and the children of path kinds are not
                    // scanned.
                    ScanElementKinds(group, kinds);
                }
                kinds[2] = true;
            }
        }
    }

    /// <summary>
    /// The first call writes the provider, value 1 and the handler. Every later call writes only
    /// value 0. isReady is set either way.
    /// </summary>
    public void BeginSession() {
        NullDataProvider provider;
        if (!sessionStarted) {
            provider = new NullDataProvider();
            resources.Write(provider);
        }
        BoundedIntegerValue value = new BoundedIntegerValue();
        value.SetValue(1);
        if (sessionStarted) {
            value.SetValue(0);
        }
        value.IsEnabled = true;
        resources.Write(value);
        if (!sessionStarted) {
            NullHandler handler = new NullHandler();
            resources.Write(handler);
            sessionStarted = true;
        }
        isReady = true;
    }

    /// <summary>
    /// EndBlock writes its closing token whether or not a block is open.
    /// </summary>
    public void Reset() {
        EndBlock();
    }

    private void RefreshTransform() {
        WriteTransform();
    }

    /// <summary>
    /// The order is session header, then the combined transform, then the task-count option.
    /// </summary>
    private void StartBlock() {
        BeginSession();
        WriteTransform();
        TaskCountOption option = new TaskCountOption();
        option.SetTaskCount(HistoryTracker.MaxHistory);
        option.IsEnabled = true;
        resources.Write(option);
    }

    /// <summary>
    /// Clearing isReady makes the next drawing call open a fresh block through StartBlock.
    /// </summary>
    private void EndBlock() {
        ParityToken token = new ParityToken();
        token.SetDigitValue(0);
        resources.Write(token);
        isReady = false;
    }

    /// <summary>
    /// Composes the base and shape matrices, scales the offsets by 4.5155554 with Y negated, and
    /// picks the start and end points by angle from the margins. It then writes the bounds, the
    /// rotation token, the scaling and the clip, if any.
    /// </summary>
    private void WriteTransform() {
        float scale = 4.5155554f;
        float negativeScale = -4.5155554f;
        System.Drawing.Drawing2D.Matrix matrix = baseTransform.GetMatrix().Clone();
        matrix.Multiply(shapeTransform.GetMatrix(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
        TransformInfo combined = new TransformInfo(matrix);
        float offsetX = combined.GetOffsetX();
        float offsetY = combined.GetOffsetY();
        float angle = combined.GetRotationAngle();
        float scaleX = combined.GetScaleX();
        float scaleY = combined.GetScaleY();
        // Angles that are not multiples of 90 are divided by 90. For example, 45 becomes 0.5,
        // which falls to the final branch and is written as rotation 0.
        if (angle == 90f) {
            scaleY = -scaleY;
        } else if (angle == 270f) {
            scaleX = -scaleX;
        } else if (angle % 90f != 0f) {
            angle /= 90f;
        }
        float left = PageGeometry.ScaleByFourteenPointOne(context.GetResources().GetPageInfo().GetMargins().GetLeft()) / 0.75f;
        float positionY = PageGeometry.ScaleByFourteenPointOne(context.GetResources().GetPageInfo().GetPosition().Y) / 0.75f;
        System.Drawing.SizeF pageSize = context.GetResources().GetPageSize();
        // The width subtracts twice the inner margin from the page width after truncating that
        // width to an integer.
        float width = PageGeometry.ScaleByFourteenPointOne(PageGeometry.ScaleByPointTwentyFour((int)pageSize.Width - 2f * context.GetResources().GetPageInfo().GetMargins().GetInner()));
        pageSize = context.GetResources().GetPageSize();
        float height = PageGeometry.ScaleByFourteenPointOne(PageGeometry.ScaleByPointTwentyFour((int)pageSize.Height - context.GetResources().GetPageInfo().GetMargins().GetTop()));
        offsetX *= scale;
        offsetY *= negativeScale;
        FloatArrayValue2 bounds = new FloatArrayValue2();
        if (angle == 90f) {
            startPoint = new System.Drawing.PointF(height - (positionY - offsetY), width - offsetX);
            endPoint = new System.Drawing.PointF(0f, left);
        } else if (angle == 0f && scaleY < 0f || angle == 180f) {
            startPoint = new System.Drawing.PointF(offsetX - left, height - (positionY - offsetY));
            endPoint = new System.Drawing.PointF(width, 0f);
        } else if (angle == 270f) {
            // At 270° the X start is reduced by the bottom margin minus the gutter, each scaled by
            // 4.5155554, and the end point is the origin.
            float shift = context.GetResources().GetPageInfo().GetMargins().GetBottom() * System.Math.Abs(negativeScale) - context.GetResources().GetPageInfo().GetMargins().GetGutter() * System.Math.Abs(scale);
            startPoint = new System.Drawing.PointF(positionY - offsetY - shift, offsetX - left);
            endPoint = new System.Drawing.PointF(0f, 0f);
        } else {
            startPoint = new System.Drawing.PointF(offsetX - left, height - (positionY - offsetY));
            endPoint = new System.Drawing.PointF(width, 0f);
        }
        bounds.SetValues(new float[]{startPoint.X, startPoint.Y, endPoint.X, endPoint.Y});
        bounds.IsEnabled = true;
        resources.Write(bounds);
        // An angle of 360 or more is divided by 360 before being truncated, so 450 becomes 1.25
        // and is written as 1.
        if (angle >= 360f) {
            angle /= 360f;
        }
        NumberedToken3 rotationToken = new NumberedToken3();
        rotationToken.SetNumber((int)angle);
        rotationToken.IsEnabled = true;
        resources.Write(rotationToken);
        PathData2 scaling = new PathData2();
        // A scale of 1 on both axes writes [0, 4.5155554, 0, −4.5155554].
        scaling.SetCoordinates(new float[]{0f, scaleX * scale, 0f, scaleY * negativeScale});
        scaling.SetKind(SaveMode.Transform);
        scaling.IsEnabled = true;
        resources.Write(scaling);
        // Both clips are intersected when both are non-empty. Otherwise whichever one exists is
        // used, and nothing is written when the result is empty. The rectangle is written as left,
        // top, right, bottom.
        System.Drawing.RectangleF clip = System.Drawing.RectangleF.Empty;
        if (!baseTransform.GetClipBounds().IsEmpty) {
            clip = baseTransform.GetClipBounds();
            if (!shapeTransform.GetClipBounds().IsEmpty) {
                clip = PdfPageWriter.IntersectRects(clip, shapeTransform.GetClipBounds());
            }
        } else {
            clip = shapeTransform.GetClipBounds();
        }
        if (!clip.IsEmpty) {
            FloatArrayValue3 clipBox = new FloatArrayValue3();
            clipBox.SetValues(new float[]{clip.X, clip.Y, clip.X + clip.Width, clip.Y + clip.Height});
            clipBox.IsEnabled = true;
            resources.Write(clipBox);
        }
    }

    /// <summary>
    /// Follows WriteTransform but uses 3.3866665 and divides the offsets and clip by 0.75. The
    /// width uses the right margin without integer truncation, and the caller's transform takes the
    /// place of the shape transform. The combined transform is returned so RenderTextBlock can read
    /// its scales and angle.
    /// </summary>
    private TransformInfo WriteTextTransform(TransformInfo transform) {
        float scale = 3.3866665f;
        float negativeScale = -3.3866665f;
        System.Drawing.Drawing2D.Matrix matrix = baseTransform.GetMatrix().Clone();
        matrix.Multiply(transform.GetMatrix(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
        TransformInfo combined = new TransformInfo(matrix);
        float offsetX = combined.GetOffsetX();
        float offsetY = combined.GetOffsetY();
        float angle = combined.GetRotationAngle();
        float scaleX = combined.GetScaleX();
        float scaleY = combined.GetScaleY();
        if (angle == 90f) {
            scaleY = -scaleY;
        } else if (angle == 270f) {
            scaleX = -scaleX;
        } else if (angle % 90f != 0f) {
            angle /= 90f;
        }
        float left = PageGeometry.ScaleByFourteenPointOne(context.GetResources().GetPageInfo().GetMargins().GetLeft()) / 0.75f;
        float positionY = PageGeometry.ScaleByFourteenPointOne(context.GetResources().GetPageInfo().GetPosition().Y) / 0.75f;
        System.Drawing.SizeF pageSize = context.GetResources().GetPageSize();
        float width = PageGeometry.ScaleByFourteenPointOne(PageGeometry.ScaleByPointTwentyFour(pageSize.Width - context.GetResources().GetPageInfo().GetMargins().GetRight()));
        pageSize = context.GetResources().GetPageSize();
        float height = PageGeometry.ScaleByFourteenPointOne(PageGeometry.ScaleByPointTwentyFour(pageSize.Height - context.GetResources().GetPageInfo().GetMargins().GetTop()));
        // 3.3866665 / 0.75 is about 4.5155553, so an X offset of 10 becomes about 45.16, and a Y
        // offset of 10 becomes about −45.16.
        offsetX *= scale / 0.75f;
        offsetY *= negativeScale / 0.75f;
        FloatArrayValue2 bounds = new FloatArrayValue2();
        if (angle == 90f) {
            startPoint = new System.Drawing.PointF(height - (positionY - offsetY), width - offsetX);
            endPoint = new System.Drawing.PointF(0f, left);
        } else if (angle == 0f && scaleY < 0f || angle == 180f) {
            startPoint = new System.Drawing.PointF(offsetX - left, height - (positionY - offsetY));
            endPoint = new System.Drawing.PointF(width, 0f);
        } else if (angle == 270f) {
            float shift = context.GetResources().GetPageInfo().GetMargins().GetBottom() * System.Math.Abs(negativeScale) - context.GetResources().GetPageInfo().GetMargins().GetGutter() * System.Math.Abs(scale);
            startPoint = new System.Drawing.PointF(positionY - offsetY - shift, offsetX - left);
            endPoint = new System.Drawing.PointF(0f, 0f);
        } else {
            startPoint = new System.Drawing.PointF(offsetX - left, height - (positionY - offsetY));
            endPoint = new System.Drawing.PointF(width, 0f);
        }
        bounds.SetValues(new float[]{startPoint.X, startPoint.Y, endPoint.X, endPoint.Y});
        bounds.IsEnabled = true;
        resources.Write(bounds);
        if (angle >= 360f) {
            angle /= 360f;
        }
        NumberedToken3 rotationToken = new NumberedToken3();
        rotationToken.SetNumber((int)angle);
        rotationToken.IsEnabled = true;
        resources.Write(rotationToken);
        PathData2 scaling = new PathData2();
        scaling.SetCoordinates(new float[]{0f, scaleX * scale, 0f, scaleY * negativeScale});
        scaling.SetKind(SaveMode.Transform);
        scaling.IsEnabled = true;
        resources.Write(scaling);
        System.Drawing.RectangleF clip = System.Drawing.RectangleF.Empty;
        if (!baseTransform.GetClipBounds().IsEmpty) {
            clip = baseTransform.GetClipBounds();
            if (!transform.GetClipBounds().IsEmpty) {
                clip = PdfPageWriter.IntersectRects(clip, transform.GetClipBounds());
            }
        } else {
            clip = transform.GetClipBounds();
        }
        if (!clip.IsEmpty) {
            FloatArrayValue3 clipBox = new FloatArrayValue3();
            // Dividing by 0.75 turns a clip X of 30 into 40.
            clipBox.SetValues(new float[]{clip.X / 0.75f, clip.Y / 0.75f, (clip.X + clip.Width) / 0.75f, (clip.Y + clip.Height) / 0.75f});
            clipBox.IsEnabled = true;
            resources.Write(clipBox);
        }
        return combined;
    }

    /// <summary>
    /// Digit 0 opens a path, 1 ends a stroke, and 2 closes a pending path in CommitTransform.
    /// </summary>
    private void WriteOperator(int digit) {
        DigitCommand command = new DigitCommand();
        command.SetDigit(digit);
        command.IsEnabled = true;
        resources.Write(command);
    }

    private void MoveTo(float x, float y) {
        FloatVector vector = new FloatVector();
        vector.SetValues(new float[]{x, y});
        vector.IsEnabled = true;
        resources.Write(vector);
    }

    /// <summary>
    /// Reads the first child, so the path must have one, and a point path must hold at least one
    /// point. Any other child kind throws NotSupportedException naming that child's type.
    /// </summary>
    private System.Drawing.PointF GetFirstPoint(ClosedPath path) {
        Node5 first = path[0];
        if (first is PathShape3 shape) {
            return shape.GetGeometry().GetStartPoint();
        }
        if (first is PointPath points) {
            return points.GetPoints()[0];
        }
        throw new System.NotSupportedException(StringDecoder2.DecodeString(1581242375) + first.GetType().FullName);
    }

    public TransformInfo GetBaseTransform() {
        return baseTransform;
    }

    public TransformInfo GetShapeTransform() {
        return shapeTransform;
    }

    /// <summary>
    /// Holds the value from the most recent transform write, or the constructor's value if none has
    /// happened yet.
    /// </summary>
    public System.Drawing.PointF GetStartPoint() {
        return startPoint;
    }

    public System.Drawing.PointF GetEndPoint() {
        return endPoint;
    }

    /// <summary>
    /// True while a block is open, between BeginSession and EndBlock.
    /// </summary>
    public bool GetReadyState() {
        return isReady;
    }
}
