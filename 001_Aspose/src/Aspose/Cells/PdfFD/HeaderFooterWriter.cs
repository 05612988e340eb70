/*
 * Renders one page's header or footer from the page setup's left, center and right sections. The
 * section texts come from the first-page set, the even-page set or the default set. Each non-empty
 * section gets a new HFParagraph aligned top for headers or bottom for footers. HFExpressionParser
 * then fills that paragraph before it is rendered. ControlParser and FontParser are parser states
 * that each handle the &-code at the front of the remaining text. They append text or change the
 * current font, remove the consumed characters and hand control to the next state.
 */
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Aspose.Cells.Format;
namespace Aspose.Cells.PdfFD
{
	class HeaderFooterWriter
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		PageSetup pageSetup;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Workbook workbook;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Worksheet sheet;
		/// <summary>
		/// Image table shared with every HFExpressionParser this writer creates, so it persists
		/// across sections and pages until Dispose.
		/// </summary>
		Hashtable picHs;
		bool isHeader;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal PdfCell pdfCell;
		HFParagraph para;
		HFExpressionParser hfParser;
		double pageWidthBase, pageHeightBase;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Aspose.Cells.Internal.Rendering.GarmenixDocumentVisitor vistor;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		SheetLayoutData sheetLayoutData;
                                                       
		/// <summary>
		/// The worksheet and page setup are not set here; Write sets them on each call, so Write
		/// must come before any rendering.
		/// </summary>
		internal HeaderFooterWriter(Workbook workbook, PdfCell pc, double pageWidthBase, double pageHeightBase, Aspose.Cells.Internal.Rendering.GarmenixDocumentVisitor vistor, SheetLayoutData sheetLayoutData, bool isHeader)
		{
			this.vistor = vistor;
			this.sheetLayoutData = sheetLayoutData;
			this.workbook = workbook;
			picHs = new Hashtable();
			pdfCell = pc;
			this.pageWidthBase = pageWidthBase;
			this.pageHeightBase = pageHeightBase;
			this.isHeader = isHeader;
		}

		internal void Write(Worksheet worksheet, int currentPageNo, int pageIndex, int totalPages, PageArea pageArea)
		{
			sheet = worksheet;
			pageSetup = sheet.InnerPageSetup;
			// Chart sheets take their page setup from the first chart rather than from the sheet.
			if (worksheet.Type == SheetType.Chart)
			{
				pageSetup = sheet.m_Charts[0].PageSetup;
			}
			WriteHeaderFooter(currentPageNo, pageIndex, totalPages, pageArea);
		}

		private void WriteHeaderFooter(int currentPageNo, int pageIndex, int totalPages, PageArea pageArea)
		{
			string leftText = "";
			string centerText = "";
			string rightText = "";
			// pageIndex is zero-based, so the first-page texts apply only at index 0 and win over
			// the even-page rule. Index 1, which is page 2, counts as even.
			if (pageSetup.IsHFDiffFirst && (pageIndex + 1) == 1)
			{
				if (isHeader)
				{
					leftText = pageSetup.GetFirstPageHeaderWithoutDirection(0);
					centerText = pageSetup.GetFirstPageHeaderWithoutDirection(1);
					rightText = pageSetup.GetFirstPageHeaderWithoutDirection(2);
				}
				else
				{
					leftText = pageSetup.GetFirstPageFooterWithoutDirection(0);
					centerText = pageSetup.GetFirstPageFooterWithoutDirection(1);
					rightText = pageSetup.GetFirstPageFooterWithoutDirection(2);
				}
			}
			else if (pageSetup.IsHFDiffOddEven && (pageIndex + 1) % 2 == 0)
			{
				if (isHeader)
				{
					leftText = pageSetup.GetEvenHeaderWithoutDirection(0);
					centerText = pageSetup.GetEvenHeaderWithoutDirection(1);
					rightText = pageSetup.GetEvenHeaderWithoutDirection(2);
				}
				else
				{
					leftText = pageSetup.GetEvenFooterWithoutDirection(0);
					centerText = pageSetup.GetEvenFooterWithoutDirection(1);
					rightText = pageSetup.GetEvenFooterWithoutDirection(2);
				}
			}
			else
			{
				if (isHeader)
				{
					leftText = pageSetup.GetHeaderWithoutDirection(0);
					centerText = pageSetup.GetHeaderWithoutDirection(1);
					rightText = pageSetup.GetHeaderWithoutDirection(2);
				}
				else
				{
					leftText = pageSetup.GetFooterWithoutDirection(0);
					centerText = pageSetup.GetFooterWithoutDirection(1);
					rightText = pageSetup.GetFooterWithoutDirection(2);
				}
			}
			// Null or empty sections are skipped, so an empty page setup renders nothing.
			if (leftText != null && leftText.Length >= 1)
			{
				SetHeaderFooterXml(leftText, TextAlignmentType.Left, currentPageNo, totalPages,pageArea);
			}
			if (centerText != null && centerText.Length >= 1)
			{
				SetHeaderFooterXml(centerText, TextAlignmentType.Center, currentPageNo, totalPages, pageArea);
			}
			if (rightText != null && rightText.Length >= 1)
			{
				SetHeaderFooterXml(rightText, TextAlignmentType.Right, currentPageNo, totalPages, pageArea);
			}
		}

