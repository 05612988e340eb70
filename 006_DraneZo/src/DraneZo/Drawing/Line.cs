/*
 * Models a polyline stored as a flat array of x,y pairs. It emits a MoveTo to the first pair and a
 * LineTo for each later pair. In doubled mode it draws two copies, shifted one unit up and one
 * unit down. The whole array is stored in a single XML attribute.
 */
using System.Xml;
using System.Collections.Generic;

namespace DraneZo.Drawing
{
	public sealed class Line : Shape
	{
		private float[] positions;

		public float[] PositionArray
		{
			get
			{
				return positions;
			}
			set
			{
				positions = value;
			}
		}

		public Line(float[] positionArray)
		{
			// Copies the caller's array here, though the PositionArray setter later stores
			// whatever array it is given without copying.
			PositionArray = new float[positionArray.Length];
			for (int i = 0; i < positionArray.Length; i++)
			{
				PositionArray[i] = positionArray[i];
			}
		}

		public override bool CheckBounds(double containerWidth, double containerHeight)
		{
			// Checks each (x,y) pair and returns false at the first point out of bounds. An empty
			// array returns true.
			for (int i = 0; i < positions.Length; i += 2)
			{
				if (!Geometry3.IsInBounds(positions[i], positions[i + 1], containerWidth, containerHeight, true))
				{
					return false;
				}
			}
			return true;
		}

		internal override void AppendOperators(List<Operator> ops)
		{
			// For [0,0,10,5], doubled mode draws (0,1) to (10,6) and (0,-1) to (10,4).
			if (GraphInfo.IsDoubled)
			{
				ops.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1] + 1f));
				// Length/2 counts the pairs, and pair 0 was used by the MoveTo, so the loop starts
				// at 1.
				for (int i = 1; i < PositionArray.Length / 2; i++)
				{
					ops.Add(new DraneZo.Operators.LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1] + 1f));
				}
				ops.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1] - 1f));
				for (int j = 1; j < PositionArray.Length / 2; j++)
				{
					ops.Add(new DraneZo.Operators.LineTo(PositionArray[j * 2], PositionArray[j * 2 + 1] - 1f));
				}
			}
			else
			{
				ops.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1]));
				for (int k = 1; k < PositionArray.Length / 2; k++)
				{
					ops.Add(new DraneZo.Operators.LineTo(PositionArray[k * 2], PositionArray[k * 2 + 1]));
				}
			}
		}

		internal override DraneZo.Rectangle GetRectangle()
		{
			// The rectangle spans from the first x to the second point's x, and from the first y
			// up by the text's font size.
			return new DraneZo.Rectangle(PositionArray[0], PositionArray[1], PositionArray[2], PositionArray[1] + base.Text.TextState.FontSize, true);
		}

		internal override void WriteXml(XmlTextWriter documentWriter)
		{
			documentWriter.WriteStartElement(StringTable5.Lookup(-844767433));
			documentWriter.WriteAttributeString(StringTable5.Lookup(-844165442), JoinFloats(PositionArray));
			base.WriteXml(documentWriter);
			documentWriter.WriteEndElement();
		}

		internal override void ReadXml(XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				if (reader.Name == StringTable5.Lookup(-844165442))
				{
					PositionArray = SplitFloats(reader.Value);
				}
			}
			base.ReadXml(reader);
		}
	}
}
