using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;
using System.Drawing;
using System.Linq;
using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// The <see cref="StrikeOutAnnotation"/> provide strikethrough functionality to text on a <see cref="Page"/>.
    /// </summary>
    public sealed class StrikeOutAnnotation : TextMarkupAnnotation
    {
        /// <summary>
        /// Converts to XfdfAsAnnot.
        /// </summary>
        internal override void WriteXfdf(XmlWriter writer)
        {
            // Attributes are written before the child elements, as XmlWriter requires.
            writer.WriteStartElement(StringTable5.Lookup(-844175801));
            base.WriteXfdfAttributes(writer);

            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Accepts an annotation selector Visitor.
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            ((AnnotationSelector)visitor).Visit(this);
        }

        /// <summary>
        /// Gets the type of annotation.
        /// </summary>
        /// <value>
        /// Always returns <see cref="AnnotationType.StrikeOut"/>
        /// </value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.StrikeOut;
            }
        }

        /// <summary>
        /// Checks if the annotation needs to be appended to the page. Annotations that need to be processed during page.Save() operation must be appended to the page AnnotationsList.
        /// </summary>
        internal override bool CheckIfAppearanceNeedsToBeCreated()
        {
            // Unlike stamps, appearance generation here depends on ContainsXfdfName.
            return this.ContainsXfdfName();
        }

        private double GetDistance(Point p1, Point p2)
        {
            return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        private int GetMinIndex(List<Point> pointList, Point point)
        {
            // -1 means there is no candidate yet; an empty list returns -1. The strict comparison
            // keeps the earliest index on ties.
            double minDist = -1;
            int result = -1;
            for (int i = 0; i < pointList.Count; i++)
            {
                if (minDist < 0 || minDist > GetDistance(point, pointList[i]))
                {
                    result = i;
                    minDist = GetDistance(point, pointList[i]);
                }
            }

            return result;
        }

        private List<Point> ListSort(List<Point> pointList)
        {
            List<Point> p = new List<Point>();
            List<Point> ret = new List<Point>();

            foreach (Point x in pointList)
            {
                p.Add(x);
            }

            // This builds a greedy nearest-neighbour chain starting at the first point; an empty
            // input throws on p[0].
            ret.Add(p[0]);
            p.RemoveAt(0);
            while (p.Count > 1)
            {
                int index = GetMinIndex(p, ret[ret.Count - 1]);
                ret.Add(p[index]);
                p.RemoveAt(index);
            }
            
            return ret;
        }

        internal override List<Operator> CreateAppearanceOperators(Annotation.AppearanceContext context, Annotation baseAnnotation)
        {
            List<Operator> operators = new List<Operator>()
            {
                new GSave()
            };

            // The colour is converted once and used for both stroke and fill.
            var color = this.Color.ToRgb();
            operators.Add(new SetRGBColorStroke(color));
            operators.Add(new SetRGBColor(color));
            operators.Add(new SetLineWidth(1));
            // A single 1-unit line runs across the full width at mid-height, with the origin at
            // the lower-left of Rect.
            operators.Add(new MoveTo(0, Rect.Height / 2));
            operators.Add(new LineTo(Rect.Width, Rect.Height / 2));
            operators.Add(new Stroke());
            operators.Add(new GRestore());

            return operators;
        }
    }
}
