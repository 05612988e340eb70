/*
 * Writes a polygon annotation as an XFDF element and turns it into a list of page drawing
 * operators. BuildPolygonOperators returns an empty list when there are fewer than two vertices.
 * Otherwise it nests two save/restore pairs. The outer pair sets the stroke color, an optional
 * graphics state when opacity is below 1, and the border width and dash. The inner pair sets the
 * colors and draws either a cloudy outline through StrokeBuilder or a closed straight-edged path,
 * which is filled as well as stroked when InteriorColor is set.
 */
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents polygon annotation
    /// </summary>
    public sealed class PolygonAnnotation : PolyAnnotation
    {
        internal override void WritePolygonXfdf(XmlWriter writer)
        {
            // The element name comes from StringDecoder2. Attributes are written before child
            // elements because XmlWriter needs all attributes in place before any content.
            writer.WriteStartElement(StringDecoder2.GetString(1580374483));
            WriteXfdfAttributes(writer);
            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Accepts annotation
        /// </summary>
        /// <param name="visitor">Visitor</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override List<Operator> BuildPolygonOperators(Annotation.AnnotationContext _, Annotation __)
        {
            var ops = new List<Operator>();
            // A single vertex can't form an edge, so nothing is drawn, and callers get an empty
            // list rather than null.
            if (Vertices == null || Vertices.Length <= 1) return ops;

            ops.Add(new GSave());
            ops.Add(new SetRGBColorStroke(Color.ToRgb()));

            // The named graphics state is added only when opacity is below 1, so fully opaque
            // annotations carry no extra state.
            if (Opacity < 1)
                ops.Add(new GS(StringDecoder2.GetString(1581216715)));

            if (Border != null)
            {
                ops.Add(new SetLineWidth(Border.Width));
                if (Border.Dash != null)
                {
                    ops.Add(new SetDash(Border.Dash.Pattern, 0));
                }
            }

            // This inner save matches the first of the two GRestore calls at the end, so every
            // branch leaves the graphics state as it found it.
            ops.Add(new GSave());
            ops.Add(new SetRGBColor(Color.ToRgb()));
            ops.Add(new SetRGBColorStroke(Color.ToRgb()));

            // For a cloudy border, the whole path comes from StrokeBuilder, which is given the
            // stroke color, the interior fill color and the border width.
            if (Border != null && Border.Effect == BorderEffect.Cloudy)
            {
                var cloudyParams = new StrokeBuilder.StrokeStyle();
                cloudyParams.SetStrokeColor(Color);
                cloudyParams.SetFillColor(InteriorColor);
                cloudyParams.SetLineWidth(Border.Width);

                var cloudyOps = StrokeBuilder.CreateStrokeOperators(Vertices, Rect, cloudyParams);
                ops.AddRange(cloudyOps);
            }
            else
            {
                // Standard polygon (no cloudy effect)
                if (InteriorColor != null)
                    ops.Add(new SetRGBColor(InteriorColor.ToRgb()));
                // For example, vertices (0,0), (10,0), (10,10) produce MoveTo 0,0, then LineTo
                // 10,0 and LineTo 10,10, and finally LineTo 0,0 to return to the start.
                var start = Vertices[0];
                ops.Add(new MoveTo(start.X, start.Y));

                for (int i = 1; i < Vertices.Length; i++)
                {
                    ops.Add(new LineTo(Vertices[i].X, Vertices[i].Y));
                }
                // Close the polygon
                ops.Add(new LineTo(start.X, start.Y));

                if (InteriorColor != null)
                {
                    // The fill color is switched before the path is built. The stroke color
                    // stays Color, so the outline keeps the annotation color while the inside uses
                    // InteriorColor.
                    ops.Add(new FillStroke());
                }
                else
                {
                    // With no interior color, the path is only outlined.
                    ops.Add(new Stroke());
                }
            }

            // The inner state is restored first and then the outer one, which undoes the colors,
            // width, dash and opacity set above.
            ops.Add(new GRestore());
            ops.Add(new GRestore());
            return ops;
        }

        /// <summary>
        /// Gets annotation type
        /// </summary>
        public override AnnotationType AnnotationType => AnnotationType.Polygon;
    }
}
