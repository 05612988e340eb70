/// <summary>
/// Turns one glyph outline into pixels on a new GlyphCanvas built from the target resolution and
/// font size. BuildShape drives the work: it writes the scaled side bearings and advance to the
/// canvas. When the Precision.lsg() flags allow, it then fits the hint stems and sliders attached
/// to the glyph to the pixel grid and moves the outline's points onto them in place. Finally it
/// walks the path, sampling straight lines and flattened cubic curves and choosing which pixel each
/// sample sets. Hinting edits the glyph's own path segments, so after a hinted call the glyph holds
/// the hinted outline.
/// </summary>
internal sealed class GlyphRasterizer {
    private Aspose.Font.Glyphs.Glyph glyph;

    private int resolution;

    /// <summary>
    /// Font size in points; ToPixels divides fontSize * resolution by 72, so 12 points at 96 gives
    /// 16 pixels for every SourceResolution glyph units.
    /// </summary>
    private double fontSize;
    public GlyphRasterizer(Aspose.Font.Glyphs.Glyph glyph, int resolution, double fontSize) {
        this.glyph = glyph;
        this.resolution = resolution;
        this.fontSize = fontSize;
    }

    public GlyphCanvas BuildShape() {
        GlyphCanvas canvas = new GlyphCanvas(resolution, fontSize);
        int sourceResolution = glyph.SourceResolution;
        double scale = canvas.ivq();
        // Each metric is cast to int before the integer division by sourceResolution, so fractions
        // are dropped twice: a side bearing of 150 units at scale 2.5 and source resolution 1000
        // gives (int)375 / 1000 = 0.
        canvas.ivt((int)(glyph.LeftSidebearingX * scale) / sourceResolution);
        canvas.ivv((int)(glyph.LeftSidebearingY * scale) / sourceResolution);
        canvas.ivx((int)(glyph.WidthVectorX * scale) / sourceResolution);
        // Hinting runs only when the lst flag is set and the glyph carries at least one hint list;
        // otherwise the outline is drawn as stored.
        if (Precision.lsg().lst()) {
            if (glyph.moe().Count > 0) {
                foreach (CapabilityList hints in glyph.moe()) {
                    AdjustHintZones(hints, canvas);
                }
                // Zones must be fitted before the points are moved, because SnapX shifts points by
                // each slider's pending offset, which AdjustHintZones sets.
                ApplyHints(glyph.Path.Segments);
            }
        }
        // Drawing is gated separately by the lsz flag, so hinting can run with no pixels set while
        // the canvas still carries the metrics.
        if (Precision.lsg().lsz()) {
            RasterizePath(glyph.Path, canvas, sourceResolution, scale);
        }
        return canvas;
    }

    /// <summary>
    /// Scales glyph units to whole pixels: with fontSize 12 and resolution 96 pixelsPerUnit is 16,
    /// so 500 units at a SourceResolution of 1000 become 8. The cast truncates toward zero, so -3.7
    /// becomes -3, yet the result is returned as a double.
    /// </summary>
    public double ToPixels(double value) {
        double pixelsPerUnit = fontSize * resolution / 72d;
        return (int)(value * pixelsPerUnit / glyph.SourceResolution);
    }

    /// <summary>
    /// Walks the segments in order while keeping a current point. MoveTo only moves that point.
    /// LineTo and ClosePath draw a straight run from it to their own X and Y, and CurveTo draws a
    /// cubic from it through its three points. Every drawing segment leaves the current point at
    /// its end. A path that does not start with MoveTo draws its first segment from (0, 0).
    /// </summary>
    private void RasterizePath(Aspose.Font.RenderingPath.SegmentPath path, GlyphCanvas canvas, int sourceResolution, double scale) {
        Aspose.Font.RenderingPath.CurveTo curveTo;
        double currentX = 0d;
        double currentY = 0d;
        Aspose.Font.RenderingPath.LineTo lineTo;
        Aspose.Font.RenderingPath.ClosePath closePath;
        Aspose.Font.RenderingPath.MoveTo moveTo;
        foreach (Aspose.Font.RenderingPath.IPathSegment segment in path.Segments) {
            if ((moveTo = segment as Aspose.Font.RenderingPath.MoveTo) != null) {
                currentX = moveTo.X;
                currentY = moveTo.Y;
            }
            if ((lineTo = segment as Aspose.Font.RenderingPath.LineTo) != null) {
                RasterizeLine(canvas, scale, sourceResolution, currentX, currentY, lineTo.X, lineTo.Y);
                currentX = lineTo.X;
                currentY = lineTo.Y;
            }
            if ((closePath = segment as Aspose.Font.RenderingPath.ClosePath) != null) {
                RasterizeLine(canvas, scale, sourceResolution, currentX, currentY, closePath.X, closePath.Y);
                currentX = closePath.X;
                currentY = closePath.Y;
            }
            if ((curveTo = segment as Aspose.Font.RenderingPath.CurveTo) != null) {
                FlattenCurve(canvas, scale, sourceResolution, currentX, currentY, curveTo.X1, curveTo.Y1, curveTo.X2, curveTo.Y2, curveTo.X3, curveTo.Y3);
                currentX = curveTo.X3;
                currentY = curveTo.Y3;
            }
        }
    }

