/*
 * Turns line settings into GDI+ pens and lays out and draws shape text. CreatePenForPath reads a
 * LineEndSettings into a LinePen in stages: color or gradient brush, dash pattern, compound bands,
 * then caps and join through ApplyLineCaps and ApplyArrowCap. MeasureTextSize and DrawTextBox
 * choose a path by orientation, child runs, alignment and column count: paragraph drawing, a
 * TextLayoutEngine pass, or one rotated string. Each saves the graphics state first and restores
 * it before returning. DrawPlainText and DrawParagraphs split text with regular expressions and
 * collect runs into an ArrayList, while a shared four-slot extents array tracks position and
 * overall size; the runs are then offset and drawn. Branches that add a temporary TextRun2 to the
 * shape's child list only run when that list is empty, and they clear it again afterwards.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Font = System.Drawing.Font;

internal partial struct ShapeGeometry
{
        /// <summary>
        /// Shared 8-point font created once during type initialization; its family name comes from
        /// StringTable.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Font DefaultFont = new Font(StringTable.xjd(-301358822), 8f);

        /// <summary>
        /// Marker strings fetched from StringTable once at type initialization. These static fields
        /// are writable, so an assignment changes them for every caller.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static string ParagraphMarker = StringTable.xjd(-300958842);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static string LineMarker = StringTable.xjd(-300958729);

        /// <summary>
        /// Passes a null path, so a gradient line fill cannot become a brush in CreatePenForPath
        /// and the solid line color is used instead.
        /// </summary>
        internal static LinePen CreatePen(LineEndSettings settings)
        {
            return CreatePenForPath(settings, null);
        }

        /// <summary>
        /// Instance helper on the struct. CreatePenForPath reaches it through
        /// default(ShapeGeometry), passing false, and then calls aguq on the line color.
        /// </summary>
        private hvr CreateFillWrapper(bool value)
        {
            return new hvr(value);
        }

        /// <summary>
        /// Builds the pen in a fixed order: base color or brush, dash pattern, round dash caps,
        /// compound bands, then start and end caps and the join. path matters only for a gradient
        /// line fill.
        /// </summary>
        internal static LinePen CreatePenForPath(LineEndSettings settings, GraphicsPath path)
        {
            // When bera() is true, a pen with Color.Empty is returned at once and none of the
            // later settings are applied.
            if (settings.bera())
            {
                return new LinePen(Color.Empty);
            }
            LinePen pen = null;
            int i;
            Color color = settings.berc();
            // With beqw set, the color goes through hvr(false).aguq. The same flag later sends a
            // gradient brush through ResolveBrush, so both kinds of fill get the adjustment.
            if (settings.beqw)
            {
                Color color2 = default(ShapeGeometry).CreateFillWrapper(false).aguq(color);
                color = color2;
            }
            // A nonzero berf() builds a plain colored pen and skips both the gradient brush and
            // the whole dash switch. Round dash caps, compound bands and line caps below still
            // apply.
            if ((int)settings.berf() != 0)
            {
                pen = new LinePen(color, settings.berj());
            }
            else
            {
                // A gradient needs a path so that tgu can size the brush. With a null path, as
                // CreatePen passes, this falls through to the solid color.
                if (settings.berr() == FillType.Gradient && path != null)
                {
                    Brush brush = settings.berq().tgu(path, null, false, 1f);
                    if (settings.beqw)
                    {
                        // The gradient brush gets the same beqw adjustment as the color, through
                        // ResolveBrush with false.
                        brush = ResolveBrush(brush, false);
                    }
                    pen = new LinePen(brush, settings.berj());
                }
                else
                {
                    pen = new LinePen(color, settings.berj());
                }
                // Each case passes a DashStyle to aumb and, for Custom, a float array to auma. A
                // value not listed leaves whatever dash state LinePen starts with.
                switch (settings.bere())
                {
                    case (DashStyle2)6:
                        pen.aumb(DashStyle.Solid);
                        break;
                    case (DashStyle2)5:
                        pen.aumb(DashStyle.Dot);
                        pen.aumb(DashCap.Round);
                        break;
                    case (DashStyle2)7:
                        pen.aumb(DashStyle.Custom);
                        pen.auma(new float[2]
                        {
                            3f,
                            1f
                        });
                        break;
                    // Custom arrays alternate dash and gap lengths. {4,3} is a 4-unit dash
                    // followed by a 3-unit gap; {4,3,1,3} adds a 1-unit dot after a second gap.
                    case (DashStyle2)0:
                        pen.aumb(DashStyle.Custom);
                        pen.auma(new float[2]
                        {
                            4f,
                            3f
                        });
                        break;
                    case (DashStyle2)1:
                        pen.aumb(DashStyle.Custom);
                        pen.auma(new float[4]
                        {
                            4f,
                            3f,
                            1f,
                            3f
                        });
                        break;
                    case (DashStyle2)2:
                        pen.aumb(DashStyle.Custom);
                        pen.auma(new float[2]
                        {
                            8f,
                            3f
                        });
                        break;
                    case (DashStyle2)3:
                        pen.aumb(DashStyle.Custom);
                        // With aumr() at zero, the custom pattern is dropped and the style falls
                        // back to Solid.
                        if (pen.aumr() == 0f)
                        {
                            pen.aumb(DashStyle.Solid);
                            break;
                        }
                        // Below 1, the pattern is scaled by aumr() and the two factors. For aumr()
                        // 0.5 the array becomes about {2.985, 1.072, 0.373, 1.072}.
                        if (pen.aumr() < 1f)
                        {
                            float dashFactor = 0.7463f;
                            float gapFactor = 0.7148f;
                            pen.auma(new float[4]
                            {
                                8f * pen.aumr() * dashFactor,
                                3f * pen.aumr() * gapFactor,
                                pen.aumr() * dashFactor,
                                3f * pen.aumr() * gapFactor
                            });
                        }
                        else
                        {
                            pen.auma(new float[4]
                            {
                                8f,
                                3f,
                                1f,
                                3f
                            });
                        }
                        break;
                    case (DashStyle2)4:
                        pen.aumb(DashStyle.Custom);
                        pen.auma(new float[6]
                        {
                            8f,
                            3f,
                            1f,
                            3f,
                            1f,
                            3f
                        });
                        break;
                    case (DashStyle2)8:
                    {
                        pen.aumb(DashStyle.Custom);
                        // Custom entries come as integer pairs scaled by 100000. A pair of 300000
                        // and 100000 becomes {3, 1}. Two pairs give a four-entry array, and an
                        // empty list gives an empty array.
                        float[] array = new float[settings.bers().Count * 2];
                        for (i = 0; i < settings.bers().Count; i++)
                        {
                            IndexPair pair = settings.bers()[i];
                            array[i * 2] = (float)pair.StartIndex / 100000f;
                            array[i * 2 + 1] = (float)pair.EndIndex / 100000f;
                        }
                        pen.auma(array);
                        break;
                    }
                }
            }
            // A Round cap type also rounds the dash ends, on top of the round line caps that
            // ApplyLineCaps may set.
            if (settings.berh() == LineCapType.Round)
            {
                pen.aumb(DashCap.Round);
            }
            // Each array lists start and end fractions across the line width. ThinThin keeps 0–1/3
            // and 2/3–1; ThinThick keeps a thin 0–0.2 and a thick 0.4–1; ThickThin mirrors that.
            // ThickBetweenThin keeps three bands with the thick one in the middle. Any other style
            // sets nothing here.
            switch (settings.berg())
            {
                case MsoLineStyle.ThinThin:
                    pen.aumb(new float[4]
                    {
                        (float)0.0,
                        (float)(1.0 / 3.0),
                        2f / 3f,
                        (float)1.0
                    });
                    break;
                case MsoLineStyle.ThinThick:
                    pen.aumb(new float[4]
                    {
                        (float)0.0,
                        0.2f,
                        0.4f,
                        (float)1.0
                    });
                    break;
                case MsoLineStyle.ThickThin:
                    pen.aumb(new float[4]
                    {
                        (float)0.0,
                        0.6f,
                        0.8f,
                        (float)1.0
                    });
                    break;
                case MsoLineStyle.ThickBetweenThin:
                    pen.aumb(new float[6]
                    {
                        (float)0.0,
                        1f / 6f,
                        (float)(1.0 / 3.0),
                        2f / 3f,
                        (float)(5.0 / 6.0),
                        (float)1.0
                    });
                    break;
            }
            ApplyLineCaps(pen, settings);
            return pen;
        }

        /// <summary>
        /// The start end uses auma and the end uses aumb, matching the isStart choice in
        /// ApplyArrowCap. An arrow kind of zero means no arrowhead on that end. In that case a
        /// Round cap type gives a round LineCap, and any other cap type leaves the end unchanged.
        /// </summary>
        private static void ApplyLineCaps(LinePen pen, LineEndSettings settings)
        {
            if ((int)settings.berk() != 0)
            {
                ApplyArrowCap(pen, settings.berk(), settings.berl(), settings.berm(), true, settings);
            }
            else if (settings.berh() == LineCapType.Round)
            {
                pen.auma(LineCap.Round);
            }
            if ((int)settings.bern() != 0)
            {
                ApplyArrowCap(pen, settings.bern(), settings.bero(), settings.berp(), false, settings);
            }
            else if (settings.berh() == LineCapType.Round)
            {
                pen.aumb(LineCap.Round);
            }
            // Join types other than Bevel, Miter and Round leave the pen's join unchanged.
            switch (settings.beri())
            {
                case LineJoinType.Bevel:
                    pen.aumb(LineJoin.Bevel);
                    break;
                case LineJoinType.Miter:
                    pen.aumb(LineJoin.Miter);
                    break;
                case LineJoinType.Round:
                    pen.aumb(LineJoin.Round);
                    break;
            }
        }

        /// <summary>
        /// Builds a cap shaped by kind and sized by GetArrowCapSize from the length and height
        /// settings. It goes on the start end through auma or the end through aumb. Kinds outside 1
        /// to 5 add no cap.
        /// </summary>
        private static void ApplyArrowCap(LinePen pen, ArrowKind kind, ArrowLengthSize lengthKind, ArrowHeightKind heightKind, bool isStart, LineEndSettings settings)
        {
            SizeF sizeF = GetArrowCapSize(kind, lengthKind, heightKind, settings);
            float width = sizeF.Width;
            float height = sizeF.Height;
            switch (kind)
            {
                // Kind 1: a plain filled AdjustableArrowCap of the computed width and height.
                case (ArrowKind)1:
                    {
                        AdjustableArrowCap adjustableArrowCap = new AdjustableArrowCap(width, height);
                        if (isStart)
                        {
                            pen.auma(adjustableArrowCap);
                        }
                        else
                        {
                            pen.aumb(adjustableArrowCap);
                        }
                        break;
                    }
                // Kind 3: a filled diamond centered on the line end, with corners half the width
                // and half the height out. A 6 by 4 size gives corners at (±3,0) and (0,±2).
                case (ArrowKind)3:
                    {
                        GraphicsPath graphicsPath = new GraphicsPath();
                        PointF[] points = new PointF[4]
                        {
                            new PointF((float)(0.0 - (double)width / 2.0), (float)0.0),
                            new PointF((float)0.0, (float)(0.0 - (double)height / 2.0)),
                            new PointF((float)((double)width / 2.0), (float)0.0),
                            new PointF((float)0.0, (float)((double)height / 2.0))
                        };
                        graphicsPath.AddPolygon(points);
                        ArrowCap diamondCap = new ArrowCap(graphicsPath, null);
                        if (isStart)
                        {
                            pen.auma(diamondCap);
                        }
                        else
                        {
                            pen.aumb(diamondCap);
                        }
                        break;
                    }
                // Kind 5: an open V given only as a stroke path, from (w/2,−h) through the origin
                // to (−w/2,−h). Width and height are first reduced by one, so a 6 by 4 size gives
                // arms ending at (±2.5,−3). A miter join and round stroke caps shape the tip and
                // the arm ends.
                case (ArrowKind)5:
                    {
                        width -= 1f;
                        height -= 1f;
                        GraphicsPath graphicsPath2 = new GraphicsPath();
                        graphicsPath2.AddLine(new PointF((float)((double)width / 2.0), 0f - height), new PointF((float)0.0, (float)0.0));
                        graphicsPath2.AddLine(new PointF((float)0.0, (float)0.0), new PointF((float)(0.0 - (double)width / 2.0), 0f - height));
                        ArrowCap openCap = new ArrowCap(null, graphicsPath2);
                        openCap.StrokeJoin = LineJoin.Miter;
                        openCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
                        if (isStart)
                        {
                            pen.auma(openCap);
                        }
                        else
                        {
                            pen.aumb(openCap);
                        }
                        break;
                    }
                // Kind 4: a filled ellipse of the full width and height, centered on the line end.
                case (ArrowKind)4:
                    {
                        GraphicsPath graphicsPath3 = new GraphicsPath();
                        RectangleF rect = new RectangleF((float)(0.0 - (double)width / 2.0), (float)(0.0 - (double)height / 2.0), width, height);
                        graphicsPath3.AddEllipse(rect);
                        ArrowCap ovalCap = new ArrowCap(graphicsPath3, null);
                        if (isStart)
                        {
                            pen.auma(ovalCap);
                        }
                        else
                        {
                            pen.aumb(ovalCap);
                        }
                        break;
                    }
                // Kind 2: an AdjustableArrowCap with MiddleInset 0.9, which pulls the base in
                // toward the tip and gives a notched head.
                case (ArrowKind)2:
                    {
                        AdjustableArrowCap adjustableArrowCap2 = new AdjustableArrowCap(width, height);
                        adjustableArrowCap2.MiddleInset = 0.9f;
                        if (isStart)
                        {
                            pen.auma(adjustableArrowCap2);
                        }
                        else
                        {
                            pen.aumb(adjustableArrowCap2);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the size text would take without drawing it. The branch order follows
        /// DrawTextBox, but without its clip check, column branch or font scaling. In the last
        /// branch, empty text or text equal to the StringTable value yields SizeF.Empty.
        /// </summary>
        internal static SizeF MeasureTextSize(RenderContext graphics, ShapeObject shapeObject, RectangleF bounds, string text, TextOrientationType orientation, Font font, Color color, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextDirectionType direction)
        {
            GraphicsState state = graphics.Save();
            SizeF result = SizeF.Empty;
            if (orientation == TextOrientationType.TopToBottom)
            {
                Size size = MeasureTextBlock(graphics, shapeObject.IsEnabled(), text, font, new SizeF(bounds.Width, bounds.Height));
                result.Width = size.Width;
                result.Height = size.Height;
            }
            else if (shapeObject.GetChildren().Count > 0 || horizontalAlignment == TextAlignmentType.Distributed || horizontalAlignment == TextAlignmentType.Justify)
            {
                result = MeasureRotatedText(graphics, shapeObject, bounds);
            }
            else if (!string.IsNullOrEmpty(text) && !text.Equals(StringTable.xjd(-301373166)))
            {
                int angle = 0;
                switch (orientation)
                {
                    case TextOrientationType.ClockWise:
                        angle = -90;
                        break;
                    case TextOrientationType.CounterClockWise:
                        angle = 90;
                        break;
                    case TextOrientationType.NoRotation:
                        angle = 0;
                        break;
                }
                // The integer cast truncates GetScale(). ClockWise with a scale of 30.7 gives −90
                // − 30 = −120. Orientations other than the three listed keep 0 before this step.
                angle -= (int)shapeObject.GetScale();
                Size size2 = MeasureRotatedText(graphics, shapeObject, new SizeF(bounds.Width, bounds.Height), text, angle, font, color, horizontalAlignment, verticalAlignment);
                result.Width = size2.Width;
                result.Height = size2.Height;
            }
            graphics.RestoreState(state);
            return result;
        }

        /// <summary>
        /// Draws shape text along one of four paths. Top-to-bottom text goes to DrawParagraphs.
        /// Child runs or Distributed/Justify go through the layout engine. Several columns go
        /// through the engine with one temporary run. Otherwise the plain string is drawn rotated.
        /// Anti-aliasing is switched on inside a saved state that is restored at the end.
        /// </summary>
        internal static void DrawTextBox(RenderContext graphics, ShapeObject shapeObject, RectangleF bounds, string text, TextOrientationType orientation, Font font, Color color, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextDirectionType direction)
        {
            // When both overflow directions clip, a box at most 1 wide or with no height shows
            // nothing, so drawing stops before the state is saved.
            if (shapeObject.shape.TextVerticalOverflow == TextOverflowType.Clip && shapeObject.shape.TextHorizontalOverflow == TextOverflowType.Clip && ((double)bounds.Width <= 1.0 || (double)bounds.Height <= 0.0))
            {
                return;
            }
            GraphicsState state = graphics.Save();
            graphics.ApplySmoothing(SmoothingMode.AntiAlias, true);
            if (orientation == TextOrientationType.TopToBottom)
            {
                DrawParagraphs(graphics, shapeObject, bounds, horizontalAlignment, verticalAlignment, direction);
            }
            else if (shapeObject.GetChildren().Count > 0 || horizontalAlignment == TextAlignmentType.Distributed || horizontalAlignment == TextAlignmentType.Justify)
            {
                LayoutRotatedText(graphics, shapeObject, bounds);
            }
            else if (shapeObject.GetChildren().Count == 0 && shapeObject.shape.cejz().NumberOfColumns > 1)
            {
                TextRun2 run = new TextRun2(text, font, color, shapeObject.GetTextStyle(), (TextRunKind)2, shapeObject.GetHorizontalAlignment());
                // The run takes xbl from the shape, as the temporary runs in the layout methods
                // also do.
                run.bjak = shapeObject.xbl;
                shapeObject.GetChildren().Clear();
                shapeObject.GetChildren().Add(run);
                LayoutRotatedText(graphics, shapeObject, bounds);
                shapeObject.GetChildren().Clear();
            }
            else if (!string.IsNullOrEmpty(text) && !text.Equals(StringTable.xjd(-301373166)))
            {
                // Trailing whitespace is dropped before drawing; the matching branch of
                // MeasureTextSize does not trim.
                text = text.TrimEnd();
                int angle = 0;
                switch (orientation)
                {
                    case TextOrientationType.ClockWise:
                        angle = -90;
                        break;
                    case TextOrientationType.CounterClockWise:
                        angle = 90;
                        break;
                    case TextOrientationType.NoRotation:
                        angle = 0;
                        break;
                }
                angle -= (int)shapeObject.GetScale();
                // When the page layout scale is not 1 and xat is set, the font size is divided by
                // the scale, so an 11-point font at scale 0.5 is drawn at 22 points. Only the font
                // created here is disposed; the caller's font is left alone.
                float layoutScale = PageScaling.GetPageLayoutScale(shapeObject.shape.Worksheet, shapeObject.IsLocked());
                Font scaledFont = null;
                if ((double)layoutScale != 1.0 && shapeObject.xat)
                {
                    scaledFont = new Font(font.FontFamily, font.Size / layoutScale, font.Style, font.Unit);
                    font = scaledFont;
                }
                DrawRotatedText(graphics, shapeObject, bounds, text, angle, font, color, horizontalAlignment, verticalAlignment);
                if (scaledFont != null)
                {
                    scaledFont.Dispose();
                }
            }
            graphics.RestoreState(state);
        }

        /// <summary>
        /// Lays out the shape's child runs in a TextLayoutEngine and draws them. The box is rotated
        /// by the orientation angle alone, while drawing uses that angle minus the truncated
        /// GetScale().
        /// </summary>
        private static void LayoutRotatedText(RenderContext graphics, ShapeObject shapeObject, RectangleF bounds)
        {
            TextFormatOptions options = new TextFormatOptions();
            options.arah(shapeObject.GetTextDirection());
            options.arah(ToStringAlignment(shapeObject.GetHorizontalAlignment()));
            options.arah(shapeObject.GetOrientation());
            options.arai(ToStringAlignment(shapeObject.GetVerticalAlignment()));
            options.arah(shapeObject.GetHorizontalAlignment() == TextAlignmentType.Distributed);
            options.arai(shapeObject.GetHorizontalAlignment() == TextAlignmentType.Justify);
            options.arah(shapeObject.shape.cejz().NumberOfColumns);
            options.arai(shapeObject.shape.cejz().cesz());
            // For Distributed or Justify text with no children, a temporary run holding the whole
            // text is added. addedRun ensures it is removed once drawing is finished.
            bool addedRun = false;
            if (shapeObject.GetChildren().Count == 0 && (shapeObject.GetHorizontalAlignment() == TextAlignmentType.Distributed || shapeObject.GetHorizontalAlignment() == TextAlignmentType.Justify))
            {
                TextRun2 textRun = new TextRun2(shapeObject.GetText(), shapeObject.GetFont(), shapeObject.GetFontColor(), shapeObject.GetTextStyle(), (TextRunKind)2, shapeObject.GetHorizontalAlignment());
                textRun.bjak = shapeObject.xbl;
                shapeObject.GetChildren().Clear();
                shapeObject.GetChildren().Add(textRun);
                addedRun = true;
            }
            int angle = 0;
            TextOrientationType textOrientationType = shapeObject.GetOrientation();
            switch (textOrientationType)
            {
                case TextOrientationType.ClockWise:
                    angle = -90;
                    break;
                case TextOrientationType.CounterClockWise:
                    angle = 90;
                    break;
                default:
                    angle = 0;
                    break;
            }
            // The bounds go to RotateRectangleAround with the negated orientation angle: 90 for
            // ClockWise and −90 for CounterClockWise. GetScale() is only folded into angle later.
            RectangleF layoutRect = BrushFactory2.RotateRectangleAround(bounds, -angle);
            TextLayoutEngine engine = new TextLayoutEngine(graphics, shapeObject.IsEnabled(), layoutRect, options, shapeObject.GetChildren(), shapeObject.GetFont(), shapeObject.HasText(), shapeObject.xax, shapeObject.GetAutoShapeType());
            engine.SetVerticalOverflow(shapeObject.shape.TextVerticalOverflow);
            engine.SetHorizontalOverflow(shapeObject.shape.TextHorizontalOverflow);
            engine.SetWrapsText(shapeObject.xat);
            engine.SetRotated(shapeObject.shape.cejz().cesv() == TextAlignmentType.Center);
            engine.SetVerticalText(shapeObject.shape.cejz().TextVerticalType);
            engine.SetAllowsOverflowDown(shapeObject.GetIsSelected());
            engine.apgr = shapeObject.xar;
            float layoutScale = PageScaling.GetPageLayoutScale(shapeObject.shape.Worksheet, shapeObject.IsLocked());
            TextRun2 scaledRun = null;
            // With a page scale other than 1 and xat set, the engine is rebuilt with the same
            // settings plus SetZoom, and the first engine is discarded. Each run from GetRuns then
            // gets a new font whose size is divided by the scale.
            if ((double)layoutScale != 1.0 && shapeObject.xat)
            {
                engine = new TextLayoutEngine(graphics, shapeObject.IsEnabled(), layoutRect, options, shapeObject.GetChildren(), shapeObject.GetFont(), shapeObject.HasText(), shapeObject.xax, shapeObject.GetAutoShapeType());
                engine.SetVerticalOverflow(shapeObject.shape.TextVerticalOverflow);
                engine.SetHorizontalOverflow(shapeObject.shape.TextHorizontalOverflow);
                engine.SetWrapsText(shapeObject.xat);
                engine.SetRotated(shapeObject.shape.cejz().cesv() == TextAlignmentType.Center);
                engine.SetVerticalText(shapeObject.shape.cejz().TextVerticalType);
                engine.SetAllowsOverflowDown(shapeObject.GetIsSelected());
                engine.apgr = shapeObject.xar;
                engine.SetZoom(layoutScale);
                for (int j = 0; j < engine.GetRuns().Count; j++)
                {
                    scaledRun = (TextRun2)engine.GetRuns()[j];
                    // bjal receives the run's current size before its font is replaced with the
                    // scaled one.
                    scaledRun.bjal(scaledRun.bjan().Size);
                    float scaledSize = scaledRun.bjan().Size / layoutScale;
                    scaledRun.bjal(new Font(scaledRun.bjan().FontFamily, scaledSize, scaledRun.bjan().Style, scaledRun.bjan().Unit));
                }
            }
            angle -= (int)shapeObject.GetScale();
            engine.DrawText(-angle, shapeObject.shape.TextShapeType);
            // Only a run added by this method is removed, so existing children survive.
            if (addedRun)
            {
                shapeObject.GetChildren().Clear();
            }
        }

        /// <summary>
        /// Measures with the same options, temporary run and angle handling as LayoutRotatedText,
        /// and returns the size of the rectangle from MeasureContent. Column, rotation,
        /// vertical-text, overflow-down, apgr and zoom settings are not applied here.
        /// </summary>
        private static SizeF MeasureRotatedText(RenderContext graphics, ShapeObject shapeObject, RectangleF bounds)
        {
            TextFormatOptions options = new TextFormatOptions();
            options.arah(shapeObject.GetTextDirection());
            options.arah(ToStringAlignment(shapeObject.GetHorizontalAlignment()));
            options.arah(shapeObject.GetOrientation());
            options.arai(ToStringAlignment(shapeObject.GetVerticalAlignment()));
            options.arah(shapeObject.GetHorizontalAlignment() == TextAlignmentType.Distributed);
            options.arai(shapeObject.GetHorizontalAlignment() == TextAlignmentType.Justify);
            bool addedRun = false;
            if (shapeObject.GetChildren().Count == 0 && (shapeObject.GetHorizontalAlignment() == TextAlignmentType.Distributed || shapeObject.GetHorizontalAlignment() == TextAlignmentType.Justify))
            {
                TextRun2 textRun = new TextRun2(shapeObject.GetText(), shapeObject.GetFont(), shapeObject.GetFontColor(), shapeObject.GetTextStyle(), (TextRunKind)2, shapeObject.GetHorizontalAlignment());
                textRun.bjak = shapeObject.xbl;
                shapeObject.GetChildren().Clear();
                shapeObject.GetChildren().Add(textRun);
                addedRun = true;
            }
            int angle = 0;
            TextOrientationType textOrientationType = shapeObject.GetOrientation();
            switch (textOrientationType)
            {
                case TextOrientationType.ClockWise:
                    angle = -90;
                    break;
                case TextOrientationType.CounterClockWise:
                    angle = 90;
                    break;
                default:
                    angle = 0;
                    break;
            }
            RectangleF layoutRect = BrushFactory2.RotateRectangleAround(bounds, -angle);
            TextLayoutEngine engine = new TextLayoutEngine(graphics, shapeObject.IsEnabled(), layoutRect, options, shapeObject.GetChildren(), shapeObject.GetFont(), shapeObject.HasText(), shapeObject.xax, shapeObject.GetAutoShapeType());
            engine.SetVerticalOverflow(shapeObject.shape.TextVerticalOverflow);
            engine.SetHorizontalOverflow(shapeObject.shape.TextHorizontalOverflow);
            engine.SetWrapsText(shapeObject.xat);
            angle -= (int)shapeObject.GetScale();
            // The negated combined angle is used, matching what DrawText receives when drawing.
            RectangleF bound = engine.MeasureContent(-angle);
            if (addedRun)
            {
                shapeObject.GetChildren().Clear();
            }
            return bound.Size;
        }

        /// <summary>
        /// Lays out a plain string into runs and draws them with a solid brush of the given color.
        /// One character measured from StringTable, rounded up, sets the unit size. Vertical
        /// alignment shifts the block along X and horizontal alignment along Y, so lines stack
        /// across the box and text runs down it.
        /// </summary>
        public static void DrawPlainText(RenderContext graphics, bool isEnabled, string text, Font font, Color color, RectangleF bounds, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextAlignmentType lineAlignment, TextDirectionType direction, bool doubleStrike)
        {
            SizeF charSize = graphics.MeasureString8(StringTable.xjd(-301457173), font);
            // ToCeilingInt rounds the character size up to whole units before any line math uses
            // it.
            charSize.Width = (float)ToCeilingInt(charSize.Width);
            charSize.Height = (float)ToCeilingInt(charSize.Height);
            text = text.TrimEnd();
            float left = bounds.X;
            float top = bounds.Y;
            float width = bounds.Width;
            float height = bounds.Height;
            float startX = left;
            // Right-to-left layout starts one character width in from the right edge.
            if (direction == TextDirectionType.RightToLeft)
            {
                startX = left + width - charSize.Width;
            }
            float lineTop = top;
            // extents is shared with the layout helpers. Slot 0 starts as the line top, slot 1 as
            // the start X, slot 2 as one character width and slot 3 as 0. The offsets below read
            // slot 2 as the block's extent across and slot 3 as its extent down.
            float[] extents = new float[4]
            {
                lineTop,
                startX,
                charSize.Width,
                0f
            };
            ArrayList runs = new ArrayList();
            // Text between regex matches goes to LayoutTextLine, and each match goes to
            // AddCharacterRuns. For a length of 10 with one-character matches at 3 and 7, the
            // pieces are [0,3), match, [4,7), match, then the tail [8,10).
            MatchCollection matchCollection = new Regex(StringTable.xjd(-300958093)).Matches(text);
            string segment;
            if (matchCollection.Count > 0)
            {
                segment = string.Empty;
                for (int j = 0; j < matchCollection.Count; j++)
                {
                    if (j == 0)
                    {
                        if (matchCollection[j].Index != 0)
                        {
                            segment = text.Substring(0, matchCollection[j].Index);
                            LayoutTextLine(graphics, segment, font, isEnabled, width, height, charSize, direction, top, runs, lineAlignment, extents);
                        }
                    }
                    else
                    {
                        segment = text.Substring(matchCollection[j - 1].Index + matchCollection[j - 1].Length, matchCollection[j].Index - (matchCollection[j - 1].Index + matchCollection[j - 1].Length));
                        LayoutTextLine(graphics, segment, font, isEnabled, width, height, charSize, direction, top, runs, lineAlignment, extents);
                    }
                    AddCharacterRuns(matchCollection[j], charSize, direction, top, runs, extents);
                }
                segment = text.Substring(matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length, text.Length - (matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length));
                // The tail after the last match is always laid out, even when it is empty.
                LayoutTextLine(graphics, segment, font, isEnabled, width, height, charSize, direction, top, runs, lineAlignment, extents);
            }
            else
            {
                LayoutTextLine(graphics, text, font, isEnabled, width, height, charSize, direction, top, runs, lineAlignment, extents);
            }
            // Left to right, with width 100 and extents[2] 40, Bottom shifts by 60 and Center by
            // 30. Right to left negates these, moving the block leftward.
            float offsetX = 0f;
            float offsetY = 0f;
            if (direction == TextDirectionType.RightToLeft)
            {
                if (verticalAlignment == TextAlignmentType.Bottom)
                {
                    offsetX = extents[2] - width;
                }
                else if (verticalAlignment == TextAlignmentType.Center)
                {
                    offsetX = (extents[2] - width) / 2f;
                }
            }
            else if (verticalAlignment == TextAlignmentType.Bottom)
            {
                offsetX = width - extents[2];
            }
            else if (verticalAlignment == TextAlignmentType.Center)
            {
                offsetX = (width - extents[2]) / 2f;
            }
            // Right and Center use extents[3] without a lower bound, so content longer than the
            // box gets a negative offset.
            if (horizontalAlignment == TextAlignmentType.Right)
            {
                offsetY = height - extents[3];
            }
            else if (horizontalAlignment == TextAlignmentType.Center)
            {
                offsetY = (height - extents[3]) / 2f;
            }
            else if (horizontalAlignment == TextAlignmentType.Distributed)
            {
                // Distributed spacing treats each run's Height as its position and OffsetY as its
                // size along the box. A run whose Height does not exceed the previous one starts a
                // new group. k steps back one so the group's last run is checked, then steps
                // forward again with groupStart moved to the new run.
                bool groupEnded = false;
                int groupStart = 0;
                TextStyleSettings previous = null;
                for (int k = 0; k < runs.Count; k++)
                {
                    TextStyleSettings current = (TextStyleSettings)runs[k];
                    if (k > 0 && current.Height <= previous.Height)
                    {
                        groupEnded = true;
                        k--;
                    }
                    previous = current;
                    // For a group ending at the last run, the last run is pinned to the bottom.
                    // The sizes of runs strictly between the first and last are summed, and the
                    // leftover space is split by max(2, k − groupStart). With top 0, height 100
                    // and three runs of size 10, the gap is (100 − 10 − 10 − 10) / 2 = 35, placing
                    // the runs at 0, 45 and 90.
                    if (k == runs.Count - 1)
                    {
                        float innerSize = 0f;
                        TextStyleSettings item = (TextStyleSettings)runs[k];
                        item.Height = top + height - item.OffsetY;
                        for (int l = groupStart + 1; l < k; l++)
                        {
                            item = (TextStyleSettings)runs[l];
                            innerSize += item.OffsetY;
                        }
                        item = (TextStyleSettings)runs[k];
                        float gap = (height - innerSize - item.OffsetY - ((TextStyleSettings)runs[groupStart]).OffsetY) / (float)Math.Max(2, k - groupStart);
                        lineTop = top;
                        for (int m = groupStart; m < k; m++)
                        {
                            item = (TextStyleSettings)runs[m];
                            item.Height = lineTop;
                            lineTop = item.Height + item.OffsetY + gap;
                        }
                    }
                    if (groupEnded)
                    {
                        groupEnded = false;
                        k++;
                        groupStart = k;
                    }
                }
            }
            // The brush is created here and disposed after DrawSegments returns.
            Brush brush = new SolidBrush(color);
            DrawSegments(graphics, font, brush, charSize, runs, offsetX, offsetY, doubleStrike);
            brush.Dispose();
        }

        /// <summary>
        /// Paragraph-aware counterpart of DrawPlainText. It reads the shape's text, font and
        /// TextBody, applies each paragraph's settings to its slice, and aligns lines with
        /// ApplyLineAlignment before the same offset and distribution steps. It draws with a null
        /// brush and a double-strike flag taken from the shape font.
        /// </summary>
        public static void DrawParagraphs(RenderContext graphics, ShapeObject shapeObject, RectangleF bounds, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextDirectionType direction)
        {
            bool isEnabled = shapeObject.IsEnabled();
            Font font = shapeObject.GetFont();
            SizeF charSize = graphics.MeasureString8(StringTable.xjd(-301457173), font);
            charSize.Width = (float)ToCeilingInt(charSize.Width);
            charSize.Height = (float)ToCeilingInt(charSize.Height);
            string text = shapeObject.GetText().TrimEnd();
            float left = bounds.X;
            float top = bounds.Y;
            float width = bounds.Width;
            float height = bounds.Height;
            float startX = left;
            if (direction == TextDirectionType.RightToLeft)
            {
                // Unlike DrawPlainText, right-to-left starts at the right edge itself, and
                // extents[2] begins at 0.
                startX = left + width;
            }
            float[] extents = new float[4]
            {
                top,
                startX,
                0f,
                0f
            };
            ArrayList runs = new ArrayList();
            Regex regex = new Regex(StringTable.xjd(-300958093));
            MatchCollection matchCollection = regex.Matches(text);
            TextParagraphCollection textParagraphs = shapeObject.shape.TextBody.TextParagraphs;
            Aspose.Cells.Drawing.Texts.TextParagraph firstTextParagraph = shapeObject.shape.TextBody.cerd();
            // cfgb runs on the first paragraph before any slice is laid out, and again on each
            // paragraph the loop selects.
            textParagraphs[0].cfgb();
            if (matchCollection.Count > 0)
            {
                for (int j = 0; j < matchCollection.Count; j++)
                {
                    // Paragraph j covers the text before match j. Past the last paragraph, the
                    // most recently chosen one is reused, including for the tail.
                    if (j < textParagraphs.Count)
                    {
                        firstTextParagraph = textParagraphs[j];
                        firstTextParagraph.cfgb();
                    }
                    if (j == 0)
                    {
                        if (matchCollection[j].Index != 0)
                        {
                            DrawTextSegment(graphics, text, 0, matchCollection[j].Index, isEnabled, height, charSize, direction, top, runs, shapeObject.shape.TextBody, firstTextParagraph, extents, shapeObject.shape.IsTextWrapped);
                        }
                    }
                    else
                    {
                        DrawTextSegment(graphics, text, matchCollection[j - 1].Index + matchCollection[j - 1].Length, matchCollection[j].Index - (matchCollection[j - 1].Index + matchCollection[j - 1].Length), isEnabled, height, charSize, direction, top, runs, shapeObject.shape.TextBody, firstTextParagraph, extents, shapeObject.shape.IsTextWrapped);
                    }
                    // Each match between slices becomes runs through CreateRunSegments, which gets
                    // the TextBody but not the paragraph.
                    CreateRunSegments(graphics, matchCollection[j], shapeObject.shape.TextBody, direction, top, runs, extents);
                }
                DrawTextSegment(graphics, text, matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length, text.Length - (matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length), isEnabled, height, charSize, direction, top, runs, shapeObject.shape.TextBody, firstTextParagraph, extents, shapeObject.shape.IsTextWrapped);
            }
            else
            {
                DrawTextSegment(graphics, text, 0, text.Length, isEnabled, height, charSize, direction, top, runs, shapeObject.shape.TextBody, firstTextParagraph, extents, shapeObject.shape.IsTextWrapped);
            }
            // By this point firstTextParagraph holds the last paragraph chosen, so its
            // AlignmentType drives line alignment and the Center check below.
            ApplyLineAlignment(runs, direction, firstTextParagraph.AlignmentType, height, top, extents);
            float offsetX = 0f;
            float offsetY = 0f;
            if (direction == TextDirectionType.RightToLeft)
            {
                if (verticalAlignment == TextAlignmentType.Bottom)
                {
                    offsetX = extents[2] - width;
                }
                else if (verticalAlignment == TextAlignmentType.Center)
                {
                    offsetX = (extents[2] - width) / 2f;
                }
            }
            else if (verticalAlignment == TextAlignmentType.Bottom)
            {
                offsetX = width - extents[2];
            }
            else if (verticalAlignment == TextAlignmentType.Center)
            {
                offsetX = (width - extents[2]) / 2f;
            }
            // Right and Center shifts apply only when the content is shorter than the box; longer
            // content stays at the top. Center also requires the paragraph alignment to be Left.
            if (horizontalAlignment == TextAlignmentType.Right)
            {
                if (height > extents[3])
                {
                    offsetY = height - extents[3];
                }
            }
            else if (horizontalAlignment == TextAlignmentType.Center && firstTextParagraph.AlignmentType == TextAlignmentType.Left)
            {
                if (height > extents[3])
                {
                    offsetY = (height - extents[3]) / 2f;
                }
            }
            else if (horizontalAlignment == TextAlignmentType.Distributed)
            {
                // Same grouping and spacing as in DrawPlainText, with Height used as position and
                // OffsetY as size.
                bool groupEnded = false;
                int groupStart = 0;
                TextStyleSettings previous = null;
                for (int k = 0; k < runs.Count; k++)
                {
                    TextStyleSettings current = (TextStyleSettings)runs[k];
                    if (k > 0 && current.Height <= previous.Height)
                    {
                        groupEnded = true;
                        k--;
                    }
                    previous = current;
                    if (k == runs.Count - 1)
                    {
                        float innerSize = 0f;
                        TextStyleSettings item = (TextStyleSettings)runs[k];
                        item.Height = top + height - item.OffsetY;
                        for (int l = groupStart + 1; l < k; l++)
                        {
                            item = (TextStyleSettings)runs[l];
                            innerSize += item.OffsetY;
                        }
                        item = (TextStyleSettings)runs[k];
                        float gap = (height - innerSize - item.OffsetY - ((TextStyleSettings)runs[groupStart]).OffsetY) / (float)Math.Max(2, k - groupStart);
                        float lineTop = top;
                        for (int m = groupStart; m < k; m++)
                        {
                            item = (TextStyleSettings)runs[m];
                            item.Height = lineTop;
                            lineTop = item.Height + item.OffsetY + gap;
                        }
                    }
                    if (groupEnded)
                    {
                        groupEnded = false;
                        k++;
                        groupStart = k;
                    }
                }
            }
            DrawSegments(graphics, font, null, charSize, runs, offsetX, offsetY, shapeObject.shape.Font.StrikeType == TextStrikeType.Double);
        }

        /// <summary>
        /// Splits one paragraph slice of source with the second regex. Each piece, and each match,
        /// goes to BuildParagraphRuns with its absolute start in source. For start 20 and a
        /// one-character match at 5, the leading piece gets 20, the match 25 and the next piece 26.
        /// </summary>
        private static void DrawTextSegment(RenderContext graphics, string source, int start, int length, bool isEnabled, float height, SizeF charSize, TextDirectionType direction, float top, ArrayList runs, FontSettingCollection fontSettings, Aspose.Cells.Drawing.Texts.TextParagraph paragraph, float[] extents, bool wrapText)
        {
            // Only trailing whitespace is trimmed, so offsets inside the slice still line up with
            // source.
            string text = source.Substring(start, length).TrimEnd();
            MatchCollection matchCollection = new Regex(StringTable.xjd(-300963981)).Matches(text);
            if (matchCollection.Count > 0)
            {
                string segment = string.Empty;
                for (int j = 0; j < matchCollection.Count; j++)
                {
                    if (j == 0)
                    {
                        if (matchCollection[j].Index != 0)
                        {
                            segment = text.Substring(0, matchCollection[j].Index);
                            BuildParagraphRuns(graphics, segment, start, fontSettings, isEnabled, top, height, charSize, direction, runs, paragraph, extents, wrapText);
                        }
                    }
                    else
                    {
                        int offset = matchCollection[j - 1].Index + matchCollection[j - 1].Length;
                        segment = text.Substring(offset, matchCollection[j].Index - (matchCollection[j - 1].Index + matchCollection[j - 1].Length));
                        BuildParagraphRuns(graphics, segment, start + offset, fontSettings, isEnabled, top, height, charSize, direction, runs, paragraph, extents, wrapText);
                    }
                    // The match itself also goes to BuildParagraphRuns as its own piece.
                    BuildParagraphRuns(graphics, matchCollection[j].Value, start + matchCollection[j].Index, fontSettings, isEnabled, top, height, charSize, direction, runs, paragraph, extents, wrapText);
                }
                int tailStart = matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length;
                segment = text.Substring(tailStart, text.Length - (matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length));
                BuildParagraphRuns(graphics, segment, start + tailStart, fontSettings, isEnabled, top, height, charSize, direction, runs, paragraph, extents, wrapText);
            }
            else
            {
                BuildParagraphRuns(graphics, text, start, fontSettings, isEnabled, top, height, charSize, direction, runs, paragraph, extents, wrapText);
            }
        }

        /// <summary>
        /// Splits one line with the second regex and feeds each piece and each match to
        /// LayoutLineWords, which adds to lineWidth and reports firstRunIndex.
        /// AlignTrailingSegments then positions the line's runs. At least one LayoutLineWords call
        /// always happens, so the runs.Count starting value is always replaced by the last call's
        /// result.
        /// </summary>
        private static void LayoutTextLine(RenderContext graphics, string text, Font font, bool isEnabled, float width, float height, SizeF charSize, TextDirectionType direction, float top, ArrayList runs, TextAlignmentType alignment, float[] extents)
        {
            text = text.TrimEnd();
            Regex regex = new Regex(StringTable.xjd(-300963981));
            MatchCollection matchCollection = regex.Matches(text);
            float lineWidth = 0f;
            int firstRunIndex = runs.Count;
            if (matchCollection.Count > 0)
            {
                string segment = string.Empty;
                for (int j = 0; j < matchCollection.Count; j++)
                {
                    if (j == 0)
                    {
                        if (matchCollection[j].Index != 0)
                        {
                            segment = text.Substring(0, matchCollection[j].Index);
                            LayoutLineWords(graphics, segment, ref lineWidth, out firstRunIndex, font, isEnabled, top, height, charSize, direction, runs, alignment, extents);
                        }
                    }
                    else
                    {
                        segment = text.Substring(matchCollection[j - 1].Index + matchCollection[j - 1].Length, matchCollection[j].Index - (matchCollection[j - 1].Index + matchCollection[j - 1].Length));
                        LayoutLineWords(graphics, segment, ref lineWidth, out firstRunIndex, font, isEnabled, top, height, charSize, direction, runs, alignment, extents);
                    }
                    LayoutLineWords(graphics, matchCollection[j].Value, ref lineWidth, out firstRunIndex, font, isEnabled, top, height, charSize, direction, runs, alignment, extents);
                }
                segment = text.Substring(matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length, text.Length - (matchCollection[matchCollection.Count - 1].Index + matchCollection[matchCollection.Count - 1].Length));
                LayoutLineWords(graphics, segment, ref lineWidth, out firstRunIndex, font, isEnabled, top, height, charSize, direction, runs, alignment, extents);
            }
            else
            {
                LayoutLineWords(graphics, text, ref lineWidth, out firstRunIndex, font, isEnabled, top, height, charSize, direction, runs, alignment, extents);
            }
            AlignTrailingSegments(alignment, runs, firstRunIndex, top, height, lineWidth, extents);
        }
}
