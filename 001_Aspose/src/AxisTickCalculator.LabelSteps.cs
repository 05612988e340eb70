internal partial struct AxisTickCalculator
{
    /// <summary>
    /// Sizes the axis labels and chooses a label step, a date unit and, when auto-rotation is
    /// allowed, a rotation angle so the labels fit along the axis. It measures the longest label
    /// once, turns that into a per-label length along the axis, and then takes one of four paths
    /// chosen by bslh() and bsli(). Nothing is returned: every result is written back into the axis
    /// through bsju, bsjy, bskc, bsjt and the rotation angle of its text format.
    /// </summary>
    private static void LayoutLabels(RenderContext context, ChartAxisScale axis, System.Drawing.Rectangle area, ChartType2 chartType, bool isVertical, bool fixedRotation)
    {
        int labelCount;
        float labelSize;
        int stepCount;
        int unitStep;
        float spacing;
        ChartTitle chart = axis.GetBaseObject();
        spacing = 0f;
        float available;
        int labelsPerSpan;
        bool autoRotate;
        System.Collections.ArrayList categories;
        string longestText;
        int retryCount;
        double dayStep;
        double dayYears;
        double monthStep;
        double monthYears;
        double yearStep;
        double yearCount;
        int index;
        int initialCount;
        int fitCount;
        System.Collections.ArrayList[] levels;
        // Chooses the canvas lists that supply the labels. When bskj() is 0 and bqaf is false,
        // bqao/bqaq are read; otherwise bqap/bqas. categories is read unconditionally below, so
        // each canvas getter used here has to return a list.
        if ((int)axis.bskj() == 0 && !chart.GetCanvas().bqaf)
        {
            categories = chart.GetCanvas().bqao();
            levels = chart.GetCanvas().bqaq();
        }
        else
        {
            categories = chart.GetCanvas().bqap();
            levels = chart.GetCanvas().bqas();
        }
        // Category text is used only when categories is non-empty and either bsjy() is enabled or
        // there are level lists. An empty category list always falls back to the formatted axis
        // value.
        bool useCategoryText = false;
        if (axis.bsjy().GetIsEnabled() && categories.Count > 0)
        {
            useCategoryText = true;
        }
        if (levels != null && levels.Length != 0 && categories.Count > 0)
        {
            useCategoryText = true;
        }
        longestText = string.Empty;
        ChildNode2 node;
        float projected;
        int maxValue;
        int minValue;
        bool fixedStep;
        int stepCandidate;
        AxisScale unit;
        bool switchedToMonths;
        float rotatedLength;
        int perSpan;
        int rowCount;
        int groupCount;
        int perSpanVertical;
        int perSpanFit;
        float tiltedLength;
        int perSpanRemaining;
        float slantedLength;
        string format;
        bool linked;
        string text;
        // Without category text, the longest label is taken to be the formatted bskw() value. For
        // Latin-script locales with one particular display text, it is replaced by a fixed sample
        // string.
        if (!useCategoryText)
        {
            longestText = AxisPainter.FormatCellValue(axis, (object)axis.bskw());
            if (LocaleCodeMapper.IsLatinScriptLcid(chart.GetPrintSettings().xop().LCID) && axis.GetTextFormat().GetDisplayText() == StringTable.xjd(-301416347))
            {
                longestText = StringTable.xjd(-301181836);
            }
        }
        else
        {
            // The longest label is picked by character count, not by rendered width. On ties the
            // earlier entry wins, so for lengths 3, 5, 5 the first five-character text is kept.
            for (index = 0; index < categories.Count; index++)
            {
                node = (ChildNode2)categories[index];
                format = node.abdx();
                linked = node.abdw();
                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), node.abdv(), format, linked, chart.IsEnabledFlag());
                if (text.Length > longestText.Length)
                {
                    longestText = text;
                }
            }
        }
        int divisor;
        double angle;
        int verticalGroups;
        int fitSteps;
        int spanCount;
        double dayRatio;
        double monthRatio;
        double yearRatio;
        int minorSpanCount;
        int spanCountForRotation;
        int heightGroups;
        // The whole area is passed as the layout bound, so the text measured below is limited only
        // by the area's size.
        System.Drawing.SizeF bounds = new System.Drawing.SizeF((float)area.Width, (float)area.Height);
        autoRotate = axis.GetTextFormat().GetIsAutoValue();
        // Measured at rotation 0 whatever the current angle is. textSize therefore holds the
        // unrotated width and height, and the branches below account for rotation with
        // trigonometry.
        System.Drawing.Size textSize = TextLayout.MeasureText(chart.Mode(), longestText, 0, axis.GetTextFormat().GetDrawingFont(), bounds, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
        // On a vertical axis labels stack by height. On a horizontal axis the length each label
        // needs depends on the rotation angle.
        if (isVertical)
        {
            available = area.Height;
            labelSize = textSize.Height;
        }
        else
        {
            available = area.Width;
            // With auto-rotation the layout starts as if the text were horizontal. The loops below
            // may tilt it to 45 and then to 90 degrees.
            if (autoRotate)
            {
                labelSize = textSize.Width;
            }
            else if (axis.GetTextFormat().GetRotationAngle() == 0)
            {
                labelSize = textSize.Width;
            }
            else if (axis.GetTextFormat().GetRotationAngle() == 90 || axis.GetTextFormat().GetRotationAngle() == -90)
            {
                // At ±90 degrees each label uses only its text height along the axis.
                labelSize = textSize.Height;
                spacing = 0f;
            }
            else
            {
                // For any other angle, the width is projected onto the axis with cos(angle) and
                // clamped between the text height and a tenth of aoep(). It is then divided by
                // tan(angle) to give the spacing per label. Example at 45 degrees: width 100 gives
                // 70.7; with aoep()*0.1 = 50 it becomes min 50, max(height 12, 50) = 50, and 50 /
                // tan 45 = 50.
                projected = (float)(textSize.Width * System.Math.Cos(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 / 180d));
                projected = System.Math.Max((float)textSize.Height, System.Math.Min(projected, chart.GetTextFormat().aoep() * 0.1f));
                labelSize = (float)(projected / System.Math.Tan(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 / 180d));
            }
        }
        // The axis bounds are truncated to int here; they are used only by
        // DateDifferenceWithRounding further down.
        maxValue = (int)axis.bskw();
        minValue = (int)axis.bsla();
        // The first label count is measured in the current unit bskk(). CountLabelSteps never
        // returns less than 1 because of its own minimum.
        labelCount = CountLabelSteps(axis, axis.bskk());

        // initialCount keeps that first count so the 45-degree retry can start again from it after
        // earlier passes changed labelCount.
        initialCount = labelCount;
        fixedStep = false;
        // Path used when both bslh() and bsli() are true. The step and unit are chosen here and
        // written by ApplyLabelStep, except on the month-switch exit.
        if (axis.bslh() && axis.bsli())
        {
            stepCandidate = 1;
            retryCount = 0;
            switchedToMonths = false;

            // With bslc() above 1, that value becomes the divisor for the fit test and the step
            // candidate. It also sets fixedStep, which makes ApplyLabelStep use the exact year
            // count.
            divisor = 1;
            if (axis.bslc() > 1)
            {
                divisor = axis.bslc();
                stepCandidate = axis.bslc();
                fixedStep = true;
            }

            while (true)
            {
                // Integer division happens before the multiply. With 10 labels and divisor 3, only
                // 3 label lengths are compared with the available space.
                if (labelCount / divisor * (labelSize + spacing) < available)
                {
                    // When the labels fit right after the Days-to-Months switch, the loop is left
                    // without calling ApplyLabelStep. The month step and unit written during the
                    // switch then stand as the result.
                    if (switchedToMonths)
                    {
                        break;
                    }

                    // The first fit applies stepCandidate: 1, bslc(), or the row count worked out
                    // in the Days retry.
                    ApplyLabelStep((AxisLayoutData)axis, stepCandidate, fixedStep);
                    return;
                }

                // The month-switch flag only describes the pass just tested, so it is cleared
                // before the axis is adjusted again.
                switchedToMonths = false;
                // Without auto-rotation, or with fixed rotation, this block is skipped and the
                // step comes straight from fitCount below.
                if (autoRotate && !fixedRotation)
                {
                    if (axis.GetTextFormat().GetRotationAngle() == 0)
                    {
                        // From 0 degrees the labels tilt to 45 degrees and the label length is
                        // recomputed with the same projection as the initial measurement.
                        axis.GetTextFormat().SetRotationAngle(45);
                        spacing = 0f;
                        angle = AngleConverter.ToRadians(45d);
                        rotatedLength = (float)(textSize.Width * System.Math.Cos(angle));
                        rotatedLength = System.Math.Max((float)textSize.Height,
                        System.Math.Min(rotatedLength, chart.GetTextFormat().aoep() * 0.1f));
                        labelSize = (float)(rotatedLength / System.Math.Tan(angle));
                        // A tilted label is never given less room than its own text height.
                        labelSize = System.Math.Max(labelSize, (float)textSize.Height);

                        labelCount = initialCount;
                        // The Days retry runs only while retryCount is 0. Both paths that put the
                        // rotation back to 0 also increment retryCount, so it cannot run again.
                        if (axis.bskk() == AxisScale.Days)
                        {
                            if (retryCount == 0)
                            {
                                // perSpan is rounded to the nearest integer and has a minimum of
                                // 1. rowCount is the ceiling of labelCount / perSpan. Example: 300
                                // / 40 = 7.5, plus 0.5 gives 8; 60 labels then need rowCount 8,
                                // which is above 7 and triggers the switch to months.
                                perSpan = (int)(available / (labelSize + spacing) + 0.5);
                                if (perSpan == 0)
                                {
                                    perSpan = 1;
                                }

                                rowCount = labelCount % perSpan == 0 ? labelCount / perSpan : labelCount / perSpan + 1;
                                // If the tilted labels fit on the next pass, this row count
                                // becomes the step that is applied.
                                stepCandidate = rowCount;
                                // More than 7 rows: the major and minor step become 1 month, the
                                // text goes back to horizontal, and the labels are recounted in
                                // months before the fit is tested again.
                                if (rowCount > 7)
                                {
                                    axis.bsju(1d);
                                    axis.bsjy(1d);
                                    axis.bskc(AxisScale.Months);
                                    axis.bsjt(AxisScale.Months);
                                    axis.GetTextFormat().SetRotationAngle(0);
                                    switchedToMonths = true;
                                    labelSize = textSize.Width;
                                    retryCount++;
                                    labelCount = CountLabelSteps(axis, AxisScale.Months);
                                }
                                else
                                {
                                    unit = PickLabelUnit((AxisLayoutData)axis, rowCount);
                                    if (unit != axis.bskk())
                                    {
                                        axis.GetTextFormat().SetRotationAngle(0);
                                        labelSize = textSize.Width;
                                        labelCount = CountLabelSteps(axis, unit);
                                        retryCount++;
                                    }
                                }
                            }
                        }

                        // continue repeats the fit test with the new angle, size and count. It is
                        // the only continue in this loop.
                        continue;
                    }
                    else if (axis.GetTextFormat().GetRotationAngle() == 45)
                    {
                        // At 45 degrees the text normally moves to 90 degrees. For Days with more
                        // than 14 groups, it moves to 90 only when there are fewer than 42 groups
                        // and more than 17 groups measured by text height; otherwise it stays at
                        // 45. In every case control falls through to the final step calculation.
                        if (available > 0f)
                        {
                            labelsPerSpan = (int)(available / (labelSize + spacing) + 0.5);
                            if (labelsPerSpan <= 0)
                            {
                                labelsPerSpan = 1;
                            }

                            groupCount = labelCount % labelsPerSpan == 0 ? labelCount / labelsPerSpan : labelCount / labelsPerSpan + 1;
                            if (axis.bskk() == AxisScale.Days && groupCount > 14)
                            {
                                labelsPerSpan = (int)(available / (textSize.Height + spacing) + 0.5);
                                if (labelsPerSpan <= 0)
                                {
                                    labelsPerSpan = 1;
                                }

                                heightGroups = labelCount % labelsPerSpan == 0 ? labelCount / labelsPerSpan : labelCount / labelsPerSpan + 1;
                                if (groupCount < 42 && heightGroups > 17)
                                {
                                    axis.GetTextFormat().SetRotationAngle(90);
                                    labelSize = textSize.Height;
                                }
                            }
                            else
                            {
                                axis.GetTextFormat().SetRotationAngle(90);
                                labelSize = textSize.Height;
                                spacing = 0f;
                            }
                        }
                    }
                    else if (axis.GetTextFormat().GetRotationAngle() == 90)
                    {
                        // At 90 degrees, when 3 to 5 groups are needed, the axis switches to
                        // 1-month steps and horizontal text. labelCount is not recounted, so the
                        // final step below still uses the old count.
                        perSpanVertical = (int)(available / (labelSize + spacing) + 0.5);
                        if (perSpanVertical == 0)
                        {
                            perSpanVertical = 1;
                        }

                        verticalGroups = labelCount % perSpanVertical == 0 ? labelCount / perSpanVertical : labelCount / perSpanVertical + 1;
                        if (verticalGroups < 6 && verticalGroups > 2)
                        {
                            axis.bsju(1d);
                            axis.bsjy(1d);
                            axis.bskc(AxisScale.Months);
                            axis.bsjt(AxisScale.Months);
                            axis.GetTextFormat().SetRotationAngle(0);
                            labelSize = textSize.Width;
                        }
                    }
                }

                // fitCount is the rounded number of labels that fit, and fitSteps is the ceiling
                // of labelCount / fitCount. Example: 200 / 30 = 6.67, plus 0.5 gives 7; 31 labels
                // give 31 / 7 → 5 steps. When nothing fits the step falls back to 1.
                fitCount = (int)(available / (labelSize + spacing) + 0.5);
                if (fitCount == 0)
                {
                    fitSteps = 1;
                }
                else
                {
                    fitSteps = labelCount % fitCount == 0 ? labelCount / fitCount : labelCount / fitCount + 1;
                }

                ApplyLabelStep((AxisLayoutData)axis, fitSteps, fixedStep);
                return;
            }
        }
        else if (axis.bslh() && !axis.bsli())
        {
            // Path used when bslh() is true and bsli() is false. The label count is the ceiling of
            // the rounded date difference in unit bskz() divided by bsky().
            spanCount = DrawingUtils.CeilingToInt((double)(float)(AxisPainter.DateDifferenceWithRounding(axis.bskz(), maxValue, minValue, axis.GetBaseObject().IsEnabledFlag()) / axis.bsky()));
            // With bski() or a visible legend one extra label is counted. Otherwise the count has
            // a minimum of 1, and one label length is taken off the available space.
            if (axis.bski() || chart.IsLegendVisible())
            {
                labelCount = spanCount + 1;
            }
            else
            {
                labelCount = spanCount;
                if (labelCount == 0)
                {
                    labelCount = 1;
                }

                available -= labelSize;
            }

            while (true)
            {
                // The fit test is strict here: an exact fit counts as overflow. On success, the
                // count is recomputed in bskk() and the step is the ceiling of that count over the
                // truncated number of labels per span.
                if (labelCount * (labelSize + spacing) < available)
                {
                    labelCount = CountLabelSteps(axis, axis.bskk());
                    perSpanFit = (int)(available / (labelSize + spacing));
                    unitStep = labelCount % perSpanFit == 0 ? labelCount / perSpanFit : labelCount / perSpanFit + 1;
                    double dayRest;
                    // Day buckets: up to 2 keeps the step in days, 3–7 becomes 7 days, 8–14
                    // becomes 14 days, 15–30 becomes 1 month, and 31–360 becomes the ceiling of
                    // step/30 months (45 → 2 months). Anything larger goes to years.
                    if (axis.bskk() == AxisScale.Days)
                    {
                        if (unitStep <= 2)
                        {
                            axis.bsju((double)unitStep);
                            axis.bskc(axis.bskk());
                            return;
                        }
                        else if (unitStep > 2 && unitStep <= 7)
                        {
                            axis.bsju(7d);
                            axis.bskc(axis.bskk());
                            return;
                        }
                        else if (unitStep > 7 && unitStep <= 14)
                        {
                            axis.bsju(14d);
                            axis.bskc(axis.bskk());
                            return;
                        }
                        else if (unitStep > 14 && unitStep <= 30)
                        {
                            axis.bsju(1d);
                            axis.bskc(AxisScale.Months);
                            return;
                        }
                        else if (unitStep > 30 && unitStep <= 360)
                        {
                            axis.bsju((double)(unitStep % 30 == 0 ? unitStep / 30 : unitStep / 30 + 1));
                            axis.bskc(AxisScale.Months);
                            return;
                        }

                        // Years for a day step: the value from SplitNiceStep on step/30 (integer
                        // division) is compared with the ceiling of step/360. Example: step 800
                        // gives 3 years; if dayStep came back as 5, the ratio is 0.67, which is
                        // above 0.3, so the step becomes 3 + (int)(2/2) = 4.
                        SplitNiceStep((double)(unitStep / 30), out dayStep, out dayRest);
                        dayYears = unitStep % 360 == 0 ? unitStep / 360 : unitStep / 360 + 1;
                        dayRatio = (dayStep - dayYears) / dayYears;
                        // A ratio above 1 means the nice value is more than twice the plain year
                        // count, so the plain count is used. Between 0.3 and 1 the step goes
                        // halfway, truncated.
                        if (dayRatio > 1d)
                        {
                            dayStep = dayYears;
                        }
                        else if (dayRatio > 0.3)
                        {
                            dayStep = dayYears + (int)((dayStep - dayYears) / 2d);
                        }

                        axis.bsju(dayStep);
                        axis.bskc(AxisScale.Years);
                        return;
                    }

                    double monthRest;
                    // A month step under 12 stays in months. From 12 up it is converted to years
                    // with the same nice-value blending as for days.
                    if (axis.bskk() == AxisScale.Months)
                    {
                        if (unitStep < 12)
                        {
                            axis.bsju((double)unitStep);
                            axis.bskc(AxisScale.Months);
                            return;
                        }

                        SplitNiceStep((double)unitStep, out monthStep, out monthRest);
                        monthYears = unitStep % 12 == 0 ? unitStep / 12 : unitStep / 12 + 1;
                        monthRatio = (monthStep - monthYears) / monthYears;
                        if (monthRatio > 1d)
                        {
                            monthStep = monthYears;
                        }
                        else if (monthRatio > 0.3)
                        {
                            monthStep = monthYears + (int)((monthStep - monthYears) / 2d);
                        }

                        axis.bsju(monthStep);
                        axis.bskc(AxisScale.Years);
                        return;
                    }

                    double yearRest;
                    // Any unit other than Days or Months is treated as years, and SplitNiceStep is
                    // given the step expressed in months.
                    SplitNiceStep((double)(unitStep * 12), out yearStep, out yearRest);
                    yearCount = unitStep;
                    yearRatio = (yearStep - yearCount) / yearCount;
                    if (yearRatio > 1d)
                    {
                        yearStep = yearCount;
                    }
                    else if (yearRatio > 0.3)
                    {
                        yearStep = yearCount + (int)((yearStep - yearCount) / 2d);
                    }

                    axis.bsju(yearStep);
                    axis.bskc(AxisScale.Years);
                    return;
                }

                // On overflow, 0 degrees becomes 45 and the fit is retested. 45 becomes 90 and
                // leaves the loop. Any other angle, or no auto-rotation, leaves the loop at once.
                if (autoRotate && !fixedRotation)
                {
                    if (axis.GetTextFormat().GetRotationAngle() == 0)
                    {
                        axis.GetTextFormat().SetRotationAngle(45);
                        spacing = 0f;
                        tiltedLength =
                        (float)(textSize.Width * System.Math.Cos(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 / 180d));
                        tiltedLength = System.Math.Max((float)textSize.Height, System.Math.Min(tiltedLength, chart.GetTextFormat().aoep() * 0.1f));
                        labelSize = (float)
                        (tiltedLength / System.Math.Tan(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 / 180d));
                        continue;
                    }
                    else if (axis.GetTextFormat().GetRotationAngle() == 45)
                    {
                        axis.GetTextFormat().SetRotationAngle(90);
                        labelSize = textSize.Height;
                    }
                }

                break;
            }

            // After an auto-rotation, each rotated label is counted at twice its length for the
            // final step, which gives larger steps.
            if (autoRotate && !fixedRotation && axis.GetTextFormat().GetRotationAngle() > 0)
            {
                labelSize *= 2f;
            }

            // The labels per span are truncated with a minimum of 1. stepCount is the ceiling of
            // labelCount over that number.
            perSpanRemaining = (int)(available / (labelSize + spacing));
            if (perSpanRemaining == 0)
            {
                perSpanRemaining = 1;
            }

            stepCount = labelCount % perSpanRemaining == 0 ? labelCount / perSpanRemaining : labelCount / perSpanRemaining + 1;
            // Same day buckets as above, but when bskz() compares greater than bskk(), the axis
            // takes bskz()/bsky() instead. After a bucket is written, bsju() is raised to bsky()
            // whenever it ends up smaller.
            if (axis.bskk() == AxisScale.Days)
            {
                if (stepCount <= 2)
                {
                    if (axis.bskz() > axis.bskk())
                    {
                        axis.bskc(axis.bskz());
                        axis.bsju(axis.bsky());
                        return;
                    }

                    axis.bskc(axis.bskk());
                    axis.bsju((double)stepCount);
                    if (axis.bsku() < axis.bsky())
                    {
                        axis.bsju(axis.bsky());
                        return;
                    }
                }
                else if (stepCount > 2 && stepCount <= 7)
                {
                    if (axis.bskz() > axis.bskk())
                    {
                        axis.bskc(axis.bskz());
                        axis.bsju(axis.bsky());
                        return;
                    }

                    axis.bskc(axis.bskk());
                    axis.bsju(7d);
                    if (axis.bsku() < axis.bsky())
                    {
                        axis.bsju(axis.bsky());
                        return;
                    }
                }
                else if (stepCount > 7 && stepCount <= 14)
                {
                    if (axis.bskz() > axis.bskk())
                    {
                        axis.bskc(axis.bskz());
                        axis.bsju(axis.bsky());
                        return;
                    }

                    axis.bskc(axis.bskk());
                    axis.bsju(14d);
                    if (axis.bsku() < axis.bsky())
                    {
                        axis.bsju(axis.bsky());
                        return;
                    }
                }
                else if (stepCount > 14 && stepCount <= 30)
                {
                    // From this bucket on, the check is bskz() == Years rather than a greater-than
                    // comparison. The raise to bsky() applies only when bskz() is Months.
                    if (axis.bskz() == AxisScale.Years)
                    {
                        axis.bskc(axis.bskz());
                        axis.bsju(axis.bsky());
                        return;
                    }

                    axis.bskc(AxisScale.Months);
                    axis.bsju(1d);
                    if (axis.bsku() < axis.bsky() && axis.bskz() == AxisScale.Months)
                    {
                        axis.bsju(axis.bsky());
                        return;
                    }
                }
                else if (stepCount > 30 && stepCount <= 360)
                {
                    if (axis.bskz() == AxisScale.Years)
                    {
                        axis.bskc(axis.bskz());
                        axis.bsju(axis.bsky());
                        return;
                    }

                    axis.bskc(AxisScale.Months);
                    axis.bsju((double)(stepCount % 30 == 0 ? stepCount / 30 : stepCount / 30 + 1));
                    if (axis.bsku() < axis.bsky() && axis.bskz() == AxisScale.Months)
                    {
                        axis.bsju(axis.bsky());
                        return;
                    }
                }
                else
                {
                    // Above 360 the step becomes the ceiling of stepCount/360 years, so 400 gives
                    // 2. The floor at bsky() applies only when bskz() is Years.
                    axis.bsju((double)(stepCount % 360 == 0 ? stepCount / 360 : stepCount / 360 + 1));
                    axis.bskc(AxisScale.Years);
                    if (axis.bsku() < axis.bsky() && axis.bskz() == AxisScale.Years)
                    {
                        axis.bsju(axis.bsky());
                        return;
                    }
                }
            }
            else
            {
                // For a Months unit, a step under 12 stays in months but is never below bsky()
                // when bskz() is Months; for any other bskz() it becomes bsky() years. From 12 up
                // it becomes the ceiling in years (13 → 2).
                if (axis.bskk() == AxisScale.Months)
                {
                    if (stepCount < 12)
                    {
                        if (axis.bskz() == AxisScale.Months)
                        {
                            if (axis.bsky() <= stepCount)
                            {
                                axis.bsju((double)stepCount);
                                axis.bskc(AxisScale.Months);
                                return;
                            }

                            axis.bsju(axis.bsky());
                            axis.bskc(AxisScale.Months);
                            return;
                        }

                        axis.bsju(axis.bsky());
                        axis.bskc(AxisScale.Years);
                        return;
                    }

                    stepCount = stepCount % 12 == 0 ? stepCount / 12 : stepCount / 12 + 1;
                    if (axis.bskz() == AxisScale.Months)
                    {
                        axis.bsju((double)stepCount);
                        axis.bskc(AxisScale.Years);
                        return;
                    }

                    if (axis.bsky() <= stepCount)
                    {
                        axis.bsju((double)stepCount);
                        axis.bskc(AxisScale.Years);
                        return;
                    }

                    axis.bsju(axis.bsky());
                    axis.bskc(AxisScale.Years);
                    return;
                }

                // Other units: the year step is the larger of stepCount and bsky().
                if (axis.bsky() <= stepCount)
                {
                    axis.bsju((double)stepCount);
                }
                else
                {
                    axis.bsju(axis.bsky());
                }

                axis.bskc(AxisScale.Years);
                return;
            }
        }
        else if (!axis.bslh() && axis.bsli())
        {
            // Path used when bslh() is false and bsli() is true. bsjy becomes half of bsku(),
            // truncated with a minimum of 1 (5 → 2, 1 → 1), and bsjt takes bskv(). After that only
            // the rotation can change.
            axis.bsjy((double)((int)(axis.bsku() / 2d) == 0 ? 1 : (int)(axis.bsku() / 2d)));
            axis.bsjt(axis.bskv());
            if (autoRotate && !fixedRotation)
            {
                minorSpanCount = DrawingUtils.CeilingToInt((double)(float)(AxisPainter.DateDifferenceWithRounding(axis.bskv(), maxValue, minValue, axis.GetBaseObject().IsEnabledFlag()) / axis.bsku()));
                if (axis.bski() || chart.IsLegendVisible())
                {
                    labelCount = minorSpanCount + 1;
                }
                else
                {
                    labelCount = minorSpanCount;
                    if (labelCount == 0)
                    {
                        labelCount = 1;
                    }
                }

                // The overflow test here is '>', so an exact fit is accepted, unlike the strict
                // test in the bslh() path. From 0 degrees the loop tilts to 45 and tests again;
                // from 45 it sets 90 and returns.
                while (true)
                {
                    if (labelCount * (labelSize + spacing) > available)
                    {
                        if (axis.GetTextFormat().GetRotationAngle() == 0)
                        {
                            axis.GetTextFormat().SetRotationAngle(45);
                            // At 45 degrees each label takes its height divided by sin 45, about
                            // 1.414 × height; a 12-pixel height gives about 16.97.
                            labelSize = (float)(textSize.Height / System.Math.Sin(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 /
                            180d));
                        }
                        else if (axis.GetTextFormat().GetRotationAngle() == 45)
                        {
                            axis.GetTextFormat().SetRotationAngle(90);
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        else if (autoRotate && !fixedRotation)
        {
            // Path used when neither bslh() nor bsli() is true: steps and units are left as they
            // are, and only the rotation angle may change, using the same 0 → 45 → 90 sequence.
            spanCountForRotation = DrawingUtils.CeilingToInt((double)(float)(AxisPainter.DateDifferenceWithRounding(axis.bskv(), maxValue, minValue, axis.GetBaseObject().IsEnabledFlag()) / axis.bsku()));
            if (axis.bski() || chart.IsLegendVisible())
            {
                labelCount = spanCountForRotation + 1;
            }
            else
            {
                labelCount = spanCountForRotation;
                if (labelCount == 0)
                {
                    labelCount = 1;
                }
            }

            while (true)
            {
                if (labelCount * (labelSize + spacing) > available)
                {
                    if (axis.GetTextFormat().GetRotationAngle() == 0)
                    {
                        axis.GetTextFormat().SetRotationAngle(45);
                        spacing = 0f;
                        slantedLength = (float)(textSize.Width * System.Math.Cos(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 / 180d)
                        );
                        slantedLength = System.Math.Max((float)textSize.Height, System.Math.Min(slantedLength, chart.GetTextFormat().aoep() * 0.1f));
                        labelSize = (float)(slantedLength / System.Math.Tan(System.Math.Abs(axis.GetTextFormat().GetRotationAngle()) * 3.141592653589793 / 180d));
                    }
                    else if (axis.GetTextFormat().GetRotationAngle() == 45)
                    {
                        axis.GetTextFormat().SetRotationAngle(90);
                        spacing = 0f;
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Counts label positions between the int-truncated bskw() and bsla() in the given unit. With
    /// bski() or a visible legend the count is the difference plus 1; otherwise it is the
    /// difference with a minimum of 1. A zero difference therefore gives 1 either way.
    /// </summary>
    private static int CountLabelSteps(ChartAxisScale axis, AxisScale unit)
    {
        int count = 0;
        if (axis.bski() || axis.GetBaseObject().IsLegendVisible())
        {
            count = AxisPainter.DateDifference(unit, (int)axis.bskw(), (int)axis.bsla(), axis.GetBaseObject().IsEnabledFlag()) + 1;
        }
        else
        {
            count = AxisPainter.DateDifference(unit, (int)axis.bskw(), (int)axis.bsla(), axis.GetBaseObject().IsEnabledFlag());
            if (count == 0)
            {
                count = 1;
            }
        }

        return count;
    }

    /// <summary>
    /// Maps a step count to a coarser unit without changing the scale. For Days: up to 14 stays in
    /// days, 15–360 gives Months, above that Years. For Months: 12 or more gives Years. Every other
    /// unit gives Years.
    /// </summary>
    private static AxisScale PickLabelUnit(AxisLayoutData scale, int count)
    {
        if (scale.bskk() == AxisScale.Days)
        {
            if (count <= 14)
            {
                return scale.bskk();
            }
            else if (count > 14 && count <= 360)
            {
                return AxisScale.Months;
            }
            else
            {
                return AxisScale.Years;
            }
        }
        else if (scale.bskk() == AxisScale.Months)
        {
            if (count >= 12)
            {
                return AxisScale.Years;
            }
            else
            {
                return AxisScale.Months;
            }
        }
        else
        {
            return AxisScale.Years;
        }
    }

    /// <summary>
    /// Writes the major step (bsju), minor step (bsjy) and both units (bskc, bsjt) for a count
    /// measured in bskk(). Examples: 10 days gives bsju 14 and bsjy 7 in days; 45 days gives bsju 2
    /// and bsjy 1 in months.
    /// </summary>
    private static void ApplyLabelStep(AxisLayoutData scale, int count, bool exactYears)
    {
        double dayStep;
        double dayYears;
        double monthStep;
        double monthYears;
        double yearStep;
        double years;
        double dayRatio;
        double monthRatio;
        double yearRatio;
        double dayRest;
        if (scale.bskk() == AxisScale.Days)
        {
            if (count <= 2)
            {
                scale.bsju((double)count);
                scale.bsjy(1d);
                scale.bskc(scale.bskk());
                scale.bsjt(scale.bskk());
                return;
            }
            else if (count > 2 && count <= 7)
            {
                scale.bsju(7d);
                scale.bsjy(1d);
                scale.bskc(scale.bskk());
                scale.bsjt(scale.bskk());
                return;
            }
            else if (count > 7 && count <= 14)
            {
                scale.bsju(14d);
                scale.bsjy(7d);
                scale.bskc(scale.bskk());
                scale.bsjt(scale.bskk());
                return;
            }
            else if (count > 14 && count <= 30)
            {
                scale.bsju(1d);
                scale.bsjy(1d);
                scale.bskc(AxisScale.Months);
                scale.bsjt(AxisScale.Months);
                return;
            }
            else if (count > 30 && count <= 360)
            {
                scale.bsju((double)(count % 30 == 0 ? count / 30 : count / 30 + 1));
                // bsjy is derived from the bsku() value written just before it, so the bsju call
                // has to come first. Half the major step, truncated, with a minimum of 1: 3 months
                // gives 1.
                scale.bsjy((double)((int)(scale.bsku() / 2d) == 0 ? 1 : (int)(scale.bsku() / 2d)));
                scale.bskc(AxisScale.Months);
                scale.bsjt(AxisScale.Months);
                return;
            }

            SplitNiceStep((double)(count / 30), out dayStep, out dayRest);
            dayYears = count % 360 == 0 ? count / 360 : count / 360 + 1;
            dayRatio = (dayStep - dayYears) / dayYears;
            if (dayRatio > 1d)
            {
                dayStep = dayYears;
            }
            else if (dayRatio > 0.3)
            {
                dayStep = dayYears + (int)((dayStep - dayYears) / 2d);
            }

            scale.bsju(dayStep);
            scale.bsjy((double)((int)(scale.bsku() / 2d) == 0 ? 1 : (int)(scale.bsku() / 2d)));
            scale.bskc(AxisScale.Years);
            scale.bsjt(AxisScale.Years);
            return;
        }

        double monthRest;
        if (scale.bskk() == AxisScale.Months)
        {
            if (count < 12)
            {
                scale.bsju((double)count);
                scale.bsjy((double)((int)(scale.bsku() / 2d) == 0 ? 1 : (int)(scale.bsku() / 2d)));
                scale.bskc(AxisScale.Months);
                scale.bsjt(AxisScale.Months);
                return;
            }

            SplitNiceStep((double)count, out monthStep, out monthRest);
            monthYears = count % 12 == 0 ? count / 12 : count / 12 + 1;
            monthRatio = (monthStep - monthYears) / monthYears;
            if (monthRatio > 1d)
            {
                monthStep = monthYears;
            }
            else if (monthRatio > 0.3)
            {
                monthStep = monthYears + (int)((monthStep - monthYears) / 2d);
            }

            scale.bsju(monthStep);
            scale.bsjy(1d);
            scale.bskc(AxisScale.Years);
            scale.bsjt(AxisScale.Years);
            return;
        }

        double yearRest;
        SplitNiceStep((double)(count * 12), out yearStep, out yearRest);
        years = count;
        yearRatio = (yearStep - years) / years;
        // exactYears comes from a fixed bslc() step. It forces the plain year count, and it only
        // affects this Years-unit path.
        if (yearRatio > 1d || exactYears)
        {
            yearStep = years;
        }
        else if (yearRatio > 0.3)
        {
            yearStep = years + (int)((yearStep - years) / 2d);
        }

        scale.bsju(yearStep);
        scale.bsjy((double)((int)(scale.bsku() / 2d) == 0 ? 1 : (int)(scale.bsku() / 2d)));
        scale.bskc(AxisScale.Years);
        scale.bsjt(AxisScale.Years);
    }

    /// <summary>
    /// Converts each label's abdv() through TryConvertToInt with the given strict flag and appends
    /// one entry per label, in list order.
    /// </summary>
    internal static IndexList CollectLabelIndices(System.Collections.ArrayList labels, bool strict)
    {
        IndexList indices = new IndexList();
        for (int i = 0; i < labels.Count; i++)
        {
            int value;
            TryConvertToInt(((CategoryLabel)labels[i]).abdv(), strict, out value);
            indices.lxu(value);
        }

        return indices;
    }

    /// <summary>
    /// Builds the tick values for a value axis. It fills in a default range, computes bounds and a
    /// direction mode, fills ticks, measures the label extent, and increases the step while the
    /// labels overflow. The resulting top, bottom and steps are then written back to the axis.
    /// </summary>
    internal static void FitLabelRange(RenderContext context, ChartAxisScale axis, double maximum, double minimum, System.Collections.ArrayList ticks, ChartType2 chartType, System.Drawing.Rectangle area, bool isHorizontal, ChartSeriesNode series)
    {
        int limit;
        double step;
        double originalMax = maximum;
        bool autoMax, autoMin, isPercent;
        double originalMin = minimum;
        // A range of exactly 0 to 0 becomes 0 to 10: bsjv gets 10, bsjz gets 1, and the local
        // maximum becomes 10 so the tick fill has room to work with.
        if (maximum == minimum && maximum == 0d)
        {
            axis.bsjv(10d);
            maximum = 10d;
            originalMax = 10d;
            axis.bsjz(1d);
        }

        autoMax = axis.bslf();
        autoMin = axis.bslg();
        step = 0d;
        int mode = 1;
        isPercent = series.aqhe();
        // For percent series, a maximum of exactly 100 is pinned with bsjv when bslf() is set, and
        // a minimum of 1 or more sets bsjz(1) when bslg() is set.
        if (isPercent)
        {
            if (maximum == 100d && axis.bslf())
            {
                axis.bsjv(100d);
            }

            if (minimum >= 1d && axis.bslg())
            {
                axis.bsjz(1d);
            }
        }

        double upper = 0d;
        double lower = 0d;
        ComputeScaleRange(ref upper, ref lower, ref minimum, ref maximum, ref step, ref mode, axis, isHorizontal);
        FillTickValues(axis, mode, step, lower, upper, ticks, originalMax, originalMin, autoMax, autoMin, isPercent);
        int extent = MeasureLabelExtent(context, axis, isHorizontal, series, area);

        // The space limit comes from the header text values (alqv or alqx) for the special chart
        // type, and from the area width or height otherwise.
        if (axis.GetBaseObject().IsSpecialType())
        {
            if (isHorizontal)
            {
                limit = (int)axis.GetBaseObject().GetHeaderText().alqv();
            }
            else
            {
                limit = (int)axis.GetBaseObject().GetHeaderText().alqx();
            }
        }
        else if (isHorizontal)
        {
            limit = area.Width;
        }
        else
        {
            limit = area.Height;
        }

        // The step grows by 1 unit per pass and the ticks are refilled and remeasured each time.
        // The loop stops once labels fit, 3 or fewer ticks remain, or the limit is 0. Example:
        // step 1 → 2 → 3 while the extent stays above the limit.
        while (axis.bslh() && (ticks.Count > 3 && (extent > limit && limit != 0)))
        {
            step++;
            FillTickValues(axis, mode, step, lower, upper, ticks, originalMax, originalMin, autoMax, autoMin, isPercent);
            extent = MeasureLabelExtent(context, axis, isHorizontal, series, area);
        }

        // The ticks are in descending order, so ticks[0] becomes the top value and the last tick
        // the bottom. Fewer than 2 ticks leaves the axis unchanged.
        if (ticks.Count >= 2)
        {
            if (autoMax)
            {
                axis.bsjv(axis.bskc((double)ticks[0]));
            }

            if (autoMin)
            {
                axis.bsjz(axis.bskc((double)ticks[ticks.Count - 1]));
            }

            if (axis.bslh())
            {
                axis.bsju(axis.bskc(step));
            }

            if (axis.bsli())
            {
                axis.bsjy(axis.bsku());
            }
        }
    }

    /// <summary>
    /// Sets the tick step, the lower and upper fill bounds, and the fill mode: 1 fills downward
    /// from upper, 2 fills upward from lower. The ref parameters minimum and maximum are
    /// overwritten with the axis values wherever the axis supplies them.
    /// </summary>
    private static void ComputeScaleRange(ref double upper, ref double lower, ref double minimum, ref double maximum, ref double step, ref int mode, ChartAxisScale axis, bool isHorizontal)
    {
        // When bslh() is false and bsjt(bsku()) is 0 or less, bska(true) is called. The minor side
        // does the same with bsky() and bskb(true).
        if (!axis.bslh() && axis.bsjt(axis.bsku()) <= 0d)
        {
            axis.bska(true);
        }

        if (!axis.bsli() && axis.bsjt(axis.bsky()) <= 0d)
        {
            axis.bskb(true);
        }

        step = axis.bsjt(axis.LogBase());
        double lowerBound;
        double upperBound;
        if (axis.bslh())
        {
            // RoundTowardZero actually returns the floor and RoundAwayFromZero the ceiling, for
            // negative values too. So 2.3..7.6 becomes 2..8, and -2.5 becomes -3.
            lowerBound = RoundTowardZero(minimum);
            upperBound = RoundAwayFromZero(maximum);
            lower = lowerBound;
            upper = upperBound;
            // When both bslf() and bslg() are set, the lower bound is pulled to 0 if both bounds
            // are non-negative, and bsjz is written to match. Otherwise the rounded lower bound is
            // kept.
            if (axis.bslf() && axis.bslg())
            {
                mode = 3;
                if (lowerBound >= 0d && upperBound >= 0d)
                {
                    axis.bsjz(axis.bskc(0d));
                    mode = 2;
                    lower = 0d;
                    return;
                }

                axis.bsjz(axis.bskc(lowerBound));
                mode = 2;
                lower = lowerBound;
                return;
            }

            // Only bslg(): the upper bound comes from bskw() and ticks fill downward from it. Only
            // bslf(): the lower bound comes from bsla() and ticks fill upward. Neither: both
            // bounds come from the axis.
            if (!axis.bslf() && axis.bslg())
            {
                mode = 1;
                upper = axis.bsjt(axis.bskw());
                maximum = upper;
                return;
            }

            if (axis.bslf() && !axis.bslg())
            {
                mode = 2;
                lower = axis.bsjt(axis.bsla());
                minimum = lower;
                return;
            }

            mode = 2;
            lower = axis.bsjt(axis.bsla());
            upper = axis.bsjt(axis.bskw());
            minimum = axis.bsjt(axis.bsla());
            maximum = axis.bsjt(axis.bskw());
            return;
        }

        // Without bslh() the step is taken from bsku() and the bounds are not rounded. The branch
        // logic is otherwise the same as above.
        step = axis.bsjt(axis.bsku());
        lowerBound = minimum;
        upperBound = maximum;
        lower = lowerBound;
        upper = upperBound;
        if (axis.bslf() && axis.bslg())
        {
            mode = 3;
            if (lowerBound >= 0d && upperBound >= 0d)
            {
                axis.bsjz(axis.bskc(0d));
                mode = 2;
                lower = 0d;
                return;
            }

            axis.bsjz(axis.bskc(lowerBound));
            mode = 2;
            lower = lowerBound;
            return;
        }

        if (!axis.bslf() && axis.bslg())
        {
            mode = 1;
            upper = axis.bsjt(axis.bskw());
            maximum = upper;
            return;
        }

        if (axis.bslf() && !axis.bslg())
        {
            mode = 2;
            lower = axis.bsjt(axis.bsla());
            minimum = lower;
            return;
        }

        mode = 2;
        lower = axis.bsjt(axis.bsla());
        upper = axis.bsjt(axis.bskw());
        minimum = axis.bsjt(axis.bsla());
        maximum = axis.bsjt(axis.bskw());
    }

    /// <summary>
    /// Clears ticks and refills them in descending order in every mode. The outer fill condition
    /// can add one tick past a bound, and out-of-range values are clamped to vzi()/vzh() when
    /// bslg()/bslf() is false.
    /// </summary>
    private static void FillTickValues(ChartAxisScale axis, int mode, double step, double lower, double upper, System.Collections.ArrayList ticks, double originalMax, double originalMin, bool autoMax, bool autoMin, bool isPercent)
    {
        ticks.Clear();
        double descending;
        if (mode == 1)
        {
            // Mode 1 counts down from upper while the value is at least lower, or while
            // SubtractWithPrecision(lower, value) stays below step.
            for (descending = upper; descending >= lower || DrawingUtils.SubtractWithPrecision(lower, descending) < step; descending -= step)
            {
                if (!axis.bslg() && descending < axis.vzi())
                {
                    ticks.Add((object)axis.vzi());
                }
                else
                {
                    ticks.Add((object)descending);
                }
            }

            return;
        }

        double ascending;
        if (mode == 2)
        {
            // The second condition extends the first, so mode 2 stops only once the value reaches
            // upper + step. Example: lower 0, step 3, upper 10 gives 0, 3, 6, 9, 12, which is
            // reversed to 12 … 0.
            for (ascending = lower; ascending <= upper || ascending < upper + step; ascending += step)
            {
                if (!axis.bslf() && ascending > axis.vzh())
                {
                    ticks.Add((object)axis.vzh());
                }
                else
                {
                    ticks.Add((object)ascending);
                }
            }

            ticks.Reverse();
            return;
        }

        // This fill starts at 0: it counts up to upper and reverses, then appends the values from
        // -step downward, so the list stays in descending order across zero.
        double value = 0d;
        for (; value <= upper || DrawingUtils.SubtractWithPrecision(value, upper) < step; value += step)
        {
            if (!axis.bslf() && value > axis.vzh())
            {
                ticks.Add((object)axis.vzh());
            }
            else
            {
                ticks.Add((object)value);
            }
        }

        ticks.Reverse();
        value = 0d - step;
        for (; value >= lower || DrawingUtils.SubtractWithPrecision(lower, value) < step; value -= step)
        {
            if (!axis.bslg() && value < axis.vzi())
            {
                ticks.Add((object)axis.vzi());
            }
            else
            {
                ticks.Add((object)value);
            }
        }
    }

    /// <summary>
    /// Rounds away from zero: 2.1 gives 3 and -2.1 gives -3.
    /// </summary>
    private static int CeilingAwayFromZero(double value)
    {
        if (value >= 0d)
        {
            return (int)System.Math.Ceiling(value);
        }
        else
        {
            return -(int)System.Math.Ceiling(-value);
        }
    }

    /// <summary>
    /// Estimates the total length of the value labels along the axis. The first and last labels
    /// count half their size and inner labels their full size, minus 1 per end label and 2 per
    /// inner one. Example: three labels 40 wide give 19 + 38 + 19 = 76. Labels with position None
    /// give 0.
    /// </summary>
    private static int MeasureLabelExtent(RenderContext context, ChartAxisScale axis, bool isHorizontal, ChartSeriesNode series, System.Drawing.Rectangle area)
    {
        if (axis.bslb() == LabelPosition.None)
        {
            return 0;
        }

        int extent;
        int index;
        ChartTitle chart = axis.GetBaseObject();
        double value;
        ShapeTextFormat textFormat = axis.GetTextFormat();
        ChartElement3 firstSeries = series.GetSeriesCollection().opb(0);
        string text;
        // The number format and its linked flag come from the first series. They are used only
        // when the axis text format is enabled and that series exists.
        string format = firstSeries != null ? firstSeries.GetCaption() : null;
        bool useSeriesFormat;
        bool linked = firstSeries != null && firstSeries.GetShowCaption();
        useSeriesFormat = false;
        if (textFormat.GetIsEnabled() && firstSeries != null)
        {
            useSeriesFormat = true;
        }

        extent = 0;
        for (index = 0; index < axis.bshk.Count; index++)
        {
            value = axis.bskc((double)axis.bshk[index]);
            // Percent series divide each value by 100 and switch to a fixed format string before
            // formatting.
            if (series.aqhe())
            {
                value /= 100d;
                format = StringTable.xjd(-301414678);
            }

            if (useSeriesFormat)
            {
                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), (object)value, format, linked, chart.IsEnabledFlag());
            }
            else
            {
                text = AxisPainter.FormatCellValue(axis, (object)value);
            }

            System.Drawing.Size bounds = new System.Drawing.Size(area.Width, area.Height);
            // Unlike LayoutLabels, this measurement uses the current rotation angle, so rotated
            // labels are measured by their rotated box.
            System.Drawing.Size size = TextLayout.MeasureText(chart.Mode(), text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), bounds, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
            if (isHorizontal)
            {
                if (index == 0 || index == axis.bshk.Count - 1)
                {
                    extent += size.Width / 2;
                }
                else
                {
                    extent += size.Width;
                }
            }
            else
            {
                if (index == 0 || index == axis.bshk.Count - 1)
                {
                    extent += size.Height / 2;
                }
                else
                {
                    extent += size.Height;
                }
            }

            if (index == 0 || index == axis.bshk.Count - 1)
            {
                extent--;
            }
            else
            {
                extent -= 2;
            }
        }

        return (int)(extent + 0.5);
    }

    private static double RoundAwayFromZero(double value)
    {
        bool positive = true;
        if (value < 0d)
        {
            positive = false;
        }

        value = System.Math.Abs(value);
        double whole = System.Convert.ToInt64(System.Math.Floor(value));
        if (positive)
        {
            if (whole != value)
            {
                whole++;
            }

            return whole;
        }
        else
        {
            return -whole;
        }
    }

    private static double RoundTowardZero(double value)
    {
        bool positive = true;
        if (value < 0d)
        {
            positive = false;
        }

        value = System.Math.Abs(value);
        double whole = System.Convert.ToInt64(System.Math.Floor(value));
        if (!positive)
        {
            if (whole != value)
            {
                whole++;
            }

            return -whole;
        }
        else
        {
            return whole;
        }
    }

    /// <summary>
    /// Returns false as soon as any point is a Histogram, BoxWhisker or Pareto chart type; that
    /// check runs over every point before aqfk() is examined. Otherwise it returns true if any
    /// point's aqfk() is set. With no points it returns false.
    /// </summary>
    private static bool HasAutoLayoutSeries(ChartTitle chart)
    {
        for (int i = 0; i < chart.GetPoints().Count; i++)
        {
            DataPoint point = chart.GetPoints()[i];
            if (point.GetChartType() == ChartType2.Histogram || point.GetChartType() == ChartType2.BoxWhisker || point.GetChartType() == ChartType2.Pareto)
            {
                return false;
            }
        }

        for (int j = 0; j < chart.GetPoints().Count; j++)
        {
            if (chart.GetPoints()[j].aqfk())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing when target.bskr() is set. Otherwise it copies the source settings onto target.
    /// For each of bslh, bsli, bslf and bslg that is false on the source, it also copies the
    /// matching explicit value (bsku, bsky, bskw, bsla).
    /// </summary>
    private static void CopyScaleState(AxisLayoutData target, AxisLayoutData source)
    {
        if (target.bskr())
        {
            return;
        }

        target.bskc(source.bski());
        target.bsjs(source.bskl());
        target.bsju(source.bsks());
        if (!source.bsks())
        {
            target.bsjs(source.bskk());
        }

        target.bskc(source.bskv());
        target.bsjt(source.bskz());
        target.bska(source.bslh());
        if (!source.bslh())
        {
            target.bsju(source.bsku());
        }

        target.bskb(source.bsli());
        if (!source.bsli())
        {
            target.bsjy(source.bsky());
        }

        target.bsjy(source.bslf());
        if (!source.bslf())
        {
            target.bsjv(source.bskw());
        }

        target.bsjz(source.bslg());
        if (!source.bslg())
        {
            target.bsjz(source.bsla());
        }
    }

    /// <summary>
    /// Appends a copy of every bqap() label to bqar(), then clears bqap() and refills it with
    /// copies of the bqao() labels. The copy has to run before the clear, or the bqap() labels
    /// would be lost. bqao() itself is left unchanged.
    /// </summary>
    private static void RotateLabelGroups(ChartTitle chart)
    {
        CategoryLabel source, copy, item, clone;
        for (int i = 0; i < chart.GetCanvas().bqap().Count; i++)
        {
            source = (CategoryLabel)chart.GetCanvas().bqap()[i];
            copy = new ChildNode2(null, source.abdv());
            copy.abdt(source.abdw());
            copy.abdu(source.abdy());
            copy.abdv(source.abdz());
            copy.abdt(source.abdx());
            chart.GetCanvas().bqar().Add((object)copy);
        }

        chart.GetCanvas().bqap().Clear();
        for (int j = 0; j < chart.GetCanvas().bqao().Count; j++)
        {
            item = (CategoryLabel)chart.GetCanvas().bqao()[j];
            clone = new ChildNode2(null, item.abdv());
            clone.abdt(item.abdw());
            clone.abdu(item.abdy());
            clone.abdv(item.abdz());
            clone.abdt(item.abdx());
            chart.GetCanvas().bqap().Add((object)clone);
        }
    }

    /// <summary>
    /// Returns null when the tree is one level deep or empty. Otherwise it returns depth − 1 lists,
    /// where list i holds every node at level i in depth-first order; leaves are excluded and come
    /// from CollectLeafNodes. Example: depth 3 gives 2 lists, roots and their children.
    /// </summary>
    internal static System.Collections.ArrayList[] BuildLevelLists(System.Collections.Generic.List<CategoryLabel> roots)
    {
        System.Collections.ArrayList[] levels = null;
        int depth = GetLevelDepth(roots);
        if (depth > 1)
        {
            levels = new System.Collections.ArrayList[depth - 1];
            for (int i = 0; i < depth - 1; i++)
            {
                levels[i] = new System.Collections.ArrayList();
                CollectLevelNodes(roots, i, 0, levels[i]);
            }
        }

        return levels;
    }

    /// <summary>
    /// Gathers the nodes on the deepest level measured by GetLevelDepth. Empty roots give depth 0
    /// and a target of -1, which matches no level, so an empty list is returned.
    /// </summary>
    internal static System.Collections.ArrayList CollectLeafNodes(System.Collections.Generic.List<CategoryLabel> roots)
    {
        System.Collections.ArrayList leaves = null;
        leaves = new System.Collections.ArrayList();
        int depth = GetLevelDepth(roots);
        CollectLevelNodes(roots, depth - 1, 0, leaves);
        return leaves;
    }

    /// <summary>
    /// The depth is measured only along the first root and the first child at each level, so nodes
    /// in other branches at a different depth are not counted.
    /// </summary>
    private static int GetLevelDepth(System.Collections.Generic.List<CategoryLabel> roots)
    {
        if (roots.Count == 0)
        {
            return 0;
        }

        CategoryLabel current = roots[0];
        int depth = 1;
        while (current.abdt().Count > 0)
        {
            current = current.abdt()[0];
            depth++;
        }

        return depth;
    }

    /// <summary>
    /// Descends through the abdt() children one level per call and adds every node found at the
    /// target level. A branch that ends above the target adds nothing.
    /// </summary>
    private static void CollectLevelNodes(System.Collections.Generic.List<CategoryLabel> nodes, int targetLevel, int level, System.Collections.ArrayList result)
    {
        if (targetLevel == level)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                CategoryLabel node = nodes[i];
                result.Add((object)node);
            }

            return;
        }

        for (int j = 0; j < nodes.Count; j++)
        {
            CollectLevelNodes(nodes[j].abdt(), targetLevel, level + 1, result);
        }
    }
}
