/*
 * Models a flow paragraph that acts as a fixed-size drawing canvas holding shapes, an optional
 * title, an optional border and GraphInfo transforms. Draw first decides whether the graph can go
 * on the current page. It then writes a save, the transforms, each shape, the border and a restore
 * into the content list, and advances the flow position. Setting Left or Top marks the graph as
 * explicitly placed. That placement overrides the flow coordinates in Draw and keeps the attribute
 * in XML even when its value is zero. WriteXml and ReadXml round-trip the attributes and the child
 * elements.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.Drawing
{
	public sealed class Graph : BaseParagraph
	{
		private double height;

		/// <summary>
		/// Only the width/height constructors pass a size to this list, and the Width and Height
		/// setters never update it.
		/// </summary>
		private BoundsCheckableList<Shape> shapes = new BoundsCheckableList<Shape>();

		private TextFragment title;

		private BorderInfo border;

		/// <summary>
		/// When true, Draw moves the flow position past the graph. When false, the next paragraph
		/// starts where this one began.
		/// </summary>
		private bool changePosition = true;

		private double left;

		private double top;

		private double width;

		/// <summary>
		/// Set to true by the Left setter even when the value is 0, which is how an explicit
		/// position of zero is told apart from no position.
		/// </summary>
		private bool leftPositioned;

		private bool topPositioned;

		public GraphInfo GraphInfo
		{
			get
			{
				return graphInfo;
			}
			set
			{
				graphInfo = value;
			}
		}

		private GraphInfo graphInfo = new GraphInfo();

		public BorderInfo Border
		{
			get
			{
				return border;
			}
			set
			{
				border = value;
			}
		}

		public bool IsChangePosition
		{
			get
			{
				return changePosition;
			}
			set
			{
				changePosition = value;
			}
		}

		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
				SetLeftPositioned(true);
			}
		}

		public double Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
				SetTopPositioned(true);
			}
		}

		public BoundsCheckableList<Shape> Shapes
		{
			get
			{
				return shapes;
			}
			set
			{
				shapes = value;
			}
		}

		public TextFragment Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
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

		internal Graph()
		{
		}

		public Graph(double width, double height)
		{
			this.width = width;
			this.height = height;
			shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
		}

		[Obsolete("Constructor is deprecated. Please use constructor with double instead")]
		public Graph(float width, float height)
		{
			// Stores the float size as doubles and otherwise does the same as the double
			// constructor.
			this.width = width;
			this.height = height;
			shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
		}

		internal bool IsLeftPositioned()
		{
			return leftPositioned;
		}

		internal void SetLeftPositioned(bool value)
		{
			leftPositioned = value;
		}

		internal bool IsTopPositioned()
		{
			return topPositioned;
		}

		internal void SetTopPositioned(bool value)
		{
			topPositioned = value;
		}

		public override object Clone()
		{
			// Built with the internal constructor, so the copy's shape list gets no size. Title,
			// Border and GraphInfo are cloned, but the same Shape instances are added, so editing
			// a shape changes both graphs.
			Graph graph = new Graph();
			if (Title != null)
			{
				graph.Title = Title.Clone() as TextFragment;
			}
			if (Border != null)
			{
				graph.Border = Border.Clone() as BorderInfo;
			}
			if (GraphInfo != null)
			{
				graph.GraphInfo = GraphInfo.Clone() as GraphInfo;
			}
			graph.Width = Width;
			graph.Left = Left;
			graph.Top = Top;
			// These lines must follow the Left and Top setters above, because each setter marks
			// the copy as positioned; this restores the original flags.
			graph.SetLeftPositioned(IsLeftPositioned());
			graph.SetTopPositioned(IsTopPositioned());
			graph.IsInLineParagraph = IsInLineParagraph;
			graph.IsChangePosition = IsChangePosition;
			graph.Height = Height;
			foreach (Shape shape in Shapes)
			{
				graph.Shapes.Add(shape);
			}
			return graph;
		}

		internal bool Draw(ref double page_x, ref double page_y, bool isFirst, List<Operator> content, Page page)
		{
			// Refuses the page only when the graph runs below the bottom margin yet would fit on
			// an empty page; a graph taller than the usable height is drawn anyway. On an 842 page
			// with margins of 72, height 100 at page_y 150 is refused (50 < 72, 100 < 698). A
			// graph whose explicit Top places it above the bottom margin is never refused.
			bool fitsAtTop = IsTopPositioned() && page.Rect.Height - Top - page.PageInfo.Margin.Top - Height >= page.PageInfo.Margin.Bottom;
			if (!fitsAtTop && page_y - Height < page.PageInfo.Margin.Bottom && Height < page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top)
			{
				return false;
			}
			// Paired with the final GRestore, so that the translation and the GraphInfo transforms
			// do not affect later page content.
			content.Add(new DraneZo.Operators.GSave());
			if (IsLeftPositioned())
			{
				// Explicit positions are measured from the margins, with Top measured down from
				// the top margin. On an 842-high page with a top margin of 72, a Top of 100 gives
				// page_y 670. Both values are written back to the caller.
				page_x = Left + page.PageInfo.Margin.Left;
			}
			if (IsTopPositioned())
			{
				page_y = page.Rect.Height - Top - page.PageInfo.Margin.Top;
			}
			// Moves the origin to the graph's lower-left corner. Rotation, skew and scaling follow
			// in that order about this corner, and their degrees are converted to radians, so 90
			// becomes π/2.
			content.Add(new DraneZo.Operators.ConcatenateMatrix(new Matrix(1.0, 0.0, 0.0, 1.0, page_x, page_y - Height)));
			if (GraphInfo.RotationAngle != 0.0)
			{
				content.Add(new DraneZo.Operators.ConcatenateMatrix(Matrix.Rotation(GraphInfo.RotationAngle * Math.PI / 180.0)));
			}
			if (GraphInfo.SkewAngleX != 0.0 || GraphInfo.SkewAngleY != 0.0)
			{
				content.Add(new DraneZo.Operators.ConcatenateMatrix(Matrix.Skew(GraphInfo.SkewAngleX * Math.PI / 180.0, GraphInfo.SkewAngleY * Math.PI / 180.0)));
			}
			if (GraphInfo.ScalingRateX != 1.0 || GraphInfo.ScalingRateY != 1.0)
			{
				content.Add(new DraneZo.Operators.ConcatenateMatrix(Matrix.CreateScaling(GraphInfo.ScalingRateX, GraphInfo.ScalingRateY)));
			}
			foreach (Shape shape in Shapes)
			{
				content.Add(new DraneZo.Operators.GSave());
				// Each shape is wrapped in its own save and restore so that its graphics state
				// does not carry into the next shape. The graph's corner is passed as the offset.
				shape.Render(content, page, page_x, page_y - Height);
				content.Add(new DraneZo.Operators.GRestore());
			}
			if (Title != null)
			{
				// A title only lowers page_y by one unit before the bounds are registered and the
				// position is advanced.
				page_y -= 1.0;
			}
			if (border != null)
			{
				// Uses local coordinates from (0,0) to (width,height), because the matrix above
				// already moved the origin to the graph's corner.
				Table.DrawBorder(border, new Point(0.0, 0.0), new Point(width, height), content, BorderCornerStyle.None);
			}
			// Registered in page coordinates, from the top-left corner (page_x, page_y) to the
			// bottom-right corner.
			RegisterBounds(page, new DraneZo.Rectangle(page_x, page_y, page_x + width, page_y - height, true));
			if (changePosition)
			{
				AdvancePosition(ref page_x, ref page_y, page_x + width, page_y - Height, isFirst);
			}
			content.Add(new DraneZo.Operators.GRestore());
			return true;
		}

		internal override void WriteXml(XmlTextWriter documentWriter)
		{
			double value = default(double);
			// Left and Top are written when nonzero or explicitly positioned, so a graph placed at
			// 0 is read back as placed, since reading goes through the setters. Width and Height
			// are omitted at zero. Children follow in this order: border, GraphInfo when not
			// default, title, then shapes.
			documentWriter.WriteStartElement(StringTable5.Lookup(-844187584));
			if (Left != 0.0 || IsLeftPositioned())
			{
				value = Left;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844174610), value.ToString(CultureInfo.InvariantCulture));
			}
			if (Top != 0.0 || IsTopPositioned())
			{
				value = Top;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844186389), value.ToString(CultureInfo.InvariantCulture));
			}
			if (Width != 0.0)
			{
				value = Width;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844737428), value.ToString(CultureInfo.InvariantCulture));
			}
			if (Height != 0.0)
			{
				value = Height;
				documentWriter.WriteAttributeString(StringTable5.Lookup(-844739764), value.ToString(CultureInfo.InvariantCulture));
			}
			if (Border != null)
			{
				documentWriter.WriteStartElement(StringTable5.Lookup(-844740035));
				Border.WriteXml(documentWriter);
				documentWriter.WriteEndElement();
			}
			if (!GraphInfo.IsDefault())
			{
				documentWriter.WriteStartElement(StringTable5.Lookup(-844165284));
				GraphInfo.WriteXml(documentWriter);
				documentWriter.WriteEndElement();
			}
			if (Title != null)
			{
				documentWriter.WriteStartElement(StringTable5.Lookup(-844739652));
				Title.WriteXml(documentWriter);
				documentWriter.WriteEndElement();
			}
			foreach (Shape shape in shapes)
			{
				shape.WriteXml(documentWriter);
			}
			documentWriter.WriteEndElement();
		}

		/// <summary>
		/// Numbers are written with the invariant culture; a value that does not parse that way
		/// was stored by an older version in the current culture.
		/// </summary>
		private static double ParseNumber(string value)
		{
			double result;
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
		}

		internal override void ReadXml(XmlReader reader)
		{
			// Known attributes go through the setters. Each unknown attribute is handed to
			// base.ReadXml while the reader sits on it.
			int attributeCount = reader.AttributeCount;
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				string name = reader.Name;
				if (name == StringTable5.Lookup(-844174610))
				{
					Left = ParseNumber(reader.Value);
				}
				else if (name == StringTable5.Lookup(-844186389))
				{
					Top = ParseNumber(reader.Value);
				}
				else if (name == StringTable5.Lookup(-844737428))
				{
					Width = ParseNumber(reader.Value);
				}
				else if (name == StringTable5.Lookup(-844739764))
				{
					Height = ParseNumber(reader.Value);
				}
				else
				{
					base.ReadXml(reader);
				}
			}
			// Returns the reader to the element, because IsEmptyElement is valid only there and an
			// empty element has no children to read.
			reader.MoveToElement();
			if (reader.IsEmptyElement)
			{
				return;
			}
			// After a title, border or GraphInfo child, the flag makes the loop examine the
			// reader's current node instead of reading past it. After a shape the loop reads on
			// normally.
			bool flag = false;
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
				{
					string name = reader.Name;
					if (name == StringTable5.Lookup(-844739652))
					{
						Title = new TextFragment();
						Title.ReadContent(reader);
						flag = true;
					}
					else if (name == StringTable5.Lookup(-844740035))
					{
						Border = new BorderInfo();
						Border.ReadXml(reader);
						flag = true;
					}
					else if (name == StringTable5.Lookup(-844165284))
					{
						graphInfo = new GraphInfo();
						graphInfo.ReadXml(reader);
						flag = true;
					}
					else
					{
						// Any other element name is taken as a shape type and handed to the
						// factory.
						Shape shape = BaseParagraphFactory.CreateShape(reader.Name);
						shape.ReadXml(reader);
						Shapes.Add(shape);
					}
					break;
				}
				// The first end tag reached at this level ends the graph.
				case XmlNodeType.EndElement:
					return;
				}
			}
		}
	}
}
