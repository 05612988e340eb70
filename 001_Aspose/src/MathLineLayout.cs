/*
 * Lays out a cell's text runs into line formatters, then turns each non-empty run into a
 * positioned text element. LayoutLines keeps creating FontAwareValueEvaluator formatters while the
 * cell model still holds items, so it only ends once those formatters remove items. AppendGlyphs
 * later walks the stored formatters and places each run from its group's left and top, line height
 * and spacing. Font sizes pass through MeasureLineWidth, which hands off to FontScale.Scale.
 * AppendGlyphs needs LayoutLines to have filled _textFormatterForRenderedArrays first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Lays out text runs into lines using text measurement.
/// </summary>
internal sealed class MathLineLayout : FormulaBlockBase
{
    /// <summary>
    /// Creates a new line layout.
    /// </summary>
    /// <param name="chartInfo">Cell data.</param>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    /// <param name="maxTextWidth">Max text width.</param>
    /// <param name="renderHeights">Render heights.</param>
    internal MathLineLayout(WorksheetCellModel chartInfo, float width, float height, float maxTextWidth, Double[] renderHeights) : base(chartInfo, width, height, maxTextWidth, renderHeights)
    {
    }

    /// <summary>
    /// Builds line formatters while items remain.
    /// </summary>
    [BoolFlag(true)]
    protected override void LayoutLines(Double[] renderHeights)
    {
        // Converts row height from points to pixels through DPI over 72; for example, 15 pt at 96
        // DPI gives 20 px.
        Single textBoxInnerBorders = _chartInfo.RowHeight() * FontScale.GetDpi() / 72f;
        Single maxTextWidth = _width - textBoxInnerBorders;
        // Rotated cell styles lose the border width a second time.
        if (FontScale.IsRotated(_chartInfo.CellStyle())) { maxTextWidth -= textBoxInnerBorders; }
        while (_chartInfo.Items().Count > 0)
        {
            // The first argument is true only for the first formatter, because the list is still
            // empty then.
            FontAwareValueEvaluator formatterForRenderedArray = new FontAwareValueEvaluator(_textFormatterForRenderedArrays.Count == 0, _format, _width, maxTextWidth, _chartInfo, _maxTextWidth, renderHeights);
            formatterForRenderedArray._type = _type;
            formatterForRenderedArray.LayoutLines();
            _textFormatterForRenderedArrays.Add(formatterForRenderedArray);
        }
    }

    /// <summary>
    /// Measures text width.
    /// </summary>
    /// <param name="length">String length to measure.</param>
    /// <param name="currentWidth">Current available width.</param>
    /// <returns>The measured value.</returns>
    protected override float MeasureLineWidth(Double length, Single currentWidth)
    {
        return FontScale.Scale(length, currentWidth);
    }


    /// <summary>
    /// Creates lines with text and their representation (formatted lines).
    /// </summary>
    /// <param name="texts">Target element.</param>
    [BoolFlag(true)]
    internal override void AppendGlyphs(DrawingElement texts)
    {
        FontHeightCalculator dsDataLabelValue;
        DrawingElement textInIm = null;
        Single top = 0;
        for (Int32 textIndex = 0; textIndex < _textFormatterForRenderedArrays.Count; textIndex++)
        {
            //Get next line
            dsDataLabelValue = (FontHeightCalculator)_textFormatterForRenderedArrays[textIndex];
            // When SkipFirstLine is true, counting starts at 1, so every run in the group moves
            // down by one line height.
            Int32 lineIndex = SkipFirstLine() ? 1 : 0;
            foreach (SpacedBox dataLabelValue in dsDataLabelValue._dataLabelValue)
            {
                if (dataLabelValue != null)
                {
                    // For a vertical run, top is the available height in points minus _maxHeight,
                    // clamped at zero. For example, 200 px at 96 DPI is 150 pt, and with
                    // _maxHeight at 120 that gives a top of 30.
                    if (dataLabelValue._run._kind == RunKind.Vertical)
                    {
                        //Retrieve top Difference
                        top = _height / FontScale.GetDpi() * 72f - _maxHeight;
                        if (top < 0)
                            top = 0f;

                        // Raising _maxHeight to the available height makes later vertical runs get
                        // a top of 0.
                        if (_maxHeight < _height / FontScale.GetDpi() * 72f)
                            _maxHeight = _height / FontScale.GetDpi() * 72f;
                    }
                    Color color = Color.FromArgb(dataLabelValue._run._format.Color.ToArgb());
                    FontStyle styles = dataLabelValue._run._format.GetFontStyle();
                    // Carriage returns become spaces, and the result is written back into the run
                    // itself, not only into the local label.
                    dataLabelValue._run._info = dataLabelValue._run._info.Replace('\r', ' ');
                    String label = dataLabelValue._run._info;
                    // An empty label makes no element and does not advance lineIndex.
                    if (label.Length > 0)
                    {
                        // The scaled size has a floor of 0.1 points, so a zero or negative size
                        // still yields a usable font.
                        Single fontPointsSize = Math.Max(0.1f, MeasureLineWidth(dataLabelValue._run._format.DoubleSize, _maxTextWidth));
                        if (dataLabelValue._run._format.IsSubscript || dataLabelValue._run._format.IsSuperscript)
                            fontPointsSize *= FontScale.SubscriptRatio;


                        // X centres the run inside the widest line of its group: left plus (max
                        // width minus run width) over 2. For example, 100 and 60 give an offset of
                        // 20.
                        TextDecoration oneFormattedLine = new TextDecoration(
                             MeasuredFont.Create(dataLabelValue._run._format.Name, fontPointsSize, styles),
                             color,
                             new PointF(
                                 dsDataLabelValue.dsLeft + (dsDataLabelValue._maxLineWidth - dataLabelValue.lineWidth) / 2,
                                 dsDataLabelValue.dsTop + dataLabelValue.lineTopIndent + top + lineIndex * dsDataLabelValue._lineHeight - dataLabelValue.Spacing
                             ),
                             label,
                             dataLabelValue._run._format.IsSuperscript,
                             dataLabelValue._run._format.IsSubscript
                        );

                        textInIm = CheckOnVertical(dsDataLabelValue, dataLabelValue, oneFormattedLine);
                        oneFormattedLine.SetUnderlineType(dataLabelValue._run._format.Underline);
                        // Hidden runs are built and still advance lineIndex, so they keep their
                        // line slot but are not added.
                        if (dataLabelValue._run._kind != RunKind.Hidden)
                        {
                            // When a rotated wrapper was made, it is added in place of the plain
                            // line.
                            if (textInIm != null)
                            {
                                texts.Add(textInIm);
                                textInIm = null;
                            }
                            else
                            {
                                texts.Add(oneFormattedLine);
                            }
                        }
                        lineIndex++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps a single foreign character of vertical text into a rotated element.
    /// </summary>
    /// <param name="dataGroup">Line group.</param>
    /// <param name="dataIndex">Text box.</param>
    /// <param name="formattedLine">Formatted line.</param>
    /// <returns>The rotated element, or null.</returns>
    private DrawingElement CheckOnVertical(FontHeightCalculator dataGroup, SpacedBox dataIndex, TextDecoration formattedLine)
    {
        // Stays null when the rotation check fails, and the caller then adds the plain line.
        DrawingElement image = null;
        string label = formattedLine.GetText();
        //Check for rotation
        if (_chartInfo.CellStyle().RotationAngle == 255 && label.Length == 1 && CharClassifier.IsForeignCharacter(label[0]))
        {
            PointF chpnt = formattedLine.GetLocation();
            Single x = chpnt.X;
            chpnt = formattedLine.GetLocation();
            // The wrapper's y adds back the run's spacing and moves up by half its line height and
            // half its width.
            Single y = chpnt.Y + dataIndex.Spacing - dataIndex.lineHeight / 2 - dataIndex.lineWidth / 2;
            // Shifts x left by half the gap between line height and line width.
            x -= (dataIndex.lineHeight - dataIndex.lineWidth) / 2;
            image = new DrawingElement();
            image.SetTransform(new Matrix(1, 0, 0, 1, x, y));
            // The rotation is about the wrapper's own origin, and the translation to (x, y) set
            // above is kept as well.
            image.GetTransform().RotateAt(90, new PointF(0, 0));
            // The line's location is reset relative to the wrapper, and its -Spacing offset pairs
            // with the +Spacing added to y.
            formattedLine.SetLocation(new PointF(0, -dataIndex.Spacing));
            image.Add(formattedLine);
        }
        return image;
    }
}
