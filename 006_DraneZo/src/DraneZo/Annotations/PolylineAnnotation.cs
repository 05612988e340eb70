/*
 * Writes a poly-line annotation as an XFDF element and builds its drawing operators. The state
 * setup uses the same nested save/restore layout as the polygon annotation. Unlike the polygon,
 * the path is never filled and never returns to the first vertex, so it stays open and ends at the
 * last vertex. Accept passes this object to the visitor's matching Visit overload.
 */
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents poly-line annotation
    /// </summary>
    public sealed class PolylineAnnotation : PolyAnnotation
    {
        internal override void WritePolylineXfdf(XmlWriter writer)
        {
            // Attributes are written before child elements, because XmlWriter accepts no
            // attributes once content has started.
            writer.WriteStartElement(StringDecoder2.GetString(1580374497));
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

        internal override List<Operator> BuildPolylineOperators(Annotation.AnnotationContext _, Annotation __)
        {
            var ops = new List<Operator>();
            // With fewer than two vertices there is no segment to draw, so the method returns an
            // empty list.
            if (Vertices == null || Vertices.Length <= 1) return ops;

            ops.Add(new GSave());
            ops.Add(new SetRGBColorStroke(Color.ToRgb()));

            // Extra graphics state is emitted only for translucent annotations, that is, when
            // opacity is under 1.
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

            ops.Add(new GSave());
            ops.Add(new SetRGBColor(Color.ToRgb()));
            ops.Add(new SetRGBColorStroke(Color.ToRgb()));

            // Draw polyline
            var start = Vertices[0];
            // For example, vertices (0,0), (5,5), (10,0) give MoveTo 0,0, then LineTo 5,5 and
            // LineTo 10,0, which is two segments with no closing edge.
            ops.Add(new MoveTo(start.X, start.Y));

            for (int i = 1; i < Vertices.Length; i++)
            {
                ops.Add(new LineTo(Vertices[i].X, Vertices[i].Y));
            }

            // The line is stroked only, never filled, even though a fill color was set above.
            ops.Add(new Stroke());

            // Both restores are needed to pop the inner and outer saves in reverse order.
            ops.Add(new GRestore());
            ops.Add(new GRestore());
            return ops;
        }

        /// <summary>
        /// Gets annotation type
        /// </summary>
        public override AnnotationType AnnotationType => AnnotationType.PolyLine;
    }
}
