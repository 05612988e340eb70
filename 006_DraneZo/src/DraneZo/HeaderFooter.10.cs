/*
 * Holds the content and layout of a page header or footer: a general paragraph collection,
 * separate header and footer collections, margin, offsets, spacing, indent, clip rectangles and
 * visibility flags. Clone copies only part of this state, and CopyParagraphs merges the header or
 * footer collection with the general paragraphs. WriteXml and ReadXml move the margin and the
 * general paragraphs to and from XML. ReadXml stops at the closing Header or Footer element.
 */
using System;
using DraneZo.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DraneZo.XmlAuxiliary;
using System.Xml;
using DraneZo.Logging;

namespace DraneZo
{
    /// <summary>
    /// Class which represents text container for header or footer
    /// </summary>
    public sealed class HeaderFooter : ICloneable
    {
        #region private members

        private MarginInfo _margin;

        private bool _isClipExtraContent = false;

        /// <summary>
        /// Every paragraph collection and the clip rectangle list start empty rather than null, so
        /// Clone and CopyParagraphs can enumerate them at once. The margin stays null until Margin
        /// is read.
        /// </summary>
        public HeaderFooter()
        {
            SetHeaderParagraphs(new Paragraphs());
            SetFooterParagraphs(new Paragraphs());
            Paragraphs = new Paragraphs();
            SetClipRectangles(new List<Rectangle>());
        }

        /// <summary>
        /// Gets or sets flag indicated that extra content should be clipped during HeaderFooter processing
        /// </summary>
        public bool IsClipExtraContent
        {
            get { return _isClipExtraContent; }
            set { _isClipExtraContent = value; }
        }

        private bool _isVisibleOnOddPages;

        internal bool IsVisibleOnOddPages()
        {
            return _isVisibleOnOddPages;
        }

        internal void SetVisibleOnOddPages(bool value)
        {
            _isVisibleOnOddPages = value;
        }

        private double _offsetX;

        internal double GetOffsetX()
        {
            return _offsetX;
        }

        internal void SetOffsetX(double value)
        {
            _offsetX = value;
        }

        private double _offsetY;

        internal double GetOffsetY()
        {
            return _offsetY;
        }

        internal void SetOffsetY(double value)
        {
            _offsetY = value;
        }

        private double _spacing;

        internal double GetSpacing()
        {
            return _spacing;
        }

        internal void SetSpacing(double value)
        {
            _spacing = value;
        }

        private Paragraphs _headerParagraphs;

        internal Paragraphs GetHeaderParagraphs()
        {
            return _headerParagraphs;
        }

        internal void SetHeaderParagraphs(Paragraphs value)
        {
            _headerParagraphs = value;
        }

        private Paragraphs _footerParagraphs;

        internal Paragraphs GetFooterParagraphs()
        {
            return _footerParagraphs;
        }

        internal void SetFooterParagraphs(Paragraphs value)
        {
            _footerParagraphs = value;
        }

        private double _indent;

        internal double GetIndent()
        {
            return _indent;
        }

        internal void SetIndent(double value)
        {
            _indent = value;
        }

        /// <summary>
        /// Gets collection of text containers - paragraphs
        /// </summary>		
        private Paragraphs _paragraphs;

        public Paragraphs Paragraphs
        {
            get { return _paragraphs; }
            set { _paragraphs = value; }
        }

        private List<Rectangle> _clipRectangles;

        internal List<Rectangle> GetClipRectangles()
        {
            return _clipRectangles;
        }

        internal void SetClipRectangles(List<Rectangle> value)
        {
            _clipRectangles = value;
        }

        internal static MarginInfo CreateDefaultMargin()
        {
            return new MarginInfo() { Left = 90, Right = 90 };
        }
        #endregion

        /// <summary>
        /// Gets and Sets the marign around the header/footer paragraphs. Default ls: Top/Bottom = 0, Left/Right =90.
        /// </summary>
        /// <value>The margin.</value>
        public MarginInfo Margin
        {
            // Creates the default margin, with Left and Right of 90, on the first read. The getter
            // therefore never returns null; assigning null just brings the default back on the
            // next read.
            get
            {
                if (_margin == null)
                    _margin = CreateDefaultMargin();
                return _margin;
            }
            set
            {
                _margin = value;
            }
        }

        private ParagraphFactory _paragraphFactory;

        internal ParagraphFactory GetParagraphFactory()
        {
            return _paragraphFactory;
        }

