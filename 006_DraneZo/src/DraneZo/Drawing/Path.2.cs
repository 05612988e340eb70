/*
 * Models a composite shape made only of child shapes. Its operators are the children's operators
 * appended in list order. CheckBounds passes only when every child passes. In XML, the children
 * are nested after the base shape content.
 */
using System.Xml;
using System.Collections.Generic;

namespace DraneZo.Drawing
{
	public sealed class Path : Shape
	{
		private List<Shape> shapes = new List<Shape>();

		public List<Shape> Shapes => shapes;

		/// <summary>
		/// Copies the array's elements into the path's own list, so changing the array later has no
		/// effect, but the Shape objects themselves are shared.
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

		internal override void AppendOperators(List<Operator> ops)
		{
			foreach (Shape shape in Shapes)
			{
				shape.AppendOperators(ops);
			}
		}

		internal override DraneZo.Rectangle GetRectangle()
		{
			// A path reports no rectangle, so callers receive null.
			return null;
		}

		internal override void WriteXml(XmlTextWriter documentWriter)
		{
			documentWriter.WriteStartElement(StringTable5.Lookup(-845079899));
			base.WriteXml(documentWriter);
			foreach (Shape shape in Shapes)
			{
				shape.WriteXml(documentWriter);
			}
			documentWriter.WriteEndElement();
		}

		internal override void ReadXml(XmlReader reader)
		{
			// Reads child elements until the first end tag, without reading attributes or calling
			// base.ReadXml. A GraphInfo element fills the inherited GraphInfo, and any other
			// element becomes a shape through the factory. After a shape, the flag makes the loop
			// examine the current node instead of reading on.
			bool flag = false;
			while (flag || reader.Read())
			{
				flag = false;
				if (reader.NodeType != XmlNodeType.Element)
				{
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						break;
					}
					continue;
				}
				if (reader.Name == StringTable5.Lookup(-844165284))
				{
					GraphInfo.ReadXml(reader);
					continue;
				}
				Shape shape = BaseParagraphFactory.CreateShape(reader.Name);
				shape.ReadXml(reader);
				Shapes.Add(shape);
				flag = true;
			}
		}

		public override bool CheckBounds(double containerWidth, double containerHeight)
		{
			// An empty path passes the check.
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
