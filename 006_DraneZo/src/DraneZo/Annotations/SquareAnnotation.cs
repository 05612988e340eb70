/*
 * Serializes a square annotation to XFDF, passes it to a visitor, and builds its default
 * appearance. BuildAppearance widens the annotation rectangle by four padding values from hepx()
 * to make the form's bounding box, and moves the origin to that box's lower-left corner.
 * BuildAppearanceOperators pulls the rectangle in by the same padding plus half the border width,
 * then strokes it, or fills and strokes it when an interior color is set.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    public sealed class SquareAnnotation : CommonFigureAnnotation
    {
        internal override void WriteXfdf(System.Xml.XmlWriter myWriter)
        {
            myWriter.WriteStartElement(MessageLookup.GetString(1580454560));
            // Attributes must be written before child elements, because XmlWriter only accepts
            // attributes while the start tag is still open.
            this.WriteXfdfAttributes(myWriter);
            this.WriteXfdfElements(myWriter);
            myWriter.WriteEndElement();
        }

        /// <summary>
        /// Accept the AnnotationSelector to visit the square annotation
        /// </summary>
        /// <param name="visitor">AnnotationSelector</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override bool HasHeap()
        {
            if (base.heap())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appearance content of Square Annotation.
        /// </summary>
        /// <param name="id">Appearance id.</param>
        /// <param name="annotation">Square annotation.</param>
        internal override XForm BuildAppearance(string id, Annotation annotation)
        {
            var appearance = base.BuildAppearance(id, annotation);
            Rectangle bbox = new Rectangle(annotation.Rect.LLX, annotation.Rect.LLY, annotation.Rect.URX, annotation.Rect.URY, true);

            // Index 0 pads the left edge, 1 the bottom, 2 the right and 3 the top; for example, a
            // Rect of (100,100,200,150) with padding of 2 on every side gives a box of
            // (98,98,202,152).
            var bboxParam = hepx();
            bbox = new Rectangle(
                annotation.Rect.LLX - bboxParam[0],
                annotation.Rect.LLY - bboxParam[1],
                annotation.Rect.URX + bboxParam[2],
                annotation.Rect.URY + bboxParam[3],
                true);

            appearance.BBox = bbox;
            // The matrix translates by the box's lower-left corner, so (98,98) in the example maps
            // to the form origin.
            appearance.Matrix = new Matrix(1, 0, 0, 1, -appearance.BBox.LLX, -appearance.BBox.LLY);
            return appearance;
        }

        /// <summary>
        /// Default appearance for Square Annotation.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(AnnotationContext apm_state, Annotation annotation)
        {
            List<Operator> operators = new List<Operator>();
            operators.Add(new GSave());
            // fill stays true only when there is no interior color, and that case selects
            // stroke-only painting below.
            bool fill = true;
            if (InteriorColor != null)
            {
                operators.Add(new SetRGBColor(InteriorColor.ToRgb()));
                fill = false;
            }
            operators.Add(new SetRGBColorStroke(Color.ToRgb()));

            if (Border != null)
            {
                operators.Add(new SetLineWidth(Border.Width));
            }

            if (Border != null && Border.Dash != null)
            {
                operators.Add(new SetDash(Border.Dash.Pattern, 0));
            }

            // Without a Border the width stays 0, and the penWidth check below then draws no
            // rectangle.
            var penWidth = 0.0;
            if (Border != null)
                penWidth = Border.Width;

            var bboxParams = hepx();

            // Insetting by half the pen keeps the whole stroke inside the padded area; with
            // padding of 2 and width 2, Rect (100,100,200,150) becomes (103,103,197,147).
            var interior_rect = new Rectangle(
                Rect.LLX + bboxParams[0] + penWidth / 2.0,
                Rect.LLY + bboxParams[1] + penWidth / 2.0,
                Rect.URX - bboxParams[2] - penWidth / 2.0,
                Rect.URY - bboxParams[3] - penWidth / 2.0,
                true);

            if (penWidth > 0.0)
            {
                operators.Add(new Re(
                    interior_rect.LLX,
                    interior_rect.LLY,
                    interior_rect.Width,
                    interior_rect.Height));

                operators.Add(new SetLineWidth(penWidth));

                if (fill == true)
                {
                    operators.Add(new Stroke());
                }
                else
                {
                    operators.Add(new FillStroke());
                }
            }
            // Restoring the graphics state undoes the color, width and dash set above, so they do
            // not affect later content.
            operators.Add(new GRestore());
            return operators;
        }

        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        /// <value>The type of the annotation.</value>
        public override DraneZo.Annotations.AnnotationType AnnotationType
        {
            get { return DraneZo.Annotations.AnnotationType.Square; }
        }
    }
}
