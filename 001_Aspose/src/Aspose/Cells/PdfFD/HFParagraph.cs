/*
 * Lays out one header or footer part inside the margin box and draws it. The AddSection overloads
 * always add to the last line, and text runs wrap to a new line when they would pass the client
 * width. The constructor fixes the client rectangle from the margins and picks the scale factors
 * the parser copies. Render may trim trailing spaces, places the block by VAlignment and positions
 * each line by HAlignment.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;

using Aspose.Cells.OpenXML;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD
{
    //Only TextAlignmentType.Left , TextAlignmentType.Center , TextAlignmentType.Right supported
    internal class HFParagraph {
        /// <summary>
        /// HFLine objects in order; the constructor adds the first line, which AddSection relies on
        /// when it reads the last one.
        /// </summary>
        protected ArrayList Lines;
        [CXXRawPointerMember]
        protected GarmenixCanvas Page;
        [CXXRawPointerMember]
        protected PageArea PageArea;
        /// <summary>
        /// Widest line width by the sum of line heights; Render uses the height to bottom-align the
        /// block.
        /// </summary>
        protected SizeF ParagraphSize = new SizeF();
        protected RectangleF ClientRect = new RectangleF();

        internal double[] scale = null;
        internal float fontScale = 1;
        internal TextAlignmentType HAlignment;
        internal TextAlignmentType VAlignment;
        internal GarmenixDocumentVisitor vistor;
        internal VisualRender mVisualRender;

        public HFParagraph(PdfCell pdfCell, PageArea pageArea, SheetLayoutData sheetLayoutData, PageSetup pageSetup, TextAlignmentType hAlign, TextAlignmentType vAlign, Workbook work, double pageWidthBase, double pageHeightBase, GarmenixDocumentVisitor vistor) {
            this.vistor = vistor;
            Lines = new ArrayList();

            // Create the first line
            NewLine();

            this.Page = pdfCell.page;
            this.mVisualRender = pdfCell.mVisualRender;
            this.PageArea = pageArea;
            this.HAlignment = hAlign;
            this.VAlignment = vAlign;

            // Scaling with the document takes the sheet's scaling and font scale; otherwise
            // default scaling and a font scale of 1 are used.
            if (pageSetup.IsHFScaleWithDoc)
            {
                scale = sheetLayoutData.Scaling;
                fontScale = sheetLayoutData.FontScale;
            }
            else
            {
                scale = sheetLayoutData.DefaultScaling;
                fontScale = 1.0f;
            }

            float left = 0;
            // Aligning to the margins uses the sheet's side margins; otherwise each side gets 0.75
            // in (54 pt).
            if (pageSetup.IsHFAlignMargins)
            {
                left = (float)pageSetup.LeftMarginInch * 72;
            }
            else
            {
                left = 0.75f * 72;//default margin
            }
            // Header and footer margins in points, at least 1 pt each, so a zero margin still
            // gives a 1 pt edge.
            float top = Math.Max((float)pageSetup.HeaderMarginInch * 72, 1);
            float bottom = Math.Max((float)pageSetup.FooterMarginInch * 72, 1);
            float right;
            if (pageSetup.IsHFAlignMargins)
            {
                right = (float)pageSetup.RightMarginInch * 72;
            }
            else
            {
                right = 0.75f * 72;//default margin
            }

            PointF LeftTop = new PointF(left, top);
            // E.g. 8.5 in wide with 0.7 in side margins gives 612 - 50.4 - 50.4 = 511.2 pt.
            SizeF Size = new SizeF((float)(pageWidthBase * 72 - left - right), (float)(pageHeightBase * 72 - top - bottom));
            ClientRect = new RectangleF(LeftTop, Size);
        }

        /// <summary>
        /// Grows ParagraphSize step by step, while the AddSection paths recompute it.
        /// </summary>
        public void AddHFLine(HFLine hfLine)
        {
            Lines.Add(hfLine);
            ParagraphSize.Height += hfLine.Height;
            if (ParagraphSize.Width < hfLine.Width) ParagraphSize.Width = hfLine.Width;
        }

        public HFLine NewLine()
        {
            HFLine hfLine = new HFLine();
            Lines.Add(hfLine);
            return hfLine;
        }

        private SizeF CalParagraphSize()
        {
            SizeF newParaSize = SizeF.Empty;
            foreach (HFLine hfLine in Lines)
            {
                if (newParaSize.Width < hfLine.Width)
                    newParaSize.Width = hfLine.Width;
                newParaSize.Height += hfLine.Height;
            }
            return newParaSize;
        }


        /// <summary>
        /// Adds a text run to the last line. Right-to-left or Arabic text goes through BidiLine;
        /// each resulting run is set to Times New Roman and added without wrapping. Other text
        /// wraps: when the line already has sections, the input had no Arabic and the run would
        /// pass ClientRect.Width, a new line starts. A leading space is then trimmed, and the
        /// section is rebuilt so its width matches.
        /// </summary>
        public void AddSection(DataFormatRun dfr,bool isContainArabicChar)
        {
            HFLine lastLine = (HFLine)Lines[Lines.Count - 1];

            bool rtl = ArabicLigaturizer.IsRTL(dfr.Text);
            HFTextSection hfSection;
            if (rtl || ArabicLigaturizer.IsContainArabicChar(dfr.Text))
            {
                // if include arabic, do bidi processing
                BidiLine bidi = new BidiLine();
                ArrayList drfCollection = bidi.HandleArabic(dfr, rtl);

                foreach (DataFormatRun d in drfCollection)
                {
                    d.Font.Name = "Times New Roman";
                    lastLine.AddHFSection(new HFTextSection(d, vistor, fontScale, scale));
                }

                ParagraphSize = CalParagraphSize();
            }
            else
            {
                hfSection = new HFTextSection(dfr, vistor, fontScale, scale);

                // If width exceeded, wrap the string
                if ((!isContainArabicChar && lastLine.HasSections) && (lastLine.Width + hfSection.Width > (ClientRect.Width)))
                {
                    lastLine = NewLine();

                    // should trim the first space
                    if (dfr.Text != null && dfr.Text.StartsWith(" "))
                    {
                        dfr.Text = dfr.Text.TrimStart();
                        hfSection = new HFTextSection(dfr, vistor, fontScale, scale);
                    }
                }

                lastLine.AddHFSection(hfSection);
                ParagraphSize = CalParagraphSize();
            }
        }

        /// <summary>
        /// Images join the last line without a width check.
        /// </summary>
        public void AddSection(MemoryStream Image, RectangleF srcCrop, SizeF size)
        {
            HFLine lastLine = (HFLine)Lines[Lines.Count - 1];

            lastLine.AddHFSection(new HFImageSection(Image, srcCrop, size));
            ParagraphSize = CalParagraphSize();
        }

        /// <summary>
        /// Top places the first line at ClientRect.Top, and Bottom ends the last line at
        /// ClientRect.Bottom; other vertical values leave y at 0. Lines then stack downward by
        /// their heights.
        /// </summary>
        public void Render()
        {
            if (IsNeedTrimEnd())
            {
                TrimEnd();
            }
            float x = 0;
            float y = 0;

            switch (VAlignment)
            {
                case TextAlignmentType.Top:
                    {
                        y = ClientRect.Top;
                        break;
                    }
                case TextAlignmentType.Bottom:
                    {
                        y = ClientRect.Bottom - ParagraphSize.Height;
                        break;
                    }
            }

            foreach (HFLine hfLine in Lines)
            {
                switch (HAlignment)
                {
                    case TextAlignmentType.Left:
                        {
                            x = ClientRect.Left;
                            break;
                        }
                    case TextAlignmentType.Center:
                        {
                            // E.g. left 50.4, width 511.2 and a 100 pt line give x = 50.4 + 255.6
                            // - 50 = 256.
                            x = ClientRect.Left + (ClientRect.Width / 2 - hfLine.Width / 2);
                            break;
                        }
                    case TextAlignmentType.Right:
                        {
                            x = ClientRect.Right - hfLine.Width;
                            break;
                        }
                }

                hfLine.Render(Page, new PointF(x, y));
                y += hfLine.Height;
            }
        }

        /// <summary>
        /// Walks the lines from the last one up and skips zero-width lines. It removes trailing
        /// text sections that are empty or a single space, lowering the line width but not its
        /// height. A section with other text ends that line's scan, and an image section returns at
        /// once, before ParagraphSize is recomputed.
        /// </summary>
        private void TrimEnd()
        {
            for (int i = Lines.Count - 1; i >= 0; i--)
            {
                HFLine hfLine = (HFLine)Lines[i];
                if (hfLine.Width == 0)
                {
                    continue;
                }
                for (int j = hfLine.Sections.Count - 1; j >= 0; j--)
                {
                    HFSection hfs = (HFSection)hfLine.Sections[j];
                    if (!(hfs is HFTextSection))
                    {
                        return;
                    }
                    HFTextSection hft = (HFTextSection)hfs;
                    string text = hft.Dfr.Text;
                    if (!string.IsNullOrEmpty(text) && !text.Equals(" "))
                    {
                        break;
                    }
                    hfLine.Sections.RemoveAt(j);
                    hfLine.Width -= hft.Width;
                }
            }
            ParagraphSize = CalParagraphSize();
        }

        /// <summary>
        /// Asks for a trim only when the last section of the last line is a text section holding
        /// exactly one space. With several lines that is enough. With one line, scanning from the
        /// end must find a text section whose font differs from the space's font, and any non-text
        /// section met first gives false.
        /// </summary>
        private bool IsNeedTrimEnd()
        {
            if (Lines == null || Lines.Count == 0)
            {
                return false;
            }
            HFLine hfLine = (HFLine)Lines[Lines.Count - 1];
            if (!hfLine.HasSections)
            {
                return false;
            }
            HFSection hfs = (HFSection)hfLine.Sections[hfLine.Sections.Count - 1];
            if (!(hfs is HFTextSection))
            {
                return false;
            }

            //Excel's noraml settings 
            HFTextSection hft = (HFTextSection)hfs;
            if (!hft.Dfr.Text.Equals(" "))
            {
                return false;
            }
            if (Lines.Count > 1)
            {
                return true;
            }
            //one line and end with space
            Font fionFont = hft.Dfr.Font;

            //percise judgement criteria:the last size is same with other section in this line	
            for (int i = Lines.Count - 1; i >= 0; i--)
            {
                HFLine line = (HFLine)Lines[Lines.Count - 1];
                for (int j = line.Sections.Count - 1; j >= 0; j--)
                {
                    HFSection section = (HFSection)line.Sections[j];
                    if (!(section is HFTextSection))
                    {
                        return false;
                    }
                    HFTextSection h = (HFTextSection)section;

                    if (!IsSameFont(h.Dfr.Font, fionFont))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares name, DoubleSize, font style and ARGB color.
        /// </summary>
        private static bool IsSameFont(Font font1, Font font2)
        {
            return (font1.Name.Equals(font2.Name))
                && (font1.DoubleSize == font2.DoubleSize)
                && (font1.GetFontStyle() == font2.GetFontStyle())
                && (font1.ArgbColor == font2.ArgbColor);
        }

        /// <summary>
        /// Render and the AddSection overloads use Lines, so neither can run after this.
        /// </summary>
        internal void Dispose()
        {
            Lines = null;
            Page = null;
            mVisualRender = null;
        }
    }
}
