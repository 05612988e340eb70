/*
 * Holds one header or footer: a margin, the paragraphs to lay out, default and first-page
 * paragraph sets, and positions and flags kept for internal layout code. GetParagraphs merges the
 * default or first-page set with the shared Paragraphs, and Evaluate hands Paragraphs to
 * Document.hebe. WriteXml and ReadXml save and restore the margin and Paragraphs as child
 * elements. The margin is created lazily with 90-unit left and right sides, and that same default
 * decides whether a margin element is written.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Class for working with page header and footer.
    /// </summary>
    public sealed class HeaderFooter : System.ICloneable
    {
        /// <summary>
        /// Stays null until Margin is read or set; Clone relies on this null to decide whether to
        /// copy a margin.
        /// </summary>
        private MarginInfo margin = null;
        private bool isClipExtraContent = false;
        private bool isEnabled = false;
        private double headerPosition = 0;
        private double footerPosition = 0;
        private double bodyPosition = 0;
        private Paragraphs defaultParagraphs = null;
        private Paragraphs firstPageParagraphs = null;
        private double contentPosition = 0;
        private Paragraphs paragraphs = null;
        private List<Rectangle> rectangles = null;
        private ParagraphFactory paragraphFactory = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderFooter"/> class.
        /// </summary>
        public HeaderFooter()
        {
            // Every collection is created here, so a fresh instance has empty, non-null paragraph
            // sets and an empty rectangle list.
            this.SetDefaultParagraphs(new Paragraphs());
            this.SetFirstPageParagraphs(new Paragraphs());
            this.Paragraphs = new Paragraphs();
            this.SetRectangles(new List<Rectangle>());
        }

        /// <summary>
        /// Gets or sets a value indicating whether clip is extra content.
        /// </summary>
        public bool IsClipExtraContent
        {
            get { return isClipExtraContent; }
            set { isClipExtraContent = value; }
        }

        internal bool GetIsEnabled() { return isEnabled; }
        internal void SetIsEnabled(bool value) { isEnabled = value; }
        internal double GetHeaderPosition() { return headerPosition; }
        internal void SetHeaderPosition(double value) { headerPosition = value; }
        internal double GetFooterPosition() { return footerPosition; }
        internal void SetFooterPosition(double value) { footerPosition = value; }
        internal double GetBodyPosition() { return bodyPosition; }
        internal void SetBodyPosition(double value) { bodyPosition = value; }
        internal Paragraphs GetDefaultParagraphs() { return defaultParagraphs; }
        internal void SetDefaultParagraphs(Paragraphs value) { defaultParagraphs = value; }
        internal Paragraphs GetFirstPageParagraphs() { return firstPageParagraphs; }
        internal void SetFirstPageParagraphs(Paragraphs value) { firstPageParagraphs = value; }
        internal double GetContentPosition() { return contentPosition; }
        internal void SetContentPosition(double value) { contentPosition = value; }

        internal Paragraphs GetParagraphs(bool firstPage)
        {
            // The chosen set goes through its Clone before the shared Paragraphs are appended by
            // reference. For example, two first-page items plus three shared ones give a five-item
            // result.
            Paragraphs paraphs = firstPage ?
                                 this.GetFirstPageParagraphs().Clone() as Paragraphs :
                                 this.GetDefaultParagraphs().Clone() as Paragraphs;
            foreach (BaseParagraph paragraph in this.Paragraphs)
                paraphs.Add(paragraph);
            return paraphs;
        }

        public Paragraphs Paragraphs
        {
            get { return paragraphs; }
            set { paragraphs = value; }
        }

        internal List<Rectangle> GetRectangles() { return rectangles; }
        internal void SetRectangles(List<Rectangle> value) { rectangles = value; }
        
        /// <summary>
        /// Left and right are set to 90, and the other sides keep MarginInfo's own defaults.
        /// WriteXml treats a margin as default only when top and bottom are also 0.
        /// </summary>
        internal static MarginInfo CreateDefaultMargin() { return new MarginInfo { Left = 90 , Right = 90}; }
        
        /// <summary>
        /// Gets or sets the Margin property
        /// </summary>
        public MarginInfo Margin
        {
            get
            {
                // Reading Margin creates and stores the default, so even WriteXml's check leaves a
                // non-null margin behind, which a later Clone will then copy.
                if (margin == null)
                    margin = CreateDefaultMargin();
                return margin;
            }
            set { margin = value; }
        }
        internal ParagraphFactory GetParagraphFactory() { return paragraphFactory; }
        internal void SetParagraphFactory(ParagraphFactory value) { paragraphFactory = value; }

        /// <summary>
        /// Creates a clone
        /// </summary>
        public object Clone()
        {
            // The new instance starts with the constructor's empty collections; only the items
            // added below fill them.
            HeaderFooter headerFooter = new HeaderFooter();
            if (margin != null)
                headerFooter.Margin = margin.Clone() as MarginInfo;
            foreach (BaseParagraph paragraph in this.Paragraphs)
            {
                // TextFragment items are cloned, while every other paragraph type is added by
                // reference and so is shared by both objects.
                if (paragraph is Text.TextFragment)
                    headerFooter.Paragraphs.Add((paragraph as Text.TextFragment).Clone() as Text.TextFragment);
                else
                    headerFooter.Paragraphs.Add(paragraph);
            }
            foreach (BaseParagraph paragraph in this.GetDefaultParagraphs())
            {
                if (paragraph is Text.TextFragment)
                    headerFooter.GetDefaultParagraphs().Add((paragraph as Text.TextFragment).Clone() as Text.TextFragment);
                else
                    headerFooter.GetDefaultParagraphs().Add(paragraph);
            }

            // Only the footer position, the clip flag and the enabled flag are carried over. The
            // header, body and content positions, first-page paragraphs, rectangles and paragraph
            // factory keep the new instance's initial values.
            double doubletemp = this.GetFooterPosition();
            headerFooter.SetFooterPosition(doubletemp);
            headerFooter.IsClipExtraContent = this.IsClipExtraContent;
            bool booltemp = this.GetIsEnabled();
            headerFooter.SetIsEnabled(booltemp);
            return headerFooter;
        }

        internal object Evaluate(string text)
        {
            string variableText = text;
            return Document.hebe(variableText, this.Paragraphs);
        }

        internal void WriteXml(XmlTextWriter writer)
        {
            // The margin element is omitted when the margin matches the lazily created default.
            // Reading back without it leaves the field null, and a later read of Margin rebuilds
            // the default.
            if (Margin.Top != 0 || Margin.Bottom != 0 || Margin.Left != 90 || Margin.Right != 90)
            {
                writer.WriteStartElement(ResourceStrings.ezih(937205057));
                Margin.WriteNonZeroAttributes(writer);
                writer.WriteEndElement();
            }
        
            // Each paragraph writes its own element; ReadXml rebuilds them by element name through
            // ParagraphFactory.bxzl.
            foreach (BaseParagraph paragraph in this.Paragraphs)
                paragraph.__n5a5d84513e80fe2386484116(writer);
        }

        internal void ReadXml(XmlReader reader)
        {
            // When read is true, the loop skips Read and switches on the reader's current node.
            bool read = false;

            while (read || reader.Read())
            {
                read = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == ResourceStrings.ezih(937205057))
                        {
                            // The new margin replaces any earlier one. Read stays false here, so
                            // the loop calls Read next.
                            MarginInfo margin = new MarginInfo();
                            margin.ReadXmlAttributes(reader);
                            this.margin = margin;
                            continue;
                        }
                        // With read set, the next pass examines whatever node the paragraph's own
                        // reader method left the reader on, instead of advancing past it.
                        BaseParagraph paragraph = ParagraphFactory.bxzl(reader.Name);
                        paragraph.__n8f32f7769bbc0aed0ef8c244(reader);
                        this.Paragraphs.Add(paragraph);
                        read = true;
                        continue;
                    // Only an end tag with one of the two resource-string names ends the method.
                    // Other end tags, text and whitespace are passed over, and the loop also stops
                    // when Read reaches the end of input.
                    case XmlNodeType.EndElement:
                        read = false;
                        if (reader.Name == ResourceStrings.ezih(936705348) ||
                            reader.Name == ResourceStrings.ezih(936705367))
                            return;
                        continue;
                }
            }
        }
    }
}
