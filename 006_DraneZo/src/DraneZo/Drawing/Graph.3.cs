/*
 * A drawing area placed in the paragraph flow, owning a list of shapes, an optional title and
 * border, GraphInfo transforms and a size. TryRender either declines when the box does not fit
 * above the bottom margin, or writes operators that move the origin to the graph's bottom-left
 * corner, apply rotation, skew and scale, draw each shape in its own saved graphics state, draw
 * the border and then move the layout cursor. WriteXml and ReadXml store the same values as
 * attributes and child elements.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Drawing
{
	public sealed class Graph : DraneZo.BaseParagraph
	{
		private double height;

		private DraneZo.Text.TextFragment title;

		private BorderInfo border;

		private double left;

		/// <summary>
		/// When true, TryRender passes the caller's x and y to hbhj after drawing so they move past
		/// the graph.
		/// </summary>
		private bool isChangePosition = true;

		private double top;

		private double width;

		private BoundsCheckableList<Shape> shapes = new BoundsCheckableList<Shape>();

		private GraphInfo graphInfo = new GraphInfo();

		private bool isLeftAligned;

		private bool isTopAligned;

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
				return isChangePosition;
			}
			set
			{
				isChangePosition = value;
			}
		}

		/// <summary>
		/// Any assignment to Left, even 0, sets the left-aligned flag, which makes TryRender
		/// replace the incoming x and makes WriteXml keep the attribute.
		/// </summary>
		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
				SetLeftAligned(true);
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
				SetTopAligned(true);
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

		public DraneZo.Text.TextFragment Title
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

		internal bool IsLeftAligned()
		{
			return isLeftAligned;
		}

		internal void SetLeftAligned(bool value)
		{
			isLeftAligned = value;
		}

		internal bool IsTopAligned()
		{
			return isTopAligned;
		}

		internal void SetTopAligned(bool value)
		{
			isTopAligned = value;
		}

		/// <summary>
		/// Unlike the public constructors, this one does not call UpdateBoundsCheckMode on the
		/// shape list, and width and height stay 0.
		/// </summary>
		internal Graph()
		{
		}

		/// <summary>
		/// The shape list's bounds check mode is set from the size passed here; the Width and
		/// Height setters do not update it.
		/// </summary>
		public Graph(double width, double height)
		{
			this.width = width;
			this.height = height;
			shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
		}

		[Obsolete("Constructor is deprecated. Please use constructor with double instead")]
		public Graph(float width, float height)
		{
			this.width = width;
			this.height = height;
			shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
		}

		public override object Clone()
		{
			Graph graph = new Graph();
			if (Title != null)
			{
				graph.Title = Title.Clone() as DraneZo.Text.TextFragment;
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
			graph.IsChangePosition = IsChangePosition;
			// Assigning Left and Top sets both alignment flags to true, so the two Set calls must
			// come after them to copy the source's real flags.
			graph.Left = Left;
			graph.Top = Top;
			graph.SetLeftAligned(IsLeftAligned());
			graph.SetTopAligned(IsTopAligned());
			graph.IsInLineParagraph = IsInLineParagraph;
			graph.Height = Height;
			// Title, Border and GraphInfo are cloned, and the clone gets its own shape list
			// holding the same shapes.
			foreach (Shape shape in Shapes)
			{
				graph.Shapes.Add(shape);
			}
			return graph;
		}

		internal bool TryRender(ref double x, ref double y, bool isInline, List<Operator> operators, DraneZo.Page page)
		{
			// Returns false with no output when the box would cross the bottom margin but is
			// shorter than the page's usable height. Example: page 842, margins 72 and 72, Height
			// 300, y 350: 350 − 300 = 50 < 72 and 300 < 698, so false. A graph taller than the
			// usable height is always drawn, and so is one whose explicit Top places it above the
			// bottom margin.
			bool fitsAtTop = IsTopAligned() && page.Rect.Height - Top - page.PageInfo.Margin.Top - Height >= page.PageInfo.Margin.Bottom;
			if (!fitsAtTop && y - Height < page.PageInfo.Margin.Bottom && Height < page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top)
			{
				return false;
			}
			// Everything drawn below sits between this GSave and the GRestore at the end, so the
			// translation and transforms do not reach later content.
			operators.Add(new DraneZo.Operators.GSave());
			if (IsLeftAligned())
			{
				x = Left + page.PageInfo.Margin.Left;
			}
			if (IsTopAligned())
			{
				// Top is measured down from the top margin: page height 842, top margin 72 and Top
				// 100 give y = 670.
				y = page.Rect.Height - Top - page.PageInfo.Margin.Top;
			}
			// Moves the origin to the graph's bottom-left corner (x, y − Height), so shapes and
			// the border use coordinates local to the graph.
			operators.Add(new DraneZo.Operators.ConcatenateMatrix(new Matrix(1.0, 0.0, 0.0, 1.0, x, y - Height)));
			if (GraphInfo.RotationAngle != 0.0)
			{
				// Rotation, skew and scaling are concatenated after the translation, so they act
				// about the graph's bottom-left corner; angles are stored in degrees and converted
				// to radians here.
				operators.Add(new DraneZo.Operators.ConcatenateMatrix(Matrix.Rotation(GraphInfo.RotationAngle * Math.PI / 180.0)));
			}
			if (GraphInfo.SkewAngleX != 0.0 || GraphInfo.SkewAngleY != 0.0)
			{
				operators.Add(new DraneZo.Operators.ConcatenateMatrix(Matrix.Skew(GraphInfo.SkewAngleX * Math.PI / 180.0, GraphInfo.SkewAngleY * Math.PI / 180.0)));
			}
			if (GraphInfo.ScalingRateX != 1.0 || GraphInfo.ScalingRateY != 1.0)
			{
				operators.Add(new DraneZo.Operators.ConcatenateMatrix(Matrix.hfuv(GraphInfo.ScalingRateX, GraphInfo.ScalingRateY)));
			}
			foreach (Shape shape in Shapes)
			{
				// Each shape gets its own saved state so its graphics settings do not carry into
				// the next shape.
				operators.Add(new DraneZo.Operators.GSave());
				shape.hcgp(operators, page, x, y - Height);
				operators.Add(new DraneZo.Operators.GRestore());
			}
			if (Title != null)
			{
				// With a title, y moves down one unit before the rectangle and cursor updates
				// below; the title itself is not drawn in this method.
				y -= 1.0;
			}
			if (border != null)
			{
				// The border runs from (0,0) to (width,height) in the translated space, so it
				// frames the graph wherever x and y put it.
				Table.hhll(border, new Point(0.0, 0.0), new Point(width, height), operators, BorderCornerStyle.None);
			}
			hbhk(page, new DraneZo.Rectangle(x, y, x + width, y - height, true));
			if (isChangePosition)
			{
				hbhj(ref x, ref y, x + width, y - Height, isInline);
			}
			operators.Add(new DraneZo.Operators.GRestore());
			return true;
		}

		internal override void WriteXml(System.Xml.XmlTextWriter writer)
		{
			writer.WriteStartElement(StringTable.amnu(-292723684));
			// Left and Top are written even when zero if they were set explicitly, so reading them
			// back through the setters restores the alignment flags.
			if (Left != 0.0 || IsLeftAligned())
			{
				writer.WriteAttributeString(StringTable.amnu(-292735298), Left.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Top != 0.0 || IsTopAligned())
			{
				writer.WriteAttributeString(StringTable.amnu(-292718407), Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Width != 0.0)
			{
				writer.WriteAttributeString(StringTable.amnu(-293239802), Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Height != 0.0)
			{
				writer.WriteAttributeString(StringTable.amnu(-293233946), Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Border != null)
			{
				writer.WriteStartElement(StringTable.amnu(-293234091));
				Border.hbiv(writer);
				writer.WriteEndElement();
			}
			// Child elements follow in a fixed order: border, non-default GraphInfo, title, then
			// one element per shape.
			if (!GraphInfo.IsDefault())
			{
				writer.WriteStartElement(StringTable.amnu(-292738258));
				GraphInfo.WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Title != null)
			{
				writer.WriteStartElement(StringTable.amnu(-293233706));
				Title.WriteXml(writer);
				writer.WriteEndElement();
			}
			foreach (Shape item in shapes)
			{
				item.WriteXml(writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Numbers are written with the invariant culture; a value that does not parse that way
		/// was stored by an older version in the current culture.
		/// </summary>
		private static double ParseNumber(string value)
		{
			double result;
			return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
		}

		internal override void ReadXml(System.Xml.XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			string name;
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				name = reader.Name;
				// Attributes other than Left, Top, Width and Height go to base.ReadXml one at a
				// time, with the reader on that attribute.
				if (!(name == StringTable.amnu(-292735298)))
				{
					if (name == StringTable.amnu(-292718407))
					{
						Top = ParseNumber(reader.Value);
						continue;
					}

					if (name == StringTable.amnu(-293239802))
					{
						Width = ParseNumber(reader.Value);
						continue;
					}

					if (name == StringTable.amnu(-293233946))
					{
						Height = ParseNumber(reader.Value);
						continue;
					}
					base.ReadXml(reader);
					continue;
				}
				Left = ParseNumber(reader.Value);
			}
			// Moves the reader from the attributes back to the element so IsEmptyElement reports
			// on the graph element itself.
			reader.MoveToElement();
			if (reader.IsEmptyElement)
			{
				return;
			}
			bool flag = false;
			Shape shape;
			// flag is true when a child reader has already advanced to the next node, so Read is
			// skipped and that node is not passed over; shapes leave flag false.
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
				case System.Xml.XmlNodeType.Element:
					name = reader.Name;
					if (!(name == StringTable.amnu(-293233706)))
					{
						if (!(name == StringTable.amnu(-293234091)))
						{
							if (name == StringTable.amnu(-292738258))
							{
								// Reading a GraphInfo, Border or Title element replaces the
								// existing object rather than merging into it.
								graphInfo = new GraphInfo();
								graphInfo.ReadXml(reader);
								flag = true;
								break;
							}
							// Any other element name is taken as a shape: HyperlinkAnnotator.fbbm
							// builds it from the name, and it is added after the shapes already in
							// the list.
							shape = HyperlinkAnnotator.fbbm(reader.Name);
							shape.ReadXml(reader);
							Shapes.Add(shape);
						}
						else
						{
							Border = new BorderInfo();
							Border.hbiw(reader);
							flag = true;
						}
					}
					else
					{
						Title = new DraneZo.Text.TextFragment();
						Title.ReadXml(reader);
						flag = true;
					}
					break;
				// The first end tag reached at this level ends reading, so it is taken as the
				// graph's own closing tag.
				case System.Xml.XmlNodeType.EndElement:
					return;
				}
			}
		}
	}
}
