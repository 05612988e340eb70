using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using DraneZo.Drawing;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Class represents header or footer of the page
    /// </summary>
    public sealed class HeaderFooter : ICloneable
    {
        private MarginInfo margin;

        private bool isClipExtraContent;

        private bool isEnabled;

        private double offset;
        private double ratio;
        private double spacing;

        private Paragraphs headerParagraphs;
        private Paragraphs footerParagraphs;

        private double marginOffset;

        private Paragraphs paragraphs;

        private List<Rectangle> rectangles;

        private ParagraphFactory paragraphFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderFooter"/> class. 
        /// </summary>
        public HeaderFooter()
        {
            // After construction none of the paragraph collections or the rectangle list is null,
            // so callers can add to them directly.
            SetHeaderParagraphs(new Paragraphs());
            SetFooterParagraphs(new Paragraphs());

            Paragraphs = new Paragraphs();
            SetRectangles(new List<Rectangle>());
        }

        /// <summary>
        /// Clip txt and other page elements which possible outside header footer area
        /// </summary>
        public bool IsClipExtraContent
        {
            get { return isClipExtraContent; }
            set { isClipExtraContent = value; }
        }

        /// <summary>
        /// Gets enabled flag
        /// </summary>
        internal bool GetIsEnabled()
        {
            return isEnabled;
        }

        /// <summary>
        /// Sets enabled flag
        /// </summary>
        internal void SetIsEnabled(bool value)
        {
            isEnabled = value;
        }

        /// <summary>
        /// Gets offset
        /// </summary>
        internal double GetOffset()
        {
            return offset;
        }

        /// <summary>
        /// Sets offset
        /// </summary>
        internal void SetOffset(double value)
        {
            offset = value;
        }

        /// <summary>
        /// Gets ratio
        /// </summary>
        internal double GetRatio()
        {
            return ratio;
        }

        /// <summary>
        /// Sets ratio
        /// </summary>
        internal void SetRatio(double value)
        {
            ratio = value;
        }

        /// <summary>
        /// Gets spacing
        /// </summary>
        internal double GetSpacing()
        {
            return spacing;
        }

        /// <summary>
        /// Sets spacing
        /// </summary>
        internal void SetSpacing(double value)
        {
            spacing = value;
        }

        /// <summary>
        /// Gets header paragraphs
        /// </summary>
        internal Paragraphs GetHeaderParagraphs()
        {
            return headerParagraphs;
        }

        /// <summary>
        /// Sets header paragraphs
        /// </summary>
        internal void SetHeaderParagraphs(Paragraphs value)
        {
            headerParagraphs = value;
        }

        /// <summary>
        /// Gets footer paragraphs
        /// </summary>
        internal Paragraphs GetFooterParagraphs()
        {
            return footerParagraphs;
        }

        /// <summary>
        /// Sets footer paragraphs
        /// </summary>
        internal void SetFooterParagraphs(Paragraphs value)
        {
            footerParagraphs = value;
        }

        /// <summary>
        /// Gets margin offset
        /// </summary>
        internal double GetMarginOffset()
        {
            return marginOffset;
        }

        /// <summary>
        /// Sets margin offset
        /// </summary>
        internal void SetMarginOffset(double value)
        {
            marginOffset = value;
        }

        /// <summary>
        /// Copy of header or footer paragraphs followed by own paragraphs
        /// </summary>
        /// <param name="useFooter">Take footer paragraphs instead of header paragraphs</param>
        /// <returns>Paragraphs</returns>
        internal Paragraphs GetParagraphsCopy(bool useFooter)
        {
            // The result starts as a clone of either the footer list or the header list. Own
            // paragraphs are then appended after it as the same instances, not copies.
            Paragraphs result = useFooter ? GetFooterParagraphs().Clone() as Paragraphs : GetHeaderParagraphs().Clone() as Paragraphs;

            foreach (BaseParagraph parag in Paragraphs)
            {
                result.Add(parag);
            }

            return result;
        }

        /// <summary>
        /// Get or set collection of header/footer paragraphs
        /// </summary>
        public Paragraphs Paragraphs
        {
            get { return paragraphs; }
            set { paragraphs = value; }
        }

        internal List<Rectangle> GetRectangles()
        {
            return rectangles;
        }

        internal void SetRectangles(List<Rectangle> value)
        {
            rectangles = value;
        }

        internal static MarginInfo CreateDefaultMargin()
        {
            // Only left and right are set, to 90 each. WriteXml compares against these same
            // numbers.
            return new MarginInfo {Left = 90, Right = 90};
        }

        /// <summary>
        /// Gets or sets margin info
        /// </summary>
        public MarginInfo Margin
        {
            get
            {
                // The default margin is created on first read. Reading Margin therefore never
                // returns null, and it also stores a margin on the instance.
                if (margin == null)
                    margin = CreateDefaultMargin();

                return margin;
            }
            set
            {
                margin = value;
            }
        }

        internal ParagraphFactory GetParagraphFactory()
        {
            return paragraphFactory;
        }

        internal void SetParagraphFactory(ParagraphFactory value)
        {
            paragraphFactory = value;
        }

        /// <summary>
        /// Create copy
        /// </summary>
        /// <returns>HeaderFooter</returns>
        public object Clone()
        {
            HeaderFooter copy = new HeaderFooter();

            // The margin is cloned only when one was set or read. Otherwise the copy creates its
            // own default when first accessed.
            if (margin != null)
                copy.Margin = margin.Clone() as MarginInfo;

            foreach (BaseParagraph parag in Paragraphs)
            {
                BaseParagraph clone;
                // Text fragments are cloned. Every other paragraph type is added by reference and
                // shared with the original.
                if (parag is DraneZo.Text.TextFragment)
                    clone = (parag as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment;
                else
                    clone = parag;
                copy.Paragraphs.Add(clone);
            }

            foreach (BaseParagraph parag in GetHeaderParagraphs())
            {
                // Header paragraphs follow the same rule: text fragments are cloned and all other
                // paragraphs are shared.
                if (parag is DraneZo.Text.TextFragment)
                    copy.GetHeaderParagraphs().Add((parag as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
                else
                    copy.GetHeaderParagraphs().Add(parag);
            }

            copy.SetRatio(GetRatio());

            copy.IsClipExtraContent = IsClipExtraContent;
            copy.SetIsEnabled(GetIsEnabled());

            return copy;
        }

        /// <summary>
        /// Common code for Header/Footer MathParser/DateTime
        /// </summary>
        /// <param name="txt">Source text</param>
        /// <returns>Paragraphs or Text paragraphs</returns>
        internal object ProcessTemplate(string txt)
        {
            // Macro code runs against this object's own Paragraphs.
            object result = Document.ExecuteMacrocode(txt, Paragraphs);
            return result;
        }

        /// <summary>
        /// Save settings to Xml
        /// </summary>
        /// <param name="writer">Writer</param>
        internal void WriteXml(XmlTextWriter writer)
        {
            // The Margin element is written only when the values differ from top 0, bottom 0, left
            // 90, right 90. Reading Margin here may create the default margin as a side effect.
            if (Margin.Top != 0 || Margin.Bottom != 0 || Margin.Left != 90 || Margin.Right != 90)
            {
                writer.WriteStartElement("Margin");
                Margin.Save(writer);
                writer.WriteEndElement();
            }

            foreach (BaseParagraph parag in Paragraphs)
            {
                // Each paragraph writes its own element. Their order here is the order ReadXml
                // will append them back in.
                parag.Save(writer);
            }
        }

        /// <summary>
        /// Load settings from Xml
        /// </summary>
        /// <param name="reader">Reader</param>
        internal void ReadXml(XmlReader reader)
        {
            bool loaded = false;

            // When a paragraph was just loaded, Read is skipped. Its Load call has already moved
            // the reader onto the next node, and an extra Read would skip that node.
            while (loaded || reader.Read())
            {
                loaded = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == "Margin")
                        {
                            // A Margin element replaces any margin set earlier. Loaded is not set
                            // here, so the next node is read normally.
                            MarginInfo mi = new MarginInfo();

                            mi.Load(reader);
                            margin = mi;
                        }
                        else
                        {
                            // Loaded paragraphs are appended to the current Paragraphs. Existing
                            // entries are not cleared first.
                            BaseParagraph parag = ParagraphFactory.Create(reader.Name);
                            parag.Load(reader);

                            Paragraphs.Add(parag);
                            loaded = true; //avoid next read if new element
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // The closing Header or Footer element ends loading. If neither appears,
                        // the loop ends when the reader runs out of input.
                        loaded = false;
                        if (reader.Name == "Header" || reader.Name == "Footer")
                            return;
                        break;
                }
            }
        }
    }
}
