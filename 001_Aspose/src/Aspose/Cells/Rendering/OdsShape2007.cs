/*
 * Draws shapes whose outline comes from an ODS geometry object, and draws WordArt text for those
 * shapes. DrawRoundedGraph and FillRoundedGraph both ask GenerateRoundedGraph for a path, passing
 * a mode value (1 for the stroke, 2 for the fill). Each stores that path on the shape's Paths and
 * saves and restores the graphics state around its drawing. Both return at once when the geometry
 * is an enhanced path flagged as a text path. DrawText sends WordArt shapes to DrawWordArt.
 * DrawWordArt measures the text, stretches it to the shape rectangle, applies the geometry
 * transform, and draws an optional offset shadow before the filled text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.Ods.DataInfo;
namespace Aspose.Cells.Rendering
{
    using GraphicsState = System.Drawing.Drawing2D.GraphicsState;
    using SmoothingMode = System.Drawing.Drawing2D.SmoothingMode;
    using RectangleF = System.Drawing.RectangleF;
    using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
    using Graphics = System.Drawing.Graphics;
    using Brush = System.Drawing.Brush;
    using LinearGradientBrush = System.Drawing.Drawing2D.LinearGradientBrush;
    using Font = System.Drawing.Font;
    using Aspose.Cells.Internal.Rendering;
    using PointF = System.Drawing.PointF;
    using Point = System.Drawing.Point;
    using StringFormat = System.Drawing.StringFormat;

    /// <summary>
    /// Renderer for ODS geometry shapes; it replaces BaseShape's outline, fill and text hooks with
    /// versions that take their paths from the shape's OdsGeometry.
    /// </summary>
    internal class OdsShape2007 : BaseShape
    {
        /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="shape"></param>
		internal OdsShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
		{
		}
        
		internal override void DrawRoundedGraph(AbstractGraphics graphics, float x , float y , float width, float height)
		{
            // A text-path geometry gets no outline from this method; the check runs before any
            // path is built or any state is saved.
            if (_shape.OdsGeometry is ODSEnhancedPathGeometry)
            {
                if (((ODSEnhancedPathGeometry)_shape.OdsGeometry).IsTextPath)
                {
                    return;
                }
            }
			RectangleF rectangle = new RectangleF(x, y, width, height);
			// Mode 1 makes GenerateRoundedGraph pass true as the first flag to the geometry's
			// Path, requesting the stroke form of the path.
			GraphicsPath path = GenerateRoundedGraph(rectangle, 1);
			// The stroke path replaces whatever path an earlier call left on the shape.
			_shape.Paths = path;

			// Saving first lets the Restore at the end undo both smoothing-mode changes below.
			GraphicsState gs = graphics.Save();
			graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

			GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // Lines of weight 2 or more switch to HighQuality; for example, weight 1.5 keeps
            // AntiAlias and weight 2 upgrades.
            if (_shape.Line.Weight >= 2)
            {
                graphics.SetSmoothingMode(SmoothingMode.HighQuality, true);
            }

			graphics.DrawPath(pen, path);
			
			graphics.Restore(gs);
		}

		internal override void FillRoundedGraph(AbstractGraphics graphics, float x , float y , float width, float height)
		{
            if (_shape.OdsGeometry is ODSEnhancedPathGeometry)
            {
                if (((ODSEnhancedPathGeometry)_shape.OdsGeometry).IsTextPath)
                {
                    return;
                }
            }
			RectangleF rectangle = new RectangleF(x, y, width, height);
			// The flag is raised before the path is built and lowered on both exits, the null-path
			// return and the normal end, so it is true only while this fill runs.
			_IsGetFillPath = true;
			// Mode 2 requests the fill form of the path; the geometry may return null, and then
			// nothing is filled.
			GraphicsPath path = GenerateRoundedGraph(rectangle, 2);
			if (path == null)
            {
                _IsGetFillPath = false;
                return;
            }

			GraphicsState gs = graphics.Save();
			graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			// The current gradient angle is kept because AjustFillAngle may change it; it is
			// written back only when the shape is rotated and AjustFillAngle returned true.
			float angle = _shape.Fill.FillFormat.GradientFill.Angle;
			bool ret = AjustFillAngle(_shape);
			_shape.Paths = path;

            // Without an inner shadow the path is filled with the shape's brush; with one,
            // DrawInnerShadow paints the fill area instead.
            if (_shape.SourceShape.ShadowEffect.InnerShadowEffect == null)
            {
                Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                graphics.FillPath(fillBrush, path);
            }
            else
            {
                DrawInnerShadow(graphics, x, y, width, height);
            }

			// Both operands are always evaluated here, so the restore depends on rotation and on
			// the adjustment result together.
			if (_hasRotation & ret)
			{
				_shape.Fill.FillFormat.GradientFill.Angle = angle;
			}

			graphics.Restore(gs);
			_IsGetFillPath = false;
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
            return GenerateRoundedGraph(rectangle, 0);
		}

        /// <summary>
        /// The draw value maps to the geometry's two flags: 1 gives (true, false), 2 gives (false,
        /// true), and 0 or any other value gives (false, false).
        /// </summary>
        internal GraphicsPath GenerateRoundedGraph(RectangleF rectangle, int draw)
		{
            return _shape.OdsGeometry.Path(rectangle, draw == 1, draw == 2);
        }

        internal override void DrawText()
        {
            // WordArt shapes skip the base text layout completely and are drawn as scaled outlined
            // glyphs.
            if (_shape.SourceShape.IsWordArt)
            {
                DrawWordArt();
            }
            else
            {
                base.DrawText();
            }
        }

        #region WordArt support
        /// <summary>
        /// Measures the shape's text with the text-effect font, scales it so the measured box fills
        /// OriginalRect, and draws it through a TextOutlineStrategy, with a shadow pass first when
        /// the shadow style has one.
        /// </summary>
        private void DrawWordArt()
        {
            // The size and family come from the text-effect format; the style is always Regular.
            int srgbFontSize = _shape.TextEffectFormat.FontSize;
            FontFamily srFontFamily = new FontFamily(_shape.TextEffectFormat.FontName);
            FontStyle fontStyle = FontStyle.Regular;
            ODSEnhancedPathGeometry geometry = _shape.OdsGeometry as ODSEnhancedPathGeometry;

            TextOutlineStrategy strategy =  new TextOutlineStrategy();
            // This first Init uses the plain fill colour for measuring; the strategy is
            // initialised again before each draw pass.
            strategy.Init(_shape.Fill.FillColor, _shape.Line.ForeColor, (int)_shape.Line.Weight);

          
            // The constructor copies GenericTypographic, so the flag changes below affect only
            // this format.
            StringFormat format1 = new StringFormat(System.Drawing.StringFormat.GenericTypographic);
            // Overflow on both axes clears LineLimit and FitBlackBox, so partial lines and
            // overhanging glyphs are kept. Clip on both axes clears NoClip, but only for PDF
            // output. Mixed settings leave the flags as they are.
            if (_shape.SourceShape.TextHorizontalOverflow == TextOverflowType.Overflow &&
                _shape.SourceShape.TextVerticalOverflow == TextOverflowType.Overflow)
            {
                format1.FormatFlags &=
                    ~(StringFormatFlags.LineLimit |
                      StringFormatFlags.FitBlackBox);
            }
            else if (_shape.SourceShape.TextHorizontalOverflow == TextOverflowType.Clip &&
                     _shape.SourceShape.TextVerticalOverflow == TextOverflowType.Clip)
            {
                if (_shape.IsCallByPdf)
                {
                    format1.FormatFlags &= ~StringFormatFlags.NoClip;
                }
            }
            // Unwrapped text is laid out as a single unbroken line per paragraph.
            if (!_shape.IsTextWrapped)
            {
                format1.FormatFlags |= StringFormatFlags.NoWrap;
            }
            // Transformed text longer than one character is anchored at the top-left so the later
            // scale maps it from the origin.
            if (_shape.IsSupportedTransform && _shape.Text.Length > 1)
            {
                format1.Alignment = StringAlignment.Near;
                format1.LineAlignment = StringAlignment.Near;
            }

            if (_shape.IsSupportedTransform)
            {
                format1.FormatFlags &= ~StringFormatFlags.LineLimit;
            }

            float diffWidth = 0;
            float diffHeight = 0;
            // MeasureString reports success and writes the measured size into diffWidth and
            // diffHeight; on failure nothing is drawn.
            bool b = strategy.MeasureString(_graphics, srFontFamily, fontStyle, srgbFontSize, _shape.Text, new Point(0, 0), format1, ref diffWidth, ref diffHeight);
            if (b)
            {

                GraphicsState gs = _graphics.Save();

                // The text is stretched to fill the shape; for example, a 200×50 rectangle and a
                // 100×25 measured text give scales of 2 and 2.
                float scaleWidth = _shape.OriginalRect.Width / diffWidth;
                float scaleHeight = _shape.OriginalRect.Height / diffHeight;
                // Append puts the scale after any transform already on the graphics.
                _graphics.ScaleTransform(scaleWidth, scaleHeight, System.Drawing.Drawing2D.MatrixOrder.Append);

                // Only geometries with a transform matrix add the rotation and that matrix, both
                // appended after the scale.
                if (geometry.Transform != null)
                {
                    float angle = (float)(geometry.Angle * Math.PI / 180);
                    _graphics.RotateTransform(angle, System.Drawing.Drawing2D.MatrixOrder.Append);
                    _graphics.MultiplyTransform(geometry.Transform, System.Drawing.Drawing2D.MatrixOrder.Append);
                }

                // The shadow is drawn first so the main text covers it, inside its own saved state
                // so its offset translation does not move the main text.
                if (_shape.ShadowStyle.HasShadow)
                {
                    GraphicsState gs1 = _graphics.Save();
                    ShapeShadowStyle shadowStyle = _shape.ShadowStyle;
                    _graphics.TranslateTransform((float)shadowStyle.OffsetXPt, (float)shadowStyle.OffsetYPt,
                                                      System.Drawing.Drawing2D.MatrixOrder.Append);
                    // Opacity becomes the alpha channel; for example, opacity 0.5 gives alpha 127
                    // after truncation.
                    System.Drawing.Brush b1 = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb((int) (255*shadowStyle.Opacity), shadowStyle.ForeColor.R, shadowStyle.ForeColor.G, shadowStyle.ForeColor.B));
                    strategy.Init(b1, shadowStyle.ForeColor, (int)_shape.Line.Weight);
                    strategy.DrawString(_graphics, srFontFamily, fontStyle, srgbFontSize, _shape.Text, new Point(0, 0), format1);
                    b1.Dispose();
                    _graphics.Restore(gs1);
                }

                // The brush is built over the whole OriginalRect so a gradient or texture spans
                // the entire text, not each glyph.
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(_shape.OriginalRect);
                Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                // Re-initialising with the fill brush replaces the shadow brush from the shadow
                // pass.
                strategy.Init(fillBrush, _shape.Line.ForeColor, (int)_shape.Line.Weight);
                strategy.DrawString(_graphics, srFontFamily, fontStyle, srgbFontSize, _shape.Text, new Point(0, 0), format1);
                // Restoring the outer state removes the scale, rotation and geometry transform.
                _graphics.Restore(gs);
            }
        }
        #endregion
    }
}
