/*
 * Turns the text of one header or footer part into text and image sections of an HFParagraph,
 * using a small state machine. ParseString keeps passing the remaining text to currentParser. Each
 * HFState consumes a prefix of the text, may add characters to strOutput or emit sections, and
 * sets currentParser for the next pass, starting from startParser. AddStringSection flushes
 * strOutput as a run in a copy of currentFont. AddImageSection inserts the page-setup picture for
 * this paragraph's slot, and NewLine opens a new paragraph line. The paragraph, page size and
 * scale factors are fixed by the constructor, so hfPara must be fully built before the parser is.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

using Aspose.Cells.Drawing;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.PdfFD
{
    internal class HFExpressionParser
    {
        internal HFState startParser = null;
        internal HFState stringParser = null;
        internal HFState newLineParser = null;
        internal HFState imageParser = null;
        internal HFState fontParser = null;
        internal HFState controlParser = null;
        /// <summary>
        /// State that receives the remaining text on the next loop pass; states advance by
        /// assigning it.
        /// </summary>
        [CXXRawPointerMember]
        internal HFState currentParser = null;
        /// <summary>
        /// Text gathered by the string states and not yet emitted; AddStringSection turns it into
        /// sections and then empties it.
        /// </summary>
        internal string strOutput = null;
        /// <summary>
        /// Font for the next flushed run; it starts as a copy of the default style font.
        /// </summary>
        internal Font currentFont = null;
        [CXXRawPointerMember]
        internal Worksheet worksheet;
        internal int curPage = 0;
        internal int totalPage = 0;
        internal float pageWidth = 0.0f;
        internal float pageHeight = 0.0f;
        /// <summary>
        /// Width at which the Arabic branch of StringParser breaks text: 80% of pageWidth, so a 612
        /// pt page gives 489.6.
        /// </summary>
        internal float paraWidth = 0.0f;
        //Paragraph of the expression included
        [CXXRawPointerMember]
        internal HFParagraph para;
        private Hashtable picHs = null;
        [CXXRawPointerMember]
        private PageSetup pageSetup = null;
        /// <summary>
        /// True when the whole input holds Arabic characters; it switches StringParser to
        /// width-based breaking and stops HFParagraph from wrapping text runs.
        /// </summary>
        internal bool IsContainArabicChar;


        //&"Times New Roman,Bold"&UHello&I

        private double[] scale = null;
        internal float fontScale = 1;
        /// <summary>
        /// Applies a font specifier to currentFont. Without a comma, the whole text is the font
        /// name and the style is left unchanged. With a comma, the part before it is the name,
        /// where "-" and "+" take the theme minor and major fonts and fall back to the default
        /// style font's name when the theme gives none. The part after the comma is split on
        /// spaces; bold and italic are cleared first, and then each word is mapped through the
        /// globalization settings and applied.
        /// </summary>
        public void InitHeaderFooterFont(string stringText)
        {
            int index = stringText.IndexOf(',');
            if (index == -1)
            {
                currentFont.SetInternalName(stringText, true, FontSchemeType.None);
            }
            else
            {
                string key = stringText.Substring(0, index);
				if (key == "-")
				{
					string minorFontName = worksheet.InnerWorkbook.Settings.GetThemeFont(FontSchemeType.Minor);
					if (String.IsNullOrEmpty(minorFontName))
					{
						currentFont.Name = worksheet.InnerWorkbook.DefaultStyle.GetInternalFont().Name;
					}
					else
					{
						currentFont.SetInternalName(minorFontName, true, FontSchemeType.None);
					}
				} else if (key == "+")
				{
					string majorFontName = worksheet.InnerWorkbook.Settings.GetThemeFont(FontSchemeType.Major);
					if (String.IsNullOrEmpty(majorFontName))
					{
						currentFont.Name = worksheet.InnerWorkbook.DefaultStyle.GetInternalFont().Name;
					}
					else
					{
						currentFont.SetInternalName(majorFontName, true, FontSchemeType.None);
					}
				}
				else {
					currentFont.SetInternalName(key, true, FontSchemeType.None);
				}

                GlobalizationSettings globalSetting = worksheet.InnerWorkbook.Settings.GlobalizationSettings;
                //convert the type
                stringText = stringText.Substring(index + 1);
                string[] styles = stringText.Split(' ');
                currentFont.IsBold = false;
                currentFont.IsItalic = false;
                for (int i = 0; i < styles.Length; i++)
                {
                    string styleName = globalSetting
                        .GetStandardHeaderFooterFontStyleName(styles[i]);
                    FontHelper.ApplyStyle(currentFont, styleName);
                }
            }
        }

        /// <summary>
        /// Runs states until the text is used up or a state returns anything but OK. strText
        /// shrinks by ref, so on return it holds what was not consumed. Leftover strOutput is
        /// flushed as a last section. If a state throws, the method returns the last result at
        /// once, without that flush.
        /// </summary>
        public HFResult ParseString(ref string strText)
        {
            string stringText = strText;
            IsContainArabicChar = ArabicLigaturizer.IsContainArabicChar(stringText);
            HFResult hr = HFResult.OK;

			try
			{
				while (strText.Length > 0 && hr == HFResult.OK)
				{
					hr = currentParser.ParseString(ref strText);
				}
			}
			catch (Exception)
			{
				return hr;

			}
			if (strOutput.Length > 0)
			{
				AddStringSection();
			}

            return hr;
        }


        public void ResetParser()
        {
        }

        public void NewLine()
        {
            para.NewLine();
        }


        /// <summary>
        /// Finds this slot's picture, writes it from the workbook's header/footer image pool to a
        /// stream and computes the crop. It then rewinds the stream, because GetImageCrop may have
        /// read it, and adds a section sized as the picture's point size times scale[0] and
        /// scale[1].
        /// </summary>
        public void AddImageSection()
        {
            Picture pic = GetPicture();

            ShapeInfo shapeInfo = null;
            MemoryStream ms = PdfHelper.WritePictureToStream(
                worksheet.InnerWorkbook.Worksheets.HFPictureDggContainer.ImagePool,
                 pic, pic.BlipId - 1, shapeInfo, picHs);

            RectangleF srcCrop = GetImageCrop(pic, ms);
            ms.Seek(0, SeekOrigin.Begin);

            //final real image size 
            para.AddSection(ms, srcCrop, new SizeF((float)(pic.WidthPt * scale[0]),
                (float)(pic.HeightPt * scale[1])));
        }

        /// <summary>
        /// Emits strOutput as text sections and clears it. The run gets its own font copy, so later
        /// changes to currentFont leave it alone. When the font cannot show every character, a
        /// substitute font name is tried first; failing that, PdfHelper rebuilds the run list, and
        /// every run in the list is added. With an empty strOutput it still adds an empty section.
        /// </summary>
        public void AddStringSection()
        {
            ArrayList dfrs = new ArrayList();
            DataFormatRun dfr = new DataFormatRun();
            dfrs.Add(dfr);
            dfr.Font = new Font(worksheet.Sheets,null,false);
            dfr.Font.Copy(currentFont, null);
            dfr.Text = strOutput;

            // if the font cannot display all text, 
            // to find a substitute font name, and reconstruct stringrunitems
            if (!FontConfigsHelper.GetFontCache().IsFontCanShowText(dfr.Font.Name, dfr.Font.GetFontStyle(), dfr.Text))
            {
                string substituteFontName = para.vistor.TextHandler.GetSubstituteFontName(dfr.Font.Name, dfr.Font.GetFontStyle(), false, dfr.Text);
                if (substituteFontName != null)
                {
                    dfr.Font.SetInternalName(substituteFontName, true, FontSchemeType.None);
                }
                else
                {
                    // can't find a substitue font name, try to reconstruct stringrunitems
                    PdfHelper.ReconstructDataFormatRuns(dfrs, worksheet.InnerWorkbook, false, para.vistor.TextHandler);
                }
            }

            foreach (DataFormatRun dfrCreated in dfrs)
            {
                para.AddSection(dfrCreated, IsContainArabicChar);
            }
            strOutput = "";
        }

        /// <summary>
        /// Builds one instance of each state bound to this parser and starts in startParser. Page
        /// sizes in inches become points, so 8.5 in gives 612 pt. Chart sheets use the first
        /// chart's page setup. Alignments other than left, center and right leave paraWidth at 0.
        /// </summary>
        public HFExpressionParser(HFParagraph hfPara, Worksheet worksheet, Hashtable hsPic, int curPage, int totalPage, double pageWidthBase, double pageHeightBase)
        {
            startParser = new StartParser(this);
            stringParser = new StringParser(this);
            newLineParser = new NewLineParser(this);
            imageParser = new ImageParser(this);
            controlParser = new ControlParser(this);
            fontParser = new FontParser(this);

            this.worksheet = worksheet;
            currentFont = new Font(worksheet.Sheets, null, false);
            currentFont.Copy(this.worksheet.InnerWorkbook.DefaultStyle.GetInternalFont(), null);
            currentParser = startParser;
            picHs = hsPic;
            para = hfPara;

            this.curPage = curPage;
            this.totalPage = totalPage;
            strOutput = "";
            pageWidth = (float)pageWidthBase * 72;
            pageHeight = (float)pageHeightBase * 72;
            pageSetup = this.worksheet.InnerPageSetup;
            if (this.worksheet.Type == SheetType.Chart)
            {
                pageSetup = this.worksheet.m_Charts[0].PageSetup;
            }

            scale = para.scale;
            fontScale = para.fontScale;

            switch (para.HAlignment)
            {
                case TextAlignmentType.Left:
                case TextAlignmentType.Right:
                    paraWidth = pageWidth * 0.8f;
                    break;
                case TextAlignmentType.Center:

                    paraWidth = pageWidth * 0.8f;
                    break;
            }

            ResetParser();
        }

        /// <summary>
        /// Chooses the picture from the sheet's own page setup. The position comes from HAlignment
        /// (left 0, center 1, right 2), and a bottom vertical alignment means the footer. The
        /// first-page slot is used when a different first page is set and curPage is 1, and the
        /// even slot when odd/even pages differ and curPage is even, e.g. page 4. Returns null when
        /// the page setup has no shapes.
        /// </summary>
        private Picture GetPicture()
        {
            Picture pic = null;

            pageSetup = worksheet.InnerPageSetup;
            //header picture parts,[0]:No.1,[1]:Even,[2]:Odd
            ShapeCollection pics = pageSetup.GetInternalShapes();

            int pos = 0;
            switch (para.HAlignment)
            {
                case TextAlignmentType.Left:
                    {
                        pos = 0;
                        break;
                    }
                case TextAlignmentType.Center:
                    {
                        pos = 1;
                        break;
                    }
                case TextAlignmentType.Right:
                    {
                        pos = 2;
                        break;
                    }
            }

            bool isHeader = true;
            if (para.VAlignment == TextAlignmentType.Bottom)
                isHeader = false;
            bool isFirst = pageSetup.IsHFDiffFirst && (curPage == 1);
            bool isOddEven = pageSetup.IsHFDiffOddEven && (curPage % 2 == 0);

            if (pics != null)
            {
                pic = pageSetup.GetPicture(isFirst, isOddEven, isHeader, pos);
            }
            return pic;
        }

        /// <summary>
        /// Turns fractional crops into a rectangle in points over the whole image. If the four
        /// crops sum to nearly zero, it returns RectangleF.Empty without reading the stream.
        /// Otherwise it decodes the image to get its size at the current DPI; a 200×100 pt image
        /// with left 0.1 and right 0.2 gives x 20 and width 140.
        /// </summary>
        [JavaThrows(true)]
        private RectangleF GetImageCrop(Picture pic, Stream imgStream)
        {
            MsoFormatPicture formatPic = pic.FormatPicture;
            double left = formatPic.LeftCrop;
            double right = formatPic.RightCrop;
            double top = formatPic.TopCrop;
            double bottom = formatPic.BottomCrop;

            if (Math.Abs(left + right + top + bottom) < 0.001f)
            {
                return RectangleF.Empty;
            }
            using (System.Drawing.Image I = System.Drawing.Image.FromStream(imgStream))
            {
                float wPt = (float)ConvertUtilCore.PixelToPoint(I.Width, DPIUtil.GetDPI());
                float hPt = (float)ConvertUtilCore.PixelToPoint(I.Height, DPIUtil.GetDPI());
                float x = (float)(wPt * left);
                float y = (float)(hPt * top);
                float width = (float)(wPt * (1 - left - right));
                float height = (float)(hPt * (1 - top - bottom));
                return new RectangleF(x, y, width, height);
            }
        }

        internal void Dispose()
        {
            para = null;
            picHs = null;
        }
    }
}