    /// <summary>
    /// Samples the line at fixed increments of lsh(). When the ends differ in x it steps along x
    /// and interpolates y; a vertical line is stepped along y instead. The first two samples are
    /// never plotted, and the end point is reached only if the steps land on it: from x 0 to 10
    /// with an increment of 1, samples sit at 0 through 10 and pixels are tried for 2 through 10.
    /// </summary>
    private void RasterizeLine(GlyphCanvas canvas, double scale, int sourceResolution, double startX, double startY, double endX, double endY) {
        double x, y;
        int step;
        double previousX = 0d;
        double previousY = 0d;
        step = 0;
        // Stepping by x gives a steep line that is not vertical very few samples: from (0, 0) to
        // (1, 40) with an increment of 1, only two samples are taken and neither is plotted.
        if (startX != endX) {
            x = startX;
            while (endX > startX ? x <= endX : x >= endX) {
                double lineY = (endY - startY) * ((x - startX) / (endX - startX)) + startY;
                // Plotting waits until step 2, so the previous sample that the direction flags
                // compare against is always a real point on the line and not the initial (0, 0).
                if (step > 1) {
                    PlotLinePixel(canvas, scale, sourceResolution, x, lineY, (x > previousX), (lineY > previousY));
                }
                previousX = x;
                previousY = lineY;
                step++;
                x += endX > startX ? Precision.lsg().lsh() : -Precision.lsg().lsh();
            }
            return;
        }
        // This is the vertical case. With a positive increment, a zero-length line takes one
        // sample at step 0 and plots nothing, because the descending test passes once and the
        // first decrement ends the loop.
        y = startY;
        while (endY > startY ? y <= endY : y >= endY) {
            if (step > 1) {
                PlotLinePixel(canvas, scale, sourceResolution, startX, y, (startX > previousX), (y > previousY));
            }
            previousX = startX;
            previousY = y;
            step++;
            y += endY > startY ? Precision.lsg().lsh() : -Precision.lsg().lsh();
        }
    }

    /// <summary>
    /// Evaluates the cubic Bézier from (x0, y0) through control points (x1, y1) and (x2, y2) to
    /// (x3, y3) in power form a*t^3 + b*t^2 + c*t + p0. It takes lsj() samples with t running from
    /// 0 to 1 inclusive; with 5 samples t is 0, 0.25, 0.5, 0.75 and 1. As in RasterizeLine, the
    /// first two samples are not plotted.
    /// </summary>
    public void FlattenCurve(GlyphCanvas canvas, double scale, int sourceResolution, double x0, double y0, double x1, double y1, double x2, double y2, double x3, double y3) {
        double t;
        int i;
        double startX = x0;
        double startY = y0;
        double cx, cy, pointX, pointY;
        double previousX = 0d;
        double previousY = 0d;
        // c = 3(P1 - P0), b = 3(P2 - P1) - c and a = P3 - P0 - c - b make the polynomial match the
        // Bézier curve; at t = 1 the terms sum to P3.
        cx = 3d * (x1 - startX);
        cy = 3d * (y1 - startY);
        double bx = 3d * (x2 - x1) - cx;
        double by = 3d * (y2 - y1) - cy;
        int steps;
        double ax = x3 - startX - cx - bx;
        double ay = y3 - startY - cy - by;
        steps = (int)Precision.lsg().lsj();
        // Dividing by steps - 1 places the last sample exactly at t = 1, the curve's end point.
        double delta = 1d / (steps - 1d);
        for (i = 0; i < steps; i++) {
            t = i * delta;
            pointX = ax * System.Math.Pow(t, 3d) + bx * System.Math.Pow(t, 2d) + cx * t + startX;
            pointY = ay * System.Math.Pow(t, 3d) + by * System.Math.Pow(t, 2d) + cy * t + startY;
            if (i > 1) {
                PlotCurvePixel(canvas, scale, sourceResolution, pointX, pointY, (pointX > previousX), (pointY > previousY));
            }
            previousX = pointX;
            previousY = pointY;
        }
    }

