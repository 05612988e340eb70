/*
 * Lays out a fixed-size box of vector shapes as a paragraph and writes the PDF-style operators
 * that draw it. It also saves the box to XML and reads it back. Render is the core: it decides
 * whether the box fits above the bottom margin, moves the origin to the box's bottom-left corner,
 * and applies the GraphInfo rotation, skew and scaling. It then lets each shape emit its
 * operators, draws the optional border, marks the page area and advances the caller's cursor. The
 * Left and Top setters also raise the aligned flags, so every path that sets them through the
 * property marks the box as explicitly placed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Drawing
{
    public sealed class Graph : BaseParagraph
    {
        /// <summary>
        /// Shapes live in a bounds-checking list; the size-taking constructors set its bounds mode
        /// from the box size.
        /// </summary>
        private BoundsCheckableList<Shape> _shapes = new BoundsCheckableList<Shape>();
        private GraphInfo _graphInfo = new GraphInfo();
        private double _width;
        private double _height;
        private TextFragment _title;
        private BorderInfo _border;
        /// <summary>
        /// When true, Render moves the caller's cursor past the box after drawing it.
        /// </summary>
        private bool _isChangePosition = true;
        private double _left;
        private double _top;
        /// <summary>
        /// These flags tell an explicitly set Left or Top, including 0, apart from an unset one;
        /// the Left and Top setters raise them.
        /// </summary>
        private bool _setLeft = false;
        private bool _setTop = false;

        internal void SetLeftAligned(bool value)
        {
            _setLeft = value;
        }

        internal bool IsLeftAligned()
        {
            return _setLeft;
        }

        internal void SetTopAligned(bool value)
        {
            _setTop = value;
        }

        internal bool IsTopAligned()
        {
            return _setTop;
        }

        /// <summary>
        /// Leaves width and height at 0 and never updates the shape list's bounds mode; Clone
        /// starts from this constructor.
        /// </summary>
        internal Graph()
        {
        }

        /// <summary>
        /// The bounds mode is taken from the size given here; later Width or Height changes do not
        /// update it.
        /// </summary>
        public Graph(double width, double height)
        {
            this._width = width;
            this._height = height;
            _shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
        }

        [Obsolete("Constructor is deprecated. Please use constructor with double instead")]
        public Graph(float width, float height)
        {
            this._width = width;
            this._height = height;
            _shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
        }

        public GraphInfo GraphInfo
        {
            get { return _graphInfo; }
            set { _graphInfo = value; }
        }

        public BorderInfo Border
        {
            get { return _border; }
            set { _border = value; }
        }

        public bool IsChangePosition
        {
            get { return _isChangePosition; }
            set { this._isChangePosition = value; }
        }

        public double Left
        {
            get { return this._left; }
            set
            {
                this._left = value;
                SetLeftAligned(true);
            }
        }

        public double Top
        {
            get { return this._top; }
            set
            {
                this._top = value;
                SetTopAligned(true);
            }
        }

        public BoundsCheckableList<Shape> Shapes
        {
            get { return _shapes; }
            set { _shapes = value; }
        }

        public TextFragment Title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        public double Width
        {
            get { return _width; }
            set { this._width = value; }
        }

        public double Height
        {
            get { return this._height; }
            set { this._height = value; }
        }


        /// <summary>
        /// The clone gets its own shape list holding the same shapes. Title, Border and GraphInfo
        /// are cloned.
        /// </summary>
        public override object Clone()
        {
            Graph graph = new Graph();

            if (this.Title != null)
            {
                graph.Title = Title.Clone() as TextFragment;
            }

            if (Border != null)
            {
                graph.Border = Border.Clone() as BorderInfo;
            }

            if (this.GraphInfo != null)
            {
                graph.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
            }

            // Left and Top go through their setters, which raise the aligned flags; the two calls
            // after them put back the source's real flags, so they must stay after these lines.
            graph.Width = this.Width;
            graph.Left = this.Left;
            graph.Top = this.Top;
            graph.SetLeftAligned(this.IsLeftAligned());
            graph.SetTopAligned(this.IsTopAligned());
            graph.IsInLineParagraph = this.IsInLineParagraph;
            graph.IsChangePosition = this.IsChangePosition;
            graph.Height = this.Height;
            foreach (Shape shape in Shapes)
            {
                graph.Shapes.Add(shape);
            }
            return graph;
        }

        internal bool Render(ref double tempX, ref double tempY, bool isEndMargin, List<Operator> operators, Page page)
        {
            // A box whose explicit Top places it above the bottom margin is never refused.
            bool fitsAtTop = IsTopAligned() && page.Rect.Height - this.Top - page.PageInfo.Margin.Top - this.Height >= page.PageInfo.Margin.Bottom;
            // Example with page height 842, top and bottom margins 72, Height 200 and tempY 250:
            // 250 - 200 = 50 is below 72 and 200 < 698, so false is returned. A box taller than
            // the usable height is never refused here.
            if (!fitsAtTop && (tempY - this.Height) < page.PageInfo.Margin.Bottom && this.Height < page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top)
            {
                return false;
            }

            operators.Add(new GSave());

            if (IsLeftAligned())
            {
                // An explicit Left is measured from the left margin. The ref parameter is
                // overwritten before any cursor decision, so the caller sees the new value even
                // when IsChangePosition is false.
                tempX = this.Left + page.PageInfo.Margin.Left;
            }

            if (IsTopAligned())
            {
                // Top is measured down from the top margin, while page y grows upward. With page
                // height 842, Top 100 and top margin 72, tempY becomes 670.
                tempY = page.Rect.Height - this.Top - page.PageInfo.Margin.Top;
            }

            // Moves the origin to the box's bottom-left corner, so the transforms below pivot
            // there. Border coordinates are relative to that corner.
            operators.Add(new ConcatenateMatrix(new Matrix(1, 0, 0, 1, tempX, tempY - this.Height)));

            // Angles in GraphInfo are in degrees and are turned into radians. The rotate, skew and
            // scale steps are each added only when they differ from the identity value, in this
            // fixed order.
            if (this.GraphInfo.RotationAngle != 0)
            {
                operators.Add(new ConcatenateMatrix(Matrix.Rotation(this.GraphInfo.RotationAngle * Math.PI / 180)));
            }

            if (this.GraphInfo.SkewAngleX != 0 || this.GraphInfo.SkewAngleY != 0)
            {
                operators.Add(new ConcatenateMatrix(Matrix.Skew(this.GraphInfo.SkewAngleX * Math.PI / 180, this.GraphInfo.SkewAngleY * Math.PI / 180)));
            }

            if (this.GraphInfo.ScalingRateX != 1 || this.GraphInfo.ScalingRateY != 1)
            {
                operators.Add(new ConcatenateMatrix(Matrix.Scale(this.GraphInfo.ScalingRateX, this.GraphInfo.ScalingRateY)));
            }

            // Renders all shapes
            foreach (Shape shape in Shapes)
            {
                operators.Add(new GSave());
                // Each shape gets the box's bottom-left corner in page coordinates. The
                // surrounding save and restore keep one shape's state changes from reaching the
                // next.
                shape.Process(operators, page, tempX, tempY - this.Height);
                operators.Add(new GRestore());
            }

            if (Title != null)
            {
                // The title is not drawn here; its presence only lowers tempY by one unit before
                // the area and cursor updates.
                tempY = tempY - 1;
            }

            // Render border
            if (_border != null)
            {
                // Drawn while the translation and transforms are still in effect, so the border
                // follows any rotation, skew or scaling.
                Table.RenderRect(_border, new Point(0, 0), new Point(_width, this._height), operators,
                BorderCornerStyle.None);
            }

            // The recorded area uses untransformed page coordinates, from tempY down to tempY
            // minus the height.
            FillPageGraphArea(page, new DraneZo.Rectangle(tempX, tempY, tempX + this._width, tempY - this._height, true));

            if (_isChangePosition)
            {
                // Passes the box's right edge and bottom edge as the new cursor limits.
                ShiftCursor(ref tempX, ref tempY, tempX + this._width, tempY - this.Height, isEndMargin);
            }

            // Matches the GSave at the start and drops the box's transforms.
            operators.Add(new GRestore());

            return true;
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Graph");
            // An explicit Left of 0 is still written, because reading it back goes through the
            // setter and restores the aligned flag; Top works the same way.
            if (Left != 0 || IsLeftAligned())
            {
                writer.WriteAttributeString("left", Left.ToString(CultureInfo.InvariantCulture));
            }

            if (Top != 0 || IsTopAligned())
            {
                writer.WriteAttributeString("top", Top.ToString(CultureInfo.InvariantCulture));
            }

            // Zero width or height is left out and reads back as the default 0.
            if (Width != 0)
            {
                writer.WriteAttributeString("width", Width.ToString(CultureInfo.InvariantCulture));
            }

            if (Height != 0)
            {
                writer.WriteAttributeString("height", Height.ToString(CultureInfo.InvariantCulture));
            }

            if (Border != null)
            {
                writer.WriteStartElement("Border");
                Border.WriteBorderXml(writer);
                writer.WriteEndElement();
            }

            // GraphInfo is written only when it differs from the default appearance.
            if (!GraphInfo.HasDefaultAppearance())
            {
                writer.WriteStartElement("GraphInfo");
                GraphInfo.WriteAttributes(writer);
                writer.WriteEndElement();
            }

            if (Title != null)
            {
                writer.WriteStartElement("Title");
                Title.WriteXml(writer);
                writer.WriteEndElement();
            }

            // Each shape writes its own element, and ReadXml turns those element names back into
            // shapes.
            foreach (Shape shape in _shapes)
            {
                shape.WriteXml(writer);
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
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
        }

        internal override void ReadXml(XmlReader reader)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "left":
                    {
                        // Setting through the properties marks left and top as explicitly aligned.
                        this.Left = ParseNumber(reader.Value);
                        break;
                    }

                    case "top":
                    {
                        this.Top = ParseNumber(reader.Value);
                        break;
                    }

                    case "width":
                    {
                        this.Width = ParseNumber(reader.Value);
                        break;
                    }

                    case "height":
                    {
                        this.Height = ParseNumber(reader.Value);
                        break;
                    }

                    default:
                    {
                        // Attributes other than these four are handed to the base class while the
                        // reader sits on that attribute.
                        base.ReadXml(reader);
                        break;
                    }
                }
            }

            // IsEmptyElement is only meaningful on the element node, so the reader is moved back
            // off the last attribute first.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                return;
            }

            // After Title, Border and GraphInfo, the loop handles the node their readers stop on
            // instead of reading past it. After a shape it calls Read first.
            bool moveNext = false;

            while (moveNext || reader.Read())
            {
                moveNext = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "Title":
                                // A later Title, Border or GraphInfo element replaces the earlier
                                // one.
                                Title = new TextFragment();
                                Title.ReadXml(reader);
                                moveNext = true;
                                break;
                            case "Border":
                                Border = new BorderInfo();
                                Border.ReadBorderXml(reader);
                                moveNext = true;
                                break;
                            case "GraphInfo":
                                GraphInfo = new GraphInfo();
                                GraphInfo.ReadAttributes(reader);
                                moveNext = true;
                                break;
                            default:
                                // Any child element not named above is taken as a shape and
                                // appended in document order.
                                Shape shape = HyperlinkAnnotator.CreateShapeByName(reader.Name);
                                shape.ReadXml(reader);
                                Shapes.Add(shape);
                                break;
                        }

                        break;
                    // Children consume their own end tags, so the first end element reached here
                    // is the Graph's own; text and whitespace nodes are ignored.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}
