/*
 * Groups child shapes into one composite shape that passes operator collection, XML writing and
 * bounds checks to each child in list order. ReadXml rebuilds the children from XML, creating each
 * by element name through ParagraphLayout2 and appending it to the same list that Shapes exposes.
 */
using DraneZo;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace DraneZo.Drawing
{
    public sealed class Path : Shape
    {
        private List<Shape> shapeList = new List<Shape>();
        
        /// <summary>
        /// Copies the array's references into the list in order, so later changes to the array
        /// itself do not change the path.
        /// </summary>
        public Path(Shape[] shapes)
        {
            foreach (Shape shape in shapes)
            {
                shapeList.Add(shape);
            }
        }

        public Path()
        {
        }

        public List<Shape> Shapes
        {
            get
            {
                // Returns the live list rather than a copy, so callers that add to it change the
                // path, and ReadXml relies on this.
                System.Collections.Generic.List<Shape> result = shapeList;
                return result;
            }
        }

        internal override void CollectOperators(List<Operator> operators)
        {
            foreach (Shape shape in Shapes)
            {
                shape.CollectOperators(operators);
            }
        }

        internal override Rectangle GetBoundingBox()
        {
            return null;
        }

        internal override void WriteXml(XmlTextWriter xmlTextWriter)
        {
            xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1580238528));
            base.WriteXml(xmlTextWriter);
            foreach (Shape shape in Shapes)
            {
                shape.WriteXml(xmlTextWriter);
            }
            xmlTextWriter.WriteEndElement();
        }

        internal override void ReadXml(XmlReader xmlReader)
        {
            bool flag = false;
            // When flag is set, the loop looks at the current node again without advancing,
            // because a child's ReadXml has already moved the reader; the first EndElement reached
            // ends the path.
            while (flag || xmlReader.Read())
            {
                flag = false;
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.Name == StringDecoder2.GetString(1581159496))
                        {
                            GraphInfo.hieh(xmlReader);
                            break;
                        }
                        Shape shape = ParagraphLayout2.CreateShape(xmlReader.Name);
                        shape.ReadXml(xmlReader);
                        Shapes.Add(shape);
                        flag = true;
                        break;
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }

        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // Stops at the first child that fails the check; an empty path passes.
            foreach (Shape shape in shapeList)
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
