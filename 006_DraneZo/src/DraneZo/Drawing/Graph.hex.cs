using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace DraneZo.Drawing
{
	/// <summary>
	/// Represents graph object with drawing specifications - line style, fill style, and so on.
	/// <p> The basic elements of a graph are</p>
	/// <ul>
	/// <li>shape. It could be line, circle, free form shape, ellipse, rectangle. 
	/// However, the shape can consist of multiple line/freeform/circle/ellipse/rectangle shapes.</li>
	/// <li>title. It is referred in <see cref="T:DraneZo.Text.TextFragment"/> object.</li>
	/// <li>border. It is referred in <see cref="T:DraneZo.Drawing.BorderInfo"/> object.</li>
	/// <li>graph info. It is referred in <see cref="T:DraneZo.GraphInfo"/> object.</li>
	/// </ul>
	/// </summary>
	public sealed class Graph : BaseParagraph
	{
        private double _width;

        private double _height;

        private double _left;

        private double _top;

        private bool isLeftChanged;

        private bool isTopChanged;

        private BoundsCheckableList<Shape> _shapes = new BoundsCheckableList<Shape>();

        /// <summary>
        /// Used by Clone. Bounds checking for the shape list is not configured here.
        /// </summary>
        internal Graph()
        {
        }

        public Graph(double width, double height)
		{
			_width = width;
			_height = height;
            // Bounds checking for Shapes uses the constructor's width and height. Later changes to
            // Width or Height do not update it.
            this._shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
		}

        [Obsolete("Constructor is deprecated. Please use constructor with double instead")]
        public Graph(float width, float height)
        {
            _width = width;
            _height = height;
            this._shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
        }

        #region Properties

        /// <summary>
        /// Gets or sets graph info <see cref="T:DraneZo.GraphInfo"/>.
        /// </summary>
        public GraphInfo GraphInfo { get; set; } = new GraphInfo();

        /// <summary>
		/// Gets or sets shape border info <see cref="T:DraneZo.Drawing.BorderInfo"/>.
		/// </summary>
		public BorderInfo Border { get; set; }

        /// <summary>
		/// Gets or sets bool value determine if graph can change its position on page during operation "PDF writer"
		/// </summary>
        public bool IsChangePosition { get; set; } = true;

        /// <summary>
		/// Gets or sets the graph left position.
		/// </summary>
		public double Left
		{
            get { return _left; }
			set
			{
				_left = value;
                isLeftChanged = true;
			}
		}

        /// <summary>
		/// Gets or sets the graph top position.
		/// </summary>
		public double Top
		{
            get { return _top; }
			set
			{
				_top = value;
                isTopChanged = true;
			}
		}

        /// <summary>
        /// Gets collection of display elements <see cref="BoundsCheckableList{T}"/>.
        /// </summary>
        public BoundsCheckableList<Shape> Shapes
        {
            get { return _shapes; }
            set { _shapes = value; }
        }

        /// <summary>
		/// Graph title <see cref="T:DraneZo.Text.TextFragment"/>.
		/// </summary>
		public TextFragment Title { get; set; }

        /// <summary>
		/// Gets or sets the graph width.
		/// </summary>
		public double Width { get { return _width; } set { _width = value; } }


        /// <summary>
        /// Gets or sets the graph height.
        /// </summary>
        public double Height { get { return _height; } set { _height = value; } }

        #endregion

        #region Method
        internal bool IsLeftPositioned()
        {
            return (isLeftChanged);
        }

        internal void SetLeftPositioned(bool flag)
        {
            isLeftChanged = flag;
        }

        internal bool IsTopPositioned()
        {
            return (isTopChanged);
        }

        internal void SetTopPositioned(bool flag)
        {
            isTopChanged = flag;
        }

        /// <summary>
        /// Creates a deep copy of the Graph object.
        /// </summary>
        /// <returns>A new Graph instance that is a copy of the current Graph object.</returns>
        public override object Clone()
        {
            var clonedGraph = new Graph();
            if (Title != null)
            {
                clonedGraph.Title = Title.Clone() as TextFragment;
            }

            if (Border != null)
            {
                clonedGraph.Border = Border.Clone() as BorderInfo;
            }

            if (GraphInfo != null)
            {
                clonedGraph.GraphInfo = GraphInfo.Clone() as GraphInfo;
            }

            clonedGraph.Width = Width;
            clonedGraph.IsChangePosition = IsChangePosition;
            clonedGraph.Left = Left;
            clonedGraph.Top = Top;
            // The Left and Top setters always mark the position as set. Copying the flags after
            // them restores the source's real state.
            clonedGraph.SetLeftPositioned(this.IsLeftPositioned());
            clonedGraph.SetTopPositioned(this.IsTopPositioned());
            clonedGraph.IsInLineParagraph = IsInLineParagraph;
            clonedGraph.Height = Height;
            // Copies the shapes into the clone's own list, so adding or removing shapes on one graph does not affect the other.
            foreach (var shape in Shapes) clonedGraph.Shapes.Add(shape);
            return clonedGraph;
        }

        /// <summary>
		/// Add graph to a specified content.
		/// </summary>
		/// <param name="widthDelta">Width of delta.</param>
		/// <param name="heightDelta">Height of delta.</param>
		/// <param name="writingInLine">True if the graph is written in line.</param>
		/// <param name="content">List of <see cref="T:DraneZo.Operator"/>.</param>
		/// <param name="page">Page where graph should be added.</param>
		/// <returns>True if graph can be add to content, otherwise false.</returns>
		internal bool DrawContent(ref double widthDelta, ref double heightDelta, bool writingInLine, List<Operator> content, Page page)
		{
			// Refuses the graph when its bottom edge would cross the bottom margin, unless the
			// graph is taller than the printable height and so could never fit. Example: page
			// height 842 and margins 72 give 698; heightDelta 200 with Height 150 leaves 50, below
			// 72, so this returns false. A graph whose explicit Top places it above the bottom margin
			// is never refused.
			bool fitsAtTop = IsTopPositioned() && page.Rect.Height - Top - page.PageInfo.Margin.Top - Height >= page.PageInfo.Margin.Bottom;
			if (!fitsAtTop && heightDelta - Height < page.PageInfo.Margin.Bottom && (Height < ((page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top))))
			{
				return false;
			}

			// Paired with the final GRestore so the translation, rotation, skew and scale below do
			// not affect content drawn after the graph.
			content.Add(new GSave());

			// widthDelta and heightDelta come in as the flow position; a Left or Top set through
			// the properties overrides it, measured from the page margins.
			if (IsLeftPositioned()) // change pos only if user has set it
				widthDelta = Left + page.PageInfo.Margin.Left;

			if (IsTopPositioned()) // change pos only if user has set it
				heightDelta = page.Rect.Height - Top - page.PageInfo.Margin.Top;

			// heightDelta is the graph's top edge, so the origin moves to its bottom-left corner.
			// Example: heightDelta 700 and Height 150 put the origin at y 550.
			content.Add(new ConcatenateMatrix(new Matrix(1, 0, 0, 1, widthDelta, heightDelta - Height)));

			// Angles are in degrees and become radians here. Rotation, skew and scale are added
			// after the translation, so they act about the graph's bottom-left corner in that
			// order.
			if (this.GraphInfo.RotationAngle != 0)
			{
				content.Add(new ConcatenateMatrix(Matrix.Rotation(this.GraphInfo.RotationAngle * Math.PI / 180)));
			}

			if (this.GraphInfo.SkewAngleX != 0 || this.GraphInfo.SkewAngleY != 0)
			{
				content.Add(new ConcatenateMatrix(Matrix.Skew(this.GraphInfo.SkewAngleX * Math.PI / 180, this.GraphInfo.SkewAngleY * Math.PI / 180)));
			}

			if (this.GraphInfo.ScalingRateX != 1 || this.GraphInfo.ScalingRateY != 1)
			{
				content.Add(new ConcatenateMatrix(Matrix.Scale(this.GraphInfo.ScalingRateX, this.GraphInfo.ScalingRateY)));
			}

			foreach (var shape in Shapes)
			{
				// Each shape gets its own saved state so colours and line settings from one shape
				// do not reach the next.
				content.Add(new GSave());
				shape.Process(content, page, widthDelta, heightDelta - Height);
				content.Add(new GRestore());
			}

			if (Title != null)
			{
				heightDelta = heightDelta - 1;
			}

			if (Border != null)
			{
				// Drawn after the shapes in the graph's local coordinates, from the origin to the
				// graph's width and height.
				Table.DrawBorder(Border, new Point(0, 0), new Point(_width, _height), content, BorderCornerStyle.None);
			}

			// Records the area from the current top edge down to heightDelta - height, before any
			// position change below.
			SaveBorderPosition(page, new DraneZo.Rectangle(widthDelta, heightDelta, widthDelta + _width, heightDelta - _height, true));

			// Only when IsChangePosition is true are widthDelta and heightDelta moved past the
			// graph for the following content.
			if (IsChangePosition)
			{
				ChangeCoordinates(ref widthDelta, ref heightDelta, widthDelta + _width, heightDelta - Height, writingInLine);
			}

			content.Add(new GRestore());
			return true;
		}

		#endregion

		#region internal methods

		/// <summary>
		/// Writes information about graph to a string.
		/// </summary>
		/// <param name="writer">Writer used to write graph information.</param>
		internal override void WriteXml(XmlTextWriter writer)
		{
			string str;
			writer.WriteStartElement(StringTable2.GetString2(-1500236645));
            // Zero-valued attributes are left out unless Left or Top was set explicitly; when they
            // are absent on read, the properties keep their current values.
            if (Left != 0 || IsLeftPositioned()) writer.WriteAttributeString(StringTable2.GetString2(-1500126908), str = Left.ToString(CultureInfo.InvariantCulture));
            if (Top != 0 || IsTopPositioned()) writer.WriteAttributeString(StringTable2.GetString2(-1500235735), str = Top.ToString(CultureInfo.InvariantCulture));
            if (Width != 0) writer.WriteAttributeString(StringTable2.GetString2(-1499676771), str = Width.ToString(CultureInfo.InvariantCulture));
            if (Height != 0) writer.WriteAttributeString(StringTable2.GetString2(-1499684611), str = Height.ToString(CultureInfo.InvariantCulture));
            if (Border != null)
            {
                writer.WriteStartElement(StringTable2.GetString2(-1499684534));
                Border.GetXml(writer);
                writer.WriteEndElement(); //border
            }

            // The GraphInfo element is written only when the style differs from the default.
            if (!GraphInfo.IsDefaultStyle())
            {
                writer.WriteStartElement(StringTable2.GetString2(-1500134060));
                GraphInfo.WriteAttributes(writer);
                writer.WriteEndElement(); //graph info
            }

            if (Title != null)
            {
                writer.WriteStartElement(StringTable2.GetString2(-1499676723));
                Title.WriteXml(writer);
                writer.WriteEndElement(); //title
            }
            foreach (var shape in _shapes)
            {
                shape.WriteXml(writer);
            }
            
            writer.WriteEndElement(); //graph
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

        /// <summary>
        /// Creates the graph object from the XML document.
        /// </summary>
        /// <param name="reader">XmlReader to read information.</param>
        internal override void ReadXml(XmlReader reader)
        {
            // Attributes this class does not know go to the base reader.
            for (int idx = reader.AttributeCount, i = 0; i < idx; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == StringTable2.GetString2(-1500126908)) this.Left = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1500235735)) this.Top = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1499676771)) this.Width = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1499684611)) this.Height = ParseNumber(reader.Value);
                else base.ReadXml(reader);
            }

            reader.MoveToElement();
            if (reader.IsEmptyElement) return;

            // After Title, Border or GraphInfo is read, the current node is handled without
            // another Read. Shape elements are followed by a normal Read.
            bool skipRead = false;
            while (skipRead || reader.Read())
            {
                skipRead = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == StringTable2.GetString2(-1499676723))
                        {
                            this.Title = new TextFragment();
                            this.Title.ReadXml(reader);
                            skipRead = true;
                        }
                        else if (reader.Name == StringTable2.GetString2(-1499684534))
                        {
                            this.Border = new BorderInfo();
                            this.Border.CreateObjectFromXml(reader);
                            skipRead = true;
                        }
                        else if (reader.Name == StringTable2.GetString2(-1500134060))
                        {
                            this.GraphInfo = new GraphInfo();
                            this.GraphInfo.ReadAttributes(reader);
                            skipRead = true;
                        }
                        else
                        {
                            // Any element name not matched above is treated as a shape name and
                            // resolved by ParagraphFactory.
                            Shape shape = ParagraphFactory.GetShapeFromXmlElementName(reader.Name);
                            shape.ReadXml(reader);
                            this.Shapes.Add(shape);
                        }
                        break;
                    // The first end tag reached here finishes the graph.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }

        #endregion

    }
}
