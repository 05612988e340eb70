internal partial struct AxisRenderer
{
    /// <summary>
    /// Draws a horizontal category axis. It draws the axis line, then walks the categories left to
    /// right, or right to left when axis.bskq() is true. For each category it formats and draws a
    /// label, and it draws major and minor ticks. It ends with the multi-level group labels.
    /// Time-scale axes go to DrawSeriesLabels instead. The flag argument is only passed on to
    /// DrawBarGroups.
    /// </summary>
    internal static void DrawCategoryAxis(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float axisPosition, System.Drawing.Rectangle plotArea, int categoryCount, bool flag)
    {
        // An empty plot rectangle leaves nothing to lay out, so the method returns before drawing
        // even the axis line.
        if (DrawingUtils.IsEmptyRectangle(plotArea))
        {
            return;
        }

        // Time-scale axes place labels by date distance, not by category index, so
        // DrawSeriesLabels handles all of their drawing and this method does no more.
        if (axis.bskl() == AxisKind.TimeScale)
        {
            DrawSeriesLabels(graphics, axis, isOpposite, axisPosition, plotArea);
            return;
        }

        // The axis line spans the full plot width at the vertical position the caller passes,
        // whatever the label placement.
        LineDrawer.uof(graphics, (float)plotArea.X, axisPosition, (float)plotArea.Right, axisPosition, (LineStyle)axis.GetStyles());
        StyleFontColor labelStyle;
        int index;
        double categoryWidth;
        ChartContext2 context;
        float labelTop = 0f;
        float offset;
        string labelText;
        System.Collections.ArrayList categoryItems;
        float minorTickPos;
        System.Collections.ArrayList[] levelItems;
        System.Drawing.Color labelColor;
        float majorTickPos, firstMinorPos, labelAnchorY;
        int count, intervals;
        float firstTickPos;
        bool labelsAbove;
        TextAlignment verticalAlignment = TextAlignment.Top;
        // Labels start at the gap from the label style. When labels are shown (bshn not 0), that
        // gap also grows by bsll() and bslm(), the two lengths DrawTickLines and DrawEndTickLines
        // use for their segments.
        offset = axis.GetSortState().GetScaleFactor2();

        if (axis.bshn != 0)
        {
            offset += axis.bsll() + axis.bslm();
        }

        labelAnchorY = 0f;

        // bshn chooses where labels go: 1 puts them below the plot bottom, 2 above the plot top, 3
        // beside axisPosition, and 0 draws none. labelTop is the top of the label box, and
        // labelAnchorY is the point that rotated labels hang from.
        if (axis.bshn == 1)
        {
            labelTop = plotArea.Bottom + offset;
            labelAnchorY = plotArea.Bottom + offset;
        }
        else if (axis.bshn == 2)
        {
            verticalAlignment = TextAlignment.Bottom;
            // Above the plot the box must end at the gap, so its top is pulled up by the full
            // label height bshq, and text is aligned to the bottom.
            labelTop = plotArea.Y - offset - axis.bshq;
            labelAnchorY = plotArea.Y - offset;
        }
        else if (axis.bshn == 3)
        {
            // On an opposite axis the labels sit above the axis line, mirroring the bshn == 2
            // case. Otherwise they hang below it like bshn == 1.
            if (isOpposite)
            {
                labelTop = axisPosition - offset - axis.bshq;
                labelAnchorY = axisPosition - offset;
                verticalAlignment = TextAlignment.Bottom;
            }
            else
            {
                labelTop = axisPosition + offset;
                labelAnchorY = axisPosition + offset;
            }
        }

        context = axis.GetContainer();
        context.bldj();
        labelStyle = axis.GetSortState();

        // bskj() chooses which pair of lists is read from context.bldj(): the flat per-category
        // items and the multi-level arrays.
        if ((int)axis.bskj() == 0)
        {
            categoryItems = context.bldj().bqao();
            levelItems = context.bldj().bqaq();
        }
        else
        {
            categoryItems = context.bldj().bqap();
            levelItems = context.bldj().bqas();
        }

        double center;
        TextAlignment horizontalAlign, verticalAlign;
        float groupOffset, groupLine;
        bool useFormat = false;

        // Formatting from category items is used when the label style is enabled or multi-level
        // items exist, but only if at least one category item is present. Otherwise labels fall
        // back to FormatAxisValue.
        if (labelStyle.GetIsEnabled() && categoryItems.Count > 0)
        {
            useFormat = true;
        }

        if (levelItems != null && levelItems.Length != 0 && categoryItems.Count > 0)
        {
            useFormat = true;
        }

        // The loop count starts as the caller's categoryCount. When context.zuq().cbvz() is true
        // it becomes the number of category items, and when axis.bshz is set (int)axis.bskw() wins
        // over both, because it is assigned last.
        intervals = 0;
        count = categoryCount;

        if (context.zuq().cbvz())
        {
            count = categoryItems.Count;
        }

        if (axis.bshz)
        {
            count = (int)axis.bskw();
        }

        // With bski() or zsx() each category gets its own slot, so there are count intervals.
        // Otherwise categories sit on the boundaries and there are count - 1 intervals, kept at
        // least 1 so a single category does not divide by zero.
        if (axis.bski() || context.zsx())
        {
            intervals = count;
        }
        else
        {
            intervals = count - 1;

            if (intervals == 0)
            {
                intervals = 1;
            }
        }

        // Example: a plot 400 wide with 4 categories and bski() false gives 3 intervals of about
        // 133.3. With bski() true it gives 4 intervals of 100.
        categoryWidth = (double)plotArea.Width / (double)intervals;
        float labelLeft, labelCenter;
        string formatCode;
        float labelHeight;
        CategoryItem firstItem;
        float lastMajorTick, lastMinorTick;
        bool linkedToSource;
        System.Drawing.StringFormat format;
        float groupStart, lineRatio;
        string sampleText;
        // Every label is measured against the fixed box bshr wide and bshq high that the axis
        // holds.
        System.Drawing.SizeF maxLabelSize = new System.Drawing.SizeF(axis.bshr, axis.bshq);
        // -1 means no tick has been drawn yet. Ticks are skipped when they land within half of
        // axis.GetStyles().bgxh().aeqd() of the last one drawn, so the sentinel lets the first
        // tick through.
        lastMajorTick = -1f;
        lastMinorTick = -1f;
        // bsjx is called with the same count the loop runs to. The loop then writes each label's
        // text into bshl by index.
        axis.bsjx(count);
        System.Drawing.Size measured, rotatedSize;
        System.Drawing.SizeF textSize;
        System.Drawing.RectangleF rotatedRect, textRect;
        System.Drawing.SizeF fullSize;
        System.Drawing.Size sampleSize;

        for (index = 0; index < count; index++)
        {
            // center is the distance from the start edge to the label centre. With 4 categories of
            // 100 and bski() true, index 0 gives 100. With 133.3 intervals and bski() false, half
            // an interval is taken off, giving 66.7, so labels land on the category boundaries.
            center = (index + 1) * categoryWidth;

            if (!(axis.bski() || axis.GetContainer().zsx()))
            {
                center -= categoryWidth / 2d;
            }

            // Without bskq() positions grow from plotArea.X. With it they are mirrored from the
            // right edge, so category 0 sits at the right. majorTickPos is the far edge of
            // interval index, and labelLeft is that category's slot start.
            if (!axis.bskq())
            {
                majorTickPos = (float)(plotArea.X + (index + 1) * categoryWidth);
                labelLeft = (float)(plotArea.X + center - categoryWidth);
                labelCenter = (float)(plotArea.X + (index + 1) * categoryWidth - categoryWidth / 2d);
            }
            else
            {
                majorTickPos = (float)(plotArea.X + plotArea.Width - (index + 1) * categoryWidth);
                labelLeft = (float)(plotArea.X + plotArea.Width - center);
                labelCenter = (float)(plotArea.X + plotArea.Width - (index + 1) * categoryWidth + categoryWidth / 2d);
            }

            // A label is drawn only when labels are shown, the index falls on the bslc() stride,
            // and a value exists in bshk. For example, bslc() = 2 labels indexes 0, 2, 4 and so
            // on. Ticks below are still drawn for every index.
            if (axis.bshn != 0 && index % axis.bslc() == 0 && index < axis.bshk.Count)
            {
                labelText = string.Empty;
                labelColor = labelStyle.GetFontColor();

                // Without item formatting the raw value goes through FormatAxisValue, and its
                // colour comes from the style's display text, for example a format that colours
                // negative numbers.
                if (!useFormat)
                {
                    labelText = FormatAxisValue(axis, axis.bshk[index]);
                    labelColor = CellRenderer.GetColorForValue(axis.bshk[index], labelStyle.GetDisplayText(), labelColor);
                }
                else
                {
                    formatCode = string.Empty;
                    linkedToSource = false;
                    // Categories past the end of the item list get an empty format code and
                    // linkedToSource false, instead of indexing out of range.
                    formatCode = index < categoryItems.Count ? ((CategoryItem)categoryItems[index]).abdx() : string.Empty;
                    linkedToSource = index < categoryItems.Count ? ((CategoryItem)categoryItems[index]).abdw() : false;
                    labelText = CellRenderer.FormatValue(axis.GetContainer().zuf(), axis.bshk[index], formatCode, linkedToSource, context.ztr());
                    labelColor = CellRenderer.GetColorForValue(axis.bshk[index], formatCode, labelColor);
                }

                // The formatted text is stored back on the axis at the same index, whether or not
                // it is drawn below.
                axis.bshl[index] = labelText;
                labelHeight = axis.bshq;
                // The height is measured within the fixed box. When the text needs less than bshq,
                // the smaller height is used, so short labels are not padded to the full row
                // height.
                measured = TextMeasurer2.MeasureText(graphics, labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), maxLabelSize, TextAlignment.Center, TextAlignment.Center, context.xdy());

                if (measured.Height < axis.bshq)
                {
                    labelHeight = measured.Height;
                }

                // The box is bshr wide and centred on the category centre. With labelLeft at X -
                // 66.7, a width of 133.3 and bshr of 80, X becomes X - 40, so the box is centred
                // on plotArea.X.
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF((float)(labelLeft + categoryWidth / 2d - axis.bshr / 2f), labelTop, axis.bshr, labelHeight);

                // Right-angle and unrotated text is drawn into an axis-aligned box. Angle 255 is
                // handled as its own text mode, and any other angle goes to DrawRotatedLabel.
                if (labelStyle.GetRotationAngle() == 0 || labelStyle.GetRotationAngle() == 90 || labelStyle.GetRotationAngle() == -90)
                {
                    horizontalAlign = TextAlignment.Center;
                    verticalAlign = TextAlignment.Center;

                    if (labelStyle.GetRotationAngle() == 90 || labelStyle.GetRotationAngle() == -90)
                    {
                        rotatedSize = TextMeasurer2.MeasureText(graphics, labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelRect.Size, horizontalAlign, verticalAlign, context.xdy());
                        // Width and height are swapped when measuring because the text runs
                        // vertically. textSize.Width is therefore the run of the text along the
                        // axis's vertical direction.
                        textSize = DrawingUtils.MeasureTextAntiAliasBounds(graphics, context.xdy(), labelText, labelStyle.GetDrawingFont(), new System.Drawing.SizeF(labelRect.Height, labelRect.Width));

                        // For EMF output a zero measured size is replaced by the rotated height
                        // and the font height, so the centring step below does not work with a
                        // zero.
                        if (context.zui().ImageType == Aspose.Cells.Drawing.ImageType.Emf || context.zui().ImageType == Aspose.Cells.Drawing.ImageType.OfficeCompatibleEmf)
                        {
                            if (textSize.Width == 0f || textSize.Height == 0f)
                            {
                                textSize = new System.Drawing.SizeF((float)rotatedSize.Height, (float)labelStyle.GetDrawingFont().Height);
                            }
                        }

                        // The rotated box is centred horizontally on the category, using the
                        // measured width instead of bshr.
                        rotatedRect = new System.Drawing.RectangleF((float)(labelLeft + categoryWidth / 2d - rotatedSize.Width / 2f), labelTop, (float)rotatedSize.Width, (float)rotatedSize.Height);

                        // Above the plot the box is placed so its bottom meets labelAnchorY. Both
                        // branches then move it by half the slack between the box height and the
                        // text's length. Example: a height of 60 and text 40 long give a shift of
                        // 10.
                        if (axis.bshn == 2)
                        {
                            rotatedRect.Y = labelAnchorY - rotatedSize.Height;
                            rotatedRect.Y += (rotatedSize.Height - textSize.Width) / 2f;
                        }
                        else
                        {
                            rotatedRect.Y -= (rotatedSize.Height - textSize.Width) / 2f;
                        }

                        DrawAlignedString(graphics, System.Drawing.Rectangle.Round(rotatedRect), labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, horizontalAlign, verticalAlign);
                    }
                    else
                    {
                        // Unrotated text takes the vertical alignment chosen for the label side:
                        // Top below the axis and Bottom above it.
                        verticalAlign = verticalAlignment;
                        textRect = new System.Drawing.RectangleF(labelRect.X, labelRect.Y, labelRect.Width, labelRect.Height);

                        // When the box is shorter than one font line, the full string is measured
                        // on one line (a width limit of 10000) including trailing spaces. A box
                        // too narrow for that string is grown to the rounded-up measured size, so
                        // the text is not clipped away.
                        if (textRect.Height < labelStyle.GetDrawingFont().Height)
                        {
                            format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
                            format.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                            fullSize = graphics.MeasureString3(labelText, labelStyle.GetDrawingFont(), 10000, format);
                            format.Dispose();

                            if (textRect.Width < fullSize.Width)
                            {
                                textRect.Width = (float)DrawingUtils.CeilingToInt((double)fullSize.Width);
                                textRect.Height = (float)DrawingUtils.CeilingToInt((double)fullSize.Height);
                            }
                        }

                        // lineRatio below 1.5 means the box holds about a single line of text.
                        lineRatio = (float)textRect.Height / labelStyle.GetDrawingFont().Height;

                        // A single unrotated line narrower than its category is widened to the
                        // whole category, keeping its centre. Example: a category 100 wide and a
                        // box 60 wide move X left by 20 and set the width to 100.
                        if (labelStyle.GetRotationAngle() == 0 && lineRatio < 1.5f && horizontalAlign == TextAlignment.Center && categoryWidth > textRect.Width)
                        {
                            textRect.X -= ((float)categoryWidth - textRect.Width) / 2f;
                            textRect.Width = (float)categoryWidth;
                        }

                        DrawAlignedStringInRect(graphics, textRect, labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, horizontalAlign, verticalAlign);
                    }
                }
                else if (labelStyle.GetRotationAngle() == 255)
                {
                    // Angle 255 draws the text in the style's text direction, centred at
                    // labelCenter inside the bshr by bshq area.
                    TextMeasurer2.DrawRotatedText(graphics, labelText, labelStyle.GetDrawingFont(), labelColor, labelCenter, labelTop, axis.bshr, axis.bshq, labelStyle.GetTextDirection());
                }
                else
                {
                    // Other angles rotate around the point at the category centre on the label
                    // edge. axis.bskd() is passed through to DrawRotatedLabel.
                    DrawRotatedLabel(graphics, labelText, new System.Drawing.PointF(labelCenter, labelAnchorY), new System.Drawing.SizeF(axis.bshr, labelHeight), labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, axis.bskd());
                }
            }

            // The first pass also draws the tick at the start edge: plotArea.X normally, or
            // plotArea.Right when bskq() mirrors the axis. The loop's own major ticks only cover
            // the far edges of intervals.
            if (index == 0)
            {
                if (!axis.bskq())
                {
                    firstTickPos = plotArea.X;
                }
                else
                {
                    firstTickPos = plotArea.Right;
                }

                if (firstTickPos >= plotArea.X && firstTickPos <= plotArea.X + plotArea.Width)
                {
                    DrawTickLines(graphics, axis, isOpposite, firstTickPos, axisPosition, plotArea);
                }

                // The first minor tick is half a major spacing (categoryWidth times bsle()) back
                // from the start edge. It is drawn only when it falls strictly inside the plot, so
                // it is skipped whenever it lands outside.
                firstMinorPos = firstTickPos;

                if (!axis.bskq())
                {
                    firstMinorPos -= (float)(categoryWidth * axis.bsle() / 2d);
                }
                else
                {
                    firstMinorPos += (float)(categoryWidth * axis.bsle() / 2d);
                }

                if (firstMinorPos > plotArea.X && firstMinorPos < plotArea.X + plotArea.Width)
                {
                    DrawEndTickLines(graphics, axis, isOpposite, firstMinorPos, axisPosition, plotArea);
                }
            }

            // Major ticks come every bsle() categories at the far edge of the interval. With
            // bsle() = 2 they fall after indexes 1, 3, 5 and so on.
            if ((index + 1) % axis.bsle() == 0)
            {
                // A major tick is drawn only inside the plot span and only if it is more than half
                // the style value away from the last major tick. This keeps two ticks from being
                // stacked at one position.
                if (majorTickPos >= plotArea.X && majorTickPos <= plotArea.X + plotArea.Width && System.Math.Abs(lastMajorTick - majorTickPos) > (float)axis.GetStyles().bgxh().aeqd() / 2f)
                {
                    DrawTickLines(graphics, axis, isOpposite, majorTickPos, axisPosition, plotArea);
                    lastMajorTick = majorTickPos;
                }

                // The minor tick sits halfway between this major tick and the previous one,
                // stepping back toward the start edge. The same spacing check against the last
                // minor tick applies.
                minorTickPos = majorTickPos;

                if (!axis.bskq())
                {
                    minorTickPos -= (float)(categoryWidth * axis.bsle() / 2d);
                }
                else
                {
                    minorTickPos += (float)(categoryWidth * axis.bsle() / 2d);
                }

                if (minorTickPos > plotArea.X && minorTickPos < plotArea.X + plotArea.Width && System.Math.Abs(lastMinorTick - minorTickPos) > (float)axis.GetStyles().bgxh().aeqd() / 2f)
                {
                    DrawEndTickLines(graphics, axis, isOpposite, minorTickPos, axisPosition, plotArea);
                    lastMinorTick = minorTickPos;
                }
            }
        }

        // Multi-level group labels are drawn only when multi-level items exist, category items are
        // present and labels are shown at all.
        if (levelItems != null && levelItems.Length != 0 && categoryItems.Count > 0 && axis.bshn != 0)
        {
            // Each level gets one label gap, plus one for the first row. Example: 2 levels with an
            // offset of 8 give 24.
            groupOffset = (levelItems.Length + 1) * offset;
            // The first item of the first level is formatted and measured unrotated. Its height is
            // used only by the bshn == 3 placement, to pull the group row back by one text height.
            firstItem = (CategoryItem)((System.Collections.IList)levelItems[0])[0];
            sampleText = CellRenderer.FormatValue(axis.GetContainer().zuf(), firstItem.abdv(), firstItem.abdx(), firstItem.abdw(), context.ztr());
            sampleSize = TextMeasurer2.MeasureText(axis.GetContainer().xdv(), sampleText, 0, labelStyle.GetDrawingFont(), RectangleHelper.vcb(plotArea.Size), TextAlignment.Center, TextAlignment.Center, axis.GetContainer().xdy());
            groupLine = 0f;
            labelsAbove = true;

            // labelsAbove tells DrawBarGroups which side of groupLine the groups grow toward, and
            // groupLine is the edge they hang from.
            if (axis.bshn == 1)
            {
                labelTop = plotArea.Bottom + groupOffset + axis.bshp;
                groupLine = plotArea.Bottom;
                labelsAbove = false;
            }
            else if (axis.bshn == 2)
            {
                labelTop = plotArea.Y - groupOffset - axis.bshp;
                groupLine = plotArea.Y;
                labelsAbove = true;
            }
            else if (axis.bshn == 3)
            {
                if (isOpposite)
                {
                    labelTop = axisPosition - groupOffset - axis.bshp + sampleSize.Height;
                    labelsAbove = true;
                }
                else
                {
                    labelTop = axisPosition + groupOffset + axis.bshp - sampleSize.Height;
                    labelsAbove = false;
                }

                groupLine = axisPosition;
            }

            // Groups are laid out from the same start edge as the categories, so they line up with
            // the labels when the axis is mirrored.
            if (!axis.bskq())
            {
                groupStart = plotArea.X;
            }
            else
            {
                groupStart = plotArea.Right;
            }

            DrawBarGroups(graphics, levelItems, groupStart, labelTop, offset, labelsAbove, axis, categoryWidth, labelStyle, verticalAlignment, groupLine, plotArea, flag);
        }
    }

    /// <summary>
    /// Draws one major tick at a horizontal position. The tick is a vertical segment bsll() long,
    /// above and/or below axisPosition, as chosen by the axis's major tick type (bskt()).
    /// </summary>
    private static void DrawTickLines(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float position, float axisPosition, System.Drawing.Rectangle plotArea)
    {
        SheetComponentSet otherAxis = SelectAxis(axis);
        bool drawBefore = false;
        bool drawAfter = false;

        // Inside draws toward smaller y and Outside toward larger y, and isOpposite swaps both.
        // When the axis from SelectAxis has bshj set, the side is swapped once more. Cross draws
        // both sides, and any other type draws nothing.
        switch (axis.bskt())
        {
            case TickMarkType2.Inside:
                drawBefore = true;
                if (isOpposite)
                {
                    drawBefore = false;
                    drawAfter = true;
                }

                if (otherAxis.bshj)
                {
                    if (isOpposite)
                    {
                        drawBefore = true;
                        drawAfter = false;
                    }
                    else
                    {
                        drawBefore = false;
                        drawAfter = true;
                    }
                }
                break;

            case TickMarkType2.Outside:
                drawAfter = true;
                if (isOpposite)
                {
                    drawAfter = false;
                    drawBefore = true;
                }

                if (otherAxis.bshj)
                {
                    if (!isOpposite)
                    {
                        drawBefore = true;
                        drawAfter = false;
                    }
                    else
                    {
                        drawBefore = false;
                        drawAfter = true;
                    }
                }
                break;

            case TickMarkType2.Cross:
                drawBefore = true;
                drawAfter = true;
                break;
        }

        if (drawBefore)
        {
            // The before segment runs from axisPosition - bsll() down to the axis, and the after
            // segment from the axis to axisPosition + bsll().
            LineDrawer.uof(graphics, position, axisPosition - axis.bsll(), position, axisPosition, (LineStyle)axis.GetStyles());
        }

        if (drawAfter)
        {
            LineDrawer.uof(graphics, position, axisPosition, position, axisPosition + axis.bsll(), (LineStyle)axis.GetStyles());
        }
    }

    /// <summary>
    /// The minor-tick version of DrawTickLines. It uses the same side rules but reads the type from
    /// bskx() and the length from bslm().
    /// </summary>
    private static void DrawEndTickLines(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float position, float axisPosition, System.Drawing.Rectangle plotArea)
    {
        SheetComponentSet otherAxis = SelectAxis(axis);
        bool drawBefore = false;
        bool drawAfter = false;

        // The same Inside, Outside and Cross logic as the major ticks, so a change to one switch
        // usually needs the same change in the other.
        switch (axis.bskx())
        {
            case TickMarkType2.Inside:
                drawBefore = true;
                if (isOpposite)
                {
                    drawBefore = false;
                    drawAfter = true;
                }

                if (otherAxis.bshj)
                {
                    if (isOpposite)
                    {
                        drawBefore = true;
                        drawAfter = false;
                    }
                    else
                    {
                        drawBefore = false;
                        drawAfter = true;
                    }
                }
                break;

            case TickMarkType2.Outside:
                drawAfter = true;
                if (isOpposite)
                {
                    drawAfter = false;
                    drawBefore = true;
                }

                if (otherAxis.bshj)
                {
                    if (!isOpposite)
                    {
                        drawBefore = true;
                        drawAfter = false;
                    }
                    else
                    {
                        drawBefore = false;
                        drawAfter = true;
                    }
                }
                break;

            case TickMarkType2.Cross:
                drawBefore = true;
                drawAfter = true;
                break;
        }

        if (drawBefore)
        {
            // Minor segments use the bslm() length, so minor and major ticks can differ in length.
            LineDrawer.uof(graphics, position, axisPosition - axis.bslm(), position, axisPosition, (LineStyle)axis.GetStyles());
        }

        if (drawAfter)
        {
            LineDrawer.uof(graphics, position, axisPosition, position, axisPosition + axis.bslm(), (LineStyle)axis.GetStyles());
        }
    }

    /// <summary>
    /// Draws a time-scale horizontal axis. Each value in bshk is an integer date serial, and its x
    /// position comes from its distance from the axis minimum in base units (bskk()). Labels and
    /// major ticks are drawn in a single pass. A second loop then walks minor units across the plot
    /// to place the minor ticks.
    /// </summary>
    private static void DrawSeriesLabels(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float axisPosition, System.Drawing.Rectangle plotArea)
    {
        StyleFontColor labelStyle;
        int index;
        ChartContext2 context;
        float offset, minorPos, majorPos;
        string labelText;
        System.Drawing.Color labelColor;
        float labelTop, tickPos;
        int nextMajor;
        float labelAnchorY;
        int intervals, minValue;
        AxisScale baseUnit;
        float labelHeight;
        System.Collections.ArrayList categoryItems;
        double unitWidth;
        float tickOffset;
        int nextMinor;
        bool hasFormats;
        System.Collections.ArrayList[] levelItems;
        bool useFormat;
        float majorStep, labelAnchorX;
        int value;
        string formatCode;
        int current;
        // values aliases axis.bshk, so its count sets the loop bound and the size passed to bsjx.
        System.Collections.ArrayList values = axis.bshk;
        context = axis.GetContainer();
        LineDrawer.uof(graphics, (float)plotArea.X, axisPosition, (float)plotArea.Right, axisPosition, (LineStyle)axis.GetStyles());
        labelTop = 0f;
        offset = axis.GetSortState().GetScaleFactor2();

        // Only bsll() is added to the label gap here. bslm() is not included, unlike the category
        // path.
        if (axis.bshn != 0)
        {
            offset += axis.bsll();
        }

        labelAnchorY = 0f;
        if (axis.bshn == 1)
        {
            labelTop = plotArea.Bottom + offset;
            labelAnchorY = plotArea.Bottom + offset;
        }
        else if (axis.bshn == 2)
        {
            labelTop = plotArea.Y - offset - axis.bshq;
            labelAnchorY = plotArea.Y - offset;
        }
        else if (axis.bshn == 3)
        {
            if (isOpposite)
            {
                labelTop = axisPosition - offset - axis.bshq;
                labelAnchorY = axisPosition - offset;
            }
            else
            {
                labelTop = axisPosition + offset;
                labelAnchorY = axisPosition + offset;
            }
        }

        labelStyle = axis.GetSortState();
        hasFormats = false;
        // hasFormats is a flag on context.bldj() for the chosen pair of lists. Item formats are
        // used only when it and useFormat are both true.
        if ((int)axis.bskj() == 0)
        {
            categoryItems = context.bldj().bqao();
            levelItems = context.bldj().bqaq();
            hasFormats = context.bldj().bqag;
        }
        else
        {
            categoryItems = context.bldj().bqap();
            levelItems = context.bldj().bqas();
            hasFormats = context.bldj().bqah;
        }

        useFormat = false;
        if (labelStyle.GetIsEnabled() && categoryItems.Count > 0)
        {
            useFormat = true;
        }

        if (levelItems != null && levelItems.Length != 0 && categoryItems.Count > 0)
        {
            useFormat = true;
        }

        intervals = 0;
        // The axis range is read as whole numbers: bskw() is the maximum and bsla() the minimum.
        int maxValue = (int)axis.bskw();
        minValue = (int)axis.bsla();
        baseUnit = axis.bskk();

        // The number of base units from min to max sets the scale. One extra slot is added when
        // categories sit between ticks (bski() or zsx()), the same rule as count versus count - 1
        // on a category axis.
        if (context.bldd().bski() || context.zsx())
        {
            intervals = DateDifference(baseUnit, maxValue, minValue, axis.GetContainer().ztr()) + 1;
        }
        else
        {
            intervals = DateDifference(baseUnit, maxValue, minValue, axis.GetContainer().ztr());

            if (intervals == 0)
            {
                intervals = 1;
            }
        }

        // Example: min and max 30 day units apart with no extra slot give a plot 300 wide a
        // unitWidth of 10 per day.
        unitWidth = (double)plotArea.Width / (double)intervals;
        majorStep = 0f;
        tickPos = 0f;
        labelAnchorX = 0f;
        majorPos = 0f;

        // majorPos holds the running position of the next major tick. It starts at the start edge
        // and moves by one major step per value.
        if (axis.bskq())
        {
            majorPos = plotArea.X + plotArea.Width;
        }
        else
        {
            majorPos = plotArea.X;
        }

        bool linkedToSource;
        float firstTick;
        bool drawMinor;
        float minorStep;
        // Time-scale labels use bsho as their box width, where the category path uses bshr.
        System.Drawing.SizeF maxLabelSize = new System.Drawing.SizeF(axis.bsho, axis.bshq);

        axis.bsjx(values.Count);
        for (index = 0; index < values.Count; index++)
        {
            // Each value is read through its string form and int.Parse, so every entry must print
            // as a whole number, or a FormatException is thrown.
            value = int.Parse(axis.bshk[index].ToString());
            // The label position is the number of base units from min times unitWidth. In the
            // 10-per-day example, a value 7 days after min sits 70 in.
            int unitsFromMin = DateDifference(baseUnit, value, minValue, axis.GetContainer().ztr());
            tickOffset = (float)(unitWidth * unitsFromMin);
            // majorStep is the width of one major interval starting at this value: the distance
            // from the value to the value plus bsku() units of bskv(). For month units this varies
            // with month length.
            majorStep = (float)(unitWidth * DateDifference(baseUnit, AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), value, axis.GetContainer().ztr()), value, axis.GetContainer().ztr()));

            // When categories sit between ticks, labels move half a unit to the middle of their
            // slot.
            if (axis.bski() || context.zsx())
            {
                tickOffset += (float)(unitWidth / 2d);
            }

            // Mirrored axes measure from the right edge and step majorPos to the left.
            if (axis.bskq())
            {
                tickPos = plotArea.X + plotArea.Width - tickOffset;
                labelAnchorX = tickPos;
                majorPos -= majorStep;
            }
            else
            {
                tickPos = plotArea.X + tickOffset;
                labelAnchorX = tickPos;
                majorPos += majorStep;
            }

            if (axis.bshn != 0 && index % axis.bslc() == 0)
            {
                labelText = string.Empty;
                labelColor = labelStyle.GetFontColor();
                TextAlignment horizontalAlign, verticalAlign;

                // Even with formats on, the label starts as the plain formatted value. It is
                // replaced only when a category item converts to the same integer, and the first
                // such match is used.
                if (useFormat && hasFormats)
                {
                    formatCode = string.Empty;
                    linkedToSource = false;
                    labelText = FormatAxisValue(axis, axis.bshk[index]);
                    labelColor = CellRenderer.GetColorForValue(axis.bshk[index], labelStyle.GetDisplayText(), labelColor);
                    foreach (CategoryItem item in categoryItems)
                    {
                        int itemValue;
                        if (ChartAxisLayout.TryConvertToIndex(item.abdv(), context.ztr(), out itemValue) && itemValue == System.Convert.ToInt32(axis.bshk[index]))
                        {
                            formatCode = item.abdx();
                            linkedToSource = item.abdw();
                            labelText = CellRenderer.FormatValue(axis.GetContainer().zuf(), axis.bshk[index], formatCode, linkedToSource, context.ztr());
                            labelColor = CellRenderer.GetColorForValue(axis.bshk[index], formatCode, labelColor);
                            break;
                        }
                    }
                }
                else
                {
                    labelText = FormatAxisValue(axis, axis.bshk[index]);
                    labelColor = CellRenderer.GetColorForValue(axis.bshk[index], labelStyle.GetDisplayText(), labelColor);
                }

                // The label text is stored on the axis by index even when drawn with the plain
                // format.
                axis.bshl[index] = labelText;
                labelHeight = axis.bshq;
                System.Drawing.Size measured = TextMeasurer2.MeasureText(graphics, labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), maxLabelSize, TextAlignment.Center, TextAlignment.Center, context.xdy());

                if (measured.Height < axis.bshq)
                {
                    labelHeight = measured.Height;
                }

                // Unrotated labels are centred on tickPos in a box bsho wide, using the smaller of
                // the measured height and bshq.
                if (labelStyle.GetRotationAngle() == 0)
                {
                    horizontalAlign = TextAlignment.Center;
                    verticalAlign = TextAlignment.Center;
                    System.Drawing.Size textSize = TextMeasurer2.MeasureText(graphics, labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), maxLabelSize, TextAlignment.Center, TextAlignment.Center, context.xdy());
                    if (textSize.Height < axis.bshq)
                    {
                        labelHeight = textSize.Height;
                    }

                    System.Drawing.RectangleF textRect = new System.Drawing.RectangleF((float)(tickPos - axis.bsho / 2f), labelTop, axis.bsho, labelHeight);
                    DrawTypographicString(graphics, System.Drawing.Rectangle.Round(textRect), labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, horizontalAlign, verticalAlign);
                }
                else if (labelStyle.GetRotationAngle() == 90 || labelStyle.GetRotationAngle() == -90)
                {
                    System.Drawing.RectangleF rotatedRect = new System.Drawing.RectangleF((float)(tickPos - axis.bsho / 2f), labelTop, axis.bsho, labelHeight);

                    DrawAlignedString(graphics, System.Drawing.Rectangle.Round(rotatedRect), labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, TextAlignment.Center, TextAlignment.Center);
                }
                else
                {
                    // Other angles rotate around the tick position on the label edge, the same
                    // anchor rule as the category axis.
                    DrawRotatedLabel(graphics, labelText, new System.Drawing.PointF(labelAnchorX, labelAnchorY), new System.Drawing.SizeF(axis.bsho, labelHeight), labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, axis.bskd());
                }
            }

            // The start-edge tick is always drawn on the first value. There is no range check
            // here, unlike the category path.
            if (index == 0)
            {
                if (!axis.bskq())
                {
                    firstTick = plotArea.X;
                }
                else
                {
                    firstTick = plotArea.Right;
                }

                DrawTickLines(graphics, axis, isOpposite, firstTick, axisPosition, plotArea);
            }

            // Major ticks are drawn at the running majorPos on every bsle()-th value. Epsilon lets
            // a tick that lands on a plot edge through despite rounding.
            if (index % axis.bsle() == 0 && majorPos + Epsilon >= plotArea.X && majorPos - Epsilon <= plotArea.X + plotArea.Width)
            {
                DrawTickLines(graphics, axis, isOpposite, majorPos, axisPosition, plotArea);
            }
        }

        // The minor tick pass starts again from the start edge and the axis minimum, independently
        // of the label loop.
        if (axis.bskq())
        {
            minorPos = plotArea.X + plotArea.Width;
        }
        else
        {
            minorPos = plotArea.X;
        }

        current = minValue;
        // nextMajor marks the date of the next major tick, so minor ticks that coincide with it
        // can be suppressed.
        nextMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), minValue, axis.GetContainer().ztr());

        // Each pass advances current by one minor unit (bsky() units of bskz()) and moves minorPos
        // by the matching width.
        do
        {
            drawMinor = true;
            nextMinor = AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), current, axis.GetContainer().ztr());

            // A minor step landing exactly on a major date is not drawn, because a major tick is
            // there, and the major target moves to the following major date.
            if (nextMinor == nextMajor)
            {
                drawMinor = false;
                nextMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), nextMajor, axis.GetContainer().ztr());
            }

            // If the minor step has reached or passed the major target, the target moves one more
            // major step. This keeps nextMajor ahead of the minor walk when the two units do not
            // line up.
            if (nextMinor >= nextMajor)
            {
                nextMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), nextMajor, axis.GetContainer().ztr());
            }

            // The position moves by the real number of base units in this minor step, times
            // unitWidth.
            minorStep = (float)(unitWidth * DateDifference(baseUnit, nextMinor, current, axis.GetContainer().ztr()));
            if (axis.bskq())
            {
                minorPos -= minorStep;
            }
            else
            {
                minorPos += minorStep;
            }

            // The walk stops at the first minor position outside the plot span, after drawing the
            // ones inside it.
            if (drawMinor && minorPos >= plotArea.X && minorPos <= plotArea.X + plotArea.Width)
            {
                DrawEndTickLines(graphics, axis, isOpposite, minorPos, axisPosition, plotArea);
            }

            current = nextMinor;
        }
        while (minorPos >= plotArea.X && minorPos <= plotArea.X + plotArea.Width);
    }

    internal static string[] GetLabels(SheetComponentSet axis)
    {
        return null;
    }

    /// <summary>
    /// Draws a horizontal value axis. It places one label and one major tick at each value in bshk
    /// that is one major unit from its neighbour, then draws evenly spaced minor ticks across the
    /// plot and paints the unit label. Positions are linear between bsla() and bskw(), and reversed
    /// when bskq() is true.
    /// </summary>
    internal static void DrawValueAxis(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float axisPosition, System.Drawing.Rectangle plotArea, ChartSeries series)
    {
        if (DrawingUtils.IsEmptyRectangle(plotArea))
        {
            return;
        }

        series.aqgw();
        float labelTop;
        double value, reversedValue;
        StyleFontColor labelStyle;
        TextCellRenderer unitLabel;
        int index;
        double majorUnit;
        int reversedIndex;
        string formatCode;
        System.Collections.ArrayList values;
        ChartBuilder builder;
        System.Drawing.Color labelColor, reversedColor;
        float tickSpace;
        double tolerance;
        string labelText;
        bool useFormat;
        string reversedText;
        ChartContext2 context = axis.GetContainer();
        labelStyle = axis.GetSortState();
        // Label formatting comes from the first entry of series.azbe(). Without one the format
        // code is empty and linkedToSource defaults to true.
        builder = series.azbe().bynd(0);
        formatCode = builder != null ? builder.GetCaption() : string.Empty;
        bool linkedToSource = builder != null ? builder.GetShowCaption() : true;
        useFormat = false;

        // Item formatting is used only when the label style is enabled and that entry exists.
        if (labelStyle.GetIsEnabled() && builder != null)
        {
            useFormat = true;
        }

        LineDrawer.uof(graphics, (float)plotArea.X, axisPosition, (float)plotArea.Right, axisPosition, (LineStyle)axis.GetStyles());
        unitLabel = axis.GetPivots();
        labelTop = 0f;
        // Labels are pushed away from the axis by twice the major tick length, leaving room for
        // ticks on either side.
        tickSpace = 2 * axis.bsll();
        float halfWidth = axis.bsho / 2f;

        // The unit label's host box is moved next to the labels. Below the axis it goes past the
        // label row (labelTop + bshp). Above the axis its top is raised by aoep().
        if (axis.bshn == 1)
        {
            labelTop = plotArea.Bottom;
            labelTop += tickSpace;
            unitLabel.GetHost().aodv.Y = (int)(labelTop + axis.bshp);
        }
        else if (axis.bshn == 2)
        {
            // Above the plot the label top is raised by the full label height bshp, so the row
            // ends at the plot edge.
            labelTop = plotArea.Y - axis.bshp;
            unitLabel.GetHost().aodv.Y = (int)labelTop - unitLabel.GetHost().aoep();
        }
        else if (axis.bshn == 3)
        {
            if (isOpposite)
            {
                labelTop = axisPosition - axis.bshp;
                unitLabel.GetHost().aodv.Y = (int)labelTop - unitLabel.GetHost().aoep();
            }
            else
            {
                labelTop = axisPosition;
                labelTop += tickSpace;
                unitLabel.GetHost().aodv.Y = (int)(labelTop + axis.bshp);
            }
        }

        // The unit label is right-aligned with the plot's right edge whatever the side.
        unitLabel.GetHost().aodv.X = plotArea.Right - unitLabel.GetHost().aodv.Width;
        values = axis.bshk;
        axis.Left();
        axis.Top();
        // majorUnit is the spacing that every gap between kept values is compared against.
        majorUnit = axis.Bottom();
        axis.Depth();
        tolerance = 1e-10;
        float tickPos, reversedTickPos;

        // The forward loop maps the minimum to plotArea.X. The reversed loop below maps the
        // maximum there instead.
        if (!axis.bskq())
        {
            axis.bsjx(axis.bshk.Count);
            for (index = 0; index < axis.bshk.Count; index++)
            {
                value = (double)axis.bshk[index];

                // From index 2 on, a value is kept only if its gap to the previous value matches
                // majorUnit. Indexes 0 and 1 are checked against the next value, when there is
                // one.
                if (index - 1 > 0)
                {
                    // The mismatch is relative to majorUnit. Example: with majorUnit 10 and values
                    // 20 and 25, |10 - 5| / 10 = 0.5, which is above 1e-10, so 25 is skipped.
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index - 1]))))) / majorUnit > tolerance)
                    {
                        continue;
                    }
                }
                else if (index + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index + 1]))))) / majorUnit > tolerance)
                {
                    continue;
                }

                // Linear map: with min 0, max 100, a plot 400 wide and value 25, the tick sits 100
                // right of plotArea.X.
                tickPos = (float)(plotArea.X + (value - axis.bsla()) / (axis.bskw() - axis.bsla()) * plotArea.Width);

                if (axis.bshn != 0)
                {
                    // When bslk() is true the value is divided by 100 and a fixed format code from
                    // StringTable replaces the series format. The replaced code also stays for
                    // later values.
                    if (axis.bslk())
                    {
                        value /= 100d;
                        formatCode = StringTable.xjd(-301414678);
                    }

                    labelText = string.Empty;
                    labelColor = labelStyle.GetFontColor();
                    // The shown value is scaled by ten to the power bwjp() from the unit label.
                    // For example, bwjp() = 2 turns 3.5 into 350.
                    value *= System.Math.Pow(10d, axis.GetPivots().bwjp());

                    // The scaled value is formatted either with the series format and its source
                    // link, or with the axis's own FormatAxisValue.
                    if (useFormat)
                    {
                        labelText = CellRenderer.FormatValue(axis.GetContainer().zuf(), (object)value, formatCode, linkedToSource, context.ztr());
                        labelColor = CellRenderer.GetColorForValue((object)value, formatCode, labelColor);
                    }
                    else
                    {
                        labelText = FormatAxisValue(axis, (object)value);
                        labelColor = CellRenderer.GetColorForValue((object)value, labelStyle.GetDisplayText(), labelColor);
                    }

                    axis.bshl[index] = labelText;
                    // Each label box is bsho wide and centred on its tick. Its height is bshp
                    // minus the tick space.
                    System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(tickPos - halfWidth, labelTop, axis.bsho, axis.bshp - tickSpace);
                    DrawAlignedString(graphics, System.Drawing.Rectangle.Round(labelRect), labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, TextAlignment.Center, TextAlignment.Center);
                }

                // The major tick is drawn for every kept value, even when labels are hidden.
                DrawTickLines(graphics, axis, isOpposite, tickPos, axisPosition, plotArea);
            }
        }
        else
        {
            // The reversed loop walks values from last to first and applies the same gap filter,
            // formatting and scaling. Positions are measured from the maximum.
            for (reversedIndex = axis.bshk.Count - 1; reversedIndex >= 0; reversedIndex--)
            {
                reversedValue = (double)axis.bshk[reversedIndex];

                if (reversedIndex - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(reversedValue, System.Convert.ToDouble(values[reversedIndex - 1]))))) / majorUnit > tolerance)
                    {
                        continue;
                    }
                }
                else if (reversedIndex + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(reversedValue, System.Convert.ToDouble(values[reversedIndex + 1]))))) / majorUnit > tolerance)
                {
                    continue;
                }

                // Reversed map: with min 0, max 100, a width of 400 and value 25, the tick sits
                // 300 right of plotArea.X.
                reversedTickPos = (float)(plotArea.X + (axis.bskw() - reversedValue) / (axis.bskw() - axis.bsla()) * plotArea.Width);

                if (axis.bshn != 0)
                {
                    if (axis.bslk())
                    {
                        reversedValue /= 100d;
                        formatCode = StringTable.xjd(-301414678);
                    }

                    reversedText = string.Empty;
                    reversedColor = labelStyle.GetFontColor();
                    reversedValue *= System.Math.Pow(10d, axis.GetPivots().bwjp());

                    if (useFormat)
                    {
                        reversedText = CellRenderer.FormatValue(axis.GetContainer().zuf(), (object)reversedValue, formatCode, linkedToSource, context.ztr());
                        reversedColor = CellRenderer.GetColorForValue((object)reversedValue, formatCode, reversedColor);
                    }
                    else
                    {
                        reversedText = FormatAxisValue(axis, (object)reversedValue);
                        reversedColor = CellRenderer.GetColorForValue((object)reversedValue, labelStyle.GetDisplayText(), reversedColor);
                    }

                    System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(reversedTickPos - halfWidth, labelTop, axis.bsho, axis.bshp - tickSpace);
                    DrawAlignedString(graphics, System.Drawing.Rectangle.Round(labelRect), reversedText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), reversedColor, TextAlignment.Center, TextAlignment.Center);
                }

                DrawTickLines(graphics, axis, isOpposite, reversedTickPos, axisPosition, plotArea);
            }
        }

        // Minor ticks are not tied to the kept values. They are laid out evenly over the whole
        // plot span by DrawRepeatedTicks.
        DrawRepeatedTicks(graphics, axis, isOpposite, axisPosition, (float)plotArea.X, (float)plotArea.Right, plotArea);
        // The unit label is painted last, after its host position was set above.
        unitLabel.Paint();
    }

    /// <summary>
    /// Draws minor ticks at a fixed spacing across a horizontal span. It starts at one end, at the
    /// right end when the axis is mirrored. The ticks use the minor tick type and length and the
    /// same side rules as DrawEndTickLines.
    /// </summary>
    private static void DrawRepeatedTicks(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float axisPosition, float start, float end, System.Drawing.Rectangle plotArea)
    {
        // With no minor tick type there is nothing to draw, so the spacing is never computed.
        if (axis.bskx() == TickMarkType2.None)
        {
            return;
        }

        bool drawBefore, drawAfter;
        float position, step;
        SheetComponentSet otherAxis = SelectAxis(axis);
        drawBefore = false;
        drawAfter = false;

        // The same Inside, Outside and Cross side selection as DrawTickLines and DrawEndTickLines,
        // read from bskx().
        switch (axis.bskx())
        {
            case TickMarkType2.Inside:
                drawBefore = true;
                if (isOpposite)
                {
                    drawBefore = false;
                    drawAfter = true;
                }

                if (otherAxis.bshj)
                {
                    if (isOpposite)
                    {
                        drawBefore = true;
                        drawAfter = false;
                    }
                    else
                    {
                        drawBefore = false;
                        drawAfter = true;
                    }
                }
                break;

            case TickMarkType2.Outside:
                drawAfter = true;
                if (isOpposite)
                {
                    drawAfter = false;
                    drawBefore = true;
                }

                if (otherAxis.bshj)
                {
                    if (!isOpposite)
                    {
                        drawBefore = true;
                        drawAfter = false;
                    }
                    else
                    {
                        drawBefore = false;
                        drawAfter = true;
                    }
                }
                break;

            case TickMarkType2.Cross:
                drawBefore = true;
                drawAfter = true;
                break;
        }

        // The spacing is the minor unit's share of the value range scaled to the span. Example:
        // bsky() 5 over a range of 100 on a span of 400 gives 20.
        step = (float)(axis.bsky() / (axis.bskw() - axis.bsla()) * (end - start));

        // The spacing is kept at least 1, so a tiny minor unit cannot produce thousands of ticks.
        if (step < 1f)
        {
            step = 1f;
        }

        float startPos;

        // Mirrored axes start at the end and step with a negative spacing, so the loop still
        // covers the span.
        if (axis.bskq())
        {
            startPos = end;
            step = -step;
        }
        else
        {
            startPos = start;
        }

        position = startPos;

        // The first tick is drawn before any range check, so a span with start equal to end still
        // gets one tick.
        do
        {
            if (drawBefore)
            {
                // Both segments start on the axis line and reach bslm() to one side.
                LineDrawer.uof(graphics, position, axisPosition, position, axisPosition - axis.bslm(), (LineStyle)axis.GetStyles());
            }

            if (drawAfter)
            {
                LineDrawer.uof(graphics, position, axisPosition, position, axisPosition + axis.bslm(), (LineStyle)axis.GetStyles());
            }

            position += step;
        }
        while (start <= position && position <= end);
    }

    /// <summary>
    /// Draws a vertical category axis. It draws the axis line, then walks the categories bottom to
    /// top, or top to bottom when bskq() is true. For each category it draws a label and major and
    /// minor ticks through DrawAxisLine, then it draws multi-level group labels. Time-scale axes go
    /// to DrawAxisLabels instead.
    /// </summary>
    internal static void DrawVerticalCategoryAxis(RenderContext graphics, SheetComponentSet axis, bool isOpposite, float axisPosition, System.Drawing.Rectangle plotArea, int categoryCount)
    {
        if (DrawingUtils.IsEmptyRectangle(plotArea))
        {
            return;
        }

        if (axis.bskl() == AxisKind.TimeScale)
        {
            DrawAxisLabels(graphics, axis, isOpposite, axisPosition, plotArea);
            return;
        }

        // The vertical axis line spans the plot height at the given x position.
        LineDrawer.uof(graphics, axisPosition, (float)plotArea.Y, axisPosition, (float)plotArea.Bottom, (LineStyle)axis.GetStyles());
        int index;
        double categoryHeight;
        StyleFontColor labelStyle;
        float labelLeft, offset;
        System.Collections.ArrayList categoryItems;
        float firstMinorPos, minorPos;
        ChartContext2 context = axis.GetContainer();
        labelLeft = 0f;
        double center;
        System.Drawing.Color labelColor;
        float labelAnchorX = 0f;
        // The horizontal gap always includes both tick lengths and the style's gap, even when
        // labels are hidden.
        offset = axis.bsll() + axis.bslm() + axis.GetSortState().GetScaleFactor2();
        int intervals;
        System.Collections.ArrayList[] levelItems;
        float majorPos;
        string labelText;
        float firstTickPos;
        bool labelsLeft;
        TextAlignment horizontalAlign;
        float groupsWidth, groupLine, labelExtent;
        string formatCode;
        bool useFormat;
        float labelTop, labelAnchorY;
        bool linkedToSource;
        float groupStart;
        float halfHeight = axis.bshp / 2f;
        // Labels are right-aligned toward the axis by default. When a label's height (bshp
        // unrotated, bsho at ±90 degrees) is more than 1.5 font lines, they are centred instead.
        horizontalAlign = TextAlignment.Right;
        labelExtent = 0f;

        if (axis.GetSortState().GetRotationAngle() == 0)
        {
            labelExtent = axis.bshp;
        }
        else if (System.Math.Abs(axis.GetSortState().GetRotationAngle()) == 90)
        {
            labelExtent = axis.bsho;
        }

        if (labelExtent > axis.GetSortState().GetDrawingFont().Height * 1.5f)
        {
            horizontalAlign = TextAlignment.Center;
        }

        // bshn 1 puts labels left of the plot, ending at the gap. bshn 2 puts them to the right
        // and left-aligns them. bshn 3 places them beside axisPosition, on the right for an
        // opposite axis.
        if (axis.bshn == 1)
        {
            labelLeft = plotArea.X - axis.bshr - offset;
            labelAnchorX = plotArea.X - offset;
        }
        else if (axis.bshn == 2)
        {
            labelLeft = plotArea.Right + offset;
            labelAnchorX = plotArea.Right + offset;
            horizontalAlign = TextAlignment.Left;
        }
        else if (axis.bshn == 3)
        {
            if (isOpposite)
            {
                labelLeft = axisPosition + offset;
                labelAnchorX = axisPosition + offset;
                horizontalAlign = TextAlignment.Left;
            }
            else
            {
                labelLeft = axisPosition - offset - axis.bshr;
                labelAnchorX = axisPosition - offset;
            }
        }

        intervals = 0;

        // The slot count uses the same rule as the horizontal axis, but only with categoryCount:
        // there are no item-count or bskw() overrides here.
        if (axis.bski() || context.zsx())
        {
            intervals = categoryCount;
        }
        else
        {
            intervals = categoryCount - 1;
            if (intervals == 0)
            {
                intervals = 1;
            }
        }

        // Example: a plot 300 high with 3 categories gives slots of 100 when bski() is true, or 2
        // intervals of 150 when it is false.
        categoryHeight = (double)plotArea.Height / (double)intervals;
        labelStyle = axis.GetSortState();
        if ((int)axis.bskj() == 0)
        {
            categoryItems = context.bldj().bqao();
            levelItems = context.bldj().bqaq();
        }
        else
        {
            categoryItems = context.bldj().bqap();
            levelItems = context.bldj().bqas();
        }

        // Only the label style and the category item count turn on item formatting here.
        // Multi-level items alone do not.
        useFormat = false;
        if (labelStyle.GetIsEnabled() && categoryItems.Count > 0)
        {
            useFormat = true;
        }

        axis.bsjx(categoryCount);
        for (index = 0; index < categoryCount; index++)
        {
            // Here half a slot is added when categories sit between ticks, where the horizontal
            // axis subtracts it when they do not.
            center = (index + 1) * categoryHeight;
            if (axis.bski() || axis.GetContainer().zsx())
            {
                center += categoryHeight / 2d;
            }

            // Without bskq() positions count up from the bottom. Example: height 300 with 3 slots
            // of 100 and bski() true gives index 0 a label centre at plotArea.Y + 250, the middle
            // of the bottom slot.
            if (axis.bskq())
            {
                majorPos = (float)(plotArea.Y + (index + 1) * categoryHeight);
                labelTop = (float)(plotArea.Y + center - categoryHeight);
                labelAnchorY = (float)(plotArea.Y + center - categoryHeight);
            }
            else
            {
                majorPos = (float)(plotArea.Y + plotArea.Height - (index + 1) * categoryHeight);
                labelTop = (float)(plotArea.Y + plotArea.Height - center + categoryHeight);
                labelAnchorY = (float)(plotArea.Y + plotArea.Height - center + categoryHeight);
            }

            // Labels follow the same rule as the horizontal axis: labels shown, the bslc() stride,
            // and a value present in bshk.
            if (axis.bshn != 0 && index % axis.bslc() == 0 && index < axis.bshk.Count)
            {
                labelText = string.Empty;
                labelColor = labelStyle.GetFontColor();

                if (!useFormat)
                {
                    labelText = FormatAxisValue(axis, axis.bshk[index]);
                    labelColor = CellRenderer.GetColorForValue(axis.bshk[index], labelStyle.GetDisplayText(), labelColor);
                }
                else
                {
                    formatCode = string.Empty;
                    linkedToSource = false;
                    formatCode = index < categoryItems.Count ? ((CategoryItem)categoryItems[index]).abdx() : string.Empty;
                    linkedToSource = index < categoryItems.Count ? ((CategoryItem)categoryItems[index]).abdw() : false;
                    labelText = CellRenderer.FormatValue(axis.GetContainer().zuf(), axis.bshk[index], formatCode, linkedToSource, context.ztr());
                    labelColor = CellRenderer.GetColorForValue(axis.bshk[index], formatCode, labelColor);
                }

                axis.bshl[index] = labelText;
                // The label box is bshr by bshq. Its top is half of bshp above the category
                // centre.
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(labelLeft, labelTop - halfHeight, axis.bshr, axis.bshq);

                // Unrotated and right-angle text is drawn in the box with the alignment chosen
                // above. Other angles rotate around the anchor point beside the axis.
                if (labelStyle.GetRotationAngle() == 0 || labelStyle.GetRotationAngle() == 90 || labelStyle.GetRotationAngle() == -90)
                {
                    DrawAlignedString(graphics, System.Drawing.Rectangle.Round(labelRect), labelText, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, horizontalAlign, TextAlignment.Center);
                }
                else
                {
                    DrawRotatedLabel(graphics, labelText, new System.Drawing.PointF(labelAnchorX, labelAnchorY), new System.Drawing.SizeF(axis.bsho, axis.bshp), labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), labelColor, axis.bskd());
                }
            }

            // The first pass draws the start-edge tick, at the bottom unless mirrored, through the
            // five-argument DrawAxisLine.
            if (index == 0)
            {
                if (axis.bskq())
                {
                    firstTickPos = plotArea.Y;
                }
                else
                {
                    firstTickPos = plotArea.Bottom;
                }

                if (firstTickPos >= plotArea.Y && firstTickPos <= plotArea.Y + plotArea.Height)
                {
                    DrawAxisLine(graphics, axis, isOpposite, axisPosition, firstTickPos);
                }

                // The first minor tick is half a major spacing into the plot from the start edge.
                // It is drawn with the overload that also takes plotArea, and the range check
                // includes both edges.
                firstMinorPos = firstTickPos;

                if (!axis.bskq())
                {
                    firstMinorPos += (float)(categoryHeight * axis.bsle() / 2d);
                }
                else
                {
                    firstMinorPos -= (float)(categoryHeight * axis.bsle() / 2d);
                }

                if (firstMinorPos >= plotArea.Y && firstMinorPos <= plotArea.Y + plotArea.Height)
                {
                    DrawAxisLine(graphics, axis, isOpposite, axisPosition, firstMinorPos, plotArea);
                }
            }

            // Major ticks fall every bsle() categories, at the far edge of the slot.
            if ((index + 1) % axis.bsle() == 0)
            {
                if (majorPos >= plotArea.Y && majorPos <= plotArea.Y + plotArea.Height)
                {
                    DrawAxisLine(graphics, axis, isOpposite, axisPosition, majorPos);
                }

                // The matching minor tick is half a major spacing back toward the start edge.
                minorPos = majorPos;

                if (!axis.bskq())
                {
                    minorPos += (float)(categoryHeight * axis.bsle() / 2d);
                }
                else
                {
                    minorPos -= (float)(categoryHeight * axis.bsle() / 2d);
                }

                if (minorPos >= plotArea.Y && minorPos <= plotArea.Y + plotArea.Height)
                {
                    DrawAxisLine(graphics, axis, isOpposite, axisPosition, minorPos, plotArea);
                }
            }
        }

        // Group labels need multi-level items, category items and visible labels, the same as on
        // the horizontal axis.
        if (levelItems != null && levelItems.Length != 0 && categoryItems.Count > 0 && axis.bshn != 0)
        {
            // Each level takes one full gap, plus one more. Example: 2 levels with an offset of 20
            // give 60.
            groupsWidth = offset * (levelItems.Length + 1);
            labelsLeft = false;
            groupLine = plotArea.X;
            // labelsLeft tells DrawLabelGroups which way the groups grow from groupLine. labelLeft
            // puts the group column beyond the label column, bsho wide.
            if (axis.bshn == 1)
            {
                labelLeft = plotArea.X - axis.bsho - groupsWidth;
                labelsLeft = true;
                groupLine = plotArea.X;
            }
            else if (axis.bshn == 2)
            {
                labelLeft = plotArea.Right + groupsWidth + axis.bsho;
                labelsLeft = false;
                groupLine = plotArea.Right;
            }
            else if (axis.bshn == 3)
            {
                if (isOpposite)
                {
                    labelLeft = axisPosition + groupsWidth + axis.bsho;
                    labelsLeft = false;
                }
                else
                {
                    labelLeft = axisPosition - groupsWidth - axis.bsho;
                    labelsLeft = true;
                }

                groupLine = axisPosition;
            }

            // Groups are laid out from the same edge as the categories: the bottom normally, or
            // the top when mirrored.
            if (!axis.bskq())
            {
                groupStart = plotArea.Bottom;
            }
            else
            {
                groupStart = plotArea.Y;
            }

            DrawLabelGroups(graphics, levelItems, labelsLeft, axis, labelStyle, categoryHeight, plotArea, offset, groupLine, labelLeft, groupStart);
        }
    }
}