    /// <summary>
    /// Maps a sample into pixel space and sets the pixel it falls in only when its position within
    /// that pixel suits the direction of travel; otherwise the sample leaves no mark. When the ltb
    /// flag is set, both direction flags are inverted first, which swaps the thresholds that apply.
    /// </summary>
    private static void PlotLinePixel(GlyphCanvas canvas, double scale, int sourceResolution, double x, double y, bool xIncreasing, bool yIncreasing) {
        if (Precision.lsg().ltb()) {
            xIncreasing = !xIncreasing;
            yIncreasing = !yIncreasing;
        }
        double pixelX = x * scale / sourceResolution;
        double pixelY = y * scale / sourceResolution;
        // Abs keeps the fraction positive for negative coordinates, since the int cast truncates
        // toward zero: -2.3 gives pixel -2 and a fraction of 0.3.
        double fractionX = System.Math.Abs(pixelX - (int)pixelX);
        double fractionY = System.Math.Abs(pixelY - (int)pixelY);
        // Take a sample rising in both x and y at pixel (3.4, 5.2): the fractions 0.4 and 0.2 pass
        // and pixel (3, 5) is set. At (3.1, 5.2) nothing is set.
        if (yIncreasing & xIncreasing) {
            if (fractionX > 0.2 && fractionY < 0.5) {
                canvas.ivy((int)pixelX, (int)pixelY);
                return;
            }
        } else if (yIncreasing && !xIncreasing) {
            if (fractionX > 0.3 && fractionY > 0.5) {
                canvas.ivy((int)pixelX, (int)pixelY);
                return;
            }
        } else if (!yIncreasing & xIncreasing) {
            if (fractionX < 0.7 && fractionY < 0.5) {
                canvas.ivy((int)pixelX, (int)pixelY);
                return;
            }
        } else if (!yIncreasing && !xIncreasing && fractionX < 0.9 && fractionY > 0.5) {
            canvas.ivy((int)pixelX, (int)pixelY);
        }
    }

    /// <summary>
    /// Uses the same mapping and choice by direction as PlotLinePixel, but with thresholds of its
    /// own for curve samples: rising samples need a y fraction under 0.3, samples falling in x but
    /// rising in y need an x fraction over 0.5, and samples falling in both need an x fraction
    /// under 0.6.
    /// </summary>
    private static void PlotCurvePixel(GlyphCanvas canvas, double scale, int sourceResolution, double x, double y, bool xIncreasing, bool yIncreasing) {
        if (Precision.lsg().ltb()) {
            xIncreasing = !xIncreasing;
            yIncreasing = !yIncreasing;
        }
        double pixelX = x * scale / sourceResolution;
        double pixelY = y * scale / sourceResolution;
        double fractionX = System.Math.Abs(pixelX - (int)pixelX);
        double fractionY = System.Math.Abs(pixelY - (int)pixelY);
        if (yIncreasing & xIncreasing) {
            if (fractionX > 0.2 && fractionY < 0.3) {
                canvas.ivy((int)pixelX, (int)pixelY);
                return;
            }
            if (fractionX > 0.5 && fractionY < 0.3) {
                canvas.ivy((int)pixelX, (int)pixelY + 1);
                return;
            }
        } else if (yIncreasing && !xIncreasing) {
            if (fractionX > 0.5 && fractionY > 0.5) {
                canvas.ivy((int)pixelX, (int)pixelY);
                return;
            }
        } else if (!yIncreasing & xIncreasing) {
            if (fractionX < 0.7 && fractionY < 0.5) {
                canvas.ivy((int)pixelX, (int)pixelY);
                return;
            }
        } else if (!yIncreasing && !xIncreasing && fractionX < 0.6 && fractionY > 0.5) {
            canvas.ivy((int)pixelX, (int)pixelY);
        }
    }

