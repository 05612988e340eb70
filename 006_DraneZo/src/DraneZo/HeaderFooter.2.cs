/*
 * Holds the content and layout values of a page header or footer. These are a public paragraph
 * list, internal primary and alternate lists, spacing, indent, offset, height, clip rectangles,
 * and a margin that defaults to 90 on the left and right. GetParagraphsCopy merges a chosen
 * internal list with the public one. Clone copies part of this state. WriteXml and ReadXml move
 * the margin and the public paragraphs to and from an XML element.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>Defines header or footer properties</summary>
    public sealed class HeaderFooter : ICloneable
    {
        /// <summary>
        /// All four collections start empty here, so their getters return null only if a setter
        /// later assigns null.
        /// </summary>
        public HeaderFooter()
        {
            this.SetPrimaryParagraphs(new Paragraphs());
            this.SetAlternateParagraphs(new Paragraphs());
            this.Paragraphs = new Paragraphs();
            this.SetClipRectangles(new List<Rectangle>());
        }

        /// <summary>
        /// Sets or gets value determine whether header / footer boundaries are present, default IsClipExtraContent value is false..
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

        internal bool GetIsSuppressed()
        {
            return this.isSuppressed;
        }

        internal void SetIsSuppressed(bool value)
        {
            this.isSuppressed = value;
        }

        internal double GetIndent()
        {
            return this.indent;
        }

        internal void SetIndent(double value)
        {
            this.indent = value;
        }

        internal double GetSpacing()
        {
            return this.spacing;
        }

        internal void SetSpacing(double value)
        {
            this.spacing = value;
        }

        internal double GetOffset()
        {
            return this.offset;
        }

        internal void SetOffset(double value)
        {
            this.offset = value;
        }

        internal Paragraphs GetPrimaryParagraphs()
        {
            return this.primaryParagraphs;
        }

        internal void SetPrimaryParagraphs(Paragraphs value)
        {
            this.primaryParagraphs = value;
        }

        internal Paragraphs GetAlternateParagraphs()
        {
            return this.alternateParagraphs;
        }

        internal void SetAlternateParagraphs(Paragraphs value)
        {
            this.alternateParagraphs = value;
        }

        internal double GetHeight()
        {
            return this.height;
        }

        internal void SetHeight(double value)
        {
            this.height = value;
        }

        /// <summary>
        /// Clones the alternate list when useAlternate is true, otherwise the primary one, then
        /// appends the public Paragraphs. The appended items are the same objects, not copies, so
        /// the result shares them with this instance.
        /// </summary>
        internal Paragraphs GetParagraphsCopy(bool useAlternate)
        {
            Paragraphs paragraphs = useAlternate ? (this.GetAlternateParagraphs().Clone() as Paragraphs) : (this.GetPrimaryParagraphs().Clone() as Paragraphs);
            foreach (BaseParagraph value in this.Paragraphs)
            {
                paragraphs.Add(value);
            }
            return paragraphs;
        }

        /// <summary>Gets or sets paragraph collection.</summary>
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

        internal List<Rectangle> GetClipRectangles()
        {
            return this.clipRectangles;
        }

        internal void SetClipRectangles(List<Rectangle> value)
        {
            this.clipRectangles = value;
        }

        /// <summary>
        /// Only left and right are set here. WriteXml treats top 0, bottom 0, left 90 and right 90
        /// as the default margin, so changing these values means changing that test too.
        /// </summary>
        internal static MarginInfo CreateDefaultMargin()
        {
            return new MarginInfo
            {
                Left = 90.0,
                Right = 90.0
            };
        }

        /// <summary>Gets or sets margin information.</summary>
        public MarginInfo Margin
        {
            get
            {
                // The margin is created on first read, so reading Margin, as WriteXml does, also
                // assigns the field, and Clone then copies it.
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

        internal BaseParagraphFactory GetParagraphFactory()
        {
            return this.paragraphFactory;
        }

        internal void SetParagraphFactory(BaseParagraphFactory value)
        {
            this.paragraphFactory = value;
        }

        /// <summary>Creates a copy of the current object.</summary>
        /// <returns>Returns a copy of the current object.</returns>
        public object Clone()
        {
            // Carries over the margin (cloned), the public and primary paragraphs, the spacing and
            // the clip-content and suppression flags. Text fragments are cloned, and every other
            // paragraph is shared with the source. The alternate paragraphs, indent, offset,
            // height, clip rectangles and paragraph factory stay as a new instance has them.
            HeaderFooter headerFooter = new HeaderFooter();
            if (this.margin != null)
            {
                headerFooter.Margin = (this.margin.Clone() as MarginInfo);
            }
            foreach (BaseParagraph baseParagraph in this.Paragraphs)
            {
                if (baseParagraph is TextFragment)
                {
                    headerFooter.Paragraphs.Add((baseParagraph as TextFragment).Clone() as TextFragment);
                }
                else
                {
                    headerFooter.Paragraphs.Add(baseParagraph);
                }
            }
            foreach (BaseParagraph baseParagraph2 in this.GetPrimaryParagraphs())
            {
                if (baseParagraph2 is TextFragment)
                {
                    headerFooter.GetPrimaryParagraphs().Add((baseParagraph2 as TextFragment).Clone() as TextFragment);
                }
                else
                {
                    headerFooter.GetPrimaryParagraphs().Add(baseParagraph2);
                }
            }
            headerFooter.SetSpacing(this.GetSpacing());
            headerFooter.IsClipExtraContent = this.IsClipExtraContent;
            headerFooter.SetIsSuppressed(this.GetIsSuppressed());
            return headerFooter;
        }

        internal object ResolveField(string filename)
        {
            return Document.FindParagraphObject(filename, this.Paragraphs);
        }

        internal void WriteXml(XmlTextWriter writer)
        {
            // A margin element is written only when the margin differs from the 0/0/90/90 default;
            // for example, a left margin of 72 causes it to be written.
            if (this.Margin.Top != 0.0 || this.Margin.Bottom != 0.0 || this.Margin.Left != 90.0 || this.Margin.Right != 90.0)
            {
                writer.WriteStartElement(StringTable5.Lookup(-844174868));
                this.Margin.WriteNonZeroAttributes(writer);
                writer.WriteEndElement();
            }
            // Only the public Paragraphs are written; the primary and alternate lists, flags and
            // sizes are not stored.
            foreach (BaseParagraph baseParagraph in this.Paragraphs)
            {
                baseParagraph.WriteXml(writer);
            }
        }

        /// <summary>
        /// Reads child nodes until an end element with one of two looked-up names, or until the
        /// input ends. A margin element replaces the current margin with one read from its
        /// attributes. Any other element is built by BaseParagraphFactory from its name and
        /// appended to Paragraphs, so paragraphs already present are kept.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            bool flag = false;
            while (flag || reader.Read())
            {
                flag = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == StringTable5.Lookup(-844174868))
                        {
                            // A fresh MarginInfo is used rather than CreateDefaultMargin, so
                            // attributes missing from the element do not take the values
                            // CreateDefaultMargin sets.
                            MarginInfo margin = new MarginInfo();
                            margin.ReadXmlAttributes(reader);
                            this.margin = margin;
                        }
                        else
                        {
                            BaseParagraph baseParagraph = BaseParagraphFactory.Create(reader.Name);
                            baseParagraph.ReadContent(reader);
                            this.Paragraphs.Add(baseParagraph);
                            // Set so that the next pass skips reader.Read and handles the node
                            // where ReadContent stopped, instead of stepping past it.
                            flag = true;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // An end element with any other name is passed over, as are all node types
                        // other than element and end element.
                        if (reader.Name == StringTable5.Lookup(-844723721) || reader.Name == StringTable5.Lookup(-844723718))
                        {
                            return;
                        }
                        flag = false;
                        break;
                }
            }
        }

        private MarginInfo margin;

        private bool isClipExtraContent;

        private bool isSuppressed;

        private double indent;

        private double spacing;

        private double offset;

        private Paragraphs primaryParagraphs;

        private Paragraphs alternateParagraphs;

        private double height;

        private Paragraphs paragraphs;

        private List<Rectangle> clipRectangles;

        private BaseParagraphFactory paragraphFactory;
    }
}
