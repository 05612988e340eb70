/*
 * Describes a circle or ellipse annotation: its XFDF "circle" element, its visitor hook, and a
 * vector appearance. The appearance form's bounding box is the annotation rectangle widened by the
 * appearance margins. Its matrix moves that box's lower-left corner to the origin. The drawing
 * operators trace the ellipse inscribed in the annotation rectangle as four cubic Bezier curves,
 * inside one saved graphics state. An appearance update is also what decides whether the
 * annotation needs flattening.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Circle annotation
    /// </summary>
    public sealed class CircleAnnotation : CommonFigureAnnotation
    {
        /// <summary>
        /// Writes the attributes and then the child elements inside one "circle" element; the end
        /// element closes it only after both are written.
        /// </summary>
        internal override void WriteXfdf(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("circle");
            WriteXfdfAttributes(xmlWriter);
            WriteXfdfElements(xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Method that uses for visiting the Annotation node into the tree using concrete visitor
        /// </summary>
        /// <param name="visitor">
        /// AnnotationSelector object with business logic for visiting node
        /// </param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Flattening is required exactly when the appearance is out of date, so both questions
        /// always give the same answer.
        /// </summary>
        internal override bool RequiresFlattening()
        {
            return NeedsAppearanceUpdate();
        }

        /// <summary>
        /// The four margin values are subtracted from the lower-left corner and added to the
        /// upper-right corner, in the order left, bottom, right, top.
        /// </summary>
        internal override XForm CreateAppearanceForm(string resourceName, Annotation annotation)
        {
            var xForm = base.CreateAppearanceForm(resourceName, annotation);
            Rectangle rect = new Rectangle(annotation.Rect.LLX, annotation.Rect.LLY, annotation.Rect.URX, annotation.Rect.URY, true);
            var krect = GetAppearanceMargins();
            rect = new Rectangle(annotation.Rect.LLX - krect[0], annotation.Rect.LLY - krect[1], annotation.Rect.URX + krect[2], annotation.Rect.URY + krect[3], true);
            xForm.BBox = rect;
            // A pure translation: with a box whose lower-left corner is (90, 40), drawing at (90,
            // 40) lands at the form origin.
            xForm.Matrix = new Matrix(1.0, 0.0, 0.0, 1.0, -xForm.BBox.LLX, -xForm.BBox.LLY);
            return xForm;
        }

        internal override List<Operator> BuildDrawingOperators(
           Annotation.AnnotationContext appearanceType, Annotation annotation)
        {
            List<Operator> commands = new List<Operator>();

            commands.Add(new Operators.GSave());

            // Both fill and stroke start as the annotation color; a set interior color later
            // replaces only the fill.
            commands.Add(new Operators.SetRGBColor(Color.ToRgb()));
            commands.Add(new Operators.SetRGBColorStroke(Color.ToRgb()));
            if (Border != null)
            {
                commands.Add(new Operators.SetLineWidth(Border.Width));
                if (Border.Dash != null)
                    commands.Add(new Operators.SetDash(Border.Dash.Pattern, 0));
            }

            double xLlCoordinate;
            double yLlCoordinate;
            // Stays true unless an interior color is set, and then chooses a plain Stroke over
            // FillStroke at the end.
            bool strokeOnly = true;
            Rectangle rect;

            if (InteriorColor != null)
            {
                commands.Add(new Operators.SetRGBColor(InteriorColor.ToRgb()));
                strokeOnly = false;
            }

            rect = Rect;
            // Moves each edge inward by half the border width, so a line centred on the path stays
            // inside Rect; a Rect of 0,0,100,50 with width 2 gives 1,1,99,49.
            if (Border != null)
            {
                rect = new Rectangle(rect.LLX + Border.Width / 2,
                    rect.LLY + Border.Width / 2,
                    rect.URX - Border.Width / 2,
                    rect.URY - Border.Width / 2, true);
            }

            // The standard control-point factor for approximating a quarter ellipse with one cubic
            // Bezier, about 0.5523 times the radius.
            double b = 4.0 / 3.0 * (Math.Sqrt(2.0) - 1.0);

            // With the inset rectangle 1,1,99,49 the center is (50, 25), the horizontal radius 49
            // and the vertical radius 24.
            double xCoordinateOfCenter = (rect.LLX + rect.URX) / 2;
            double yCoordinateOfCenter = (rect.LLY + rect.URY) / 2;
            double horizontalRaduis = (rect.URX - xCoordinateOfCenter);
            double verticalRaduis = (rect.URY - yCoordinateOfCenter);
            // moveto first point
            double xCoordinateOfPoint0 = xCoordinateOfCenter + horizontalRaduis;
            double yCoordinateOfPoint0 = yCoordinateOfCenter;
            double x1 = xCoordinateOfPoint0;
            double y1 = yCoordinateOfPoint0 + verticalRaduis * b;

            xLlCoordinate = xCoordinateOfCenter;
            yLlCoordinate = yCoordinateOfCenter + verticalRaduis;
            double x2 = xLlCoordinate + horizontalRaduis * b;
            double y2 = yLlCoordinate;

            // The path starts at the rightmost point and runs counterclockwise through the top,
            // left and bottom points back to the start.
            commands.Add(new Operators.MoveTo(xCoordinateOfPoint0, yCoordinateOfPoint0));
            // The first quarter has control points (99, 25 + 24b) and (50 + 49b, 49) and ends at
            // the top point (50, 49), using the numbers above.
            commands.Add(new Operators.CurveTo(x1, y1, x2, y2, xLlCoordinate, yLlCoordinate));

            xCoordinateOfPoint0 = xLlCoordinate;
            yCoordinateOfPoint0 = yLlCoordinate;
            xLlCoordinate = xCoordinateOfCenter - horizontalRaduis;
            yLlCoordinate = yCoordinateOfCenter;
            x1 = xCoordinateOfPoint0 - horizontalRaduis * b;
            y1 = yCoordinateOfPoint0;
            x2 = xLlCoordinate;
            y2 = yLlCoordinate + verticalRaduis * b;
            commands.Add(new Operators.CurveTo(x1, y1, x2, y2, xLlCoordinate, yLlCoordinate));

            xCoordinateOfPoint0 = xLlCoordinate;
            yCoordinateOfPoint0 = yLlCoordinate;
            xLlCoordinate = xCoordinateOfCenter;
            yLlCoordinate = yCoordinateOfCenter - verticalRaduis;
            x1 = xCoordinateOfPoint0;
            y1 = yCoordinateOfPoint0 - verticalRaduis * b;
            x2 = xLlCoordinate - horizontalRaduis * b;
            y2 = yLlCoordinate;
            xCoordinateOfPoint0 = xLlCoordinate;
            yCoordinateOfPoint0 = yLlCoordinate;
            commands.Add(new Operators.CurveTo(x1, y1, x2, y2,
                                               xLlCoordinate, yLlCoordinate));

            xCoordinateOfPoint0 = xLlCoordinate;
            yCoordinateOfPoint0 = yLlCoordinate;
            xLlCoordinate = xCoordinateOfCenter + horizontalRaduis;
            yLlCoordinate = yCoordinateOfCenter;
            x1 = xCoordinateOfPoint0 + horizontalRaduis * b;
            y1 = yCoordinateOfPoint0;
            x2 = xLlCoordinate;
            y2 = yLlCoordinate - verticalRaduis * b;
            commands.Add(new Operators.CurveTo(x1, y1, x2, y2, xLlCoordinate, yLlCoordinate));
            commands.Add(new Operators.ClosePath());

            if (strokeOnly)
                commands.Add(new Operators.Stroke());
            else
                commands.Add(new Operators.FillStroke());

            // Restores the graphics state saved at the start, so the colors, line width and dash
            // set here do not affect later content.
            commands.Add(new Operators.GRestore());

            return commands;
        }

        /// <summary>
        /// AnnotationType type.
        /// </summary>
        public override AnnotationType AnnotationType => AnnotationType.Circle;
    }
}
