namespace DraneZo
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using DraneZo.Text;
#endregion

    /// <summary>
    /// Represents header or footer information.
    /// </summary>
    public sealed class HeaderFooter : System.ICloneable
    {
        /// <summary>
        /// Header or footer margin.
        /// </summary>
        private MarginInfo margin;

        /// <summary>
        /// Specifies whether to clip extra content.
        /// </summary>
        private bool isClipExtraContent;

        /// <summary>
        /// Specifies whether header or footer is shown on first page.
        /// </summary>
        private bool showOnFirstPage;

        /// <summary>
        /// Top position of header or footer area.
        /// </summary>
        private double topPosition;

        /// <summary>
        /// Bottom position of header or footer area.
        /// </summary>
        private double bottomPosition;

        /// <summary>
        /// Left position of header or footer area.
        /// </summary>
        private double leftPosition;

        /// <summary>
        /// Primary paragraphs.
        /// </summary>
        private Paragraphs primaryParagraphs;

        /// <summary>
        /// Alternate paragraphs.
        /// </summary>
        private Paragraphs alternateParagraphs;

        /// <summary>
        /// Right position of header or footer area.
        /// </summary>
        private double rightPosition;

        /// <summary>
        /// A set of header or footer paragraphs.
        /// </summary>
        private Paragraphs paragraphs;

        /// <summary>
        /// Indents to stamps.
        /// </summary>
        private List<Rectangle> rectangles;

        /// <summary>
        /// Object reference to the page context.
        /// </summary>
        private ParagraphFactory pageContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderFooter" /> class.
        /// </summary>
        public HeaderFooter()
        {
            // All three paragraph collections and the rectangle list are created here, so their
            // getters never return null on a new instance. The margin stays null until Margin is
            // first read.
            this.SetPrimaryParagraphs(new Paragraphs());
            this.SetAlternateParagraphs(new Paragraphs());
            this.Paragraphs = new Paragraphs();

            this.SetRectangles(new List<Rectangle>());
        }

        /// <summary>
        /// Gets or sets a value indicating whether to [clip extra content].
        /// </summary>
        /// <value><c>true</c> if [clip extra content]; otherwise, <c>false</c>.</value>
        public bool IsClipExtraContent
        {
            get
            {
                return this.isClipExtraContent;
            }

            set
            {
                this.isClipExtraContent = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether header or footer is shown on first page.
        /// </summary>
        /// <returns>The flag value.</returns>
        internal bool GetShowOnFirstPage()
        {
            var result = this.showOnFirstPage;
            return result;
        }

        /// <summary>
        /// Sets a value indicating whether header or footer is shown on first page.
        /// </summary>
        /// <param name="value">The flag value.</param>
        internal void SetShowOnFirstPage(bool value)
        {
            this.showOnFirstPage = value;
        }

        /// <summary>
        /// Gets top position of header or footer area.
        /// </summary>
        /// <returns>Position value.</returns>
        internal double GetTopPosition()
        {
            var result = this.topPosition;
            return result;
        }

        /// <summary>
        /// Sets top position of header or footer area.
        /// </summary>
        /// <param name="value">Position value.</param>
        internal void SetTopPosition(double value)
        {
            this.topPosition = value;
        }

        /// <summary>
        /// Gets bottom position of header or footer area.
        /// </summary>
        /// <returns>Position value.</returns>
        internal double GetBottomPosition()
        {
            var result = this.bottomPosition;
            return result;
        }

        /// <summary>
        /// Sets bottom position of header or footer area.
        /// </summary>
        /// <param name="value">Position value.</param>
        internal void SetBottomPosition(double value)
        {
            this.bottomPosition = value;
        }

        /// <summary>
        /// Gets left position of header or footer area.
        /// </summary>
        /// <returns>Position value.</returns>
        internal double GetLeftPosition()
        {
            var result = this.leftPosition;
            return result;
        }

        /// <summary>
        /// Sets left position of header or footer area.
        /// </summary>
        /// <param name="value">Position value.</param>
        internal void SetLeftPosition(double value)
        {
            this.leftPosition = value;
        }

        /// <summary>
        /// Gets primary paragraphs.
        /// </summary>
        /// <returns>Paragraphs.</returns>
        internal Paragraphs GetPrimaryParagraphs()
        {
            var result = this.primaryParagraphs;
            return result;
        }

        /// <summary>
        /// Sets primary paragraphs.
        /// </summary>
        /// <param name="value">Paragraphs.</param>
        internal void SetPrimaryParagraphs(Paragraphs value)
        {
            this.primaryParagraphs = value;
        }

        /// <summary>
        /// Gets alternate paragraphs.
        /// </summary>
        /// <returns>Paragraphs.</returns>
        internal Paragraphs GetAlternateParagraphs()
        {
            var result = this.alternateParagraphs;
            return result;
        }

        /// <summary>
        /// Sets alternate paragraphs.
        /// </summary>
        /// <param name="value">Paragraphs.</param>
        internal void SetAlternateParagraphs(Paragraphs value)
        {
            this.alternateParagraphs = value;
        }

        /// <summary>
        /// Gets right position of header or footer area.
        /// </summary>
        /// <returns>Position value.</returns>
        internal double GetRightPosition()
        {
            var result = this.rightPosition;
            return result;
        }

        /// <summary>
        /// Sets right position of header or footer area.
        /// </summary>
        /// <param name="value">Position value.</param>
        internal void SetRightPosition(double value)
        {
            this.rightPosition = value;
        }

        /// <summary>
        /// Clones the paragraphs.
        /// </summary>
        /// <param name="firstPage">True if first page.</param>
        /// <returns>Cloned paragraphs instance.</returns>
        internal Paragraphs CloneParagraphs(bool firstPage)
        {
            Paragraphs result = null;
            // The first page takes the alternate paragraphs and every other page takes the primary
            // ones. The Paragraphs collection is then appended after them, keeping its order.
            var source = firstPage ? this.GetAlternateParagraphs().Clone() as Paragraphs : this.GetPrimaryParagraphs().Clone() as Paragraphs;
            result = source;
            foreach (BaseParagraph paragraph in this.Paragraphs)
            {
                result.Add(paragraph);
            }

            return result;
        }

        /// <summary>
        /// Gets a set of currently header or footer paragraphs.
        /// </summary>
        public Paragraphs Paragraphs
        {
            get
            {
                return this.paragraphs;
            }

            set
            {
                this.paragraphs = value;
            }
        }

        /// <summary>
        /// Gets the stamps.
        /// </summary>
        /// <returns>Stamps list.</returns>
        internal List<Rectangle> GetRectangles()
        {
            var result = this.rectangles;
            return result;
        }

        /// <summary>
        /// Sets the stamps.
        /// </summary>
        /// <param name="value">Stamps list.</param>
        internal void SetRectangles(List<Rectangle> value)
        {
            this.rectangles = value;
        }

        /// <summary>
        /// Create margin with default settings.
        /// </summary>
        /// <returns>Margin information.</returns>
        internal static MarginInfo CreateDefaultMargin()
        {
            // Top and Bottom keep MarginInfo's own initial values. WriteXml treats Left and Right
            // of 90 as the default, so change both places together.
            MarginInfo result = new MarginInfo { Left = 90, Right = 90 };
            return result;
        }

        /// <summary>
        /// Gets or sets the margin for header/footer
        /// </summary>
        /// <value>Margin info value.</value>
        public MarginInfo Margin
        {
            get
            {
                // The getter never returns null, and assigning null brings the default back on the
                // next read. Reading the property also stores the default in the field.
                if (this.margin == null)
                {
                    this.margin = HeaderFooter.CreateDefaultMargin();
                }

                return this.margin;
            }

            set
            {
                this.margin = value;
            }
        }

        /// <summary>
        /// Gets the page context.
        /// </summary>
        /// <returns>Page context value.</returns>
        internal ParagraphFactory GetPageContext()
        {
            var result = this.pageContext;
            return result;
        }

        /// <summary>
        /// Sets the page context.
        /// </summary>
        /// <param name="value">Page context value.</param>
        internal void SetPageContext(ParagraphFactory value)
        {
            this.pageContext = value;
        }

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        /// <returns>Clone of current header or footer.</returns>
        public object Clone()
        {
            var clone = new HeaderFooter();
            // This tests the field, not the property, so a margin that was never read or set is
            // not copied. The clone then builds its own default margin on first read.
            if (this.margin != null)
            {
                clone.Margin = this.margin.Clone() as MarginInfo;
            }

            // TextFragments are cloned, while any other paragraph is added to the clone as the
            // same object.
            foreach (BaseParagraph paragraph in this.Paragraphs)
            {
                if (paragraph is TextFragment)
                {
                    clone.Paragraphs.Add(((TextFragment)paragraph).Clone() as TextFragment);
                }
                else
                {
                    clone.Paragraphs.Add(paragraph);
                }
            }

            foreach (BaseParagraph paragraph in this.GetPrimaryParagraphs())
            {
                if (paragraph is TextFragment)
                {
                    clone.GetPrimaryParagraphs().Add(((TextFragment)paragraph).Clone() as TextFragment);
                }
                else
                {
                    clone.GetPrimaryParagraphs().Add(paragraph);
                }
            }

            clone.SetBottomPosition(this.GetBottomPosition());
            clone.IsClipExtraContent = this.IsClipExtraContent;
            clone.SetShowOnFirstPage(this.GetShowOnFirstPage());
            return clone;
        }

        /// <summary>
        /// Creates the datastructure.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <returns>Datastructure</returns>
        internal object ExpandPlaceholders(string className)
        {
            string dataTypeName = className;
            object dataTypeInstance = Document.hekx(dataTypeName, this.Paragraphs);

            return dataTypeInstance;
        }

        /// <summary>
        /// Save header or footer settings in XML-format.
        /// </summary>
        /// <param name="writer">An object used save settings.</param>
        internal void WriteXml(XmlTextWriter writer)
        {
            // The Margin element is written only when the margin differs from Top 0, Bottom 0,
            // Left 90, Right 90. Reading Margin here creates the default margin if none was set.
            if (this.Margin.Top != 0 || this.Margin.Bottom != 0 || this.Margin.Left != 90 || this.Margin.Right != 90)
            {
                writer.WriteStartElement("Margin");
                this.Margin.WriteNonZeroAttributes(writer);
                writer.WriteEndElement();
            }

            // Paragraphs write themselves in collection order, and ReadXml appends them in the
            // order read.
            foreach (BaseParagraph paragraph in this.Paragraphs)
            {
                paragraph.__nb298eebc9daa707876e0a87a(writer);
            }
        }

        /// <summary>
        /// Load header or footer settings from XML.
        /// </summary>
        /// <param name="reader">An object used to load settings.</param>
        internal void ReadXml(XmlReader reader)
        {
            // While isElement is set, the current node is examined again without calling Read(),
            // so the node where a paragraph's own reading stopped is not skipped. This relies on
            // that reading leaving the XmlReader past the element it consumed.
            bool isElement = false;
            while (isElement || reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (reader.Name == "Margin")
                            {
                                // A Margin element replaces the whole margin. Attributes it lacks
                                // take a new MarginInfo's initial values, not those of the earlier
                                // margin.
                                MarginInfo m = new MarginInfo();
                                m.ReadAttributes(reader);
                                this.Margin = m;
                                isElement = false;
                            }
                            else
                            {
                                // Every other element becomes a paragraph chosen by the element
                                // name. Paragraphs are appended to the existing Paragraphs, so
                                // reading into a non-empty instance keeps the earlier ones.
                                BaseParagraph bp = ParagraphFactory.bsuk(reader.Name);
                                bp.__nfc79b4531ec009ed158a5a2a(reader);
                                this.Paragraphs.Add(bp);
                                isElement = true;
                            }

                            break;
                        }

                    case XmlNodeType.EndElement:
                        {
                            isElement = false;
                            // Only the closing Header or Footer element ends the read, while other
                            // end elements continue the loop. If neither appears, the loop stops
                            // when the reader runs out of input.
                            if (reader.Name == "Header" || reader.Name == "Footer")
                            {
                                return;
                            }

                            break;
                        }

                    default:
                        {
                            isElement = false;
                            break;
                        }
                }
            }
        }
    }
}
