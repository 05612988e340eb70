using System;
using System.Xml;
using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Class that represents border information
    /// </summary>
    public sealed partial class BorderInfo : ICloneable
    {
        //Border lines information
        private GraphInfo m_left;
        private GraphInfo m_right;
        private GraphInfo m_top;
        private GraphInfo m_bottom;
        private double m_borderRad;

        /// <summary>
        /// Constructor that generates border with specified borders
        /// </summary>
        /// <param name="borderSide">specified border sides</param>
        public BorderInfo(BorderSide borderSide)
        {
            // Only the sides named in the flags get a GraphInfo. The others stay null, and the
            // class treats a null side as absent.
            initBorder(borderSide);
        }

        /// <summary>
        /// Constructor that generates border with specified borders and border width
        /// </summary>
        /// <param name="borderSide">specified border sides</param>
        /// <param name="borderWidth">desired border width</param>
        public BorderInfo(BorderSide borderSide, float borderWidth)
        {
            // Initialize border information
            initBorder(borderSide);

            // set width
            BorderSide border = borderSide;
            // These tests must match initBorder. A side outside the flags is null here, so setting
            // its width would throw.
            if ((BorderSide.Left & borderSide) != 0)
            {
                this.Left.LineWidth = borderWidth;
            }
            if ((BorderSide.Top & border) != 0)
            {
                this.Top.LineWidth = borderWidth;
            }
            if ((BorderSide.Right & border) != 0)
            {
                this.Right.LineWidth = borderWidth;
            }
            if ((BorderSide.Bottom & border) != 0)
            {
                this.Bottom.LineWidth = borderWidth;
            }
        }

        /// <summary>
        /// Constructor that generates border with specified borders and border width
        /// </summary>
        /// <param name="borderSide">specified border sides</param>
        /// <param name="borderWidth">desired border width</param>
        /// <param name="borderColor">border color</param>
        public BorderInfo(BorderSide borderSide, float borderWidth, Color borderColor)
        {
            // Initialize border information
            initBorder(borderSide);

            // Set width
            BorderSide border = borderSide;
            // These are the same flag tests as initBorder, so width and colour reach only the
            // sides that were created.
            if ((BorderSide.Left & borderSide) != 0)
            {
                this.Left.LineWidth = borderWidth;
                this.Left.Color = borderColor;
            }
            if ((BorderSide.Top & border) != 0)
            {
                this.Top.LineWidth = borderWidth;
                this.Top.Color = borderColor;
            }
            if ((BorderSide.Right & border) != 0)
            {
                this.Right.LineWidth = borderWidth;
                this.Right.Color = borderColor;
            }
            if ((BorderSide.Bottom & border) != 0)
            {
                this.Bottom.LineWidth = borderWidth;
                this.Bottom.Color = borderColor;
            }
        }

		/// <summary>
		/// Constructor that generates border with specified borders and border style
		/// </summary>
		/// <param name="borderSide">specified border sides</param>
		/// <param name="info">border style</param>
		public BorderInfo(BorderSide borderSide, GraphInfo info)
		{
			// Set sides
			BorderSide border = borderSide;
			// Only the flagged sides are assigned. Sides outside the flags stay null.
			if ((BorderSide.Left & borderSide) != 0)
				this.Left = info.Clone() as GraphInfo;
			if ((BorderSide.Top & border) != 0)
				this.Top = info.Clone() as GraphInfo;
			if ((BorderSide.Right & border) != 0)
				this.Right = info.Clone() as GraphInfo;
			if ((BorderSide.Bottom & border) != 0)
				this.Bottom = info.Clone() as GraphInfo;
		}

        /// <summary>
        /// Gets left border side
        /// </summary>
        public GraphInfo Left
        {
            get
            {
                return this.m_left;
            }

            set
            {
                this.m_left = value;
            }
        }

        /// <summary>
        /// Gets right border side
        /// </summary>
        public GraphInfo Right
        {
            get
            {
                return this.m_right;
            }

            set
            {
                this.m_right = value;
            }
        }

        /// <summary>
        /// Gets top border side
        /// </summary>
        public GraphInfo Top
        {
            get
            {
                return this.m_top;
            }

            set
            {
                this.m_top = value;
            }
        }

        /// <summary>
        /// Gets bottom border side
        /// </summary>
        public GraphInfo Bottom
        {
            get
            {
                return this.m_bottom;
            }

            set
            {
                this.m_bottom = value;
            }
        }

        /// <summary>
        /// Gets or sets the radius of the BorderInfo.
        /// Represents the radius of a circular segment.
        /// </summary>
        public double RoundedBorderRadius
        {
            get { return this.m_borderRad; }
            set { this.m_borderRad = value; }
        }

        /// <summary>
        /// Check border style
        /// </summary>
        /// <returns>True, if all sides are present and look the same</returns>
        internal bool HasUniformSides()
        {
            // A missing side means the border cannot be written as a single All element.
            if (this.Top == null || this.Bottom == null || this.Left == null || this.Right == null)
            {
                return false;
            }
            // Only width, colour and doubling are compared. Other GraphInfo settings do not stop
            // the sides counting as uniform. Checking Top against Bottom, Left against Right and
            // Top against Left ties all four sides together.
            return this.Top.LineWidth == this.Bottom.LineWidth &&
                this.Left.LineWidth == this.Right.LineWidth &&
                this.Top.LineWidth == this.Left.LineWidth &&
                this.Top.Color == this.Bottom.Color &&
                this.Left.Color == this.Right.Color &&
                this.Top.Color == this.Left.Color &&
                this.Top.IsDoubled == this.Bottom.IsDoubled &&
                this.Left.IsDoubled == this.Right.IsDoubled &&
                this.Top.IsDoubled == this.Left.IsDoubled;
        }

        /// <summary>
        /// Creates border information
        /// </summary>
        /// <param name="borderSide">specified border sides</param>
        private void initBorder(BorderSide borderSide)
        {
            // Create sides
            BorderSide border = borderSide;
            if ((BorderSide.Left & borderSide) != 0)
            {
                this.Left = new GraphInfo();
            }
            if ((BorderSide.Top & border) != 0)
            {
                this.Top = new GraphInfo();
            }
            if ((BorderSide.Right & border) != 0)
            {
                this.Right = new GraphInfo();
            }
            if ((BorderSide.Bottom & border) != 0)
            {
                this.Bottom = new GraphInfo();
            }
        }


        /// <summary>
        /// The Clone method of BorderInfo is defined by the ICloneable interface.
        /// Clone creates an independent copy of a BorderInfo.
        /// Changing the contents of one won't affect the contents of the other.
        /// </summary>
        /// <returns>Copy border information</returns>
        public object Clone()
        {
            BorderInfo copy = new BorderInfo();

            // A null side stays null in the copy. Present sides are cloned, so later edits to
            // either object stay separate.
            if (this.Left != null)
            {
                copy.Left = this.Left.Clone() as GraphInfo;
            }

            if (this.Right != null)
            {
                copy.Right = this.Right.Clone() as GraphInfo;
            }

            if (this.Top != null)
            {
                copy.Top = this.Top.Clone() as GraphInfo;
            }

            if (this.Bottom != null)
            {
                copy.Bottom = this.Bottom.Clone() as GraphInfo;
            }

            copy.RoundedBorderRadius = this.RoundedBorderRadius;

            return copy;
        }

        /// <summary>
        /// Saves border side (used for dataset serialization)
        /// </summary>
        /// <param name="writer">Xml serialization writer</param>
        /// <param name="name">Element name</param>
        /// <param name="ginfo">Graph information (Top,Bottom,Left or Right)</param>
        internal void WriteSide(XmlTextWriter writer, string name, GraphInfo ginfo)
        {
            // An absent side produces no element at all, so ReadXml leaves that side null.
            if (ginfo == null)
            {
                return;
            }
            writer.WriteStartElement(name);
            if (ginfo.IsPropertysPresent())
            {
                ginfo.Save(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Saves border object (used for dataset serialization)
        /// </summary>
        /// <param name="writer">Xml serialization writer</param>
        internal void WriteXml(XmlTextWriter writer)
        {
            // Attributes must be written before any child element, so the radius goes first. A
            // zero radius is left out.
            if (this.RoundedBorderRadius != 0)
            {
                writer.WriteAttributeString("RoundedBorderRadius", RoundedBorderRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            // Uniform sides are stored once using Top's settings, and ReadXml expands All back
            // into four copies.
            if (this.HasUniformSides() == true)
            {
                WriteSide(writer, "All", Top);
            }
            else
            {
                WriteSide(writer, "Top", Top);
                WriteSide(writer, "Bottom", Bottom);
                WriteSide(writer, "Left", Left);
                WriteSide(writer, "Right", Right);
            }
        }

        /// <summary>
        /// Load border object (used for dataset serialization)
        /// </summary>
        /// <param name="reader">Xml serialization reader</param>
        internal void ReadXml(XmlReader reader)
        {
            // The reader is expected to sit on the border element, whose attributes are read
            // before moving into its children.
            int startDepth = reader.Depth;
            int attrCount = reader.AttributeCount;
            for (int i = 0; i < attrCount; i++)
            {
                reader.MoveToAttribute(i);
                if (reader.Name == "RoundedBorderRadius")
                {
                    double radius;
                    this.RoundedBorderRadius = double.TryParse(reader.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out radius)
                        ? radius
                        : System.Convert.ToDouble(reader.Value);
                }
            }
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            // Other non-element nodes are skipped; the end of this element ends loading with the
            // reader on the node after it. A later side element replaces an earlier one, so All
            // after Top overrides all four sides.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth <= startDepth)
                {
                    reader.Read();
                    return;
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Left":
                            this.Left = new GraphInfo();
                            this.Left.Load(reader);
                            break;
                        case "Right":
                            this.Right = new GraphInfo();
                            this.Right.Load(reader);
                            break;
                        case "Top":
                            this.Top = new GraphInfo();
                            this.Top.Load(reader);
                            break;
                        case "Bottom":
                            this.Bottom = new GraphInfo();
                            this.Bottom.Load(reader);
                            break;
                        // Each side gets its own clone of the loaded settings, so the four sides
                        // stay independent.
                        case "All":
                            this.Top = new GraphInfo();
                            this.Top.Load(reader);
                            this.Bottom = (this.Top.Clone() as GraphInfo);
                            this.Right = (this.Top.Clone() as GraphInfo);
                            this.Left = (this.Top.Clone() as GraphInfo);
                            break;
                        // The first element that is not a side name ends loading and leaves the
                        // reader on that element for the caller.
                        default:
                            return;
                    }
                }
            }
        }
    }
}
