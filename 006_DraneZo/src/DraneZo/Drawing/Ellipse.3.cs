/*
 * Describes an axis-aligned ellipse by the lower-left corner and size of its bounding box, and
 * turns it into four cubic Bézier curves appended to a shared operator list. CheckBounds tests
 * only the four points where the ellipse touches that box, and ToPdfRectangle returns the box
 * itself. WriteXml and ReadXml round-trip the four numbers as invariant-culture attributes and
 * then pass control to the base Shape.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using DraneZo.Operators;
using System;

namespace DraneZo.Drawing
{
    public sealed class Ellipse : Shape
    {
        private double _left;
        private double _bottom;
        private double _width;
        private double _height;
        public Ellipse(double left, double bottom,
                            double width, double height)
        {
            _left = left;
            _bottom = bottom;
            _width = width;
            _height = height;
        }
        public double Left
        {
            set
            {
                _left = value;
            }
            get
            {
                return _left;
            }
        }
        public double Bottom
        {
            set
            {
                _bottom = value;
            }
            get
            {
                return _bottom;
            }
        }
        public double Width
        {
            set
            {
                _width = value;
            }
            get
            {
                return _width;
            }
        }
        public double Height
        {
            set
            {
                _height = value;
            }
            get
            {
                return _height;
            }
        }
        /// <summary>
        /// These four points are the ellipse's extreme points on each axis: the left, top, right
        /// and bottom midpoints of its box. Example: left 10, bottom 20, width 40, height 30 tests
        /// (10,35), (30,50), (50,35) and (30,20). The first failure stops the chain.
        /// </summary>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            return (BoundsChecker.IsInBounds(_left, _bottom + _height / 2,
                containerWidth, containerHeight, true) && BoundsChecker.IsInBounds(_left + _width / 2, _bottom + _height,
                containerWidth, containerHeight, true) && BoundsChecker.IsInBounds(_left + _width, _bottom + _height / 2,
                containerWidth, containerHeight, true) && BoundsChecker.IsInBounds(_left + _width / 2, _bottom,
                containerWidth, containerHeight, true));
        }
        internal override void AppendOperators(List<Operator> operators)
        {
            double centerY, centerX;
            double x0 = _left;
            double y0 = _bottom;
            // 0.5522847498 is the standard factor for placing cubic Bézier control points so that
            // each curve closely follows a quarter circle. Scaling it by each half-axis stretches
            // that to an ellipse. With width 40, kappaX is about 11.05.
            double kappaX = _width / 2 * 0.5522847498;
            double kappaY = _height / 2 * 0.5522847498;
            double x1 = x0 + _width;
            double y1 = y0 + _height;
            centerX = x0 + _width / 2;
            centerY = y0 + _height / 2;

            // The path starts at the left midpoint and runs through the bottom, right and top
            // midpoints back to it. Each control point sits kappa along the tangent from its end
            // point, so adjacent curves join smoothly.
            operators.Add(new MoveTo(x0, centerY));

            operators.Add(new CurveTo(x0, centerY - kappaY, centerX - kappaX, y0, centerX, y0));
            operators.Add(new CurveTo(centerX + kappaX, y0, x1, centerY - kappaY, x1, centerY));
            operators.Add(new CurveTo(x1, centerY + kappaY, centerX + kappaX, y1, centerX, y1));
            operators.Add(new CurveTo(centerX - kappaX, y1, x0, centerY + kappaY, x0, centerY));
        }

        internal override DraneZo.Rectangle ToPdfRectangle()
        {
            return new DraneZo.Rectangle(
                _left, _bottom,
                _left + _width, _bottom + _height, true);
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable2.Get(734284474));
            // Zero values are skipped. When such an element is read back, the missing attribute
            // leaves that property at whatever value the object already holds.
            if (Left != 0)
            {
                writer.WriteAttributeString(StringTable2.Get(734290674), Left.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Bottom != 0)
            {
                writer.WriteAttributeString(StringTable2.Get(734293812), Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Width != 0)
            {
                writer.WriteAttributeString(StringTable2.Get(734849716), Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Height != 0)
            {
                writer.WriteAttributeString(StringTable2.Get(734852500), Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            base.WriteXml(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// A value that does not parse with the invariant culture was stored by an older version
        /// in the current culture.
        /// </summary>
        private static double ParseNumber(string value)
        {
            double result;
            return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Attributes are matched by name in any order. Names not listed are ignored, and
            // base.ReadXml runs once after the loop.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case string name when name == StringTable2.Get(734290674):
                        Left = ParseNumber(reader.Value);
                        break;
                    case string name when name == StringTable2.Get(734293812):
                        Bottom = ParseNumber(reader.Value);
                        break;
                    case string name when name == StringTable2.Get(734849716):
                        Width = ParseNumber(reader.Value);
                        break;
                    case string name when name == StringTable2.Get(734852500):
                        Height = ParseNumber(reader.Value);
                        break;
                }
            }

            base.ReadXml(reader);
        }
    }
}
