/*
 * Draws an open polyline from a flat array of alternating x and y values. When GraphInfo.IsDoubled
 * is set, it draws two copies instead, offset one unit up and one unit down. Bounds checking tests
 * each vertex, and the array round-trips through a single XML attribute.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    public sealed class Line : Shape
    {
        private float[] _positionArray;

        public Line(float[] positionArray)
        {
            // The constructor copies the caller's array, so later changes to it do not move the
            // line; the PositionArray setter, by contrast, stores the given array itself. A null
            // argument throws.
            PositionArray = new float[positionArray.Length];

            for (int i = 0; i < positionArray.Length; i++)
            {
                PositionArray[i] = positionArray[i];
            }


        }
        public float[] PositionArray
        {
            set
            {
                _positionArray = value;
            }
            get
            {
                return _positionArray;
            }
        }
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // The array is read as x,y pairs. An odd length makes the last i + 1 index fall past
            // the end and throw.
            for (int i = 0; i < _positionArray.Length; i += 2)
            {
                if (!BoundsChecker.IsInBounds(_positionArray[i], _positionArray[i + 1], containerWidth, containerHeight, true))
                {
                    return false;
                }
            }
            return true;
        }
        internal override void AppendOperators(List<Operator> operators)
        {
            // Example: points (0,0) and (10,5) give one stroke from (0,1) to (10,6) and another
            // from (0,-1) to (10,4). An odd trailing value is ignored, and an empty array throws
            // on PositionArray[0].
            if (GraphInfo.IsDoubled)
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

        internal override DraneZo.Rectangle ToPdfRectangle()
        {
            // Uses the first x, the first y and the second x, so at least three values are needed.
            // The height comes from the font size, not from the points.
            return new DraneZo.Rectangle(PositionArray[0], PositionArray[1], PositionArray[2], PositionArray[1] + Text.TextState.FontSize, true);
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable2.Get(735011498));
            writer.WriteAttributeString(StringTable2.Get(734284422), JoinFloats(PositionArray));
            base.WriteXml(writer);
            writer.WriteEndElement();
        }

        internal override void ReadXml(XmlReader reader)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                if (reader.Name == StringTable2.Get(734284422))
                {
                    PositionArray = SplitFloats(reader.Value);
                }
            }
            base.ReadXml(reader);
        }

    }
}