    /// <summary>
    /// Moves every point of every segment that has an owning hint list onto its fitted hints,
    /// editing the segments in place; segments with no owner are left as they are. Each point is
    /// snapped in y first, and the new y is then passed to SnapX, so the search for a matching
    /// point on the same row uses the snapped height.
    /// </summary>
    private void ApplyHints(Aspose.Font.RenderingPath.PathSegmentCollection segments) {
        foreach (Aspose.Font.RenderingPath.IPathSegment segment in segments) {
            Aspose.Font.RenderingPath.MoveTo moveTo = segment as Aspose.Font.RenderingPath.MoveTo;
            if (moveTo != null) {
                if (moveTo.GetOwner() == null) {
                    continue;
                }
                moveTo.SetY(SnapY(moveTo, moveTo.GetOwner(), moveTo.Y));
                moveTo.SetX(SnapX(moveTo, moveTo.GetOwner(), moveTo.X, moveTo.Y, glyph.Path.Segments));
                continue;
            }
            Aspose.Font.RenderingPath.LineTo lineTo = segment as Aspose.Font.RenderingPath.LineTo;
            if (lineTo != null) {
                if (lineTo.GetOwner() == null) {
                    continue;
                }
                lineTo.SetY(SnapY(lineTo, lineTo.GetOwner(), lineTo.Y));
                lineTo.SetX(SnapX(lineTo, lineTo.GetOwner(), lineTo.X, lineTo.Y, glyph.Path.Segments));
                continue;
            }
            Aspose.Font.RenderingPath.CurveTo curveTo = segment as Aspose.Font.RenderingPath.CurveTo;
            if (curveTo != null) {
                if (curveTo.GetOwner() == null) {
                    continue;
                }
                // Both control points and the end point are snapped, each one y before x.
                curveTo.SetY1(SnapY(curveTo, curveTo.GetOwner(), curveTo.Y1));
                curveTo.SetX1(SnapX(curveTo, curveTo.GetOwner(), curveTo.X1, curveTo.Y1, glyph.Path.Segments));
                curveTo.SetY2(SnapY(curveTo, curveTo.GetOwner(), curveTo.Y2));
                curveTo.SetX2(SnapX(curveTo, curveTo.GetOwner(), curveTo.X2, curveTo.Y2, glyph.Path.Segments));
                curveTo.SetY3(SnapY(curveTo, curveTo.GetOwner(), curveTo.Y3));
                curveTo.SetX3(SnapX(curveTo, curveTo.GetOwner(), curveTo.X3, curveTo.Y3, glyph.Path.Segments));
                continue;
            }
            Aspose.Font.RenderingPath.ClosePath closePath = segment as Aspose.Font.RenderingPath.ClosePath;
            if (closePath != null && closePath.GetOwner() != null) {
                closePath.SetY(SnapY(closePath, closePath.GetOwner(), closePath.Y));
                closePath.SetX(SnapX(closePath, closePath.GetOwner(), closePath.X, closePath.Y, glyph.Path.Segments));
            }
        }
    }

    /// <summary>
    /// Checks each SnapSlider in the hint list in order and returns at the first that applies; a
    /// point inside the slider's snap range is clamped to it. Failing that, and only when the lsv
    /// flag is set, it looks for a MoveTo, LineTo or ClosePath on the same row within lsr() that
    /// lies at the same distance on the opposite side of the slider. If one is found, that point
    /// and this one both move by the slider's pending offset. CurveTo points are not searched, and
    /// with no match x comes back unchanged.
    /// </summary>
    private double SnapX(Aspose.Font.RenderingPath.IPathSegment segment, CapabilityList hints, double x, double y, Aspose.Font.RenderingPath.PathSegmentCollection segments) {
        foreach (FontTableEntry entry in hints) {
            SnapSlider slider = entry as SnapSlider;
            if (slider == null) {
                continue;
            }
            if (slider.IsWithinSnap(x)) {
                return slider.ClampToSnap(x);
            }
            if (Precision.lsg().lsv()) {
                double distance;
                bool before;
                MeasureDistance(slider, x, out distance, out before);
                foreach (Aspose.Font.RenderingPath.IPathSegment other in segments) {
                    if (other == segment) {
                        continue;
                    }
                    double otherDistance;
                    bool otherBefore;
                    Aspose.Font.RenderingPath.MoveTo moveTo = other as Aspose.Font.RenderingPath.MoveTo;
                    if (moveTo != null) {
                        if (!CompareUtil.IsWithinTolerance(y, moveTo.Y, Precision.lsg().lsr())) {
                            continue;
                        }
                        MeasureDistance(slider, moveTo.X, out otherDistance, out otherBefore);
                        // A partner must lie on the other side of the slider at an equal distance
                        // within lsr(); for a slider at 100 with extent 50, points at 80 and 170
                        // are both 20 away and pair up.
                        if (before == otherBefore || !CompareUtil.IsWithinTolerance(System.Math.Abs(distance), System.Math.Abs(otherDistance), Precision.lsg().lsr())) {
                            continue;
                        }
                        // The partner is moved here directly, while this point's new x is returned
                        // for the caller to store.
                        moveTo.SetX(moveTo.X + slider.GetPendingOffset());
                        return x + slider.GetPendingOffset();
                    }
                    Aspose.Font.RenderingPath.LineTo lineTo = other as Aspose.Font.RenderingPath.LineTo;
                    if (lineTo != null) {
                        if (!CompareUtil.IsWithinTolerance(y, lineTo.Y, Precision.lsg().lsr())) {
                            continue;
                        }
                        MeasureDistance(slider, lineTo.X, out otherDistance, out otherBefore);
                        if (before == otherBefore || !CompareUtil.IsWithinTolerance(System.Math.Abs(distance), System.Math.Abs(otherDistance), Precision.lsg().lsr())) {
                            continue;
                        }
                        lineTo.SetX(lineTo.X + slider.GetPendingOffset());
                        return x + slider.GetPendingOffset();
                    }
                    Aspose.Font.RenderingPath.ClosePath closePath = other as Aspose.Font.RenderingPath.ClosePath;
                    if (closePath != null && CompareUtil.IsWithinTolerance(y, closePath.Y, Precision.lsg().lsr())) {
                        MeasureDistance(slider, closePath.X, out otherDistance, out otherBefore);
                        if (before != otherBefore && CompareUtil.IsWithinTolerance(System.Math.Abs(distance), System.Math.Abs(otherDistance), Precision.lsg().lsr())) {
                            closePath.SetX(closePath.X + slider.GetPendingOffset());
                            return x + slider.GetPendingOffset();
                        }
                    }
                }
            }
        }
        return x;
    }

