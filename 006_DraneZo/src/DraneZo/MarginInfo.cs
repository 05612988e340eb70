using System;
using System.Linq;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Stores information about margins
    /// </summary>
    public sealed partial class MarginInfo : ICloneable
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MarginInfo"/> class.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="bottom">The bottom.</param>
        /// <param name="right">The right.</param>
        /// <param name="top">The top.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // Arguments come in the order left, bottom, right, top, which differs from the order
            // of the fields and of the XML attributes.
            this.Left = left;
            this.Bottom = bottom;
            this.Right = right;
            this.Top = top;
        }

        #endregion

        #region fields

        /// <summary>
        /// The left
        /// </summary>
        private double left;
        /// <summary>
        /// The right
        /// </summary>
        private double right;
        /// <summary>
        /// The top
        /// </summary>
        private double top;
        /// <summary>
        /// The bottom
        /// </summary>
        private double bottom;

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        /// <value>The left.</value>
        public double Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        /// <summary>
        /// Gets or sets the right.
        /// </summary>
        /// <value>The right.</value>
        public double Right
        {
            get { return this.right; }
            set { this.right = value; }
        }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        /// <value>The top.</value>
        public double Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        /// <summary>
        /// Gets or sets the bottom.
        /// </summary>
        /// <value>The bottom.</value>
        public double Bottom
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }

        #endregion

        /// <summary>
        /// Returns copy of current instance
        /// </summary>
        /// <returns>MarginInfo instance</returns>
        public object Clone()
        {
            // All four values are plain doubles, so the clone shares no state with this instance.
            MarginInfo info = new MarginInfo();
            info.Left = this.Left;
            info.Right = this.Right;
            info.Top = this.Top;
            info.Bottom = this.Bottom;

            return info;
        }



        #region Parsing/Writing from/to XML
        /// <summary>
        /// True only when all four margins are equal to zero within the tolerance of
        /// PdfUtilities.AreDoublesEqual.
        /// </summary>
        internal bool IsEmpty()
        {
            if (!PdfUtilities.AreDoublesEqual(this.Left, 0.0))
                return false;
            if (!PdfUtilities.AreDoublesEqual(this.Right, 0.0))
                return false;
            if (!PdfUtilities.AreDoublesEqual(this.Top, 0.0))
                return false;
            if (!PdfUtilities.AreDoublesEqual(this.Bottom, 0.0))
                return false;

            return true;
        }

        /// <summary>
        /// Writes nothing when IsEmpty holds. Otherwise each margin is tested with exact != 0.0, so
        /// a value inside the tolerance is still written if another margin makes the set non-empty.
        /// </summary>
        internal void WriteNonZeroAttributes(XmlTextWriter xmlEditor)
        {
            if ((this.IsEmpty()))
                return;

            //Write left element
            if (this.Left != 0.0)
                xmlEditor.WriteAttributeString("left", this.Left.ToString());

            //Write right element
            if (this.Right != 0.0)
                xmlEditor.WriteAttributeString("right", this.Right.ToString());

            //Write top element
            if ((this.Top != 0.0))
                xmlEditor.WriteAttributeString("top", this.Top.ToString());

            //Wrire bottom element
            if ((this.Bottom != 0.0))
                xmlEditor.WriteAttributeString("bottom", this.Bottom.ToString());
        }

        /// <summary>
        /// Writes all four attributes even when they are zero, always in the order left, right,
        /// top, bottom.
        /// </summary>
        internal void WriteAllAttributes(XmlTextWriter xmlEditor)
        {
            //Write left element
            xmlEditor.WriteAttributeString("left", this.Left.ToString());

            //Write right element
            xmlEditor.WriteAttributeString("right", this.Right.ToString());

            //Write top element
            xmlEditor.WriteAttributeString("top", this.Top.ToString());

            //Wrire bottom element
            xmlEditor.WriteAttributeString("bottom", this.Bottom.ToString());
        }

        /// <summary>
        /// Attributes other than the four margin names are ignored. A margin with no attribute
        /// keeps its current value.
        /// </summary>
        internal void ReadXmlAttributes(XmlReader xmlReader)
        {
            //Check for all of atributes
            int attrCount = xmlReader.AttributeCount;
            for (int i = 0; i < attrCount; i++)
            {
                // This moves the reader onto each attribute in turn. After the loop it is left on
                // the last one, not on the element.
                xmlReader.MoveToAttribute(i);
                switch (xmlReader.Name)
                {
                    case "left":
                        this.Left = Table.ParseMeasure(xmlReader.Value);
                        break;
                    case "right":
                        this.Right = Table.ParseMeasure(xmlReader.Value);
                        break;
                    case "top":
                        this.Top = Table.ParseMeasure(xmlReader.Value);
                        break;
                    case "bottom":
                        this.Bottom = Table.ParseMeasure(xmlReader.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses exact comparison with 0.0, unlike IsEmpty. A margin of 1e-12 makes this true even
        /// if IsEmpty also returns true.
        /// </summary>
        internal bool HasAnyMargin()
        {
            //It exists only if has some non-empty elements
            if (this.Left != 0.0)
                return true;

            if (this.Right != 0.0)
                return true;

            if (this.Top != 0.0)
                return true;

            if (this.Bottom != 0.0)
                return true;

            return false;
        }
        #endregion 
    }
}
