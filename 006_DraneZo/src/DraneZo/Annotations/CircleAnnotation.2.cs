/*
 * Builds the appearance of an ellipse annotation and writes it as XFDF. CreateAppearanceForm sizes
 * the form to the annotation rectangle grown by a per-side margin. BuildAppearanceOperators then
 * sets colours and border, traces four cubic Bezier quarter arcs inside the rectangle inset by
 * half the border width, and strokes or fills the closed path, all between a graphics-state save
 * and restore.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// This annotation appears as an ellipse that fills the size of the Rectange
    /// This class will create an illusion of creating an ellipse using 4 bezier curve segments to draw an ellipse
    /// </summary>
    public sealed class CircleAnnotation : CommonFigureAnnotation
    {
        /// <summary>
        /// Attributes are written before child elements because XmlWriter accepts attributes only
        /// while the start tag is still open.
        /// </summary>
        internal override void WriteXfdf(XmlWriter writer)
        {
            writer.WriteStartElement(StringTable5.Lookup(-844863555));
            WriteXfdfAttributes(writer);
            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Accepts visitor
        /// </summary>
        /// <param name="visitor">Visitor object</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override bool IsCorrectSize()
        {
            return HasValidSize();
        }

        internal override XForm CreateAppearanceForm(string heading, Annotation ann)
        {
            XForm form = base.CreateAppearanceForm(heading, ann);

            Rectangle rect = new Rectangle(ann.Rect.LowerLeftX, ann.Rect.LowerLeftY, ann.Rect.UpperRightX, ann.Rect.UpperRightY, true);
            var margin = GetMargin();
            // The bounding box is the annotation rectangle pushed out by margin[0] on the left,
            // margin[1] at the bottom, margin[2] on the right and margin[3] at the top.
            rect = new Rectangle(ann.Rect.LowerLeftX - margin[0], ann.Rect.LowerLeftY - margin[1], ann.Rect.UpperRightX + margin[2], ann.Rect.UpperRightY + margin[3],
                true);

            form.BBox = rect;
            // A pure translation by the negated lower-left corner of the bounding box, so that
            // corner maps to the origin.
            form.Matrix = new Matrix(1, 0, 0, 1, -form.BBox.LowerLeftX, -form.BBox.LowerLeftY);
            return form;
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext context, Annotation annotation)
        {
            List<Operator> oplist = new List<Operator>();
            oplist.Add(new GSave());

            oplist.Add(new SetRGBColor(Color.ToRgb()));

            oplist.Add(new SetRGBColorStroke(Color.ToRgb()));

            if (Border != null)
            {
                oplist.Add(new SetLineWidth(Border.Width));

                if (Border.Dash != null)
                {
                    oplist.Add(new SetDash(Border.Dash.Pattern, 0));
                }
            }
            double x0, y0, x1, y1, x2, y2, x3, y3;
            bool stroke = true;
            if (InteriorColor != null)
            {
                oplist.Add(new SetRGBColor(InteriorColor.ToRgb()));
                stroke = false;
            }

            Rectangle r = Rect;

            if (Border != null)
            {
                // Insetting by half the border width keeps the whole stroke inside Rect; e.g. Rect
                // (0,0,100,50) with width 2 gives (1,1,99,49).
                r = new Rectangle(r.LowerLeftX + Border.Width / 2, r.LowerLeftY + Border.Width / 2, r.UpperRightX - Border.Width / 2, r.UpperRightY - Border.Width / 2, true);
            }

            // About 0.5523: the control-point distance, as a fraction of the radius, for a cubic
            // Bezier close to a quarter circle.
            double k = (4.0 / 3.0) * (Math.Sqrt(2) - 1);

            double width = r.UpperRightX;
            double height = r.UpperRightY;
            double centerX = (r.LowerLeftX + r.UpperRightX) / 2;
            double centerY = (r.LowerLeftY + r.UpperRightY) / 2;
            // width and height hold the right and top edges, so u and v are the horizontal and
            // vertical semi-axes; for (1,1,99,49) the centre is (50,25), u = 49 and v = 24.
            double u = width - centerX;
            double v = height - centerY;

            // Start at angle 0.
            x0 = centerX + u;
            y0 = centerY;

            // Add the curve line from "0" to "pi/2"-------------
            x1 = x0;
            // With u = 49 and v = 24, this first arc runs from (99,25) via the controls (99,38.25)
            // and (77.06,49) to (50,49).
            y1 = y0 + v * k;
            x2 = centerX + u * k;
            y2 = centerY + v;
            x3 = centerX;
            y3 = centerY + v;

            oplist.Add(new MoveTo(x0, y0));
            oplist.Add(new CurveTo(x1, y1, x2, y2, x3, y3));


            // Add the curve line from "pi/2" to "pi"-------------

            x0 = x3;
            y0 = y3;
            x3 = centerX - u;
            y3 = centerY;
            x1 = x0 - u * k;
            y1 = y0;
            x2 = x3;
            y2 = centerY + v * k;
            oplist.Add(new CurveTo(x1, y1, x2, y2, x3, y3));


            // Add the curve line from "pi" to "3*pi/2"-------------

            x0 = x3;
            y0 = y3;
            x3 = centerX;
            y3 = centerY - v;
            x1 = x0;
            y1 = y0 - v * k;
            x2 = x3 - u * k;
            y2 = y3;
            oplist.Add(new CurveTo(x1, y1, x2, y2, x3, y3));


            // Add the curve line from "3*pi/2" to "2*pi"-------------

            x0 = x3;
            y0 = y3;
            x3 = centerX + u;
            y3 = centerY;
            x1 = x0 + u * k;
            y1 = y0;
            x2 = x3;
            y2 = y3 - v * k;
            oplist.Add(new CurveTo(x1, y1, x2, y2, x3, y3));

            oplist.Add(new ClosePath());

            // Without an interior colour the outline is only stroked; with one it is filled with
            // the interior colour and stroked with Color.
            if (stroke)
            {
                oplist.Add(new Stroke());
            }
            else
            {
                oplist.Add(new FillStroke());
            }

            oplist.Add(new GRestore());

            return oplist;
        }

        public override AnnotationType AnnotationType => AnnotationType.Circle;
    }
}
