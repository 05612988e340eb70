/*
 * An open polyline whose points are stored as one flat array of x, y pairs. It emits one MoveTo
 * followed by LineTo operators, or two copies shifted 1 unit up and down when IsDoubled is set.
 * The points are written to XML as a single attribute and read back from it.
 */
using System.Collections.Generic;
using System.Xml;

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

		/// <summary>
		/// The constructor copies the values, so later changes to the caller's array do not affect
		/// the line. The PositionArray setter stores the array it is given without copying.
		/// </summary>
		public Line(float[] positionArray)
		{
			PositionArray = new float[positionArray.Length];
			for (int num = 0; num < positionArray.Length; num++)
			{
				PositionArray[num] = positionArray[num];
			}
		}

		internal override void AppendOperators(List<DraneZo.Operators.Operator> operators)
		{
			if (base.GraphInfo.IsDoubled)
			{
				operators.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1] + 1f));
				// The loop runs Length / 2 times with integer division, so an odd trailing value
				// is ignored. For [0,0,10,5], the doubled path is MoveTo(0,1), LineTo(10,6), then
				// MoveTo(0,-1), LineTo(10,4).
				for (int i = 1; i < PositionArray.Length / 2; i++)
				{
					operators.Add(new DraneZo.Operators.LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1] + 1f));
				}
				operators.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1] - 1f));
				for (int j = 1; j < PositionArray.Length / 2; j++)
				{
					operators.Add(new DraneZo.Operators.LineTo(PositionArray[j * 2], PositionArray[j * 2 + 1] - 1f));
				}
				return;
			}
			operators.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1]));
			for (int k = 1; k < PositionArray.Length / 2; k++)
			{
				operators.Add(new DraneZo.Operators.LineTo(PositionArray[k * 2], PositionArray[k * 2 + 1]));
			}
		}

		internal override DraneZo.Rectangle GetBounds()
		{
			// Uses the first point, the second x value, and the first y plus the text font size.
			// The array needs at least three values and Text must be set.
			return new DraneZo.Rectangle(PositionArray[0], PositionArray[1], PositionArray[2], PositionArray[1] + base.Text.TextState.FontSize, snapToInt: true);
		}

		internal override void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement(StringLookup.bjbg(391502705));
			writer.WriteAttributeString(StringLookup.bjbg(392098657), gwmc(PositionArray));
			base.WriteXml(writer);
			writer.WriteEndElement();
		}

		internal override void __nd4ccce1fb5587f4662935d76(XmlReader reader)
		{
			for (int num = 0; num < reader.AttributeCount; num++)
			{
				reader.MoveToAttribute(num);
				if (reader.Name == StringLookup.bjbg(392098657))
				{
					// Replaces the whole array from the attribute. Attributes with other names are
					// handled by the base reader, which runs afterwards.
					PositionArray = gwmd(reader.Value);
				}
			}
			base.__nd4ccce1fb5587f4662935d76(reader);
		}
	}
}
