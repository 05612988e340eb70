/*
 * A shape made of other shapes. Its operators are each child's operators appended in list order,
 * and its XML element nests the children after the base content.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Drawing
{
	public sealed class Path : Shape
	{
		private List<Shape> shapes = new List<Shape>();

		public List<Shape> Shapes => shapes;

		/// <summary>
		/// Copies the array's elements into the path's own list, but the shape objects themselves
		/// are shared with the caller.
		/// </summary>
		public Path(Shape[] shapes)
		{
			foreach (var item in shapes)
			{
				this.shapes.Add(item);
			}
		}

		public Path()
		{
		}

		internal override void AppendOperators(List<DraneZo.Operators.Operator> operators)
		{
			foreach (Shape shape in Shapes)
			{
				shape.AppendOperators(operators);
			}
		}

		internal override DraneZo.Rectangle GetBounds()
		{
			// A path reports no bounds, so callers must handle null.
			return null;
		}

		internal override void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement(StringLookup.bjbg(391185039));
			base.WriteXml(writer);
			foreach (Shape shape in Shapes)
			{
				shape.WriteXml(writer);
			}
			writer.WriteEndElement();
		}

		internal override void __nd4ccce1fb5587f4662935d76(XmlReader reader)
		{
			bool flag = false;
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
				case XmlNodeType.EndElement:
					return;
				case XmlNodeType.Element:
					// A graph-info element updates the inherited GraphInfo. Every other element
					// becomes a child shape, after which flag re-examines the current node instead
					// of reading past it.
					if (reader.Name == StringLookup.bjbg(392098695))
					{
						base.GraphInfo.gyot(reader);
						break;
					}
					Shape shape = bty.apjk(reader.Name);
					shape.__nd4ccce1fb5587f4662935d76(reader);
					Shapes.Add(shape);
					flag = true;
					break;
				}
			}
		}
	}
}