        internal void SetParagraphFactory(ParagraphFactory value)
        {
            _paragraphFactory = value;
        }

        /// <summary>
        /// Creates copy of the object
        /// </summary>
        /// <returns>Cloned object</returns>
        public object Clone()
        {
            // TextFragment items are cloned, while any other paragraph type is added by reference
            // and so is shared with the original. Only the margin, the general and header
            // paragraphs, OffsetY, IsClipExtraContent and odd-page visibility are carried over.
            // Footer paragraphs, OffsetX, spacing, indent, clip rectangles and the paragraph
            // factory keep the defaults of a new instance.
            BaseParagraph par;
            HeaderFooter headerFooter = new HeaderFooter();
            // The margin is copied only when one has been created; otherwise the clone also builds
            // the default on first read.
            if (_margin != null)
                headerFooter.Margin = _margin.Clone() as MarginInfo;
            foreach (BaseParagraph paragraph1 in this.Paragraphs)
            {
                if ((par = paragraph1) is TextFragment)
                    headerFooter.Paragraphs.Add((paragraph1 as TextFragment).Clone() as TextFragment);
                else
                    headerFooter.Paragraphs.Add(par);
            }

            foreach (BaseParagraph par1 in GetHeaderParagraphs())
            {
                if (par1 is TextFragment)
                    headerFooter.GetHeaderParagraphs().Add((par1 as TextFragment).Clone() as TextFragment);
                else
                    headerFooter.GetHeaderParagraphs().Add(par1);
            }
            headerFooter.SetOffsetY(GetOffsetY());
            headerFooter.IsClipExtraContent = IsClipExtraContent;
            headerFooter.SetVisibleOnOddPages(IsVisibleOnOddPages());
            return headerFooter;
        }

        internal Paragraphs CopyParagraphs(bool isFooterMode)
        {
            // Starts from a clone of the footer or the header collection, chosen by isFooterMode,
            // and appends the general paragraphs after it. For example, two header paragraphs and
            // one general paragraph give three items in header mode, with the general one last.
            // The general items are added as the same objects, not as copies.
            Paragraphs existingParagraphs = isFooterMode ? GetFooterParagraphs().Clone() as Paragraphs : GetHeaderParagraphs().Clone() as Paragraphs;
            Paragraphs parCopy = existingParagraphs;

            foreach (BaseParagraph par in Paragraphs)
            {
                parCopy.Add(par);
            }

            return parCopy;
        }

        internal object ResolveFieldValue(string attribute)
        {
            // Field lookup is delegated to Document.GetDocValue and given only the general
            // paragraphs.
            var result = Document.GetDocValue(attribute, Paragraphs);
            return result;
        }

        internal void WriteXml(XmlTextWriter w)
        {
            // The MarginInfo element is written only when top, bottom, left and right differ from
            // 0, 0, 90, 90. Reading Margin here creates the default margin if none exists.
            if (Margin.Top != 0 || Margin.Bottom != 0 || Margin.Left != 90 || Margin.Right != 90)
            {
                w.WriteStartElement("MarginInfo");
                Margin.WriteNonZeroAttributes(w);
                w.WriteEndElement();
            }
            foreach (BaseParagraph par in this.Paragraphs)
            {
                par.Save(w);
            }
        }

        internal void ReadXml(XmlReader r)
        {
            bool alreadyRead = false;
            // After a paragraph has loaded itself, alreadyRead skips the next Read, so the node
            // the reader is on when Load returns is examined instead of skipped. The loop ends at
            // the closing Footer or Header element, or when the reader runs out of input.
            while (alreadyRead || r.Read())
            {
                alreadyRead = false;
                switch (r.NodeType)
                {
                    case XmlNodeType.EndElement:
                        alreadyRead = false;
                        switch (r.Name)
                        {
                            case "Footer":
                            case "Header":
                                return;
                        }
                        break;
                    case XmlNodeType.Element:
                        if (r.Name == "MarginInfo")
                        {
                            MarginInfo mi = new MarginInfo();
                            mi.ReadAttributes(r);
                            this._margin = mi;
                        }
                        else
                        {
                            // Any element other than MarginInfo is treated as a paragraph. Its
                            // type is chosen by the element name through the static
                            // ParagraphFactory.Create, not through the instance factory field.
                            BaseParagraph par = ParagraphFactory.Create(r.Name);
                            par.Load(r);
                            this.Paragraphs.Add(par);
                            alreadyRead = true;
                        }
                        break;
                }
            }

        }
    }
}
