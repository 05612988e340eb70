using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Path represents object consists more than one shape
    /// </summary>
    public sealed class Path : Shape
    {
        /// <summary>
        /// Child shapes are kept in order. Their operators are appended into one list, so they form
        /// a single path.
        /// </summary>
        private List<Shape> _shapes = new List<Shape>();

        /// <summary>
        /// Initializes a new instance of the Path class using sequence of shape
        /// </summary>
        /// <param name="shapes">Sequence of shape, which need added in Path</param>
        public Path(Shape[] shapes)
        {
            // The array's elements are copied into this list, but the shapes themselves are shared
            // with the caller.
            foreach (Shape shape in shapes)
            {
                _shapes.Add(shape);
            }
        }

        /// <summary>
        /// Initializes a new instance of the Path class
        /// </summary>
        public Path()
        {
        }

        /// <summary>
        /// Gets shape collection
        /// </summary>
        public List<Shape> Shapes
        {
            get { return _shapes; }
        }

        /// <summary>
        ///Prepares to process of attached shapes to graph content streams
        /// </summary>
        /// <param name="operators">Container for added operators</param>
        internal override void AppendOperators(List<Operator> operators)
        {
            foreach (Shape shape in Shapes)
            {
                shape.AppendOperators(operators);
            }
        }

        /// <summary>
        /// Get rectangle, which where oriented the content
        /// </summary>
        /// <returns>Area, which where occupied by content</returns>
        internal override DraneZo.Rectangle GetRectangle()
        {
            // A path has no area of its own, so callers receive null.
            return null;
        }

        /// <summary>
        ///Writes xml for current object
        /// </summary>
        /// <param name="writer">XmlWriter object</param>
        internal override void WriteXml(XmlTextWriter writer)
        {
            // The path's own attributes come before the child elements, which ReadXml reads in
            // order.
            writer.WriteStartElement("Path");
            base.WriteXml(writer);
            foreach (Shape shape in Shapes)
            {
                shape.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Parses shape
        /// </summary>
        /// <param name="reader">xml read</param>
        internal override void ReadXml(XmlReader reader)
        {
            // A GraphInfo child fills the existing GraphInfo. Every other element becomes a child
            // shape.
            bool moveNext = false;

            while (moveNext || reader.Read())
            {
                moveNext = false;

                switch (reader.NodeType)
                {
                    // Because each child consumes its own element, the first end element seen is
                    // the path's own.
                    case XmlNodeType.EndElement:
                        return;
                    case XmlNodeType.Element:
                        if (reader.Name == "GraphInfo")
                        {
                            GraphInfo.ReadAttributes(reader);
                        }
                        else
                        {
                            Shape shape = HyperlinkAnnotator.CreateShapeByName(reader.Name);
                            shape.ReadXml(reader);
                            Shapes.Add(shape);
                            moveNext = true;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Check if shape is in bounds of given box
        /// </summary>
        /// <param name="containerWidth">Box width</param>
        /// <param name="containerHeight">Box height</param>
        /// <returns>True, if shape is in bounds of given box</returns>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // An empty path passes the check.
            foreach (var shape in _shapes)
            {
                if (!shape.CheckBounds(containerWidth, containerHeight))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
