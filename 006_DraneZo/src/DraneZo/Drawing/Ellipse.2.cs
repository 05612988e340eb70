/*
 * An axis-aligned ellipse given by its bounding box (left, bottom, width, height), which becomes
 * four cubic Bézier curves, checks its extent against a container and round-trips through XML.
 * CheckBounds, AppendOperators and GetBoundingRectangle all work from the same four fields, so
 * changing one property changes all three results. WriteXml and ReadXml use the same four
 * StringTable attribute names, and both hand the shared shape data to the base class after their
 * own attributes.
 */
namespace DraneZo.Drawing
{
    public sealed class Ellipse : Shape
    {
        private double left;

        private double bottom;

        private double width;

        private double height;

        public double Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }

        public double Bottom
        {
            get
            {
                return this.bottom;
            }
            set
            {
                this.bottom = value;
            }
        }

        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        /// <summary>
        /// Values are stored as given, with no check for a negative width or height.
        /// </summary>
        public Ellipse(double left, double bottom, double width, double height)
        {
            this.left = left;
            this.bottom = bottom;
            this.width = width;
            this.height = height;
        }

        private static double ParseCoordinate(string value)
        {
            double result;
            if (double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return System.Convert.ToDouble(value);
        }

        /// <summary>
        /// Tests the midpoints of the four sides, not the corners: for left 10, bottom 20, width
        /// 100 and height 50 the points are (10,45), (60,70), (110,45) and (60,20). The first point
        /// that fails BoundsChecker.bhgf ends the check with false.
        /// </summary>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            if (!BoundsChecker.bhgf(this.left, this.bottom + this.height / 2.0, containerWidth, containerHeight, true) || !BoundsChecker.bhgf(this.left + this.width / 2.0, this.bottom + this.height, containerWidth, containerHeight, true) || !BoundsChecker.bhgf(this.left + this.width, this.bottom + this.height / 2.0, containerWidth, containerHeight, true))
            {
                return false;
            }
            return BoundsChecker.bhgf(this.left + this.width / 2.0, this.bottom, containerWidth, containerHeight, true);
        }

        internal override void AppendOperators(System.Collections.Generic.List<Operator> operators)
        {
            double left = this.left;
            double bottom = this.bottom;
            // 0.5522847498 is the usual factor 4(√2−1)/3 that lets one cubic Bézier follow a
            // quarter ellipse; with width 100 the horizontal handle length is 50 × 0.5523 ≈ 27.6.
            double controlX = this.width / 2.0 * 0.5522847498;
            double controlY = this.height / 2.0 * 0.5522847498;
            double right = left + this.width;
            double top = bottom + this.height;
            double centerX = left + this.width / 2.0;
            double centerY = bottom + this.height / 2.0;
            // The path starts at the middle of the left side and runs through the bottom, right
            // and top midpoints back to the start, one curve per quarter; no close operator is
            // added here.
            operators.Add(new DraneZo.Operators.MoveTo(left, centerY));
            operators.Add(new DraneZo.Operators.CurveTo(left, centerY - controlY, centerX - controlX, bottom, centerX, bottom));
            operators.Add(new DraneZo.Operators.CurveTo(centerX + controlX, bottom, right, centerY - controlY, right, centerY));
            operators.Add(new DraneZo.Operators.CurveTo(right, centerY + controlY, centerX + controlX, top, centerX, top));
            operators.Add(new DraneZo.Operators.CurveTo(centerX - controlX, top, left, centerY + controlY, left, centerY));
        }

        internal override DraneZo.Rectangle GetBoundingRectangle()
        {
            return new DraneZo.Rectangle(this.left, this.bottom, this.left + this.width, this.bottom + this.height, true);
        }

        internal override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            // Attributes equal to zero are skipped, so an ellipse at the origin writes no Left or
            // Bottom.
            writer.WriteStartElement(StringTable.amnu(-292738280));
            if (this.Left != 0.0)
            {
                writer.WriteAttributeString(StringTable.amnu(-292735298), this.Left.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Bottom != 0.0)
            {
                writer.WriteAttributeString(StringTable.amnu(-292735883), this.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Width != 0.0)
            {
                writer.WriteAttributeString(StringTable.amnu(-293239802), this.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Height != 0.0)
            {
                writer.WriteAttributeString(StringTable.amnu(-293233946), this.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            base.WriteXml(writer);
            writer.WriteEndElement();
        }

        internal override void ReadXml(System.Xml.XmlReader reader)
        {
            // Unrecognised attribute names are ignored, and an absent attribute leaves the value
            // the object already had.
            for (int count = reader.AttributeCount, i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == StringTable.amnu(-292735298))
                {
                    this.Left = ParseCoordinate(reader.Value);
                    continue;
                }

                if (name == StringTable.amnu(-292735883))
                {
                    this.Bottom = ParseCoordinate(reader.Value);
                    continue;
                }

                if (name == StringTable.amnu(-293239802))
                {
                    this.Width = ParseCoordinate(reader.Value);
                    continue;
                }

                if (name == StringTable.amnu(-293233946))
                {
                    this.Height = ParseCoordinate(reader.Value);
                }
            }

            // base.ReadXml runs with the reader still on the last attribute visited, or on the
            // element when it has no attributes.
            base.ReadXml(reader);
        }
    }
}
