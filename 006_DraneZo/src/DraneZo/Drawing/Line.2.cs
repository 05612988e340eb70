using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Line represents line shape
    /// </summary>
    public sealed class Line : Shape
    {
        /// <summary>
        /// Initializes a new instance of the Line class using specified array of positions of points through which line is drawn
        /// </summary>
        /// <param name="positionArray">Coordinates of points through which lines are drawn</param>
        public Line(float[] positionArray)
        {
            // Copies the values, so later changes to the caller's array do not affect this line.
            PositionArray = new float[positionArray.Length];

            for (int i = 0; i < positionArray.Length; i++)
            {
                PositionArray[i] = positionArray[i];
            }
        }

        /// <summary>
        /// Gets or sets coordinates of points through which line is drawn
        /// </summary>
        public float[] PositionArray { get; set; }

        /// <summary>
        /// Check if shape is in bounds of given box
        /// </summary>
        /// <param name="containerWidth">Box width</param>
        /// <param name="containerHeight">Box height</param>
        /// <returns>True, if shape is in bounds of given box</returns>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // The array holds x,y pairs. Its length must be even, or i + 1 runs past the end.
            for (var i = 0; i < PositionArray.Length; i += 2)
            {
                if (!BoundsChecker.IsPointIn(PositionArray[i], PositionArray[i + 1], containerWidth, containerHeight, true))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Prepare to process of attached lines shapes to graph content stream.
        /// </summary>
        /// <param name="operators">Set of define graph operators on page content stream</param>
        internal override void AppendOperators(List<Operator> operators)
        {
            // A doubled line draws the polyline twice, 1 unit above and 1 unit below. For example,
            // (0,10)-(50,10) gives lines at y 11 and y 9. At least one point (two entries) is
            // required.
            if (this.GraphInfo.IsDoubled)
            {
                operators.Add(new MoveTo(PositionArray[0], PositionArray[1] + 1));
                for (int i = 1; i < PositionArray.Length / 2; i++)
                {
                    operators.Add(new LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1] + 1));
                }

                operators.Add(new MoveTo(PositionArray[0], PositionArray[1] - 1));
                for (int i = 1; i < PositionArray.Length / 2; i++)
                {
                    operators.Add(new LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1] - 1));
                }
            }
            else
            {
                operators.Add(new MoveTo(PositionArray[0], PositionArray[1]));
                for (int i = 1; i < PositionArray.Length / 2; i++)
                {
                    operators.Add(new LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1]));
                }
            }
        }

        /// <summary>
        /// Get rectangle, which where oriented the content
        /// </summary>
        /// <returns>Area, which where occupied by content</returns>
        internal override DraneZo.Rectangle GetRectangle()
        {
            // Needs at least four entries. The area spans from the first point to the second x,
            // and is one font size tall. For example, [0,10,50,…] with size 12 gives
            // (0,10)-(50,22).
            return new DraneZo.Rectangle(PositionArray[0], PositionArray[1], PositionArray[2], PositionArray[1] + Text.TextState.FontSize, true);
        }

        /// <summary>
        /// Writes xml for current object
        /// </summary>
        /// <param name="writer">XmlWriter object</param>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Line");
            // The array is written as one attribute string and parsed back by StringToFloatArray.
            writer.WriteAttributeString("array", this.ToString(PositionArray));
            base.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Parses shape
        /// </summary>
        /// <param name="reader">xml read</param>
        internal override void ReadXml(XmlReader reader)
        {
            // Only "array" is read here. Other attributes are left to the base class.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "array":
                        {
                            PositionArray = this.StringToFloatArray(reader.Value);
                            break;
                        }
                }
            }

            base.ReadXml(reader);
        }
    }
}
