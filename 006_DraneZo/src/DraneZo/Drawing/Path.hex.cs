using DraneZo.Operators;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Drawing
{
	/// <summary>
	/// Represents the path object with drawing specifications such as fill style, etc. 
	/// The path shape consists of multiple line/freeform/circle/ellipse/rectangle shapes.
	/// It specifies the paths that the graph should pass through.
	/// </summary>
	/// <example>
	/// <para>Following example shows how to draw using several shapes</para>
	/// <code>
	/// Document doc = new Document();
	/// Page page = doc.Pages.Add();
	/// 
	/// Graph graph = new Graph(500, 500);
	/// page.Paragraphs.Add(graph);
	/// 
	/// Rectangle rectangle = new Rectangle(0, 0, 500, 500);
	/// rectangle.GraphInfo.Color = Color.Black;
	/// rectangle.GraphInfo.LineWidth = 4;
	/// rectangle.GraphInfo.FillColor = Color.White;
	/// graph.Shapes.Add(rectangle);
	/// // drawing the left part of the 'eye'
	/// Ellipse Ell1 = new Ellipse(200, 200, 100f, 100f, 1f);
	/// Ell1.GraphInfo.FillColor = Color.Black;
	/// // changing range of white color shades for ellipse shape
	/// Ell1.GraphInfo.StartAngle = 0;
	/// Ell1.GraphInfo.EndAngle = 270;
	/// Ell1.GraphInfo.Color = Color.Black;
	/// //Create line style stroke border
	/// Ell1.GraphInfo.LineStyle = DraneZo.LineStyle.Dash;
	/// //Specify the length of the stroke border dashes
	/// Ell1.GraphInfo.LineDash = 10;
	/// graph.Shapes.Add(Ell1);
	/// 
	/// Ellipse Ell2 = new Ellipse(200, 200, 100f, 100f, 1f);
	/// //Create border for ellipse
	/// Ell2.GraphInfo.FillColor = Color.White;
	/// graph.Shapes.Add(Ell2);
	/// 
	/// Circle cir1 = new Circle(200f, 200f, 25f);
	/// //Create border for the circle
	/// cir1.GraphInfo.FillColor = Color.Chocolate;
	/// graph.Shapes.Add(cir1);
	/// 
	/// doc.Save(this.DataDir + "GraphPath_out.pdf");
	/// </code>
	/// </example>
	public sealed class Path : Shape
	{
        /// <summary>
        /// The array constructor copies the references into this list. Later changes to the array
        /// do not alter the path, but the shapes themselves are shared.
        /// </summary>
        private List<Shape> _shapes = new List<Shape>();

        public Path(Shape[] shapes)
        {
            foreach (var shape in shapes)
            {
                _shapes.Add(shape);
            }
        }

        /// <summary>
        /// Gets collection of paths shapes.
        /// </summary>
        public List<Shape> Shapes { get { return _shapes; } }

        public Path()
        {

        }

        #region Drawing

        /// <summary>
        /// Children write into one operator sequence with no save or restore between them. They
        /// share one graphics state and form a single path.
        /// </summary>
        internal override void AppendOperators(List<Operator> content)
        {
            foreach (var shape in Shapes)
            {
                shape.AppendOperators(content);
            }
        }

        internal override DraneZo.Rectangle GetBounds()
        {
            // A path reports no bounds; callers of GetBounds must handle null.
            return null;
        }

		#endregion

		#region internal methods

		/// <summary>
		/// Writes information about path object to a string.
		/// </summary>
		/// <param name="writer">Writer used to write path object to a string.</param>
		internal override void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement(StringTable2.GetString2(-1499729292));
            base.WriteXml(writer);
            foreach (var shape in this.Shapes)
            {
                shape.WriteXml(writer);
            }
            writer.WriteEndElement(); //PathInfo
        }

        /// <summary>
        /// Creates path object from XML description.
        /// </summary>
        /// <param name="reader">Reader to create path object.</param>
        internal override void ReadXml(XmlReader reader)
        {
            // A GraphInfo element is read in place and the loop reads on. After a child shape is
            // read, its current node is handled without another Read.
            bool skipRead = false;
            while (skipRead || reader.Read())
            {
                skipRead = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == StringTable2.GetString2(-1500134060))
                        {
                            this.GraphInfo.ReadAttributes(reader);
                            continue;
                        }
                        Shape shape = ParagraphFactory.GetShapeFromXmlElementName(reader.Name);
                        shape.ReadXml(reader);
                        this.Shapes.Add(shape);
                        skipRead = true;
                        break;
                    // The first end tag reached here finishes the path.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
        #endregion

        /// <summary>
        /// True only when every child fits; an empty path always passes.
        /// </summary>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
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