		private void SetHeaderFooterXml(string strText, TextAlignmentType hfHAlign, int curPage, int totalPages, PageArea pageArea)
		{
			// init startparser for temp paragraph ...
			string strTemp = strText;
			TextAlignmentType vAlign;
			if (isHeader)
			{
				vAlign = TextAlignmentType.Top;
			}
			else
			{
				vAlign = TextAlignmentType.Bottom;
			}
			// Each call replaces para and hfParser, so Dispose releases only the last section's
			// objects.
			para = new HFParagraph(pdfCell, pageArea, sheetLayoutData, pageSetup, hfHAlign, vAlign, workbook, pageWidthBase, pageHeightBase, vistor);

			if (strTemp != null)
			{
				// Fields such as sheet names are resolved from the worksheet at
				// pageArea.SheetIndex, not from the sheet passed to Write.
				hfParser = new HFExpressionParser(para, (Worksheet)workbook.Worksheets[pageArea.SheetIndex], picHs, curPage, totalPages, pageWidthBase, pageHeightBase);
				if (hfParser.ParseString(ref strTemp) == HFResult.ERROR) throw new CellsException(ExceptionType.UnsupportedFeature, "Such header or footer is not supported yet!");
			}
			para.Render();
		}

		internal void Dispose()
		{
			if (hfParser != null)
			{
				hfParser.Dispose();
				hfParser = null;
			}
			if (para != null)
			{
				para.Dispose();
				para = null;
			}
			pdfCell = null;
			picHs = null;
		}
	}
	class ControlParser : HFState
	{

		public ControlParser(HFExpressionParser hfStringParser)
		{
			parser = hfStringParser;
		}

		public override HFResult ParseString(ref string strText)
		{
			// strText[0] is the leading '&'. With no code character after it, the rest of the text
			// is dropped.
			if (strText.Length < 2)
			{
				strText = "";
				return HFResult.OK;
			}
			switch (strText[1])
			{
				case '&':
					parser.strOutput += "&";		//(char) format 0x26 would be lost!
					parser.currentParser = parser.startParser;
					break;
				case 'N':
				case 'P':
					int num = 0;
					// &P gives the current page number and &N the total page count.
					int RefPageCount = strText[1] == 'P' ? parser.curPage : parser.totalPage;
					int charNumCtrlParser = 2;//ctrl + N or ctrl + P
					// A doubled sign prints the number followed by one sign and consumes four
					// characters. For example, "&P++" on page 3 gives "3+".
					if (strText.Length > 3 && ((strText[charNumCtrlParser] == '+' && strText[charNumCtrlParser + 1] == '+') || (strText[charNumCtrlParser] == '-' && strText[charNumCtrlParser + 1] == '-'))) // (++ or --) after ctrl + n or ctrl + p
					{
						parser.strOutput += (RefPageCount + num).ToString();
						parser.strOutput += strText[charNumCtrlParser].ToString();
						parser.currentParser = parser.startParser;
						strText = strText.Substring(charNumCtrlParser + 2);
						return HFResult.OK;
					}
					// An offset is a sign followed by digits and is parsed with its sign. For
					// example, "&P+2" on page 3 parses "+2" and outputs "5". A sign without digits
					// gives an offset of 0 and consumes only "&P+".
					if (strText.Length > 2)
					{
						if (strText[charNumCtrlParser] == '+' || strText[charNumCtrlParser] == '-')
						{
							++charNumCtrlParser;
							if (strText.Length > 3)
							{ // & + n|p +|- &+|- number
								while (charNumCtrlParser < strText.Length)
								{
									if (!Char.IsDigit(strText[charNumCtrlParser]))
									{
										break;
									}
									++charNumCtrlParser;
								}
								if (charNumCtrlParser > 3)
								{
									num = Int32.Parse(strText.Substring(2, charNumCtrlParser - 2), System.Globalization.NumberStyles.Integer); 
								}
							}
						}
					}

					parser.strOutput += (RefPageCount + num).ToString();
					parser.currentParser = parser.startParser;
					strText = strText.Substring(charNumCtrlParser);
					return HFResult.OK;
				case 'D':
					DateTime currentDate = System.DateTime.Now;		//will use as Date:yyyy-mm-dd

					// The date uses built-in number format 14 from the workbook's format settings.
					parser.strOutput += parser.worksheet.InnerWorkbook.Settings.FormatRelInfo.Format(14, currentDate).StringValue;

					parser.currentParser = parser.startParser;
					break;
				case 'T':
					FormatRelInfo relInfo = parser.worksheet.InnerWorkbook.Settings.FormatRelInfo;
					string time_fmt = relInfo.GetBuiltInFormat(21);
					// Built-in format 21 is cut at its last colon to drop the seconds, and AM/PM
					// is appended when the locale uses it.
					time_fmt = time_fmt.Substring(0, time_fmt.LastIndexOf(':'));
					if(relInfo.LocaleNumberFormatConstants.HasAmPm)
					{
						time_fmt += " AM/PM";
					}
					DateTime currentTime = System.DateTime.Now;
					parser.strOutput += relInfo.Format(time_fmt, currentTime, true).StringValue;
					parser.currentParser = parser.startParser;
					break;
				case 'A':
					parser.strOutput += parser.worksheet.Name;
					parser.currentParser = parser.startParser;
					break;
				case 'Z':
					// If the path cannot be read, an empty field is left and parsing continues.
					try
					{
						parser.strOutput += parser.worksheet.InnerWorkbook.FilePath;
					}
					catch
					{
					}
					parser.currentParser = parser.startParser;
					break;
				case 'F':
					try
					{
						parser.strOutput += Path.GetFileName(parser.worksheet.InnerWorkbook.FileName);
					}
					catch
					{
					}
					parser.currentParser = parser.startParser;
					break;
				case 'G':
					// The text is left unconsumed so that the image parser reads the same code.
					parser.currentParser = parser.imageParser;
					return HFResult.OK;
				default:
					// Pending plain text is flushed as its own section before the font change. The
					// font parser then reads the same code, so nothing is consumed here.
					if (parser.strOutput != null && parser.strOutput.Length > 0)
					{
						parser.AddStringSection();
					}
					parser.currentParser = parser.fontParser;
					return HFResult.OK;
			}
			// Single-character codes consume the '&' and the code letter.
			strText = strText.Substring(2);
			return HFResult.OK;
		}
	}

	class FontParser : HFState
	{

		public FontParser(HFExpressionParser hfStringParser)
		{
			parser = hfStringParser;
		}

		public override HFResult ParseString(ref string strText)
		{
			int i = 0;
			int strLen = 1;
			// strText[1] is the code character. Style codes toggle the flag, and U and E switch
			// between no underline and single or double underline.
			switch (strText[strLen])
			{
				case 'B':
					if (parser.currentFont.IsBold) parser.currentFont.IsBold = false; else parser.currentFont.IsBold = true;
					break;
				case 'I':
					if (parser.currentFont.IsItalic) parser.currentFont.IsItalic = false; else parser.currentFont.IsItalic = true;
					break;
				case 'U':
					if (parser.currentFont.Underline == FontUnderlineType.Single) parser.currentFont.Underline = FontUnderlineType.None; else parser.currentFont.Underline = FontUnderlineType.Single;
					break;
				case 'E':
					if (parser.currentFont.Underline == FontUnderlineType.Double) parser.currentFont.Underline = FontUnderlineType.None; else parser.currentFont.Underline = FontUnderlineType.Double;
					break;
				case 'S':
					if (parser.currentFont.IsStrikeout) parser.currentFont.IsStrikeout = false; else parser.currentFont.IsStrikeout = true;
					break;
				case 'X':
					if (parser.currentFont.IsSuperscript) parser.currentFont.IsSuperscript = false; else parser.currentFont.IsSuperscript = true;
					break;
				case 'Y':
					if (parser.currentFont.IsSubscript) parser.currentFont.IsSubscript = false; else parser.currentFont.IsSubscript = true;
					break;
				case 'K':
					// K requires six characters after it and throws otherwise.
					if (strLen + 6 >= strText.Length)
					{
						throw new CellsException(ExceptionType.InvalidData, "Invalid font color of the page header/footer");
					}
					try
					{
						// A sign at the fourth position marks a theme color: two digits give the
						// index and four characters give the tint divided by 100. For example,
						// "&K01+050" gives theme 1 with tint 0.5. Otherwise three hex pairs are
						// read, so "&KFF0000" gives red.
						if (strText[strLen + 3] == '+' || strText[strLen + 3] == '-')
						{
							int theme = Int32.Parse(strText.Substring(strLen + 1, 2));//00-11
							double tint = Int32.Parse(strText.Substring(strLen + 3, 4)) / 100f;//+-0-1000
							InternalColor ic = new InternalColor(false);
							ic.SetInnerColor(ColorType.Theme, theme);
							ic.Tint = tint;
							parser.currentFont.InternalColor = ic;
						}
						else
						{
							int red = Int32.Parse(strText.Substring(strLen + 1, 2), System.Globalization.NumberStyles.HexNumber);
							int green = Int32.Parse(strText.Substring(strLen + 3, 2), System.Globalization.NumberStyles.HexNumber);
							int blue = Int32.Parse(strText.Substring(strLen + 5, 2), System.Globalization.NumberStyles.HexNumber);
							parser.currentFont.Color = Color.FromArgb(red, green, blue);
						}
					}
					catch
					{
						// Any parse failure falls back to black.
						parser.currentFont.Color = Color.FromArgb(0, 0, 0);
					}
					// Makes the final Substring consume "&K" plus the six color characters.
					strLen += 6;
					break;
				case '"':
					strLen++;
					i = strLen;
					for (; strLen < strText.Length; strLen++)
					{
						if (strText[strLen] == '"') break;
					}
					if (strLen - i >= 0)
					{
						string strFont = strText.Substring(i, strLen - i);
						parser.InitHeaderFooterFont(strFont); //"-FontName,styleName"
					}
					// Without a closing quote, all of the remaining text is consumed.
					if (strLen >= strText.Length) strLen = strText.Length - 1;
					break;
				default: // fontSize
					i = strLen;
					for (; strLen < strText.Length; strLen++)
					{
						if (!Char.IsDigit(strText[strLen]))
						{
							break;
						}
					}
					// The digits give the font size. The step back lets the final Substring start
					// at the first non-digit, so "&12abc" leaves "abc". With no digits, only the
					// two code characters are consumed.
					if (strLen > i)
					{
						parser.currentFont.Size = Int32.Parse(strText.Substring(i, strLen - i));
						strLen--;
					}
					break;
			}
			strText = strText.Substring(strLen + 1);
			// Every font code returns control to the start parser.
			parser.currentParser = parser.startParser;
			return HFResult.OK;
		}
	}
}
