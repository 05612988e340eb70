/*
 * Sizes, places and styles a text label that belongs to a chart title parent, such as a data
 * label, comment, button or text box, and picks its behaviour from the ElementKind2 value given to
 * the constructor. The font and color are worked out lazily from the parent chart unless they are
 * set explicitly, and setting a color turns off automatic color. PositionLabel or
 * PositionLabelCompact copies _shapeBounds into _actualBounds, measures text where needed, applies
 * offsets and clamps the result inside the parent. GetScaledBounds then turns those pixels into
 * fractions of the reference size. Refresh and CommitBounds feed _actualBounds to the
 * BrushFactory3 and FillFormat3 helpers created in the constructor.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Diagnostics;
namespace Aspose.Cells
{
    /// <summary>
    /// Represents auto text in a shape.
    /// </summary>
    internal sealed class ChartLabelElement : ChartElement2
    {
        /// <summary>
        /// Is font color automatic.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _autoFontColor;
        /// <summary>
        /// IsResizeAllowed returns this flag and SetResizeAllowed sets it. It defaults to true.
        /// When it is false, a left-aligned data label has its X offset subtracted instead of added
        /// in both positioning methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _MaxAutoFontSize = true;
        /// <summary>
        /// A scaled copy of _autoFont, used for superscript and subscript text. It is rebuilt
        /// whenever _scriptFontBase no longer refers to the current _autoFont.
        /// </summary>
        private System.Drawing.Font _scriptFont;
        /// <summary>
        /// The _autoFont instance that _scriptFont was built from. It is compared by reference, so
        /// replacing the cached font forces a rebuild.
        /// </summary>
        private System.Drawing.Font _scriptFontBase;

        /// <summary>
        /// Sets up the two helpers whose casts GetRenderer and GetLayout depend on. The label
        /// starts in automatic color mode, and the stored color is already filled from the parent's
        /// theme before Color(Color) is ever called.
        /// </summary>
        internal ChartLabelElement(ChartTitle parentShape, Object obj, ElementKind2 type, BrushKind pShapeText)
            : base(parentShape, obj)
        {
            this._textVerticalAlignment = new BrushFactory3(parentShape, obj, type);
            this._textHorizontalAlignment = new FillFormat3(parentShape, pShapeText);
            this._autoFontColor = true;
            // Color() uses the same theme key as its automatic fallback for charts with 40 or
            // fewer series.
            this._autoFontColor2 = parentShape.GetShapeRenderer().GetTheme().GetColor(StringTable.Get(-301075144));

            this._ShapeType = type;
        }

        /// <summary>
        /// This cast holds because the constructor only accepts a ChartTitle as the parent.
        /// </summary>
        internal ChartTitle GetChart()
        {
            return (ChartTitle)this._parentShape;
        }

        /// <summary>
        /// The cast matches the BrushFactory3 that the constructor assigns to this field.
        /// </summary>
        internal BrushFactory3 GetRenderer()
        {
            return (BrushFactory3)this._textVerticalAlignment;
        }

        /// <summary>
        /// The cast matches the FillFormat3 that the constructor assigns to this field.
        /// </summary>
        internal FillFormat3 GetLayout()
        {
            return (FillFormat3)this._textHorizontalAlignment;
        }

        /// <summary>
        /// Font property.
        /// </summary>
        /// <value>The font to be used to draw shape text.</value>
        public override System.Drawing.Font Font()
        {
            // Lazy creation runs only while no font is cached, so a font set through Font(Font) is
            // never replaced here.
            if (this._autoFont == null)
            {
                // The Default kind ignores the chart font and always uses a fixed face at 10 pt
                // regular.
                if (this._ShapeType == ElementKind2.Default)
                {
                    this._autoFont = DrawingUtils.CreateFontSafe(StringTable.Get(-301378377), 10, System.Drawing.FontStyle.Regular);
                }
                else
                {
                    // Other kinds derive from the chart's font. For example, a 10 pt regular chart
                    // font gives a 12 pt bold CommentButton font, a 10 pt bold
                    // MsoShapeTypeCommentText font, and an unchanged 10 pt regular copy for any
                    // other kind.
                    System.Drawing.Font parentFont = GetChart().GetFont();

                    switch (this._ShapeType)
                    {
                        case ElementKind2.CommentButton:
                            System.Drawing.FontStyle style = parentFont.Style;
                            // OR-ing the flag keeps any italic, underline or strikeout from the
                            // parent style while adding bold.
                            style |= System.Drawing.FontStyle.Bold;

                            this._autoFont = DrawingUtils.CreateFontSafe(
                                parentFont.Name,
                                parentFont.Size * 1.2f,
                                style);
                            break;
                        case ElementKind2.MsoShapeTypeCommentText:
                            System.Drawing.FontStyle style2 = parentFont.Style;
                            style2 |= System.Drawing.FontStyle.Bold;
                            this._autoFont = DrawingUtils.CreateFontSafe(
                               parentFont.Name,
                               parentFont.Size,
                               style2);
                            break;
                        default:
                            this._autoFont = DrawingUtils.CreateFontSafe(
                                parentFont.Name,
                                parentFont.Size,
                                parentFont.Style);
                            break;
                    }

                    // On non-stacked charts, the chart's text color is copied in through
                    // Color(Color), which also turns off automatic color. Stacked charts keep
                    // automatic color, so Color() can ask ErrorBarDrawer for a color per label.
                    if (!((ChartTitle)this._parentShape).IsStackedType())
                    {
                        Color(GetChart().GetTextFormat().Color());
                    }
                }
            }

            // Superscript and subscript get a font at 70% of the cached size, built once per cached
            // font, so 10 pt becomes 7 pt; the cache keeps the full size.
            if (GetFontEffects().IsSuperscript() || GetFontEffects().IsSubscript())
            {
                // The script font is rebuilt when none exists yet, or when _autoFont was replaced
                // (for example through Font(Font)), because the old scaled font would keep the
                // previous face and size.
                if (this._scriptFont == null || this._scriptFontBase != this._autoFont)
                {
                    // Family and style come from the cached font, and only the size is scaled.
                    this._scriptFont = new System.Drawing.Font(this._autoFont.FontFamily, this._autoFont.Size * 0.7f, this._autoFont.Style);
                    this._scriptFontBase = this._autoFont;
                }
                return this._scriptFont;
            }

            return this._autoFont;
        }

        /// <summary>
        /// Font property.
        /// </summary>
        /// <value>The font to be used to draw shape text.</value>
        public override void Font(System.Drawing.Font value)
        {
            // Setting the cached font skips the lazy derivation in Font() and ResolvedFont(). The
            // next superscript or subscript request rebuilds the scaled font from it, because
            // _scriptFontBase no longer matches. Passing null brings back lazy derivation on the
            // next read.
            this._autoFont = value;
        }

        /// <summary>
        /// Performs the same lazy derivation as Font(), including the color side effect, but always
        /// returns the full-size cached font with no superscript or subscript scaling. Both methods
        /// fill the same _autoFont, so whichever runs first decides its value.
        /// </summary>
        internal override System.Drawing.Font ResolvedFont()
        {
            if (this._autoFont == null)
            {
                if (this._ShapeType == ElementKind2.Default)
                {
                    this._autoFont = DrawingUtils.CreateFontSafe(StringTable.Get(-301378377), 10, System.Drawing.FontStyle.Regular);
                }
                else
                {
                    System.Drawing.Font parentFont = GetChart().GetFont();

                    switch (this._ShapeType)
                    {
                        case ElementKind2.CommentButton:
                            System.Drawing.FontStyle style = parentFont.Style;
                            style |= System.Drawing.FontStyle.Bold;

                            this._autoFont = DrawingUtils.CreateFontSafe(
                                parentFont.Name,
                                parentFont.Size * 1.2f,
                                style);
                            break;
                        case ElementKind2.MsoShapeTypeCommentText:
                            System.Drawing.FontStyle style2 = parentFont.Style;
                            style2 |= System.Drawing.FontStyle.Bold;
                            this._autoFont = DrawingUtils.CreateFontSafe(
                               parentFont.Name,
                               parentFont.Size,
                               style2);
                            break;
                        default:
                            this._autoFont = DrawingUtils.CreateFontSafe(
                                parentFont.Name,
                                parentFont.Size,
                                parentFont.Style);
                            break;
                    }

                    if (!((ChartTitle)this._parentShape).IsStackedType())
                    {
                        Color(GetChart().GetTextFormat().Color());
                    }
                }
            }

            return this._autoFont;
        }
        /// <summary>
        /// Gets a System.Drawing.Color structure represents a color of the font.
        /// </summary>
        /// <returns>Color of default text.</returns>
        public override System.Drawing.Color Color()
        {
            // In automatic mode, a stacked chart may supply a per-label color. An empty result
            // falls through to the theme colors below.
            if (this._autoFontColor)
            {
                if (((ChartTitle)this._parentShape).IsStackedType())
                {
                    System.Drawing.Color color = ErrorBarDrawer.ResolveLabelColor(((ChartTitle)this._parentShape), this);
                    if (!color.IsEmpty)
                    {
                        return color;
                    }
                }
                // Only charts with 41 or more series use this second theme color; exactly 40
                // series still get the default one.
                if (GetChart().GetSeriesCount() > 40)
                {
                    return GetChart().GetShapeRenderer().GetTheme().GetColor(StringTable.Get(-301367593));
                }

                return GetChart().GetShapeRenderer().GetTheme().GetColor(StringTable.Get(-301075144));
            }
            else
            {

                // Explicit mode returns whatever Color(Color) stored. No method in this class sets
                // _autoFontColor back to true after the constructor.
                return this._autoFontColor2;
            }
        }
        /// <summary>
        /// Sets color of font of text.
        /// </summary>
        /// <param name="color">Color object.</param>
        public override void Color(System.Drawing.Color color)
        {
            // Any explicit color, including Color.Empty, turns off automatic resolution for the
            // rest of this object's life.
            this._autoFontColor = false;
            this._autoFontColor2 = color;
        }


        /// <summary>
        /// Crop the real shape by its text.
        /// </summary>
        internal override void PositionLabel()
        {

            // Every call starts again from the unpositioned _shapeBounds, so repeated calls do not
            // pile up offsets. Everything below adjusts this copy.
            this._actualBounds.X = this._shapeBounds.X;
            this._actualBounds.Y = this._shapeBounds.Y;
            this._actualBounds.Width = this._shapeBounds.Width;
            this._actualBounds.Height = this._shapeBounds.Height;

            // Read once and used by both the X and Y passes to decide which data labels get
            // special handling.
            ChartType2 textAlignment = GetTextAlignment();

            // Only the Comment and DataLabel kinds are sized from their text, and only while
            // _ShapeSizeChanged is false. Other kinds keep the size from _shapeBounds.
            if (!this._ShapeSizeChanged)
            {
                if (this._ShapeType == ElementKind2.Comment)
                {
                    System.Drawing.Size textSize = MeasureTextSize();
                    this._actualBounds.Width = textSize.Width;
                    this._actualBounds.Height = textSize.Height;
                }
                else if (this._ShapeType == ElementKind2.DataLabel)
                {
                    System.Drawing.Size textSize = MeasureTextSize();
                    this._actualBounds.Width = textSize.Width;
                    this._actualBounds.Height = textSize.Height;

                    DataLabel3 label = ((ChartElement3)this.GetEntity()).GetLabel2();
                    // Ellipse labels shrink to 72% in each direction, truncated toward zero; for
                    // example, 100 x 40 becomes 72 x 28. The final size is written back to the
                    // label's own Bounds so the two agree.
                    if (label.GetShapeType() == Aspose.Cells.Drawing.DataLabelShapeType.Ellipse)
                    {
                        this._actualBounds.Width = ((int)(this._actualBounds.Width * 0.72));
                        this._actualBounds.Height = ((int)(this._actualBounds.Height * 0.72));
                    }
                    label.Bounds.Width = this._actualBounds.Width;
                    label.Bounds.Height = this._actualBounds.Height;
                }
            }

            // X is computed only while no explicit X location has been set; otherwise the X copied
            // from _shapeBounds stays.
            if (!this._ShapeLocationXChanged)
            {
                // When IsFromExcel is false, these four kinds move relative to their current X.
                // Any other kind except Button is placed at the absolute offset in the else
                // branch. Buttons, and these four kinds when IsFromExcel is true, keep the X from
                // _shapeBounds.
                if (((this._ShapeType == ElementKind2.DataLabel) || (this._ShapeType == ElementKind2.SimpleText2) || (this._ShapeType == ElementKind2.CommentButton) || (this._ShapeType == ElementKind2.MsoShapeTypeCommentText)) && !IsFromExcel())
                {
                    bool needToHandleSpecial = true;

                    //Handle the legend positioning:
                    Aspose.Cells.Charts.DataLabels actualLegend = null;

                    if (_ShapeType == ElementKind2.DataLabel)
                    {
                        //2007 excel, attachted lable will not move by legend alignment
                        actualLegend = ((ChartElement3)this.GetEntity()).GetLabel2().GetDataLabels();
                        // Left, right or justified data labels are shifted only when their
                        // DataLabels exists and does not report file version 2007. Otherwise the X
                        // from _shapeBounds is kept and _ShapeSizeChanged is not set here.
                        if ((textAlignment == ChartType2.Left) || (textAlignment == ChartType2.Right) || (textAlignment == ChartType2.Justify))
                        {
                            needToHandleSpecial = actualLegend != null && actualLegend.GetFileVersion() != 2007;
                        }
                    }

                    if (needToHandleSpecial)
                    {
                        int x = this._actualBounds.X;
                        // A custom X replaces the position with the offset itself. Without one,
                        // the offset is applied relative to the current X.
                        if (actualLegend != null && actualLegend.HasCustomX())
                        {
                            x = this.GetOffsetX();
                        }
                        else
                        {
                            // Left-aligned data labels that may not resize move left by the
                            // offset; for example, X 120 with offset 10 gives 110. Every other
                            // case moves right and would give 130.
                            if ((textAlignment == ChartType2.Left) && (this._ShapeType == ElementKind2.DataLabel) && !IsResizeAllowed())
                            {
                                x = x - this.GetOffsetX();
                            }
                            else
                            {
                                x = x + this.GetOffsetX();
                            }

                            // An ellipse label that does not resize to fit its text is nudged
                            // right by 16% of its width, for example by 8 px for a 50 px label.
                            if (actualLegend != null && (!actualLegend.IsResizeShapeToFitText)
                                && (actualLegend.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.Ellipse))
                            {
                                x = x + (int)(this._actualBounds.Width * 0.16);
                            }
                        }
                        this._actualBounds.X = x;
                        // Clamps left, then right. An X below 0 becomes 0, and a label past the
                        // parent's right edge is pulled back so that its Right equals the parent
                        // width; for example, width 50 at X 180 in a 200 px parent moves to 150.
                        // The right clamp runs last, so a label wider than its parent ends with a
                        // negative X.
                        if (this._actualBounds.X < 0)
                        {
                            this._actualBounds.X = 0;
                        }
                        if (this._actualBounds.Right > this._parentShape.Width)
                        {
                            this._actualBounds.X = this._parentShape.Width - this._actualBounds.Width;
                        }
                        // Once this is set, later calls skip the text measuring above and keep the
                        // size copied from _shapeBounds.
                        this._ShapeSizeChanged = true;
                    }
                }
                else if (this._ShapeType != ElementKind2.Button)
                {
                    // Kinds without special handling take the offset as an absolute X, clamped the
                    // same way as above.
                    int x = this.GetOffsetX();
                    this._actualBounds.X = x;
                    if (this._actualBounds.X < 0)
                    {
                        this._actualBounds.X = 0;
                    }
                    if (this._actualBounds.Right > this._parentShape.Width)
                    {
                        this._actualBounds.X = this._parentShape.Width - this._actualBounds.Width;
                    }
                }
            }

            // Y follows the same rules as X, with extra cases for centered data labels, ellipse
            // shapes and charts of kind Bottom.
            if (!this._ShapeLocationYChanged)
            {
                if (((this._ShapeType == ElementKind2.DataLabel) || (this._ShapeType == ElementKind2.SimpleText2) || (this._ShapeType == ElementKind2.CommentButton) || (this._ShapeType == ElementKind2.MsoShapeTypeCommentText)) && !IsFromExcel())
                {
                    bool needToHandleSpecial = true;



                    Aspose.Cells.Charts.DataLabels actualLegend = null;

                    if (_ShapeType == ElementKind2.DataLabel)
                    {
                        //2007 excel, attachted lable will not move by legend alignment
                        actualLegend = ((ChartElement3)this.GetEntity()).GetLabel2().GetDataLabels();
                        if ((textAlignment == ChartType2.Left) || (textAlignment == ChartType2.Right) || (textAlignment == ChartType2.Justify))
                        {
                            // Uses the same version rule as the X pass, so a label skipped there
                            // is also skipped here.
                            needToHandleSpecial = actualLegend != null && actualLegend.GetFileVersion() != 2007;
                        }
                    }

                    if (needToHandleSpecial)
                    {
                        int y = this._actualBounds.Y;
                        if (actualLegend != null && actualLegend.HasCustomY())
                        {
                            y = this.GetOffsetY();
                        }
                        else
                        {
                            // Centered data labels need all four of these: the series has fewer
                            // than three points, the series labels sit at InsideBase, and this
                            // label is Center. Such labels go to the offset plus half their
                            // height, ignoring the current Y; for example, offset 60 and height 20
                            // give 70.
                            if (actualLegend != null && !actualLegend.HasCustomY() && this._ShapeType == ElementKind2.DataLabel && textAlignment == ChartType2.Center)
                            {
                                Aspose.Cells.Charts.Series se = null;
                                Aspose.Cells.Charts.ChartPoint point = (Aspose.Cells.Charts.ChartPoint)actualLegend.GetParent();
                                if (point != null)
                                {
                                    se = point.GetSeries();
                                }

                                if ((se != null) && (se.DataLabelsOrNull != null)
                                    && (se.Points.Count < 3)
                                    && (se.DataLabelsOrNull.Position == Aspose.Cells.Charts.LabelPositionType.InsideBase)
                                    && (actualLegend.Position == Aspose.Cells.Charts.LabelPositionType.Center))
                                {
                                    y = this.GetOffsetY() + this._actualBounds.Height / 2;
                                }
                                else
                                {
                                    y = y + this.GetOffsetY();
                                }
                            }
                            else
                            {
                                y = y + this.GetOffsetY();
                            }

                            // Ellipse labels that do not resize move up by 38% of their height,
                            // truncated; for example, 10 px for a 28 px label (10.64 before
                            // truncation).
                            if (actualLegend != null && !actualLegend.IsResizeShapeToFitText
                            && (actualLegend.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.Ellipse))
                            {
                                y = y - (int)(this._actualBounds.Height * 0.38);
                            }
                        }
                        this._actualBounds.Y = y;
                        if (this._actualBounds.Y < 0)
                        {
                            this._actualBounds.Y = 0;
                        }
                        // On a chart of kind Bottom, labels wider than 300 px are pushed down by
                        // the legend's cached text height plus 4 px, which requires the legend to
                        // be a RotatedTextRenderer. This step runs after the top clamp and before
                        // the bottom clamp, so the bottom edge still limits it.
                        if (this._parentShape.GetChartKind() == ChartType2.Bottom && this._actualBounds.Width > 300)
                        {
                            this._actualBounds.Y = this._actualBounds.Y +
                            (((RotatedTextRenderer)(this._parentShape.GetLegend())).cachedTextSize.Height + 4);
                        }
                        // The bottom clamp runs last, so it wins over the top clamp when the label
                        // is taller than the parent.
                        if (this._actualBounds.Bottom > this._parentShape.Height)
                        {
                            this._actualBounds.Y = this._parentShape.Height - this._actualBounds.Height;
                        }
                    }
                }
                else if (this._ShapeType != ElementKind2.Button)
                {
                    // Kinds without special handling take the offset as an absolute Y, clamped to
                    // the top and then the bottom of the parent.
                    int y = this.GetOffsetY();
                    this._actualBounds.Y = y;
                    if (this._actualBounds.Y < 0)
                    {
                        this._actualBounds.Y = 0;
                    }
                    if (this._actualBounds.Bottom > this._parentShape.Height)
                    {
                        this._actualBounds.Y = this._parentShape.Height - this._actualBounds.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Text-style kinds get a fixed default width of 4000. Other kinds compute one from the
        /// per-character width.
        /// </summary>
        protected override int GetDefaultWidth()
        {
            switch (this._ShapeType)
            {
                case ElementKind2.Button:
                case ElementKind2.CommentButton:
                case ElementKind2.MsoShapeTypeCommentText:
                case ElementKind2.Comment:
                case ElementKind2.DataLabel:
                case ElementKind2.TextBox:
                case ElementKind2.SimpleText2:
                    return 4000;
                default:
                    return GetMaxWidth(this._maxWidthPerChar);
            }
        }

        /// <summary>
        /// Follows the same steps as PositionLabel, except that the Y pass has no special case for
        /// centered labels of short InsideBase series. Any change to the shared steps has to be
        /// made in both methods to keep them in step.
        /// </summary>
        internal override void PositionLabelCompact()
        {
            this._actualBounds.X = this._shapeBounds.X;
            this._actualBounds.Y = this._shapeBounds.Y;
            this._actualBounds.Width = this._shapeBounds.Width;
            this._actualBounds.Height = this._shapeBounds.Height;

            ChartType2 textAlignment = GetTextAlignment();

            if (!this._ShapeSizeChanged)
            {
                if (this._ShapeType == ElementKind2.Comment)
                {
                    System.Drawing.Size textSize = MeasureTextSize();
                    this._actualBounds.Width = textSize.Width;
                    this._actualBounds.Height = textSize.Height;
                }
                else if (this._ShapeType == ElementKind2.DataLabel)
                {
                    System.Drawing.Size textSize = MeasureTextSize();
                    this._actualBounds.Width = textSize.Width;
                    this._actualBounds.Height = textSize.Height;

                    DataLabel3 label = ((ChartElement3)this.GetEntity()).GetLabel2();
                    if (label.GetShapeType() == Aspose.Cells.Drawing.DataLabelShapeType.Ellipse)
                    {
                        this._actualBounds.Width = ((int)(this._actualBounds.Width * 0.72));
                        this._actualBounds.Height = ((int)(this._actualBounds.Height * 0.72));
                    }
                    label.Bounds.Width = this._actualBounds.Width;
                    label.Bounds.Height = this._actualBounds.Height;
                }
            }

            if (!this._ShapeLocationXChanged)
            {
                if (((this._ShapeType == ElementKind2.DataLabel) || (this._ShapeType == ElementKind2.SimpleText2) || (this._ShapeType == ElementKind2.CommentButton) || (this._ShapeType == ElementKind2.MsoShapeTypeCommentText)) && !IsFromExcel())
                {
                    bool needToHandleSpecial = true;

                    //Handle the legend positioning:
                    Aspose.Cells.Charts.DataLabels actualLegend = null;

                    if (_ShapeType == ElementKind2.DataLabel)
                    {
                        //2007 excel, attachted lable will not move by legend alignment
                        actualLegend = ((ChartElement3)this.GetEntity()).GetLabel2().GetDataLabels();
                        if ((textAlignment == ChartType2.Left) || (textAlignment == ChartType2.Right) || (textAlignment == ChartType2.Justify))
                        {
                            needToHandleSpecial = actualLegend != null && actualLegend.GetFileVersion() != 2007;
                        }
                    }

                    if (needToHandleSpecial)
                    {
                        int x = this._actualBounds.X;
                        if (actualLegend != null && actualLegend.HasCustomX())
                        {
                            x = this.GetOffsetX();
                        }
                        else
                        {
                            if ((textAlignment == ChartType2.Left) && (this._ShapeType == ElementKind2.DataLabel) && !IsResizeAllowed())
                            {
                                x = x - this.GetOffsetX();
                            }
                            else
                            {
                                x = x + this.GetOffsetX();
                            }

                            if (actualLegend != null && (!actualLegend.IsResizeShapeToFitText)
                                && (actualLegend.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.Ellipse))
                            {
                                x = x + (int)(this._actualBounds.Width * 0.16);
                            }
                        }
                        this._actualBounds.X = x;
                        if (this._actualBounds.X < 0)
                        {
                            this._actualBounds.X = 0;
                        }
                        if (this._actualBounds.Right > this._parentShape.Width)
                        {
                            this._actualBounds.X = this._parentShape.Width - this._actualBounds.Width;
                        }
                        this._ShapeSizeChanged = true;
                    }
                }
                else if (this._ShapeType != ElementKind2.Button)
                {
                    int x = this.GetOffsetX();
                    this._actualBounds.X = x;
                    if (this._actualBounds.X < 0)
                    {
                        this._actualBounds.X = 0;
                    }
                    if (this._actualBounds.Right > this._parentShape.Width)
                    {
                        this._actualBounds.X = this._parentShape.Width - this._actualBounds.Width;
                    }
                }
            }

            if (!this._ShapeLocationYChanged)
            {
                if (((this._ShapeType == ElementKind2.DataLabel) || (this._ShapeType == ElementKind2.SimpleText2) || (this._ShapeType == ElementKind2.CommentButton) || (this._ShapeType == ElementKind2.MsoShapeTypeCommentText)) && !IsFromExcel())
                {
                    bool needToHandleSpecial = true;



                    Aspose.Cells.Charts.DataLabels actualLegend = null;

                    if (_ShapeType == ElementKind2.DataLabel)
                    {
                        //2007 excel, attachted lable will not move by legend alignment
                        actualLegend = ((ChartElement3)this.GetEntity()).GetLabel2().GetDataLabels();
                        if ((textAlignment == ChartType2.Left) || (textAlignment == ChartType2.Right) || (textAlignment == ChartType2.Justify))
                        {
                            needToHandleSpecial = actualLegend != null && actualLegend.GetFileVersion() != 2007;
                        }
                    }

                    if (needToHandleSpecial)
                    {
                        int y = this._actualBounds.Y;
                        if (actualLegend != null && actualLegend.HasCustomY())
                        {
                            y = this.GetOffsetY();
                        }
                        else
                        {
                            y = y + this.GetOffsetY();

                            if (actualLegend != null && !actualLegend.IsResizeShapeToFitText
                            && (actualLegend.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.Ellipse))
                            {
                                y = y - (int)(this._actualBounds.Height * 0.38);
                            }
                        }
                        this._actualBounds.Y = y;
                        if (this._actualBounds.Y < 0)
                        {
                            this._actualBounds.Y = 0;
                        }

                        if (this._parentShape.GetChartKind() == ChartType2.Bottom && this._actualBounds.Width > 300)
                        {
                            this._actualBounds.Y = this._actualBounds.Y +
                            (((RotatedTextRenderer)(this._parentShape.GetLegend())).cachedTextSize.Height + 4);
                        }
                        if (this._actualBounds.Bottom > this._parentShape.Height)
                        {
                            this._actualBounds.Y = this._parentShape.Height - this._actualBounds.Height;
                        }
                    }
                }
                else if (this._ShapeType != ElementKind2.Button)
                {
                    int y = this.GetOffsetY();
                    this._actualBounds.Y = y;
                    if (this._actualBounds.Y < 0)
                    {
                        this._actualBounds.Y = 0;
                    }
                    if (this._actualBounds.Bottom > this._parentShape.Height)
                    {
                        this._actualBounds.Y = this._parentShape.Height - this._actualBounds.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Works with GetReferenceWidth and GetReferenceHeight. Text-style kinds use factor 1
        /// against the parent's bounds, so their scaled values are fractions of the parent. Other
        /// kinds scale by _maxWidthPerChar over the stored reference size.
        /// </summary>
        protected override double GetScaleFactor()
        {
            switch (this._ShapeType)
            {
                case ElementKind2.Button:
                case ElementKind2.CommentButton:
                case ElementKind2.MsoShapeTypeCommentText:
                case ElementKind2.Comment:
                case ElementKind2.DataLabel:
                case ElementKind2.TextBox:
                case ElementKind2.SimpleText2:
                    return 1;
                default:
                    return this._maxWidthPerChar;
            }
        }

        // Chart shape output RectangleF layout
        [BoolFlagAttribute(true)]
        internal System.Drawing.RectangleF GetScaledBounds()
        {
            // Only labels whose layout is set, and Buttons, are repositioned and scaled here.
            // Everything else returns GetOutputBounds unchanged.
            if ((this.IsLayoutSet() || (this._ShapeType == ElementKind2.Button)))
            {
                // Positioning first makes _actualBounds current before it is converted.
                this.PositionLabel();

                System.Drawing.RectangleF outputBounds = new System.Drawing.RectangleF(
                      this._actualBounds.X,
                      this._actualBounds.Y,
                      this._actualBounds.Width,
                      this._actualBounds.Height);
                // The original X is kept because outputBounds.X is overwritten before the Y step
                // needs it.
                float unscaledX = outputBounds.X;
                ChartType2 dataLabelVType = ChartType2.General;
                // Data labels read their alignment either directly from a series node or through
                // the element's label source. That alignment then selects which formula the X and
                // Y steps use.
                if (this._ShapeType == ElementKind2.DataLabel)
                {
                    if (this._entityValue is ChartSeriesNode)
                    {
                        dataLabelVType = ((ChartSeriesNode)this._entityValue).GetLabelAlignment();
                    }
                    else
                    {
                        dataLabelVType = ((ChartElement3)this._entityValue).GetSource().GetLabelSource().GetLabelAlignment();
                    }

                }
                if (this._ShapeType == ElementKind2.DataLabel)
                {
                    if (dataLabelVType == ChartType2.Left)
                    {
                        outputBounds.X = (float)this.GetScaleFactor() * outputBounds.Y / (float)this.GetReferenceHeight();
                    }
                    else
                    {
                        outputBounds.X = (float)this.GetScaleFactor() * outputBounds.X / (float)this.GetReferenceWidth();
                    }
                }
                else
                {
                    outputBounds.X = (float)this.GetScaleFactor() * outputBounds.X / (float)this.GetReferenceWidth();
                }
                if (this._ShapeType == ElementKind2.DataLabel)
                {
                    if (dataLabelVType == ChartType2.Left)
                    {
                        // For left alignment Y is scaled from the original X value over the
                        // reference width.
                        outputBounds.Y = (float)this.GetScaleFactor() * unscaledX / (float)this.GetReferenceWidth();
                    }
                    else
                    {
                        outputBounds.Y = (float)this.GetScaleFactor() * outputBounds.Y / (float)this.GetReferenceHeight();
                    }
                }
                else
                {
                    outputBounds.Y = (float)this.GetScaleFactor() * outputBounds.Y / (float)this.GetReferenceHeight();
                }
                // Width and height always scale by the reference width and height. For example,
                // with factor 1, a 400 x 300 parent and a 100 x 30 label give 0.25 x 0.1.
                outputBounds.Width = (float)this.GetScaleFactor() * outputBounds.Width / (float)this.GetReferenceWidth();
                outputBounds.Height = (float)this.GetScaleFactor() * outputBounds.Height / (float)this.GetReferenceHeight();

                return outputBounds;
            }

            return this.GetOutputBounds();
        }

        [BoolFlagAttribute(true)]
        internal System.Drawing.RectangleF GetBaseScaledBounds()
        {
            // Scales the unpositioned _shapeBounds with the same formulas and without calling
            // PositionLabel. The result is the layout before offsets and clamping.
            System.Drawing.RectangleF outputBounds = new System.Drawing.RectangleF(
                  this._shapeBounds.X,
                  this._shapeBounds.Y,
                  this._shapeBounds.Width,
                  this._shapeBounds.Height);

            outputBounds.X = (float)this.GetScaleFactor() * outputBounds.X / (float)this.GetReferenceWidth();
            outputBounds.Y = (float)this.GetScaleFactor() * outputBounds.Y / (float)this.GetReferenceHeight();
            outputBounds.Width = (float)this.GetScaleFactor() * outputBounds.Width / (float)this.GetReferenceWidth();
            outputBounds.Height = (float)this.GetScaleFactor() * outputBounds.Height / (float)this.GetReferenceHeight();

            return outputBounds;
        }

        /// <summary>
        /// Places the label around anchor point a. Here b chooses the side, c is the gap from the
        /// anchor, and d adds DataLabelRenderer.LeaderOffset on the left or right side, while Top
        /// and Bottom always add it. The current size of _actualBounds is used, so sizing has to
        /// happen first.
        /// </summary>
        internal void AlignToAnchor(System.Drawing.PointF a, LabelPosition2 b, float c, bool d)
        {

            float width = this._actualBounds.Width;
            float height = this._actualBounds.Height;
            float x;
            float y;
            switch (b)
            {
                // Center example: anchor (100, 50) with a 40 x 20 size gives (80, 40).
                case LabelPosition2.Center:
                    x = a.X - width / 2;
                    y = a.Y - height / 2;
                    break;
                case LabelPosition2.Top:
                    x = a.X - width / 2;
                    y = a.Y - height - c;
                    y = y - DataLabelRenderer.LeaderOffset;
                    break;
                case LabelPosition2.Bottom:
                    x = a.X - width / 2;
                    y = a.Y + c;
                    y = y + DataLabelRenderer.LeaderOffset;
                    break;
                case LabelPosition2.Left:
                    x = a.X - width - c;
                    y = a.Y - height / 2;
                    if (d)
                    {
                        x = x - DataLabelRenderer.LeaderOffset;
                    }
                    break;
                // Any other position, Right included, places the label to the right of the anchor.
                default:
                    x = a.X + c;
                    y = a.Y - height / 2;
                    if (d)
                    {
                        x = x + DataLabelRenderer.LeaderOffset;
                    }
                    break;
            }

            // Each coordinate is written only when that axis's location-changed flag is set, and
            // is rounded to the nearest integer. An axis without the flag keeps its current value.
            if (this._ShapeLocationXChanged)
            {
                this._actualBounds.X = DrawingUtils.RoundToInt((double)x);
            }
            if (this._ShapeLocationYChanged)
            {
                this._actualBounds.Y = DrawingUtils.RoundToInt((double)y);
            }
        }

        /// <summary>
        /// Returns width of drawing space of text contained by the shape.
        /// </summary>
        protected override int GetReferenceWidth()
        {
            // Text-style kinds measure against the parent's GetBounds2 width. A zero width there
            // makes the float divisions in GetScaledBounds produce infinity or NaN.
            switch (this._ShapeType)
            {
                case ElementKind2.Button:
                case ElementKind2.CommentButton:
                case ElementKind2.MsoShapeTypeCommentText:
                case ElementKind2.Comment:
                case ElementKind2.DataLabel:
                case ElementKind2.TextBox:
                case ElementKind2.SimpleText2:
                    return ((ChartTitle)this._parentShape).GetBounds2().Width;
                default:
                    return this._referenceWidth;
            }
        }
        /// <summary>
        /// Returns height of drawing space of text contained by the shape.
        /// </summary>
        protected override int GetReferenceHeight()
        {
            // Height counterpart of GetReferenceWidth, with the same split by kind.
            switch (this._ShapeType)
            {
                case ElementKind2.Button:
                case ElementKind2.CommentButton:
                case ElementKind2.MsoShapeTypeCommentText:
                case ElementKind2.Comment:
                case ElementKind2.DataLabel:
                case ElementKind2.TextBox:
                case ElementKind2.SimpleText2:
                    return ((ChartTitle)this._parentShape).GetBounds2().Height;
                default:
                    return this._referenceHeight;
            }
        }

        [BoolFlagAttribute(true)]
        internal void Refresh()
        {
            // Recomputes _actualBounds before updating the two helpers. The bounds themselves are
            // handed to the helpers only by CommitBounds.
            this.PositionLabel();

            ((BrushFactory3)this._textVerticalAlignment).Update();
            this._textHorizontalAlignment.Update();
        }

        internal ElementKind2 GetLabelType()
        {
            return this._ShapeType;
        }

        internal bool IsResizeAllowed()
        {
            // Backed by _MaxAutoFontSize, which stays true unless SetResizeAllowed(false) is
            // called.
            return this._MaxAutoFontSize;
        }

        internal void SetResizeAllowed(bool a)
        {
            this._MaxAutoFontSize = a;
        }

        internal void CommitBounds()
        {
            // When VAlignmentForDataLabelShape returns true, nothing is pushed and both helpers
            // keep their previous bounds.
            if (VAlignmentForDataLabelShape())
            {
                return;
            }


            // Both helpers receive the same _actualBounds, so a positioning method has to run
            // first.
            GetRenderer().SetBounds(this._actualBounds);
            GetLayout().SetBounds(this._actualBounds);
        }
    }
}
