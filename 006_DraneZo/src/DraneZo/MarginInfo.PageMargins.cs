using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Contain information about margins for PDF pages.  
    /// </summary>
    /// <seealso cref="DraneZo.Document.PageInfo"/>
    ///<example>The example demonstrates creating Document with specified size of margines in pages.<br/>
    ///<code>
    ///    private static void SimpleDemo()
    ///    {
    ///        using (Document doc = new Document())
    ///        {
    ///            doc.PageInfo.Margin.Left = 100;
    ///            doc.PageInfo.Margin.Right = 100;
    ///            doc.PageInfo.Margin.Top = 100;
    ///            doc.PageInfo.Margin.Bottom = 100;
    ///            Page page = doc.Pages.Add();
    ///            Graph graph = null;
    ///            try
    ///            {
    ///                graph = new Graph(500, 500);
    ///                page.Paragraphs.Add(graph);
    ///                Line line = new Line(new float[] { 0, 0, 500, 500 });
    ///                graph.Shapes.Add(line);
    ///                doc.Save("output.pdf");
    ///            }
    ///            finally
    ///            {
    ///                if (graph != null)
    ///                    graph.Dispose();
    ///            }
    ///        }
    ///    }
    ///</code></example>
    public sealed partial class MarginInfo : System.ICloneable
    {
        #region fields
        private double m_left;
        private double m_right;
        private double m_top;
        private double m_bottom;
        #endregion

        /// <summary>
        /// Initializes a new instance of MarginInfo class with the specified margins.
        /// </summary>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            m_left = left;
            m_bottom = bottom;
            m_right = right;
            m_top = top;
        }

        /// <summary>
        /// Gets or sets the left margin of PDF pages.
        /// </summary>
        public double Left
        {
            get { return m_left; }
            set { m_left = value; }
        }

        /// <summary>
        /// Gets or sets the right margin of PDF pages.
        /// </summary>
        public double Right
        {
            get { return m_right; }
            set { m_right = value; }
        }

        /// <summary>
        /// Gets or sets the top margin of PDF pages.
        /// </summary>
        public double Top
        {
            get { return m_top; }
            set { m_top = value; }
        }

        /// <summary>
        /// Gets or sets bottom margin for PDF pages.
        /// </summary>
        public double Bottom
        {
            get { return m_bottom; }
            set { m_bottom = value; }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>new <see cref="DraneZo.MarginInfo"/> instance based on this instance.</returns>
        public object Clone()
        {
            // Each side is copied as a double value, so changing the clone leaves this instance
            // unchanged.
            MarginInfo result = new MarginInfo();
            result.Left = this.Left;
            result.Right = this.Right;
            result.Top = Top;
            result.Bottom = Bottom;

            return result;
        }

        #region internal methods
        internal bool HasNoMargins()
        {
            // The comparison goes through StreamCopier.IsEqual, whereas WriteNonZeroAttributes and
            // HasAnyMargin test with != 0.
            if (!StreamCopier.IsEqual(this.Left, 0d)
                   || !StreamCopier.IsEqual(this.Right, 0d)
                   || !StreamCopier.IsEqual(Top, 0d)
                   || !StreamCopier.IsEqual(Bottom, 0d))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Writes only the margins that differ from zero. Example: Left 10 with the rest 0 gives
        /// the single attribute left="10", and all zero writes nothing.
        /// </summary>
        internal void WriteNonZeroAttributes(XmlTextWriter writer)
        {
            if (HasNoMargins())
                return;
            if (this.Left != 0)
                writer.WriteAttributeString("left", this.Left.ToString());
            if (this.Right != 0)
                writer.WriteAttributeString("right", this.Right.ToString());
            if (Top != 0)
                writer.WriteAttributeString("top", Top.ToString());
            if (Bottom != 0)
                writer.WriteAttributeString("bottom", Bottom.ToString());
        }

        internal void WriteAllAttributes(XmlTextWriter writer)
        {
            // Writes all four attributes, zeros included, in the order left, right, top, bottom.
            writer.WriteAttributeString("left", this.Left.ToString());
            writer.WriteAttributeString("right", this.Right.ToString());
            writer.WriteAttributeString("top", Top.ToString());
            writer.WriteAttributeString("bottom", Bottom.ToString());
        }

        internal void ReadAttributes(XmlReader reader)
        {
            // Attributes are matched by exact lowercase name. Unknown ones are ignored, missing
            // ones leave the current value unchanged, and the reader is left on the last
            // attribute.
            for (int attributesCount = reader.AttributeCount, i = 0; i < attributesCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "left":
                        this.Left = Table.ParseDouble(reader.Value);
                        break;
                    case "right":
                        this.Right = Table.ParseDouble(reader.Value);
                        break;
                    case "top":
                        Top = Table.ParseDouble(reader.Value);
                        break;
                    case "bottom":
                        Bottom = Table.ParseDouble(reader.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// True when at least one margin is exactly nonzero.
        /// </summary>
        internal bool HasAnyMargin()
        {
            if ((this.Left != 0)
                   || (this.Right != 0)
                   || (Top != 0)
                   || (Bottom != 0))
                return true;
            else
                return false;
        }

        #endregion
    }
}
