/*
 * A compound shape whose drawing is its child shapes' operators appended in list order, so the
 * children form one path. It passes the bounds check only when every child does, reports no
 * bounding rectangle, and writes its base data before the child elements.
 */
using System.Collections.Generic;

namespace DraneZo.Drawing
{
	public sealed class Path : Shape
	{
		private List<Shape> shapes = new List<Shape>();

		public List<Shape> Shapes
		{
			get
			{
				return shapes;
			}
		}

		/// <summary>
		/// Copies the array's elements into the list; the shapes themselves are shared with the
		/// caller.
		/// </summary>
		public Path(Shape[] shapes)
		{
			foreach (Shape item in shapes)
			{
				this.shapes.Add(item);
			}
		}

		public Path()
		{
		}

		internal override void AppendOperators(List<Operator> operators)
		{
			foreach (Shape shape in Shapes)
			{
				shape.AppendOperators(operators);
			}
		}

		internal override DraneZo.Rectangle GetBoundingRectangle()
		{
			return null;
		}

		internal override void WriteXml(System.Xml.XmlTextWriter writer)
		{
			writer.WriteStartElement(StringTable.amnu(-293420762));
			base.WriteXml(writer);
			foreach (Shape shape in Shapes)
			{
				shape.WriteXml(writer);
			}
			writer.WriteEndElement();
		}

		internal override void ReadXml(System.Xml.XmlReader reader)
		{
			bool flag = false;
			// A GraphInfo element is read into the existing GraphInfo and leaves flag false; a
			// child shape sets flag so the loop does not call Read again. The first end tag stops
			// reading.
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
				case System.Xml.XmlNodeType.Element:
					if (reader.Name == StringTable.amnu(-292738258))
					{
						GraphInfo.ReadXml(reader);
						break;
					}
					Shape shape = HyperlinkAnnotator.fbbm(reader.Name);
					shape.ReadXml(reader);
					Shapes.Add(shape);
					flag = true;
					break;
				case System.Xml.XmlNodeType.EndElement:
					return;
				}
			}
		}

		/// <summary>
		/// A Path with no shapes passes.
		/// </summary>
		public override bool CheckBounds(double containerWidth, double containerHeight)
		{
			foreach (Shape item in shapes)
			{
				if (!item.CheckBounds(containerWidth, containerHeight))
				{
					return false;
				}
			}
			return true;
		}
	}
}
