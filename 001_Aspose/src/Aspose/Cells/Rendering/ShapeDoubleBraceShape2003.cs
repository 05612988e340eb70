/*
 * Draws a double brace through AutoShape. Fixed vertex, segment, calculation, connection-point and
 * text-rectangle tables are combined with the first adjust value (default 1800) into an
 * AutoShapeImp. An AutoShape built from the shape's position, line and fill then draws it.
 * DrawShapeGraph wraps that drawing and DrawText in a saved graphics state. DrawText reads the
 * adjust value again on its own, with the same default, to inset the text box.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// DoubleBrace
    /// </summary>
    internal class ShapeDoubleBraceShape2003 : BaseShape
    {
        /// <summary>
        /// Base for the table entries written as marker + n; the same value is also passed twice to
        /// AutoShapeImp.
        /// </summary>
        internal const int marker = int.MinValue;

        /// <summary>
        /// Adjust values handed to AutoShapeImp. DrawShapeGraph reassigns this on every call before
        /// using it, so the initializer never reaches the drawing.
        /// </summary>
        private int[] mso_sptDefault1800 = new int[] { 1800 };

        /// <summary>
        /// 创建"双大括号"
        /// </summary>
        internal ShapeDoubleBraceShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Vertex table passed unchanged to AutoShapeImp. Its literal coordinates fall within 0 to
        /// 21600, the two size arguments given next to it.
        /// </summary>
        private static readonly Point[] mso_sptBracePairVert = new Point[] { new Point(marker + 4, 0), new Point(marker, marker + 1), new Point(marker, marker + 6)
            , new Point(0, 10800)
            , new Point(marker, marker + 7), new Point(marker, marker + 2), new Point(marker + 4, 21600)

            , new Point(marker + 8, 21600), new Point(marker + 3, marker + 2), new Point(marker + 3, marker + 7)
            , new Point(21600, 10800)
            , new Point(marker + 3, marker + 6), new Point(marker + 3, marker + 1), new Point(marker + 8, 0),

            new Point(marker + 4, 0), new Point(marker + 4, 0), new Point(marker, marker + 1), new Point(marker, marker + 6)
            , new Point(0, 10800)
            , new Point(marker, marker + 7), new Point(marker, marker + 2), new Point(marker + 4, 21600)

            , new Point(marker + 8, 21600), new Point(marker + 3, marker + 2), new Point(marker + 3, marker + 7)
            , new Point(21600, 10800)
            , new Point(marker + 3, marker + 6), new Point(marker + 3, marker + 1), new Point(marker + 8, 0) };

        /// <summary>
        /// Segment table paired with the vertex table and passed unchanged to AutoShapeImp.
        /// </summary>
        private static readonly ushort[] mso_sptBracePairSegm = new ushort[]{
                                                                0xA701, 0x0001, 0xA801, 0xA701, 0x0001, 0xA801, 0x0001, 0xA701, 0x0001, 0xA801, 0xA701, 0x0001, 0xA801, 0x0001,

                                                                0x6000, 0x8010,

                                                                0xA701, 0x0001, 0xA801, 0xA701, 0x0001, 0xA801, 0x8000,

                                                                0xA701, 0x0001, 0xA801, 0xA701, 0x0001, 0xA801, 0x8000
                                                            };

        /// <summary>
        /// Four connection points, passed as the last AutoShapeImp argument.
        /// </summary>
        private static readonly Point[] mso_sptStandardConnectionPoints = new Point[] { new Point(10800, 0), new Point(0, 10800), new Point(10800, 21600), new Point(21600, 10800) };

        /// <summary>
        /// Calculation entries passed to AutoShapeImp together with the adjust values.
        /// </summary>
        private static readonly ShapeCalculationData[] mso_sptBracePairCalc = new ShapeCalculationData[]{
            new ShapeCalculationData(0x6000, 0x0140, 0x0147, 0), new ShapeCalculationData(0x6000, 0x0141, 0x0147, 0),
            new ShapeCalculationData(0xA000, 0x0143, 0, 0x0147), new ShapeCalculationData(0xA000, 0x0142, 0, 0x0147),
            new ShapeCalculationData(0x2001, 0x0400, 2, 1), new ShapeCalculationData(0x2001, 0x0147, 2, 1),
            new ShapeCalculationData(0x8000, 10800, 0, 0x0147), new ShapeCalculationData(0x8000, 21600, 0, 0x0406),
            new ShapeCalculationData(0xA000, 0x0142, 0, 0x0405), new ShapeCalculationData(0x2001, 0x0147, 1, 3),
            new ShapeCalculationData(0x6000, 0x0409, 0x0147, 0), new ShapeCalculationData(0x6000, 0x0140, 0x040A, 0),
            new ShapeCalculationData(0x6000, 0x0141, 0x0409, 0), new ShapeCalculationData(0xA000, 0x0142, 0, 0x040A),
            new ShapeCalculationData(0xA000, 0x0143, 0, 0x0409) };

        /// <summary>
        /// A single text rectangle whose corners are marker-based entries. DrawText below does not
        /// read it and computes its own box.
        /// </summary>
        private static readonly Rect[] mso_sptBracePairTextRect = new Rect[] { new Rect(new Point(marker + 11, marker + 12), new Point(marker + 13, marker + 14)) };

        /// <summary>
        /// 形状图层
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // Position and size come from _shape.X/Y/Width/Height rather than the offsets,
            // truncated by the int casts. Example: width 120.9 becomes 120.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsState gss = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            int adjustValue = 0;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // The adjust value is handed to AutoShapeImp as an integer, not divided by
                // BaseShape.Proportion.
                adjustValue = Convert.ToInt32(((AgdShape)(_shape.Geometry.AdjustValues[0])).Value);
                mso_sptDefault1800 = new int[] { adjustValue };
            }
            else
            {
                mso_sptDefault1800 = new int[] { 1800 };
            }
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptBracePairVert, mso_sptBracePairSegm, mso_sptBracePairCalc, mso_sptDefault1800, mso_sptBracePairTextRect, 21600, 21600, marker, marker, mso_sptStandardConnectionPoints);
            // For a fill format the color is set to white before the AutoShape below reads
            // FillColor, so the braces get a white fill.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = System.Drawing.Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.DoubleBrace, x, y, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShapeImp);
            autoShape.Rotation = _shape.Rotation;
            autoShape.Draw(_graphics, _shape, rect);
            // Text is drawn before Restore, so it runs inside the saved state.
            DrawText();
            _graphics.Restore(gss);
        }

        /// <summary>
        /// 绘图文本
        /// </summary>
        internal override void DrawText()
        {
            // Text uses OriginalRect under the root transform, while the braces were placed from
            // _shape.X/Y.
            _graphics.RestoreRootTransorm();
            RectangleF rect = _shape.OriginalRect;
            float adjust = 0;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                adjust = Convert.ToSingle(((AgdShape)(_shape.Geometry.AdjustValues[0])).Value);
            }
            else
            {
                adjust = 1800;
            }
            // The inset scales with the shorter side. Example: a 200 × 100 shape gives adjust ×
            // 100 / BaseShape.Proportion.
            float sp = adjust * (width > height ? height : width) / BaseShape.Proportion;
            if (!_shape.Line.IsNoLine)
            {
                // The box is inset only when a line is visible: each side loses (sp + 16 × weight)
                // / 2 horizontally and 16 × weight / 2 vertically, so weight 1 takes 8 off top and
                // bottom. Without a line the text box is the full OriginalRect.
                rect.Inflate(-(sp + _shape.Line.Weight * 16) / 2, -(_shape.Line.Weight * 16) / 2);
            }

            float offsetWidth = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);
            // Left/Top and Bottom/Right are paired: a margin that truncates to 0 gets an extra gap
            // based on font size, added by shifting X on the left or by narrowing the box on the
            // right.
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                if ((int)_shape.TextFrame.LeftMargin == 0)
                {
                    rect.X += offsetWidth;
                }
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                if ((int)_shape.TextFrame.RightMargin == 0)
                {
                    rect.Width -= offsetWidth;
                }
            }
            // No margins are added to the box and its height is not raised to the font height
            // before this check.
            if (_shape.Text.Equals("\n"))//针对换行符情况
            {
                return;
            }

            UtilShape2003.DrawText(_graphics, _shape, rect, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment);
        }
    }
}
