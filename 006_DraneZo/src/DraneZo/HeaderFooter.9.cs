/*
 * Holds the content and layout settings of a page header or footer, and the plain containers that
 * map header and footer settings to XML elements. HeaderFooter keeps three paragraph collections:
 * the public Paragraphs plus internal main and alternate ones. CopyParagraphs joins a clone of the
 * main or alternate set with the public paragraphs. Clone, WriteXml and ReadXml copy or serialize
 * the margin and paragraphs. HeaderFooterData and HeaderFooterSettings only store values; their
 * attributes give the element names that XmlSerializer uses for each property.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Describes a header \ footer of <see cref="DraneZo.Page"/>.
    /// </summary>
    public sealed class HeaderFooter : ICloneable
    {
        /// <summary>
        /// Creates a header\footer
        /// </summary>
        public HeaderFooter()
        {
            // All three paragraph collections and the rectangle list are created here, so later
            // code can enumerate or add to them without null checks. The margin is not set here;
            // the Margin getter creates it when it is first read.
            this.SetMainParagraphs(new Paragraphs());
            this.SetAlternateParagraphs(new Paragraphs());
            this.Paragraphs = new Paragraphs();
            this.SetRectangles(new List<Rectangle>());
        }

        /// <summary>
        /// Gets or sets a value indicating whether extra content need to be clipped.
        /// </summary>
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
        /// The extra flag is only stored and read here; Clone carries it over to the copy.
        /// </summary>
        internal bool GetExtraFlag()
        {
            return this.extraFlag;
        }

        internal void SetExtraFlag(bool value)
        {
            this.extraFlag = value;
        }

        /// <summary>
        /// Of the four distances, Clone copies only the left one, so a copy starts with top, right
        /// and bottom at zero, the default for double fields.
        /// </summary>
        internal double GetTopDistance()
        {
            return this.top;
        }

        internal void SetTopDistance(double value)
        {
            this.top = value;
        }

        internal double GetRightDistance()
        {
            return this.right;
        }

        internal void SetRightDistance(double value)
        {
            this.right = value;
        }

        internal double GetLeftDistance()
        {
            return this.left;
        }

        internal void SetLeftDistance(double value)
        {
            this.left = value;
        }

        internal Paragraphs GetMainParagraphs()
        {
            return this.mainParagraphs;
        }

        internal void SetMainParagraphs(Paragraphs value)
        {
            this.mainParagraphs = value;
        }

        internal Paragraphs GetAlternateParagraphs()
        {
            return this.alternateParagraphs;
        }

        internal void SetAlternateParagraphs(Paragraphs value)
        {
            this.alternateParagraphs = value;
        }

        internal double GetBottomDistance()
        {
            return this.bottom;
        }

        internal void SetBottomDistance(double value)
        {
            this.bottom = value;
        }

        /// <summary>
        /// Builds a new collection rather than changing either source. The chosen main or alternate
        /// set is cloned, and each public paragraph is then appended, so its items come after the
        /// cloned ones. For example, main [A, B] and Paragraphs [C] give [A', B', C], where A' and
        /// B' come from the clone and C is the original object.
        /// </summary>
        internal Paragraphs CopyParagraphs(bool useAlternate)
        {
            Paragraphs items;
            Paragraphs collection;
            if (useAlternate)
                collection = (this.GetAlternateParagraphs()).Clone() as Paragraphs;
            else
                collection = (this.GetMainParagraphs()).Clone() as Paragraphs;
            items = collection;

            // The public paragraph objects themselves are added, not copies, so changes to them
            // show up in both collections.
            foreach (BaseParagraph paragraph in this.Paragraphs)            
                items.Add(paragraph);

            return items;
        }

        /// <summary>
        /// Gets collection of paragraphs  that specifies  a font, formatting, etc.
        /// </summary>
        public Paragraphs Paragraphs
        {
            get
            {
                return this.innerParagraphs;
            }
            set
            {
                this.innerParagraphs = value;
            }
        }

        /// <summary>
        /// The list is created empty in the constructor and is only read or replaced through these
        /// two methods.
        /// </summary>
        internal List<Rectangle> GetRectangles()
        {
            return this.innerRectangles;
        }

        internal void SetRectangles(List<Rectangle> value)
        {
            this.innerRectangles = value;
        }

        internal static MarginInfo CreateDefaultMargin()
        {
            // A new MarginInfo is returned on each call, so callers can change it without
            // affecting other instances. WriteXml relies on its Left and Right values of 90 as the
            // defaults it compares against.
            return new MarginInfo { Left = 90, Right = 90 };
        }

        /// <summary>
        /// Gets or sets margin information of the header for left, top, right and bottom.
        /// </summary>
        /// <example>
        /// <para>This sample shows how to work with headers.</para>
        /// <code>
        /// Document document = new Document();
        /// document.Pages.Add();
        /// 
        /// HeaderFooter header = new HeaderFooter();
        /// TextFragment fragment = new TextFragment("sample text");
        /// header.Paragraphs.Add(fragment);
        /// header.Margin.Top = 10;
        /// 
        /// document.Pages[1].Header = header;
        /// document.Save(@"c:\SampleHeader.pdf");
        /// </code>
        /// </example>
        public MarginInfo Margin
        {
            get
            {
                // Lazy creation means the getter returns a usable margin even after null has been
                // assigned; the next read puts a fresh default in its place.
                if (this.margin == null)
                    this.margin = HeaderFooter.CreateDefaultMargin();
                return this.margin;
            }
            set { this.margin = value; }
        }

        internal DocumentRegistry GetParagraphFactory()
        {
            return this.paragraphFactory;
        }

        internal void SetParagraphFactory(DocumentRegistry value)
        {
            this.paragraphFactory = value;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            BaseParagraph baseParagraph;
            var hf = new HeaderFooter();
            // The field is checked instead of the property so that cloning does not create a
            // default margin. If none exists, the copy's margin also stays null until it is read.
            if (this.margin != null)
                hf.Margin = this.margin.Clone() as MarginInfo;
            foreach (BaseParagraph baseItem in this.Paragraphs)
            {
                // TextFragment items are cloned. Any other paragraph type is added as the same
                // object, so the original and the copy share it.
                if (baseItem is DraneZo.Text.TextFragment)
                {
                    hf.Paragraphs.Add((baseItem as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
                }
                else
                {
                    baseParagraph = baseItem;
                    hf.Paragraphs.Add(baseParagraph);
                }
            }
            // Main paragraphs follow the same rule as the public ones. The copy's alternate
            // collection and rectangle list are the empty ones its constructor created.
            foreach (BaseParagraph baseItem in GetMainParagraphs())
            {
                if (baseItem is DraneZo.Text.TextFragment)
                {
                    hf.GetMainParagraphs().Add((baseItem as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
                }
                else
                {
                    hf.GetMainParagraphs().Add(baseItem);
                }
            }
            // Only these scalar settings are copied onto the new instance, besides the margin and
            // the two collections above.
            hf.SetLeftDistance(GetLeftDistance());
            hf.IsClipExtraContent = IsClipExtraContent;
            hf.SetExtraFlag(GetExtraFlag());
            return hf;
        }

        /// <summary>
        /// Only the public Paragraphs collection is searched, not the main or alternate ones.
        /// </summary>
        internal object EvaluateText(string text)
        {
            return Document.FindParagraphObject(text, this.Paragraphs);
        }

        // Methods for supporting XML serialization and deserialization
        internal void WriteXml(XmlTextWriter writer)
        {
            // Reading Margin here creates the default if none exists. The margin element is
            // written only when a value differs from the default, using exact double comparison.
            // For example, Top 0, Bottom 0, Left 90 and Right 90 write nothing, while Top 10
            // writes the element.
            if (this.Margin.Top != 0 || this.Margin.Bottom != 0 || this.Margin.Left != HeaderFooter.CreateDefaultMargin().Left || this.Margin.Right != HeaderFooter.CreateDefaultMargin().Right)
            {
                writer.WriteStartElement(StringDecoder.cnxq(-1297260592));
                this.Margin.WriteXml(writer);
                writer.WriteEndElement();
            }

            // Each paragraph writes its own XML, in collection order.
            foreach (BaseParagraph pr in this.Paragraphs)
                pr.__nddf8c3ac84660c5bd8297025(writer);
        }

        internal void ReadXml(XmlReader reader)
        {
            bool foundElement = false;
            // When foundElement is true, Read is skipped. The node the reader is on after a
            // paragraph has read itself is then handled without moving past it first. Otherwise
            // the loop advances, and it ends when Read returns false.
            while (foundElement || reader.Read())
            {
                foundElement = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // A margin element replaces any existing margin. foundElement stays false,
                        // so the reader moves on normally.
                        if (reader.Name == StringDecoder.cnxq(-1297260592))
                        {
                            var item = new MarginInfo();
                            item.ReadXml(reader);
                            this.margin = item;
                        }
                        else
                        {
                            // Any other element name is turned into a paragraph through
                            // DocumentRegistry.aqin. The new paragraph reads its own content and
                            // is appended to the public Paragraphs.
                            BaseParagraph paragraph = DocumentRegistry.aqin(reader.Name);
                            paragraph.__n5064831af43f2393526044dd(reader);
                            this.Paragraphs.Add(paragraph);
                            foundElement = true;
                        }

                        break;
                    case XmlNodeType.EndElement:
                        foundElement = false;
                        // Only an end element with one of these two names ends reading early;
                        // other end elements are skipped.
                        if (reader.Name == StringDecoder.cnxq(-1297809043) || reader.Name == StringDecoder.cnxq(-1297809026))
                        {
                            return;
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        // Private fields
        private Paragraphs innerParagraphs;
        private Paragraphs alternateParagraphs;
        private MarginInfo margin;
        private bool isClipExtraContent;
        private bool extraFlag;
        private double left;
        private double top;
        private double right;
        private double bottom;
        private Paragraphs mainParagraphs;
        private List<Rectangle> innerRectangles;
        private DocumentRegistry paragraphFactory;
    }

    /// <summary>
    /// Container class for header-footer data.
    /// </summary>
    public class HeaderFooterData
    {
        /// <summary>
        /// Gets or sets current page number.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Page")]
        public PageNumber PageNumber
        {
            // The XmlElement attribute serializes this property under the element name Page
            // instead of the property name.
            get { return this.pagenumber; }
            set { this.pagenumber = value; }
        }

        /// <summary>
        /// Gets or sets current date.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Date")]
        public PageDate PageDate
        {
            get { return this.Date; }
            set { this.Date = value; }
        }

        /// <summary>
        /// Plain backing fields; these classes have no logic beyond storing the values.
        /// </summary>
        private PageNumber pagenumber;
        private PageDate Date;
    }

    /// <summary>
    /// HeaderFooterSettings container class.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("HeaderFooterSettings")]
    public sealed class HeaderFooterSettings
    {
        /// <summary>
        /// Gets or sets PageRange object.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PageRange")]
        public PageRange PageRange
        {
            // The XmlRoot attribute on this class names the root element HeaderFooterSettings, and
            // each property maps to its own element.
            get { return this.pageRange; }
            set { this.pageRange = value; }
        }

        /// <summary>
        /// Gets or sets Header object.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Header")]
        public Header Header
        {
            get { return this.header; }
            set { this.header = value; }
        }

        /// <summary>
        /// Gets or sets Footer object.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Footer")]
        public Footer Footer
        {
            get { return this.footer; }
            set { this.footer = value; }
        }

        /// <summary>
        /// HorizontalAlignment container class.
        /// </summary>
        public class HorizontalAlignment
        {
            /// <summary>
            /// Gets or sets left alignment.
            /// </summary>
            [System.Xml.Serialization.XmlElement("Left")]
            public Left Left
            {
                // The nested alignment container maps its three properties to the Left, Center and
                // Right elements.
                get { return this.LeftVar; }
                set { this.LeftVar = value; }
            }

            /// <summary>
            /// Gets or sets center alignment.
            /// </summary>
            [System.Xml.Serialization.XmlElement("Center")]
            public Center Center
            {
                get { return this.centerVar; }
                set { this.centerVar = value; }
            }

            /// <summary>
            /// Gets or sets right alignment.
            /// </summary>
            [System.Xml.Serialization.XmlElement("Right")]
            public Right Right
            {
                get { return this.RightVar; }
                set { this.RightVar = value; }
            }

            private Left LeftVar;
            private Center centerVar;
            private Right RightVar;
        }

        /// <summary>
        /// Fields without an access modifier are private. XmlSerializer reaches the values only
        /// through the public properties above.
        /// </summary>
        PageRange pageRange;
        Header header;
        Footer footer;
    }
}
