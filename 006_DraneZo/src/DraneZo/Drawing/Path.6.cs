/*
 * Combines several shapes into one path by appending each child's path operators, in list order,
 * to the same operator list, without painting them separately. It is in bounds only if every child
 * is, which an empty path always is. It serializes the children as nested elements after the base
 * Shape content.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace DraneZo.Drawing
{
    public sealed class Path : Shape
    {
        private List<Shape> _shapes = new List<Shape>();

        /// <summary>
        /// Each shape is added by reference; a null array throws.
        /// </summary>
        public Path(Shape[] shapes)
        {
            foreach (Shape shape in shapes)
            {
                _shapes.Add(shape);
            }
        }

        public Path()
        {
        }

        public List<Shape> Shapes
        {
            get
            {
                return _shapes;
            }
        }

        internal override void AppendOperators(List<Operator> operators)
        {
            foreach (Shape shape in Shapes)
            {
                shape.AppendOperators(operators);
            }
        }

        /// <summary>
        /// A path reports no rectangle, returning null instead of combining its children's boxes.
        /// </summary>
        internal override DraneZo.Rectangle ToPdfRectangle()
        {
            return null;
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable2.Get(734676873));
            base.WriteXml(writer);
            foreach (Shape shape in Shapes)
            {
                shape.WriteXml(writer);
            }
            writer.WriteEndElement();
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Reading begins with reader.Read and takes no attributes of its own. A child with the
            // same name as Graph's GraphInfo element loads into the existing GraphInfo, and any
            // other element becomes a shape via ShapeFactory. After a shape, the next loop pass
            // skips Read, and the first end tag ends reading.
            bool needRead = false;
            while (needRead || reader.Read())
            {
                needRead = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == StringTable2.Get(734284456))
                        {
                            this.GraphInfo.ReadXml(reader);
                        }
                        else
                        {
                            Shape drawingObject = ShapeFactory.Create(reader.Name);
                            drawingObject.ReadXml(reader);
                            Shapes.Add(drawingObject);
                            needRead = true;
                        }
                        break;

                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            foreach (Shape shape in _shapes)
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
