using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DraneZo.Drawing
{
	/// <summary>
	/// Represents the line shape with drawing specification such as line width, line cap, etc. 
	/// The begin and end points of the line is defined by a float array.
	/// </summary>
	/// <example>
	/// <para>Here is an example of how to draw a Line object<br /> </para> 
	/// <code>
	/// Document doc = new Document();
	/// //Access first page of the file
	/// Page page = doc.Pages.Add();
	/// //Define graph object
	/// Graph graph = new Graph(500, 500);
	/// //Add graph object to paragraphs collection of the page instance
	/// page.Paragraphs.Add(graph);
	/// Shape line1 = new Line(new float[] { 0, 0, 460, 142 });
	/// graph.Shapes.Add(line1);
	/// doc.Save(this.DataDir + "demoGraphLine.pdf");
	/// </code>
	/// </example>
	public sealed class Line : Shape
	{
		/// <summary>
		/// Initializes a instance of <see cref="T:DraneZo.Drawing.Line" />.
		/// </summary>
		/// <param name="positionArray">Line position. It contains pairs of line points.</param>
        public Line(float[] positionArray)
        {
            // Copies the values one by one, so later changes to the caller's array do not move
            // this line. The PositionArray setter does not copy.
            this.PositionArray = new float[positionArray.Length];

            for(int i=0; i< positionArray.Length; i++)
            {
                this.PositionArray[i] = positionArray[i];
            }
        }

        /// <summary>
        /// Gets or sets line position.
        /// It contains pairs of X,Y line points.
        /// For example: 
        /// float[] line1 = new float[] { 0, 0, 39, 46, 65, 66, 88, 88, 223, 56, 343, 46 }
        /// means X0 = 0, Y0 = 0; X1 = 39, Y1 = 46, etc
        /// </summary>
        public float[] PositionArray { get; set; }

        #region Drawing

        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // Expects an even number of values as X,Y pairs. Every point must lie inside the
            // container for the line to pass.
            for (int i = 0; i < PositionArray.Length; i += 2)
            {
                if (!BoundsHelper.CheckPositionWithinContainer(PositionArray[i], PositionArray[i + 1], containerWidth, containerHeight, true))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A doubled line is drawn as two polylines shifted 1 unit up and down. Example: points
        /// (0,0),(10,5) give (0,1),(10,6) and (0,-1),(10,4).
        /// </summary>
        internal override void AppendOperators(List<Operator> content)
		{
            // draw Double Line
            if (this.GraphInfo.IsDoubled)
            {
                // draw first line                              
                content.Add(new MoveTo(PositionArray[0], PositionArray[1] + 1));
                // Starts at pair 1 because pair 0 is the MoveTo. Length / 2 is integer division,
                // so a trailing unpaired value is ignored.
                for (int i = 1; i < PositionArray.Length / 2; i++)
                {
                    content.Add(new LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1] + 1));
                }

                // draw second line
                content.Add(new MoveTo(PositionArray[0], PositionArray[1] - 1));
                for (int i = 1; i < PositionArray.Length / 2; i++)
                {
                    content.Add(new LineTo(PositionArray[i * 2], PositionArray[i * 2 +1] - 1));
                }
            }
            else
            {
                // draw first line
                content.Add(new MoveTo(PositionArray[0], PositionArray[1]));
                for (int i = 1; i < PositionArray.Length / 2; i++)
                {
                    content.Add(new LineTo(PositionArray[i * 2], PositionArray[i * 2 + 1]));
                }
            }
		}

		internal override DraneZo.Rectangle GetBounds()
		{
			// Needs at least three values. It uses the first point, the X of the second point and
			// the text font size as the height.
			return new DraneZo.Rectangle(PositionArray[0], PositionArray[1], (PositionArray[2] ), (PositionArray[1]+ this.Text.TextState.FontSize),true);
		}

		
		#endregion

		#region internal methods

		/// <summary>
		/// Writes information about line object to a string.
		/// </summary>
		/// <param name="writer">Writer used to write line object to a string.</param>
		internal override void WriteXml(XmlTextWriter writer)
		{
			writer.WriteStartElement(StringTable2.GetString2(-1499515800));
			writer.WriteAttributeString(StringTable2.GetString2(-1500133966), float2string(PositionArray));
            base.WriteXml(writer);
            writer.WriteEndElement(); //line
        }

        /// <summary>
        /// Creates line object from XML description.
        /// </summary>
        /// <param name="reader">XmlReader to create object.</param>
        internal override void ReadXml(XmlReader reader)
        {
            for (int idx = reader.AttributeCount, i = 0; i < idx; i++)
            {
                reader.MoveToAttribute(i);
                // Only the position attribute is read here; the rest is left to the base reader.
                if (reader.Name == StringTable2.GetString2(-1500133966)) this.PositionArray = string2float(reader.Value);
            }
            base.ReadXml(reader);
        }
        #endregion
	}
}
