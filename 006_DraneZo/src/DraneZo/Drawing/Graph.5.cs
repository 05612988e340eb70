/*
 * Lays out a fixed-size block of shapes on a page. AppendToPage first decides whether the block
 * fits below the current flow position. It then saves the graphics state, moves the origin to the
 * block's lower-left corner, applies rotation, skew and scaling from GraphInfo, and paints each
 * shape inside its own save/restore pair. Explicit Left or Top values replace the incoming
 * indents, tracked by flags that their setters raise. WriteXml and ReadXml round-trip size,
 * position, border, GraphInfo, title and shapes as one element.
 */
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using DraneZo.Text;
using DraneZo.Generator;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    public sealed class Graph : BaseParagraph
    {
        private double _height;
        private BoundsCheckableList<Shape> _shapes = new BoundsCheckableList<Shape>();
        private TextFragment _title;
        private BorderInfo _border;
        /// <summary>
        /// True by default, so AppendToPage passes the graph's far corner to UpdatePosition after
        /// drawing.
        /// </summary>
        private bool _isChangePosition = true;
        private double _left;
        private double _top;
        private double _width;
        private GraphInfo _graphInfo = new GraphInfo();
        /// <summary>
        /// Raised by the Left and Top setters. They tell AppendToPage and WriteXml that a position
        /// was given explicitly, even when its value is 0.
        /// </summary>
        private bool _isLeftSet;
        private bool _isTopSet;

        internal Graph()
        {
        }

        public Graph(double width, double height)
        {
            _width = width;
            _height = height;
            Shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
        }

        [Obsolete("Constructor is deprecated. Please use constructor with double instead")]
        public Graph(float width, float height)
        {
            _width = width;
            _height = height;
            Shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
        }
        public GraphInfo GraphInfo
        {
            get
            {
                return _graphInfo;
            }

            set
            {
                _graphInfo = value;
            }
        }
        public BorderInfo Border
        {
            get
            {
                return _border;
            }

            set
            {
                _border = value;
            }
        }
        public bool IsChangePosition
        {
            get
            {
                return _isChangePosition;
            }

            set
            {
                _isChangePosition = value;
            }
        }

        public double Left
        {
            get
            {
                return _left;
            }

            set
            {
                _left = value;
                // Assigning Left, even to 0, marks the position as explicit; SetLeftSet(false) is
                // the only way shown to clear it.
                SetLeftSet(true);
            }
        }

        public double Top
        {
            get
            {
                return _top;
            }

            set
            {
                _top = value;
                SetTopSet(true);
            }
        }
        public BoundsCheckableList<Shape> Shapes
        {
            get
            {
                return _shapes;
            }

            set
            {
                _shapes = value;
            }
        }
        public TextFragment Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }
        internal bool IsLeftSet()
        {
            return _isLeftSet;
        }

        internal void SetLeftSet(bool value)
        {
            this._isLeftSet = value;
        }

        internal bool IsTopSet()
        {
            return _isTopSet;
        }

        internal void SetTopSet(bool value)
        {
            this._isTopSet = value;
        }
        public override object Clone()
        {
            var clone = new Graph();
            if (Title != null)
            {
                clone.Title = Title.Clone() as TextFragment;
            }
            if (Border != null)
            {
                clone.Border = Border.Clone() as BorderInfo;
            }
            if (GraphInfo != null)
            {
                clone.GraphInfo = GraphInfo.Clone() as GraphInfo;
            }
            clone.Width = Width;
            clone.Left = Left;
            clone.Top = Top;
            // Order matters here. The Left and Top setters just raised both flags, so these calls
            // restore the source's real flags. Moving them earlier would make every clone look
            // explicitly positioned.
            clone.SetLeftSet(IsLeftSet());
            clone.SetTopSet(IsTopSet());
            clone.IsInLineParagraph = IsInLineParagraph;
            clone.Height = Height;
            clone.IsChangePosition = IsChangePosition;
            // Shapes are added by reference, so the clone and the source share the same Shape
            // objects. Title, Border and GraphInfo, by contrast, go through Clone.
            foreach (Shape shape in Shapes)
            {
                clone.Shapes.Add(shape);
            }
            return clone;
        }

        internal bool AppendToPage(ref double xIndent, ref double yIndent, bool applyMargin, List<Operator> operators, Page page)
        {
            // A graph whose explicit Top places it above the bottom margin is never moved on.
            bool fitsAtTop = IsTopSet() && page.Rect.Height - Top - page.PageInfo.Margin.Top - Height >= page.PageInfo.Margin.Bottom;
            // The graph is refused only when three things hold: it has no explicit Top that fits,
            // its bottom would fall below the bottom margin from the current yIndent, and it is
            // shorter than the usable page height. A taller graph could fit on no page. Example:
            // page height 842, margins 72 and 72, yIndent 200, Height 150 gives 50 < 72 and 150 <
            // 698, so false returns before any operator is added.
            if (!fitsAtTop && yIndent - Height < page.PageInfo.Margin.Bottom && Height < page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top)
            {
                return false;
            }
            operators.Add(new GSave());
            if (IsLeftSet())
            {
                // Explicit positions overwrite the caller's indents through ref. Left counts from
                // the left margin; Top counts down from the top margin. Example: page height 842,
                // top margin 72 and Top 100 give yIndent 670.
                xIndent = Left + page.PageInfo.Margin.Left;
            }
            if (IsTopSet())
            {
                yIndent = page.Rect.Height - Top - page.PageInfo.Margin.Top;
            }
            // yIndent is the graph's top edge, so the origin moves to its lower-left corner at
            // yIndent - Height. The border and the graph's transforms then work relative to that
            // corner.
            operators.Add(new ConcatenateMatrix(new Matrix(1, 0, 0, 1, xIndent, yIndent - Height)));
            // The matrices are concatenated in the order rotation, skew, scale, all about the
            // graph's lower-left corner, with angles converted from degrees to radians. Reordering
            // them changes the result whenever more than one is active.
            if (GraphInfo.RotationAngle != 0)
            {
                operators.Add(new ConcatenateMatrix(Matrix.Rotation(GraphInfo.RotationAngle * Math.PI / 180)));
            }
            if (GraphInfo.SkewAngleX != 0 || GraphInfo.SkewAngleY != 0)
            {
                operators.Add(new ConcatenateMatrix(Matrix.Skew(GraphInfo.SkewAngleX * Math.PI / 180, GraphInfo.SkewAngleY * Math.PI / 180)));
            }
            if (GraphInfo.ScalingRateX != 1 || GraphInfo.ScalingRateY != 1)
            {
                operators.Add(new ConcatenateMatrix(Matrix.Scale(GraphInfo.ScalingRateX, GraphInfo.ScalingRateY)));
            }

            foreach (Shape shape in Shapes)
            {
                // Each shape gets its own save/restore pair, so graphics state it changes does not
                // reach the next shape.
                operators.Add(new GSave());
                shape.AppendPaintOperators(operators, page, xIndent, yIndent - Height);
                operators.Add(new GRestore());
            }

            if (Title != null)
            {
                yIndent -= 1;
            }
            if (_border != null)
            {
                // The border is drawn in the translated and transformed space from (0,0) to
                // (width,height), so it follows any rotation, skew or scaling.
                Table.DrawBorder(_border, new Point(0, 0), new Point(_width, _height), operators, BorderCornerStyle.None);
            }

            // The registered rectangle is in untransformed page space, spanning from yIndent down
            // to yIndent - height.
            RegisterRectangle(page, new DraneZo.Rectangle(xIndent, yIndent, xIndent + _width, yIndent - _height, true));

            if (_isChangePosition)
            {
                UpdatePosition(ref xIndent, ref yIndent, xIndent + _width, yIndent - Height, applyMargin);
            }

            // Closes the GSave added before the translation, so the graph's matrices never leak
            // into content drawn after it. It must stay the last operator.
            operators.Add(new GRestore());

            return true;
        }
        /// <summary>
        /// Zero coordinates are not written unless Left or Top was set explicitly. GraphInfo is
        /// written only when it differs from its defaults. Shapes are written last, after Border,
        /// GraphInfo and Title.
        /// </summary>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable2.Get(734272840));

            // An explicit Left or Top of 0 is still written, because reading it back through the
            // setter is what raises the explicit-position flag again.
            if (Left != 0 || IsLeftSet())
            {
                writer.WriteAttributeString(StringTable2.Get(734290674), Left.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Top != 0 || IsTopSet())
            {
                writer.WriteAttributeString(StringTable2.Get(734273174), Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Width != 0)
            {
                writer.WriteAttributeString(StringTable2.Get(734849716), Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Height != 0)
            {
                writer.WriteAttributeString(StringTable2.Get(734852500), Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (Border != null)
            {
                writer.WriteStartElement(StringTable2.Get(734852197));
                Border.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (!GraphInfo.IsDefault())
            {
                writer.WriteStartElement(StringTable2.Get(734284456));
                GraphInfo.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (Title != null)
            {
                writer.WriteStartElement(StringTable2.Get(734849764));
                Title.WriteXml(writer);
                writer.WriteEndElement();
            }
            foreach (Shape shape in Shapes)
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
            return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
        }
        internal override void ReadXml(XmlReader reader)
        {
            // Each attribute not named here is passed to base.ReadXml while the reader sits on it.
            // Left and Top go through their setters, so any position attribute present marks that
            // position explicit.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case string name when name == StringTable2.Get(734290674):
                        Left = ParseNumber(reader.Value);
                        break;
                    case string name when name == StringTable2.Get(734273174):
                        Top = ParseNumber(reader.Value);
                        break;
                    case string name when name == StringTable2.Get(734849716):
                        Width = ParseNumber(reader.Value);
                        break;
                    case string name when name == StringTable2.Get(734852500):
                        Height = ParseNumber(reader.Value);
                        break;
                    default:
                        base.ReadXml(reader);
                        break;
                }
            }
            // Moves the reader from the last attribute back to the element, because IsEmptyElement
            // only describes an element node. An empty element has no children or end tag to read.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                return;
            }
            // needRead makes the loop inspect the current node again without advancing. It is set
            // after a Title, Border or GraphInfo child; after a shape, the loop calls Read first.
            bool needRead = false;
            while (needRead || reader.Read())
            {
                needRead = false;
                XmlNodeType nType = reader.NodeType;
                switch (nType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case string name when name == StringTable2.Get(734849764):
                                Title = new TextFragment();
                                Title.ReadXml(reader);
                                needRead = true;
                                break;
                            case string name when name == StringTable2.Get(734852197):
                                Border = new BorderInfo();
                                Border.ReadXml(reader);
                                needRead = true;
                                break;
                            case string name when name == StringTable2.Get(734284456):
                                _graphInfo = new GraphInfo();
                                _graphInfo.ReadXml(reader);
                                needRead = true;
                                break;
                            default:
                                // Any child element not matched above is treated as a shape whose
                                // type ShapeFactory chooses from the element name. Shapes are
                                // appended in document order after any already in the list.
                                Shape drawingObject = ShapeFactory.Create(reader.Name);
                                drawingObject.ReadXml(reader);
                                Shapes.Add(drawingObject);
                                break;
                        }
                        break;
                    // The first end tag the loop reaches ends reading of the graph.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}
