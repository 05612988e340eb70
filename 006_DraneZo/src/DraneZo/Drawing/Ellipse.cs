/*
 * Models an axis-aligned ellipse as a bounding box given by its lower-left corner, width and
 * height. It emits the outline as four cubic Bézier curves, one per quarter. CheckBounds tests the
 * ellipse's four extreme points against a container. The four box values round-trip through XML
 * attributes: WriteXml omits zero values, and ReadXml leaves a property unchanged when its
 * attribute is absent.
 */
using System;
using System.Xml;
using System.Collections.Generic;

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
				return left;
			}
			set
			{
				left = value;
			}
		}

		public double Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				bottom = value;
			}
		}

		public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		public double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public Ellipse(double left, double bottom, double width, double height)
		{
			this.left = left;
			this.bottom = bottom;
			this.width = width;
			this.height = height;
		}

		public override bool CheckBounds(double containerWidth, double containerHeight)
		{
			// Tests the four points where the ellipse touches its box: the left, top and right
			// edge midpoints here, then the bottom midpoint on the return line. Corners are never
			// tested. For left 10, bottom 20, width 40 and height 30, the points are (10,35),
			// (30,50), (50,35) and (30,20).
			if (Geometry3.IsInBounds(left, bottom + height / 2.0, containerWidth, containerHeight, true) && Geometry3.IsInBounds(left + width / 2.0, bottom + height, containerWidth, containerHeight, true) && Geometry3.IsInBounds(left + width, bottom + height / 2.0, containerWidth, containerHeight, true))
			{
				return Geometry3.IsInBounds(left + width / 2.0, bottom, containerWidth, containerHeight, true);
			}
			return false;
		}

		internal override void AppendOperators(List<Operator> ops)
		{
			double minX = left;
			double minY = bottom;
			// 0.5522847498 is the usual cubic Bézier control-point factor for a quarter ellipse,
			// applied to each semi-axis. Width 40 gives a semi-axis of 20 and kappaX ≈ 11.05.
			double kappaX = width / 2.0 * 0.5522847498;
			double kappaY = height / 2.0 * 0.5522847498;
			double maxX = minX + width;
			double maxY = minY + height;
			double centerX = minX + width / 2.0;
			double centerY = minY + height / 2.0;
			// Starts at the left midpoint and runs through the bottom, right and top midpoints
			// back to the start. Each curve ends where the next one begins, so the outline comes
			// back to where it started without a closing operator.
			ops.Add(new DraneZo.Operators.MoveTo(minX, centerY));
			ops.Add(new DraneZo.Operators.CurveTo(minX, centerY - kappaY, centerX - kappaX, minY, centerX, minY));
			ops.Add(new DraneZo.Operators.CurveTo(centerX + kappaX, minY, maxX, centerY - kappaY, maxX, centerY));
			ops.Add(new DraneZo.Operators.CurveTo(maxX, centerY + kappaY, centerX + kappaX, maxY, centerX, maxY));
			ops.Add(new DraneZo.Operators.CurveTo(centerX - kappaX, maxY, minX, centerY + kappaY, minX, centerY));
		}

		internal override DraneZo.Rectangle GetRectangle()
		{
			return new DraneZo.Rectangle(left, bottom, left + width, bottom + height, true);
		}

		internal override void WriteXml(XmlTextWriter documentWriter)
		{
			double value = default(double);
			// Attributes must be written before base.WriteXml adds any shared shape content,
			// because an XML writer cannot add attributes to an element once content has been
			// written.
			documentWriter.WriteStartElement(StringTable5.Lookup(-844165302));
			if (Left != 0.0)
			{
				value = Left;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844174610), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Bottom != 0.0)
			{
				value = Bottom;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844175305), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Width != 0.0)
			{
				value = Width;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844737428), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Height != 0.0)
			{
				value = Height;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844739764), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			base.WriteXml(documentWriter);
			documentWriter.WriteEndElement();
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
			// Matches each attribute by name and sets the matching property. Unknown attribute
			// names are skipped here, and the rest of the element is left to the base reader.
			int attributeCount = reader.AttributeCount;
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				string name = reader.Name;
				if (name == StringTable5.Lookup(-844174610))
				{
					Left = ParseNumber(reader.Value);
				}
				else if (name == StringTable5.Lookup(-844175305))
				{
					Bottom = ParseNumber(reader.Value);
				}
				else if (name == StringTable5.Lookup(-844737428))
				{
					Width = ParseNumber(reader.Value);
				}
				else if (name == StringTable5.Lookup(-844739764))
				{
					Height = ParseNumber(reader.Value);
				}
			}
			base.ReadXml(reader);
		}
	}
}
