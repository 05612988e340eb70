/*
 * A paragraph that groups shapes into one rectangular area with an optional title, border and
 * transform settings. AppendGraphOperators turns it into drawing operators inside a saved graphics
 * state. It places the area at the caller's flow position x and y unless Left or Top was assigned,
 * and it may hand the position back for updating. WriteXml and the reader below store the same
 * values as attributes and child elements, and the dirty flags let an explicit position of 0
 * survive a round trip.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Drawing
{
	public sealed class Graph : BaseParagraph
	{
		private double graphHeight;

		private List<Shape> shapes = new List<Shape>();

		private TextFragment title;

		private BorderInfo border;

		private double left;

		/// <summary>
		/// Defaults to true, so by default drawing passes x and y on for updating after the graph
		/// is emitted.
		/// </summary>
		private bool isChangePosition = true;

		private double top;

		private double graphWidth;

		private GraphInfo graphInfo = new GraphInfo();

		/// <summary>
		/// Set whenever Left or Top is assigned, even to 0. Only a set flag makes drawing use that
		/// coordinate instead of the flow position.
		/// </summary>
		private bool leftDirty = false;

		private bool topDirty = false;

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

		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
				SetLeftDirty(true);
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
				SetTopDirty(true);
			}
		}

		public List<Shape> Shapes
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
				return graphWidth;
			}
			set
			{
				graphWidth = value;
			}
		}

		public double Height
		{
			get
			{
				return graphHeight;
			}
			set
			{
				graphHeight = value;
			}
		}

		[Obsolete("Constructor is deprecated. Please use constructor with double instead")]
		public Graph(float width, float height)
		{
			graphWidth = width;
			graphHeight = height;
		}

		public Graph(double width, double height)
		{
			graphWidth = width;
			graphHeight = height;
		}

		/// <summary>
		/// Width and Height stay 0 here. Clone uses this constructor and then copies each value
		/// across.
		/// </summary>
		internal Graph()
		{
		}

		internal bool GetLeftDirty()
		{
			return leftDirty;
		}

		internal void SetLeftDirty(bool value)
		{
			leftDirty = value;
		}

		internal bool GetTopDirty()
		{
			return topDirty;
		}

		internal void SetTopDirty(bool value)
		{
			topDirty = value;
		}

		/// <summary>
		/// Title, Border and GraphInfo are copied through their own Clone methods. A null Title or
		/// Border stays null in the copy.
		/// </summary>
		public override object Clone()
		{
			Graph obj = new Graph();
			if (Title != null)
			{
				obj.Title = Title.Clone() as TextFragment;
			}
			if (Border != null)
			{
				obj.Border = Border.Clone() as BorderInfo;
			}
			if (GraphInfo != null)
			{
				obj.GraphInfo = GraphInfo.Clone() as GraphInfo;
			}
			obj.Width = Width;
			obj.Left = Left;
			obj.Top = Top;
			// The Left and Top setters above just marked the clone dirty, so these lines put back
			// the source's flags. Without them, a flow-positioned graph would be pinned at its
			// Left and Top.
			obj.SetLeftDirty(GetLeftDirty());
			obj.SetTopDirty(GetTopDirty());
			obj.IsInLineParagraph = IsInLineParagraph;
			obj.IsChangePosition = IsChangePosition;
			obj.Height = Height;
			// The clone gets its own Shapes list, which holds the same shape objects.
			obj.Shapes = new List<Shape>(Shapes);
			return obj;
		}

		internal bool AppendGraphOperators(ref double x, ref double y, bool isInline, List<Operator> operators, Page page)
		{
			// Returns false without emitting anything when the bottom would cross the bottom
			// margin but the area would fit on a fresh page. For example, on a page 842 high with
			// margins of 72, Height 100 and y 150: 50 < 72 and 100 < 698, so the result is false.
			// An area taller than the page's content height is drawn anyway, and so is one whose
			// explicit Top places it above the bottom margin.
			bool fitsAtTop = GetTopDirty() && page.Rect.Height - Top - page.PageInfo.Margin.Top - Height >= page.PageInfo.Margin.Bottom;
			if (!fitsAtTop && y - Height < page.PageInfo.Margin.Bottom && Height < page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top)
			{
				return false;
			}
			// Balanced by the GRestore at the end. Every path past the early return emits both.
			operators.Add(new GSave());
			if (GetLeftDirty())
			{
				// An explicit Left is measured from the left margin, so Left 20 with a margin of
				// 72 gives x 92.
				x = Left + page.PageInfo.Margin.Left;
			}
			if (GetTopDirty())
			{
				// Top is measured downward from the top margin and turned into an upward y. A page
				// height of 842, margin 72 and Top 100 give y 670, which is the graph's top edge.
				y = page.Rect.Height - Top - page.PageInfo.Margin.Top;
			}
			// Moves the origin to the bottom-left corner, Height below y. The transforms, shapes
			// and border that follow are relative to this point.
			Matrix positionMatrix = new Matrix(1.0, 0.0, 0.0, 1.0, x, y - Height);
			operators.Add(new ConcatenateMatrix(positionMatrix));
			// Angles are given in degrees and converted to radians. Rotation, skew and scaling are
			// concatenated in that order after the translation, so reordering them changes the
			// result. Each step is skipped when it has its neutral value.
			if (GraphInfo.RotationAngle != 0.0)
			{
				operators.Add(new ConcatenateMatrix(Matrix.Rotation(GraphInfo.RotationAngle * Math.PI / 180.0)));
			}
			if (GraphInfo.SkewAngleX != 0.0 || GraphInfo.SkewAngleY != 0.0)
			{
				operators.Add(new ConcatenateMatrix(Matrix.Skew(GraphInfo.SkewAngleX * Math.PI / 180.0, GraphInfo.SkewAngleY * Math.PI / 180.0)));
			}
			if (GraphInfo.ScalingRateX != 1.0 || GraphInfo.ScalingRateY != 1.0)
			{
				operators.Add(new ConcatenateMatrix(Matrix.gzgi(GraphInfo.ScalingRateX, GraphInfo.ScalingRateY)));
			}
			foreach (Shape shape in Shapes)
			{
				// Each shape gets its own saved graphics state, so state set by one shape does not
				// carry into the next.
				operators.Add(new GSave());
				shape.gwmb(operators, page, x, y - Height);
				operators.Add(new GRestore());
			}
			if (Title != null)
			{
				y -= 1.0;
			}
			if (border != null)
			{
				// Drawn in the translated space from the origin to Width by Height, so the border
				// frames the graph's own area.
				Table.harq(border, new Point(0.0, 0.0), new Point(graphWidth, graphHeight), operators, BorderCornerStyle.None);
			}
			gvmd(page, new DraneZo.Rectangle(x, y, x + graphWidth, y - graphHeight, snapToInt: true));
			// x and y are passed on by reference only when IsChangePosition is true. Otherwise the
			// caller keeps the values computed above.
			if (isChangePosition)
			{
				gvmc(ref x, ref y, x + graphWidth, y - Height, isInline);
			}
			operators.Add(new GRestore());
			return true;
		}

		internal override void WriteXml(XmlTextWriter writer)
		{
			double value;
			writer.WriteStartElement(StringLookup.bjbg(392078589));
			// Zero values are left out unless Left or Top was set explicitly. Reading leaves such
			// fields at 0, so they survive a round trip. Numbers are written with the invariant
			// culture.
			if (Left != 0.0 || GetLeftDirty())
			{
				value = Left;
				writer.WriteAttributeString(StringLookup.bjbg(392092539), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Top != 0.0 || GetTopDirty())
			{
				value = Top;
				writer.WriteAttributeString(StringLookup.bjbg(392079279), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Width != 0.0)
			{
				value = Width;
				writer.WriteAttributeString(StringLookup.bjbg(391533423), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Height != 0.0)
			{
				value = Height;
				writer.WriteAttributeString(StringLookup.bjbg(391531599), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			if (Border != null)
			{
				writer.WriteStartElement(StringLookup.bjbg(391531966));
				Border.gvni(writer);
				writer.WriteEndElement();
			}
			if (!GraphInfo.gyoq())
			{
				writer.WriteStartElement(StringLookup.bjbg(392098695));
				GraphInfo.gyos(writer);
				writer.WriteEndElement();
			}
			if (Title != null)
			{
				writer.WriteStartElement(StringLookup.bjbg(391533375));
				Title.WriteXml(writer);
				writer.WriteEndElement();
			}
			// Shapes are written last, each as its own child element. The reader turns them back
			// into shapes by element name.
			foreach (Shape item in shapes)
			{
				item.WriteXml(writer);
			}
			writer.WriteEndElement();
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

		internal override void __nd4ccce1fb5587f4662935d76(XmlReader reader)
		{
			// Any attribute this class does not recognize goes to the base reader while the reader
			// is positioned on that attribute.
			for (int num = 0; num < reader.AttributeCount; num++)
			{
				reader.MoveToAttribute(num);
				string name = reader.Name;
				if (name == StringLookup.bjbg(392092539))
				{
					Left = ParseNumber(reader.Value);
				}
				else if (name == StringLookup.bjbg(392079279))
				{
					Top = ParseNumber(reader.Value);
				}
				else if (name == StringLookup.bjbg(391533423))
				{
					Width = ParseNumber(reader.Value);
				}
				else if (name == StringLookup.bjbg(391531599))
				{
					Height = ParseNumber(reader.Value);
				}
				else
				{
					base.__nd4ccce1fb5587f4662935d76(reader);
				}
			}
			reader.MoveToElement();
			// An empty element has no end tag, so the loop below would otherwise go on to consume
			// the nodes that follow it.
			if (reader.IsEmptyElement)
			{
				return;
			}
			bool flag = false;
			// When flag is set, the next pass examines the node the reader is already on instead
			// of calling Read. It is set after the title, border and graph-info readers, but not
			// after shape readers.
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
				// The first end element reached stops reading, and the reader is left on that
				// node.
				case XmlNodeType.EndElement:
					return;
				case XmlNodeType.Element:
					string elementName = reader.Name;
					if (elementName == StringLookup.bjbg(391533375))
					{
						Title = new TextFragment();
						Title.__nd4ccce1fb5587f4662935d76(reader);
						flag = true;
					}
					else if (elementName == StringLookup.bjbg(391531966))
					{
						Border = new BorderInfo();
						Border.gvnj(reader);
						flag = true;
					}
					else if (elementName == StringLookup.bjbg(392098695))
					{
						graphInfo = new GraphInfo();
						graphInfo.gyot(reader);
						flag = true;
					}
					else
					{
						// Any other element name is passed to bty.apjk. The returned shape reads
						// itself and is appended in document order.
						Shape shape = bty.apjk(reader.Name);
						shape.__nd4ccce1fb5587f4662935d76(reader);
						Shapes.Add(shape);
					}
					break;
				}
			}
		}
	}
}
