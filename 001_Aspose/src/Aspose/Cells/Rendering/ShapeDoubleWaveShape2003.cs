/*
 * Builds the outline of a double-wave banner: a top edge and a bottom edge, each made of two cubic
 * Bezier half-waves, joined into one closed figure. GenerateRoundedGraph takes the bounds from the
 * shape and passes them to GetPath. GetPath turns the shape's adjust values into a wave offset and
 * a signed horizontal shift between the two edges. The sign of that shift, and whether the two
 * flip flags agree, pick one of four point orders. Each call returns a new GraphicsPath that the
 * caller must dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// This type is intended to be used internally by Aspose components and third-party components.
    /// Any API at any time may be changed or removed.
    /// </summary>
    internal class ShapeDoubleWaveShape2003 : BaseShape
    {
        internal ShapeDoubleWaveShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// The rectangle argument is not read; the bounds come from the shape's own X, Y, Width and
        /// Height.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.Width;
            float height = _shape.Height;

            return GetPath(x, y, width, height);
        }

        /// <summary>
        /// m_Height is how far each wavy edge sits in from the top or bottom, and m_Width is the
        /// signed shift between the top and bottom waves; both are scaled from adjust values by
        /// Proportion before the Beziers are laid out.
        /// </summary>
        public GraphicsPath GetPath(float startX, float startY, float width, float height)
        {
            GraphicsPath ribbonRender = new GraphicsPath();
            float m_Height = 0;
            float m_Width = 0;
            // The number of adjust values decides their meaning: two are read as height and then
            // shift, a single one is classified by its ID, and any other count falls back to
            // defaults.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                case 2:
                    m_Height = Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) * height / Proportion;
                    // Subtracting 10800 makes an adjust value of 10800 give zero shift, so larger
                    // values give a positive m_Width and smaller ones a negative m_Width.
                    m_Width = (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) - 10800f) * width / Proportion;
                    break;
                case 1:
                    // A single value with the PIESLICE_OUT_ADJ ID is read as the height and the
                    // shift stays zero; a single value with any other ID is read as the shift, and
                    // the default height is used.
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)AdjValueIDs.PIESLICE_OUT_ADJ)
                    {
                        m_Height = Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) * height / Proportion;
                        m_Width = 0 * width / Proportion;
                    }
                    else
                    {
                        m_Height = 2880f * height / Proportion;
                        m_Width = (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) - 10800f) * width / Proportion;
                    }
                    break;
                // With zero adjust values, or more than two, the default height and zero shift are
                // used.
                default:
                    m_Height = 2880f * height / Proportion;
                    m_Width = 0 * width / Proportion;
                    break;
            }
            // w is the length of each wave: the full width minus twice the size of the shift. For
            // width 200 and m_Width -20, w is 160, so the top wave runs from x+40 to x+200 and the
            // bottom wave from x+160 back to x.
            float w = width - 2 * Math.Abs(m_Width);

            // here's a little trick， because we need the x-coord value is always increased whenever we use Bezier curve，
            // what should be done if Width is minus value：the startPoint is the interior  of the graph，we complete the 
            // return graph by increasing width subsequently in order to avoid decrease of the following x-coord valu
            // comparing to precious one，this just the reason of why we always refresh the startPoint.
            if (_shape.IsHorizonalFlipped == _shape.IsVerticalFlipped)
            {
                // A non-negative shift starts the top wave at the left edge, and the bottom wave
                // ends 2*|m_Width| in from that edge.
                if (m_Width >= 0)
                {
                    //the first wave
                    ribbonRender.AddBezier(startX, startY + m_Height, startX + w / 4, startY - 2 * m_Height, startX + (1 * w) / 4, startY + 4 * m_Height, startX + w / 2, startY + m_Height);
                    // Each half-wave starts and ends on the baseline startY + m_Height, with one
                    // control point 3*m_Height above it and one 3*m_Height below; the second half
                    // starts where the first one ended.
                    ribbonRender.AddBezier(startX + (1 * w) / 2, startY + m_Height, startX + (1 * w) / 2 + w / 4, startY - 2 * m_Height, startX + (1 * w) / 2 + (1 * w) / 4, startY + 4 * m_Height, startX + w, startY + m_Height);

                    //the second wave
                    ribbonRender.AddBezier(startX + width, startY + height - m_Height, startX + 2 * Math.Abs(m_Width) + (3 * w) / 4, startY + height + 2 * m_Height, startX + 2 * Math.Abs(m_Width) + (3 * w) / 4, startY + height - 4 * m_Height, startX + 2 * Math.Abs(m_Width) + w / 2, startY + height - m_Height);
                    // The bottom wave uses the mirrored offsets (+2 and -4 times m_Height about
                    // height - m_Height), so its curl matches the top edge's curl.
                    ribbonRender.AddBezier(startX + 2 * Math.Abs(m_Width) + w / 2, startY + height - m_Height, startX + 2 * Math.Abs(m_Width) + (1 * w) / 4, startY + height + 2 * m_Height, startX + 2 * Math.Abs(m_Width) + (1 * w) / 4, startY + height - 4 * m_Height, startX + 2 * Math.Abs(m_Width), startY + height - m_Height);

                    // AddBezier appends to the current figure, so GDI+ joins the top wave's end to
                    // the bottom wave's start with a straight right side; CloseFigure adds the
                    // straight left side.
                    ribbonRender.CloseFigure();
                }
                else
                {
                    //the first wave
                    ribbonRender.AddBezier(startX + 2 * Math.Abs(m_Width), startY + m_Height, startX + 2 * Math.Abs(m_Width) + w / 4, startY - 2 * m_Height, startX + 2 * Math.Abs(m_Width) + (1 * w) / 4, startY + 4 * m_Height, startX + 2 * Math.Abs(m_Width) + w / 2, startY + m_Height);
                    // With a negative shift, the top wave starts 2*|m_Width| in and ends at the
                    // full width, while the bottom wave below starts at x+w and ends at the left
                    // edge.
                    ribbonRender.AddBezier(startX + 2 * Math.Abs(m_Width) + (1 * w) / 2, startY + m_Height, startX + 2 * Math.Abs(m_Width) + (1 * w) / 2 + w / 4, startY - 2 * m_Height, startX + 2 * Math.Abs(m_Width) + (1 * w) / 2 + (1 * w) / 4, startY + 4 * m_Height, startX + width, startY + m_Height);
                    
                    //the second wave
                    ribbonRender.AddBezier(startX + w, startY + height - m_Height, startX + (3 * w) / 4, startY + height + 2 * m_Height, startX + (3 * w) /4, startY + height - 4 * m_Height, startX + w / 2, startY + height - m_Height);
                    ribbonRender.AddBezier(startX + w / 2, startY + height - m_Height, startX + (1 * w) / 4, startY + height + 2 * m_Height, startX + (1 * w) / 4, startY + height - 4 * m_Height, startX, startY + height - m_Height);
                 
                    ribbonRender.CloseFigure();
                }
            }
            else
            {
                // Differing flip flags mirror the pairs above: the top wave goes right to left and
                // the bottom wave left to right, so CloseFigure now draws the right side and the
                // automatic join draws the left side.
                if (m_Width >= 0)
                {
                    //the first wave
                    ribbonRender.AddBezier(startX + width, startY + m_Height, startX + 2 * Math.Abs(m_Width) + (3 * w) / 4, startY - 2 * m_Height, startX + 2 * Math.Abs(m_Width) + (3 * w) / 4, startY + 4 * m_Height, startX + 2 * Math.Abs(m_Width) + w / 2, startY + m_Height);
                    ribbonRender.AddBezier(startX + 2 * Math.Abs(m_Width) + (1 * w) / 2, startY + m_Height, startX + 2 * Math.Abs(m_Width) + w / 4, startY - 2 * m_Height, startX + 2 * Math.Abs(m_Width) + w / 4, startY + 4 * m_Height, startX + 2 * Math.Abs(m_Width), startY + m_Height);

                    //the second wave
                    ribbonRender.AddBezier(startX, startY + height - m_Height, startX + w / 4, startY + height + 2 * m_Height, startX + w / 4, startY + height - 4 * m_Height, startX + w / 2, startY + height - m_Height);
                    ribbonRender.AddBezier(startX + w / 2, startY + height - m_Height, startX + (3 * w) / 4, startY + height + 2 * m_Height, startX + (3 * w) / 4, startY + height - 4 * m_Height, startX + w, startY + height - m_Height);

                    ribbonRender.CloseFigure();
                }
                else
                {
                    //the first wave
                    ribbonRender.AddBezier(startX + w, startY + m_Height, startX + (3 * w) / 4, startY - 2 * m_Height, startX + (3 * w) / 4, startY + 4 * m_Height, startX + w / 2, startY + m_Height);
                    ribbonRender.AddBezier(startX + w / 2, startY + m_Height, startX + w / 4, startY - 2 * m_Height, startX + w / 4, startY + 4 * m_Height, startX, startY + m_Height);

                    //the second wave
                    ribbonRender.AddBezier(startX + 2 * Math.Abs(m_Width), startY + height - m_Height, startX + 2 * Math.Abs(m_Width) + w / 4, startY + height + 2 * m_Height, startX + 2 * Math.Abs(m_Width) + w / 4, startY + height - 4 * m_Height, startX + 2 * Math.Abs(m_Width) + w / 2, startY + height - m_Height);
                    ribbonRender.AddBezier(startX + 2 * Math.Abs(m_Width) + w / 2, startY + height - m_Height, startX + 2 * Math.Abs(m_Width) + (3 * w) / 4, startY + height + 2 * m_Height, startX + 2 * Math.Abs(m_Width) + (3 * w) / 4, startY + height - 4 * m_Height, startX + width, startY + height - m_Height);

                    ribbonRender.CloseFigure();
                }
              
            }
            // A new path is built on every call; nothing is cached between calls.
            return ribbonRender;
        }

 

    }
}
