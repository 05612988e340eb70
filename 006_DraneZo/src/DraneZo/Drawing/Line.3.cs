/*
 * A polyline stored as a flat float array of x, y pairs, [x0, y0, x1, y1, ...]. Bounds checking,
 * drawing and XML all walk that array, so it must hold an even number of values; CheckBounds reads
 * index i + 1 for each even i, and GetBoundingRectangle reads the first three values.
 */
namespace DraneZo.Drawing
{
	public sealed class Line : Shape
	{
		private float[] positionArray;

		public float[] PositionArray
		{
			get
			{
				return positionArray;
			}
			set
			{
				positionArray = value;
			}
		}

		public Line(float[] positionArray)
		{
			// The constructor copies the caller's array, while the PositionArray setter keeps the
			// array it is given.
			PositionArray = new float[positionArray.Length];
			for (int i = 0; i < positionArray.Length; i++)
			{
				PositionArray[i] = positionArray[i];
			}
		}

		public override bool CheckBounds(double containerWidth, double containerHeight)
		{
			// Each x, y pair goes to BoundsChecker.bhgf; the first one that fails returns false.
			for (int i = 0; i < positionArray.Length; i += 2)
			{
				if (!BoundsChecker.bhgf(positionArray[i], positionArray[i + 1], containerWidth, containerHeight, true))
				{
					return false;
				}
			}
			return true;
		}

		internal override void AppendOperators(System.Collections.Generic.List<Operator> operators)
		{
			// A doubled line is drawn as two subpaths shifted 1 unit up and 1 unit down:
			// [0,0,100,0] gives lines at y = 1 and y = −1. Length / 2 counts whole points, so a
			// trailing unpaired value is not drawn.
			if (base.GraphInfo.IsDoubled)
			{
				operators.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1] + 1f));
				for (int i = 1; i < PositionArray.Length / 2; i++)
				{
					operators.Add(new DraneZo.Operators.LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1] + 1f));
				}
				operators.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1] - 1f));
				for (int j = 1; j < PositionArray.Length / 2; j++)
				{
					operators.Add(new DraneZo.Operators.LineTo(PositionArray[j * 2], PositionArray[j * 2 + 1] - 1f));
				}
			}
			else
			{
				operators.Add(new DraneZo.Operators.MoveTo(PositionArray[0], PositionArray[1]));
				for (int k = 1; k < PositionArray.Length / 2; k++)
				{
					operators.Add(new DraneZo.Operators.LineTo(PositionArray[k * 2], PositionArray[k * 2 + 1]));
				}
			}
		}

		internal override DraneZo.Rectangle GetBoundingRectangle()
		{
			// The rectangle spans from the first point to the second point's x, and its height
			// comes from Text.TextState.FontSize rather than from the points.
			return new DraneZo.Rectangle(PositionArray[0], PositionArray[1], PositionArray[2], PositionArray[1] + Text.TextState.FontSize, true);
		}

		internal override void WriteXml(System.Xml.XmlTextWriter writer)
		{
			writer.WriteStartElement(StringTable.amnu(-293207349));
			// The whole array is held in one attribute, written by hcgq and read back by hcgr.
			writer.WriteAttributeString(StringTable.amnu(-292738292), hcgq(PositionArray));
			base.WriteXml(writer);
			writer.WriteEndElement();
		}

		internal override void ReadXml(System.Xml.XmlReader reader)
		{
			for (int count = reader.AttributeCount, j = 0; j < count; j++)
			{
				reader.MoveToAttribute(j);
				if (reader.Name == StringTable.amnu(-292738292))
				{
					PositionArray = hcgr(reader.Value);
				}
			}
			base.ReadXml(reader);
		}
	}
}