    /// <summary>
    /// Reports which side of the slider a value is on and how far outside it lies. Below the origin
    /// the distance is origin - value; otherwise it is measured from origin + extent, which gives a
    /// negative distance for a value inside the range.
    /// </summary>
    private static void MeasureDistance(SnapSlider slider, double value, out double distance, out bool before) {
        before = false;
        if (value < slider.GetOrigin()) {
            before = true;
            distance = slider.GetOrigin() - value;
            return;
        }
        distance = value - (slider.GetOrigin() + slider.GetExtent());
    }

    /// <summary>
    /// Returns y clamped by the first StemRange whose zone holds it, checking entries in list
    /// order; if none holds it, y comes back unchanged. Sliders and other entries are ignored here.
    /// </summary>
    private static double SnapY(Aspose.Font.RenderingPath.IPathSegment segment, CapabilityList hints, double y) {
        foreach (FontTableEntry entry in hints) {
            StemRange stem = entry as StemRange;
            if (stem == null) {
                continue;
            }
            if (stem.IsInsideZone(y)) {
                return stem.ClampToZone(y);
            }
        }
        return y;
    }

    /// <summary>
    /// Fits each stem and slider in the list to the pixel grid, working in glyph units, by setting
    /// a new position and the offset from the original origin. A stem or slider may also get a
    /// narrower whole-pixel width.
    /// </summary>
    private void AdjustHintZones(CapabilityList hints, GlyphCanvas canvas) {
        int sourceResolution = glyph.SourceResolution;
        double scale = canvas.ivq();
        // pixelSize is the number of glyph units per pixel: a source resolution of 1000 at scale
        // 20 gives 50.
        double pixelSize = sourceResolution / scale;
        foreach (FontTableEntry entry in hints) {
            StemRange stem = entry as StemRange;
            if (stem != null) {
                double start = stem.GetOrigin() * scale / sourceResolution;
                double roundedStart = System.Math.Round(start);
                double end = (stem.GetOrigin() + stem.GetWidth()) * scale / sourceResolution;
                double roundedEnd = System.Math.Round(end);
                double shift = Precision.lsg().lsl();
                bool alignedStart;
                // The edge nearer a pixel boundary is rounded onto it, plus the lsl() shift. With
                // pixelSize 50, origin 105 and width 80, the edges fall at 2.1 and 3.7 pixels. 2.1
                // is nearer, so the position becomes 100 plus the shift and the offset -5 plus the
                // shift.
                if (System.Math.Abs(start - roundedStart) < System.Math.Abs(end - roundedEnd)) {
                    if (stem.GetWidth() < 0d) {
                        shift = -shift;
                    }
                    stem.SetPosition(sourceResolution * roundedStart / scale + shift);
                    stem.SetOffset(stem.GetPosition() - stem.GetOrigin());
                    alignedStart = true;
                } else {
                    // When the end edge is kept, the position is set so that position + width
                    // lands on the rounded end. With origin 120 and width 80 the edges are 2.4 and
                    // 4.0, so the end at 200 is kept and the position becomes 120 minus the shift.
                    if (stem.GetWidth() > 0d) {
                        shift = -shift;
                    }
                    stem.SetPosition(sourceResolution * roundedEnd / scale - stem.GetWidth() + shift);
                    stem.SetOffset(stem.GetPosition() - stem.GetOrigin());
                    alignedStart = false;
                }
                // Width rounding needs the lsx flag and a stem wider than one pixel. It uses the
                // initial width and only rounds down, and only when the remainder is under half a
                // pixel: 120 units at pixelSize 50 is 2 pixels plus 20, so the width becomes 100
                // minus lsr(), while 140 leaves 40 over and keeps its width. A negative initial
                // width truncates to a negative count and is skipped.
                if (!Precision.lsg().lsx() || !(System.Math.Abs(stem.GetInitialWidth()) > pixelSize)) {
                    continue;
                }
                int pixels = (int)(stem.GetInitialWidth() / pixelSize);
                if (pixels <= 0 || !(stem.GetInitialWidth() - pixels * pixelSize < pixelSize / 2d)) {
                    continue;
                }
                stem.SetWidth(pixels * pixelSize - Precision.lsg().lsr());
                if (stem.GetInitialWidth() < 0d) {
                    stem.SetWidth(-stem.GetWidth());
                }
                // A start-aligned stem keeps its position. An end-aligned one is moved by the
                // difference between its initial and new widths, in the direction of the initial
                // width's sign: 20 plus lsr() in the example above.
                if (alignedStart) {
                    continue;
                }
                double widthDelta = System.Math.Abs(stem.GetInitialWidth() - stem.GetWidth());
                stem.SetPosition(stem.GetPosition() + (stem.GetInitialWidth() > 0d ? widthDelta : -widthDelta));
                continue;
            }
            // Sliders are fitted the same way, except that GetStep gives the span for the edges
            // and receives the rounded width, while the width test and the end-aligned push use
            // GetExtent.
            SnapSlider slider = entry as SnapSlider;
            if (slider != null) {
                double sliderStart = slider.GetOrigin() * scale / sourceResolution;
                double roundedSliderStart = System.Math.Round(sliderStart);
                double sliderEnd = (slider.GetOrigin() + slider.GetStep()) * scale / sourceResolution;
                double roundedSliderEnd = System.Math.Round(sliderEnd);
                double sliderShift = Precision.lsg().lsl();
                bool sliderAlignedStart = false;
                if (System.Math.Abs(sliderStart - roundedSliderStart) < System.Math.Abs(sliderEnd - roundedSliderEnd)) {
                    if (slider.GetStep() < 0d) {
                        sliderShift = -sliderShift;
                    }
                    slider.SetCurrent(sourceResolution * roundedSliderStart / scale + sliderShift);
                    // This pending offset is what SnapX later adds to points it pairs across the
                    // slider.
                    slider.SetPendingOffset(slider.GetCurrent() - slider.GetOrigin());
                    sliderAlignedStart = true;
                } else {
                    if (slider.GetStep() > 0d) {
                        sliderShift = -sliderShift;
                    }
                    slider.SetCurrent(sourceResolution * roundedSliderEnd / scale - slider.GetStep() + sliderShift);
                    slider.SetPendingOffset(slider.GetCurrent() - slider.GetOrigin());
                    sliderAlignedStart = false;
                }
                if (Precision.lsg().lsx() && System.Math.Abs(slider.GetExtent()) > pixelSize) {
                    int sliderPixels = (int)(slider.GetExtent() / pixelSize);
                    if (sliderPixels > 0 && slider.GetExtent() - sliderPixels * pixelSize < pixelSize / 2d) {
                        slider.SetStep(sliderPixels * pixelSize - Precision.lsg().lsr());
                        if (slider.GetExtent() < 0d) {
                            slider.SetStep(-slider.GetStep());
                        }
                        if (!sliderAlignedStart) {
                            double stepDelta = System.Math.Abs(slider.GetExtent() - slider.GetStep());
                            slider.SetCurrent(slider.GetCurrent() + (slider.GetExtent() > 0d ? stepDelta : -stepDelta));
                        }
                    }
                }
            }
        }
    }
}
