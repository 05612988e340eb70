/*
 * Turns a workbook into a WordprocessingML package written to the base class's zip stream, with
 * each printed sheet page becoming either an editable table or a single picture. WriteDocument
 * drives the export. PreparePages first calls CheckLimitation, which may switch the whole export
 * to pictures, and then renders every selected sheet with SheetRender. In table mode each page
 * becomes a DocxPage whose embedded shapes are written at once as PNG media or native chart parts.
 * In picture mode each page image is written by WritePage. After that, header and footer parts are
 * emitted and document.xml is written from the collected pages. _drawingId, _rIdCount and _whMap
 * carry drawing ids, relationship numbers and EMU sizes from the preparation phase to the
 * body-writing phase, so preparation must finish before any body XML is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Converter;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Rendering;
using Aspose.Cells.Text;
using Aspose.Cells.Charts;
using System.IO;
using Worksheet = Aspose.Cells.Worksheet;
using Aspose.Cells.Shapes;
using System.Text;
using Aspose.Cells.Zip;
using Aspose.Cells.HTML;
using Aspose.Cells.Drawing;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Words.Docx
{
	/// <summary>
	/// Exports an Excel 2007 to Docx Document.
	/// </summary>
	internal class ExpDocx : RenderWriter
	{
		// Used to store all the special pictures in doc, eg. WordArt, chart, formula ,etc.
		protected Hashtable _whMap;
		/// <summary>
		/// Next drawing id to hand out, starting at 1. WritePage and WriteEmbeddedShapeDataToDocx
		/// use the current value as the _whMap key and then increment it, so after preparation
		/// every id below it has been issued.
		/// </summary>
		protected int _drawingId;
		// Used to store the infor of docxpage
		private ArrayList DocxPages;
		/// <summary>
		/// Running count used to build numeric relationship ids. CopyFile, WritePage,
		/// SetHeaderFooter and WriteEmbeddedShapeDataToDocx each add one, so the order in which
		/// they run decides which rId number each part receives.
		/// </summary>
		private int _rIdCount = 0;
		/// <summary>
		/// Held as the Docx-specific options. The constructor casts the incoming options, so
		/// passing any other SaveOptions type fails with an InvalidCastException.
		/// </summary>
		private DocxSaveOptions _saveOptions;
		// If current need to export image or not.
		private bool _toImage;
		// The master header footer
		private DocxHeaderFooter _HeaderFooter;

		/// <summary>
		/// Sets up the counters and collections, fixes the main-part and relationship-part names of
		/// the package, and creates the shared export data that PreparePages later fills with one
		/// DataExpWorksheet per exported sheet.
		/// </summary>
		public ExpDocx(Workbook workbook, SaveOptions saveOptions)
			: base(workbook)
		{
			// Drawing ids start at 1 because WriteDocument's picture loop iterates from 1 up to,
			// but not including, _drawingId.
			_drawingId = 1;
			_whMap = new Hashtable();
			DocxPages = new ArrayList();
			_saveOptions = (DocxSaveOptions)saveOptions;
			// Starts from the caller's image choice; CheckLimitation can still turn this on later,
			// but nothing in this class turns it off.
			_toImage = _saveOptions._saveAsImage;
			_HeaderFooter = null;

			// Relationships collected in _documentRelList belong to word/document.xml and are
			// stored under this rels entry name.
			_documentRelFileName = "word/_rels/document.xml.rels";
			_relRelName = "word/document.xml";
			_expData = new DataExpWhole(workbook, (ZipFile)null, false, FileFormatType.Docx, _saveOptions, true);
		}

		/// <summary>
		/// Declared with new rather than override, so it only runs when Close is called through an
		/// ExpDocx-typed reference. It releases the page models after the base cleanup.
		/// </summary>
		public new void Close()
		{
			base.Close();
			DocxPages = null;
		}

		#region private Methods
		/// <summary>
		/// Writes the namespace declarations on w:document. Picture mode only needs the prefixes
		/// used by inline pictures. Table mode gets the full set from WriteDefaultIns, including
		/// the chart and shape prefixes used by editable shapes.
		/// </summary>
		private void WriteDocxIns(XmlTextWriter wtr)
		{
			if (_toImage)
			{
				wtr.WriteAttributeString("xmlns:ve", "http://schemas.openxmlformats.org/markup-compatibility/2006");
				wtr.WriteAttributeString("xmlns:o", "urn:schemas-microsoft-com:office:office");
				wtr.WriteAttributeString("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
				wtr.WriteAttributeString("xmlns:m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
				wtr.WriteAttributeString("xmlns:v", "urn:schemas-microsoft-com:vml");
				wtr.WriteAttributeString("xmlns:w10", "urn:schemas-microsoft-com:office:word");
				wtr.WriteAttributeString("xmlns:wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
				wtr.WriteAttributeString("xmlns:w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				wtr.WriteAttributeString("xmlns:wne", "http://schemas.microsoft.com/office/word/2006/wordml");
				wtr.WriteAttributeString("xmlns:w14", "http://schemas.microsoft.com/office/word/2010/wordml");
				wtr.WriteAttributeString("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");
				wtr.WriteAttributeString("xmlns:pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
				wtr.WriteAttributeString("xmlns:a14", "http://schemas.microsoft.com/office/drawing/2010/main");
			}
			else
			{
				WriteDefaultIns(wtr);
			}
		}
		/// <summary>
		/// Shared by the document, header and footer roots, so any prefix used in raw XML in those
		/// parts must be declared here.
		/// </summary>
		private void WriteDefaultIns(XmlTextWriter wtr)
		{
			wtr.WriteAttributeString("xmlns:wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			wtr.WriteAttributeString("xmlns:cx", "http://schemas.microsoft.com/office/drawing/2014/chartex");
			wtr.WriteAttributeString("xmlns:cx1", "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex");
			wtr.WriteAttributeString("xmlns:cx2", "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex");
			wtr.WriteAttributeString("xmlns:cx3", "http://schemas.microsoft.com/office/drawing/2016/5/9/chartex");
			wtr.WriteAttributeString("xmlns:cx4", "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex");
			wtr.WriteAttributeString("xmlns:cx5", "http://schemas.microsoft.com/office/drawing/2016/5/11/chartex");
			wtr.WriteAttributeString("xmlns:cx6", "http://schemas.microsoft.com/office/drawing/2016/5/12/chartex");
			wtr.WriteAttributeString("xmlns:cx7", "http://schemas.microsoft.com/office/drawing/2016/5/13/chartex");
			wtr.WriteAttributeString("xmlns:cx8", "http://schemas.microsoft.com/office/drawing/2016/5/14/chartex");
			wtr.WriteAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			wtr.WriteAttributeString("xmlns:aink", "http://schemas.microsoft.com/office/drawing/2016/ink");
			wtr.WriteAttributeString("xmlns:am3d", "http://schemas.microsoft.com/office/drawing/2017/model3d");
			wtr.WriteAttributeString("xmlns:o", "urn:schemas-microsoft-com:office:office");
			wtr.WriteAttributeString("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			wtr.WriteAttributeString("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			wtr.WriteAttributeString("xmlns:m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
			wtr.WriteAttributeString("xmlns:v", "urn:schemas-microsoft-com:vml");
			wtr.WriteAttributeString("xmlns:wp14", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
			wtr.WriteAttributeString("xmlns:wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			wtr.WriteAttributeString("xmlns:w10", "urn:schemas-microsoft-com:office:word");
			wtr.WriteAttributeString("xmlns:w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			wtr.WriteAttributeString("xmlns:w14", "http://schemas.microsoft.com/office/word/2010/wordml");
			wtr.WriteAttributeString("xmlns:w15", "http://schemas.microsoft.com/office/word/2012/wordml");
			wtr.WriteAttributeString("xmlns:w16cex", "http://schemas.microsoft.com/office/word/2018/wordml/cex");
			wtr.WriteAttributeString("xmlns:w16cid", "http://schemas.microsoft.com/office/word/2016/wordml/cid");
			wtr.WriteAttributeString("xmlns:w16", "http://schemas.microsoft.com/office/word/2018/wordml");
			wtr.WriteAttributeString("xmlns:w16se", "http://schemas.microsoft.com/office/word/2015/wordml/symex");
			wtr.WriteAttributeString("xmlns:wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
			wtr.WriteAttributeString("xmlns:wpi", "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
			wtr.WriteAttributeString("xmlns:wne", "http://schemas.microsoft.com/office/word/2006/wordml");
			wtr.WriteAttributeString("xmlns:wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
			// Lists the extension prefixes a consumer may ignore if it does not understand them;
			// each name listed here must also be declared above, or the package is invalid.
			wtr.WriteAttributeString("mc:Ignorable", "w14 w15 w16se w16cid w16 w16cex wp14");
		}
		/// <summary>
		/// Builds word/document.xml. Preparation comes first, then header and footer parts in table
		/// mode, then the body, and finally a closing section-properties element.
		/// </summary>
		internal override void WriteDocument()
		{
			// Must run first. It can switch _toImage, and it fills DocxPages, _whMap and
			// _HeaderFooter, which everything below reads.
			PreparePages();
			// Header and footer parts exist only in table mode, because CheckSheetHeadFoot is only
			// called when pictures are not being exported.
			if (!_toImage)
			{
				WriteHeadFoot();
			}
			DataContentType dctype = new DataContentType(false, "/word/document.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml", null);
			ContentTypeList.Add(dctype);
			XmlTextWriter wtr = PalXmlStreamUtil.CreateXmlWriter("word/document.xml", _ZipOutputStream, true);
			wtr.WriteRaw("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
			wtr.WriteStartElement("w:document");
			WriteDocxIns(wtr);
			wtr.WriteStartElement("w:body");

			// After the loop this holds the last page, so the body-level sectPr takes that page's
			// size. It stays null in picture mode, and then the largest first-page size is used
			// instead.
			DocxPage page = null;
			if (!_toImage)
			{
				for (int i = 0; i < DocxPages.Count; i++)
				{
					DocxPage dPage = (DocxPage)DocxPages[i];
					page = dPage;
					// Passing the last-page flag stops a trailing page-break paragraph after the
					// final table.
					WriteDocxPage(wtr, dPage, dPage.sheet, i == DocxPages.Count - 1);
				}
			}
			else
			{
				// Picture mode emits one inline picture per issued drawing id. Ids with no _whMap
				// entry are skipped.
				for (int i = 1; i < _drawingId; i++)
				{
					string strDrawingId = PalFormatter.IntToStr(i);
					// Picture i is expected to carry relationship rId(i+5). This matches WritePage
					// only when the five template parts from CopyFile have already raised
					// _rIdCount to 5 before the first page is written: drawing id 1 then gets
					// rId6.
					string rId = "rId" + PalFormatter.IntToStr(i + 5);
					String pict = (string)_whMap[strDrawingId];
					if (pict == null) continue;
					// The stored value is "widthEmu_heightEmu", for example "952500_476250" yields
					// cx 952500 and cy 476250. Splitting on the underscore recovers both numbers
					// as strings.
					String[] nPict = pict.Split('_');
					string width = nPict[0];
					string height = nPict[1];
					wtr.WriteStartElement("w:p");
					wtr.WriteStartElement("w:r");
					wtr.WriteRaw("<w:rPr><w:noProof/></w:rPr>");
					wtr.WriteStartElement("w:drawing");
					wtr.WriteStartElement("wp:inline");
					wtr.WriteAttributeString("distT", "0");
					wtr.WriteAttributeString("distB", "0");
					wtr.WriteAttributeString("distL", "0");
					wtr.WriteAttributeString("distR", "0");
					wtr.WriteStartElement("wp:extent");
					wtr.WriteAttributeString("cx", width);
					wtr.WriteAttributeString("cy", height);
					wtr.WriteEndElement();
					wtr.WriteRaw("<wp:effectExtent l=\"0\" t=\"0\" r=\"0\" b=\"0\"/>");
					wtr.WriteStartElement("wp:docPr");
					// The drawing id doubles as the docPr id, which keeps it unique among the
					// pictures in this part.
					wtr.WriteAttributeString("id", strDrawingId);
					wtr.WriteAttributeString("name", "Image" + strDrawingId);
					wtr.WriteEndElement();
					wtr.WriteRaw("<wp:cNvGraphicFramePr><a:graphicFrameLocks noChangeAspect=\"1\"/></wp:cNvGraphicFramePr>");
					wtr.WriteStartElement("a:graphic");
					wtr.WriteStartElement("a:graphicData");
					wtr.WriteAttributeString("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
					wtr.WriteStartElement("pic:pic");

					// The picture description is assembled as raw text. It refers to the r:embed
					// relationship chosen above and repeats the extent inside a:xfrm.
					StringBuilder desSb = new StringBuilder();
					desSb.Append("<pic:nvPicPr><pic:cNvPr id=\"").Append(strDrawingId).Append(
						"\" name=\"").Append("Image ").Append(strDrawingId).Append("\"/>"
					).Append("<pic:cNvPicPr/></pic:nvPicPr>");
					wtr.WriteRaw(desSb.ToString());
					desSb = new StringBuilder();
					desSb.Append("<pic:blipFill><a:blip r:embed=\"").Append(rId).Append("\"/>"
					).Append("<a:stretch><a:fillRect/></a:stretch></pic:blipFill>");
					wtr.WriteRaw(desSb.ToString());
					desSb = new StringBuilder();
					desSb.Append("<pic:spPr>").Append("<a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"").Append(width);
					desSb.Append("\" cy=\"").Append(height).Append("\"/></a:xfrm>").Append(
						"<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr>");
					wtr.WriteRaw(desSb.ToString());
					// These seven end calls close, in order, pic:pic, a:graphicData, a:graphic,
					// wp:inline, w:drawing, w:r and w:p.
					wtr.WriteEndElement();
					wtr.WriteEndElement();
					wtr.WriteEndElement();
					wtr.WriteEndElement();
					wtr.WriteEndElement();
					wtr.WriteEndElement();
					wtr.WriteEndElement();
				}
			}
			// The body-level sectPr always ends the document and describes the last section.
			// Sheets before it end their sections in WriteDocxPage.
			WriteSectPr(wtr, (page == null) ? Width : (page.Size[0]), (page == null) ? Height : (page.Size[1]), null);
			wtr.WriteEndElement();
			wtr.WriteEndElement();
			wtr.WriteEndDocument();
			wtr.Flush();
		}

		/// <summary>
		/// Writes one w:sectPr. The pixel size is converted to twentieths of a point by going
		/// through points at the export resolution and rounding half up. For example, if PxToPt
		/// yields 612 points, w:w becomes 12240. The ps argument is not read.
		/// </summary>
		private void WriteSectPr(XmlTextWriter wtr, double w, double h, PageSetup ps)
		{
			wtr.WriteStartElement("w:sectPr");
			// Header and footer references are included only in table mode. The same references
			// are repeated in every section written by this method.
			if (!_toImage)
			{
				WriteHeaderFooterReference(wtr);
			}
			wtr.WriteStartElement("w:pgSz");
			// The conversion resolution is the image options' horizontal resolution when image
			// options are present, and the library default DPI otherwise.
			double dpi = (_saveOptions.ImgOptions == null) ? (CellsHelper.DPI) : (_saveOptions.ImgOptions.HorizontalResolution);
			wtr.WriteAttributeString("w:w", OpenXMLUtil.CvtToString((int)(UnitHelper.PxToPt(w, dpi) * 20 + 0.5)));
			wtr.WriteAttributeString("w:h", OpenXMLUtil.CvtToString((int)(UnitHelper.PxToPt(h, dpi) * 20 + 0.5)));
			wtr.WriteEndElement();
			// Fixed page margins in twentieths of a point; they are applied the same way to every
			// section.
			wtr.WriteRaw("<w:pgMar w:top=\"230\" w:right=\"173\" w:bottom=\"1440\" w:left=\"230\" w:header=\"720\" w:footer=\"720\" w:gutter=\"0\"/>");
			wtr.WriteRaw("<w:cols w:space=\"708\"/><w:docGrid w:linePitch=\"360\"/>");
			wtr.WriteEndElement();
		}

		/// <summary>
		/// Decides whether the whole export must fall back to pictures. It scans every worksheet in
		/// the workbook, not only the selected ones. It stops at the first sheet whose page zoom is
		/// below 30 percent or whose page spans more than 64 columns.
		/// </summary>
		private void CheckLimitation()
		{
			//判断是否有缩放过小或者列数超过限制的，那么以图片方式导出
			int sheetCount = workbook.Worksheets.Count;
			for (int i = 0; i < sheetCount; i++)
			{
				Worksheet sheet = workbook.Worksheets[i];
				SheetRender render = new SheetRender(sheet, _saveOptions.ImgOptions);
				int sheetPageCount = render.PageCount;
				// A zoom under 30 switches to picture mode at once. The renderer is disposed
				// before the early return.
				if (render.PageZoom < 30)
				{
					_toImage = true;
					render.Dispose();
					return;
				}
				for (int j = 0; j < sheetPageCount; j++)
				{
					CellArea pageArea = render.GetPageArea(j);
					// The difference of column indexes is one less than the column count. For
					// example, columns 0 to 63 give 63 and stay tables, while columns 0 to 64 give
					// 64 and force pictures.
					if ((pageArea.EndColumn - pageArea.StartColumn) > 63)
					{
						_toImage = true;
						render.Dispose();
						return;
					}
				}
				render.Dispose();
			}
		}
		#endregion

		#region HeaderFooter
		/// <summary>
		/// Creates a OneHeaderFooter for each non-empty text and assigns it the next _rIdCount
		/// value as its relationship number. The order is first-page header and footer, then even,
		/// then odd. For example, with _rIdCount at 7 and only odd texts present, the header gets 8
		/// and the footer gets 9.
		/// </summary>
		private void SetHeaderFooter(string _fHeader, string _fFooter, string _eHeader, string _eFooter, string _header, string _footer, DocxHeaderFooter _headerFooter, Worksheet _sheet)
		{
			PageSetup pageSetup = _sheet.InnerPageSetup;
			// A null target returns before any relationship number is used up.
			if (_headerFooter == null) return;
			if (_fHeader.Length > 0)
			{
				_rIdCount = _rIdCount + 1;
				_headerFooter.fHeader = new OneHeaderFooter(_fHeader, _rIdCount, pageSetup.firstHeaderScripts, _sheet);
			}
			if (_fFooter.Length > 0)
			{
				_rIdCount = _rIdCount + 1;
				_headerFooter.fFooter = new OneHeaderFooter(_fFooter, _rIdCount, pageSetup.firstFooterScripts, _sheet);
			}
			if (_eHeader.Length > 0)
			{
				_rIdCount = _rIdCount + 1;
				_headerFooter.eHeader = new OneHeaderFooter(_eHeader, _rIdCount, pageSetup.evenHeaderScripts, _sheet);
			}
			if (_eFooter.Length > 0)
			{
				_rIdCount = _rIdCount + 1;
				_headerFooter.eFooter = new OneHeaderFooter(_eFooter, _rIdCount, pageSetup.evenFooterScripts, _sheet);
			}
			if (_header.Length > 0)
			{
				_rIdCount = _rIdCount + 1;
				_headerFooter.Header = new OneHeaderFooter(_header, _rIdCount, pageSetup.headerScripts, _sheet);
			}
			if (_footer.Length > 0)
			{
				_rIdCount = _rIdCount + 1;
				_headerFooter.Footer = new OneHeaderFooter(_footer, _rIdCount, pageSetup.footerScripts, _sheet);
			}
		}

		/// <summary>
		/// Gathers the six header and footer texts of a sheet. The first sheet that has any of them
		/// defines the single master header and footer for the whole document; every later sheet is
		/// ignored because of the null check below.
		/// </summary>
		private void CheckSheetHeadFoot(Worksheet sheet)
		{
			PageSetup pageSetup1 = sheet.InnerPageSetup;
			String _fHeader = pageSetup1.GetHeaderFooter(true, HeaderFooterType.FirstPage);
			String _fFooter = pageSetup1.GetHeaderFooter(false, HeaderFooterType.FirstPage);
			String _eHeader = pageSetup1.GetHeaderFooter(true, HeaderFooterType.Even);
			String _eFooter = pageSetup1.GetHeaderFooter(false, HeaderFooterType.Even);
			string _header = pageSetup1.GetHeaderFooter(true, HeaderFooterType.Odd);
			string _footer = pageSetup1.GetHeaderFooter(false, HeaderFooterType.Odd);
			// Sheets with no header or footer text at all leave the master unset, so a later sheet
			// can still supply it.
			if (_fHeader.Length <= 0 && _fFooter.Length <= 0 && _eHeader.Length <= 0 && _eFooter.Length <= 0 && _header.Length <= 0 && _footer.Length <= 0) return;
			if (_HeaderFooter == null)
			{
				_HeaderFooter = new DocxHeaderFooter();
				// The odd/even, first-page, scaling and alignment flags are copied only from the
				// sheet that creates the master.
				_HeaderFooter.IsHFDiffOddEven = pageSetup1.IsHFDiffOddEven;
				_HeaderFooter.IsHFDiffFirst = pageSetup1.IsHFDiffFirst;
				_HeaderFooter.IsHFScaleWithDoc = pageSetup1.IsHFScaleWithDoc;
				_HeaderFooter.IsHFAlignMargins = pageSetup1.IsHFAlignMargins;
				_HeaderFooter.sheet = sheet;
				SetHeaderFooter(_fHeader, _fFooter, _eHeader, _eFooter, _header, _footer, _HeaderFooter, sheet);
			}
		}
		#endregion

		/// <summary>
		/// Load table image info.
		/// </summary>
		internal void PreparePages()
		{
			// Runs before any rendering, so a single mode, pictures or tables, applies to every
			// exported sheet.
			CheckLimitation();
			// Only the sheets picked by the image options' sheet set are exported, in the order
			// that set returns them.
			IntArrayList al = _saveOptions.ImgOptions.SheetSet.GetOutputSheets(workbook.Worksheets);
			for (int index = 0; index < al.Count; ++index)
			{
				int i = al[index];
				Worksheet sheet = workbook.Worksheets[i];
				// Each exported sheet is registered in the shared export data with its own drawing
				// holder. WriteChart later reads this holder to reach the sheet data.
				DataExpWorksheet expsht = new DataExpWorksheet(_expData, sheet);
				_expData.DataExpWorksheetList.Add(expsht);
				expsht.DrawingInfo = new DataExpDrawing(expsht, false);
				//Render the sheet to get every page info.
				SheetRender render = new SheetRender(sheet, _saveOptions.ImgOptions, true);
				int pageCount = render.PageCount;

				// A single size array per sheet, filled from page 0 only. The same array instance
				// is assigned to every DocxPage of that sheet, so all of its pages share that
				// size.
				float[] pageSize = new float[2];
				for (int j = 0; j < pageCount; j++)
				{
					if (j == 0)
					{
						float[] pagesize = GetPageSizeForDOCXAndPPTX(render, _saveOptions.ImgOptions, j);
						pageSize[0] = pagesize[0];
						pageSize[1] = pagesize[1];
						// Width and Height track the largest first-page size over all sheets. They
						// are the fallback page size in WriteDocument when no DocxPage exists.
						if (pageSize[0] > Width)
						{
							Width = pageSize[0];
						}
						if (pageSize[1] > Height)
						{
							Height = pageSize[1];
						}
					}
					// In picture mode each page image is written straight away. Every page uses
					// the first page's size, truncated to whole pixels.
					if (_toImage)
					{
						using (MemoryStream ms = new MemoryStream())
						{
							render.ToImage(j, ms);
							WritePage(ms, (int)pageSize[0], (int)pageSize[1]);
						}
					}
					else
					{
						using (MemoryStream ms = new MemoryStream())
						{
							// Marks the sheet's final page so WriteDocxPage can close that sheet's
							// section after it.
							DocxPage page = new DocxPage(sheet);
							page.IsEndInSheet = (j == pageCount - 1);
							page.Size = pageSize;
							render.ToDocx(j, ms, page);
							DocxPages.Add(page);
							// Embedded shapes are written while preparing, so their drawing ids,
							// relationship ids and sizes already exist when WriteShapesToCell
							// looks them up during body writing.
							foreach (DocxShape shapeInfo in page.DocxImages)
							{
								WriteEmbeddedShapeDataToDocx(shapeInfo, expsht.DrawingInfo);
							}
						}
					}
				}
				render.Dispose();
				// Header and footer collection is done per sheet in table mode; CheckSheetHeadFoot
				// keeps only the first sheet that has any.
				if (!_toImage)
				{
					CheckSheetHeadFoot(sheet);
				}
			}
		}

		/// <summary>
		/// 背景水印 
		/// </summary>
		void InitEval(DocxPage page)
		{
			// Inserts a highlighted text row at the top of the page. Nothing is inserted when the
			// cache returns an empty watermark.
			String watermark = workbook.AccessCache.GetWatermark(512, FileFormatType.Docx);
			if (string.IsNullOrEmpty(watermark))
				return;
			// A fixed 12.75-point row holding one cell formatted as red bold italic 10-point
			// Arial.
			DocxRow row = new DocxRow(0, 12.75f);
			DocxCell cell = new DocxCell();
			row.DocxCells.Add(cell);
			Style style = new Style(workbook.Worksheets);
			style.Font.Name = "Arial";
			style.Font.Size = 10;
			style.Font.Color = Color.Red;
			style.Font.IsBold = true;
			style.Font.IsItalic = true;
			ArrayList runList = new ArrayList();
			cell.formatRuns = runList;
			DataFormatRun run = new DataFormatRun();
			runList.Add(run);
			run.Text = watermark;
			//填满
			cell.ColumnSpan = page.cellAreas.EndColumn - page.cellAreas.StartColumn + 1;
			run.Font = style.Font;
			cell.backGroundColor = Color.Empty;
			// Inserted at index 0, so it becomes the first row written. WriteDocxPage calls this
			// once for each page.
			page.DocxRows.Insert(0, row);
		}

		/// <summary>
		/// Emits a page as one w:tbl. In the table properties, cell margins are set to zero and the
		/// layout is fixed, so the per-cell widths decide the layout. A page-break paragraph
		/// follows unless this is the document's last page.
		/// </summary>
		private void WriteDocxPage(XmlTextWriter wtr, DocxPage page, Worksheet sheet, bool isLastPage)
		{
			// Runs before any row is written, because WriteDocxCell reads the row-merge state of
			// each cell.
			page.AddCellsForRowMerge();
			wtr.WriteStartElement("w:tbl");
			wtr.WriteStartElement("w:tblPr");
			wtr.WriteRaw("<w:tblW w:w=\"0\" w:type=\"auto\"/>");
			// Table-wide single borders are added only when the sheet prints gridlines; cell-level
			// borders are still written separately.
			if (sheet.InnerPageSetup.PrintGridlines)
			{
				wtr.WriteStartElement("w:tblBorders");
				wtr.WriteRaw("<w:top w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"auto\"/>");
				wtr.WriteRaw("<w:left w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"auto\"/>");
				wtr.WriteRaw("<w:bottom w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"auto\"/>");
				wtr.WriteRaw("<w:right w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"auto\"/>");
				wtr.WriteRaw("<w:insideH w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"auto\"/>");
				wtr.WriteRaw("<w:insideV w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"auto\"/>");
				wtr.WriteEndElement();
			}
			wtr.WriteRaw("<w:tblLayout w:type=\"fixed\"/>");
			wtr.WriteRaw("<w:tblLook w:val=\"04A0\" w:firstRow=\"1\" w:lastRow=\"0\" w:firstColumn=\"1\" w:lastColumn=\"0\" w:noHBand=\"0\" w:noVBand=\"1\"/>");
			wtr.WriteRaw("<w:tblCellMar><w:left w:w=\"0\" w:type=\"dxa\"/><w:right w:w=\"0\" w:type=\"dxa\"/></w:tblCellMar>");
			wtr.WriteEndElement();

			// Only two fixed grid columns are declared. Actual widths come from each cell's tcW
			// and gridSpan.
			wtr.WriteStartElement("w:tblGrid");
			wtr.WriteRaw("<w:gridCol w:w=\"1020\"/>");
			wtr.WriteRaw("<w:gridCol w:w=\"1020\"/>");
			wtr.WriteEndElement();
			// The watermark row is added right before the row loop, so it is written as the
			// table's first row.
			InitEval(page);
			foreach (DocxRow docxRow in page.DocxRows)
			{
				WriteDocxRow(wtr, docxRow, page);
			}
			wtr.WriteEndElement();
			if (!isLastPage)
			{
				wtr.WriteStartElement("w:p");
				// The last page of a sheet ends a section carrying that sheet's page size, so each
				// sheet can have its own page size. The final sheet's section comes from the
				// body-level sectPr instead.
				if (page.IsEndInSheet)
				{
					wtr.WriteStartElement("w:pPr");
					WriteSectPr(wtr, page.Size[0], page.Size[1], null);
					wtr.WriteEndElement();
				}
				wtr.WriteStartElement("w:r");
				wtr.WriteRaw("<w:br w:type=\"page\"/>");
				wtr.WriteEndElement();
				wtr.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes a w:tr with an exact height followed by its cells. A row with no cells is skipped
		/// entirely, with no empty w:tr written.
		/// </summary>
		private void WriteDocxRow(XmlTextWriter _wtr, DocxRow _docxRow, DocxPage _page)
		{
			if (_docxRow.DocxCells.Count > 0)
			{
				// Recomputes the cell widths before WriteDocxCell reads them.
				_docxRow.RefreshCellWidth();
				_wtr.WriteStartElement("w:tr");
				_wtr.WriteStartElement("w:trPr");
				_wtr.WriteStartElement("w:trHeight");
				// The cast happens before the multiplication, so the fraction is dropped first.
				// For example, 12.75 points gives 12 × 20 = 240, not 255.
				int pdfRowHeight = (int)_docxRow.RowHeight * 20;
				_wtr.WriteAttributeString("w:val", PalFormatter.IntToStr(pdfRowHeight));
				_wtr.WriteAttributeString("w:hRule", "exact");
				_wtr.WriteEndElement();
				_wtr.WriteEndElement();
				// Shared by reference across the cells of this row, so a horizontally spanning
				// cell can hide the cells it covers.
				int iNextColumnToWrite = 0;
				foreach (Aspose.Cells.Words.Docx.DocxCell _docxCell in _docxRow.DocxCells)
				{
					WriteDocxCell(_wtr, _docxCell, _page, ref iNextColumnToWrite);
				}
				_wtr.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes one side of a cell border, but only when the style marks that side as modified.
		/// Every border is written as a single line of size 4, and the alpha channel is masked off
		/// the colour, so ARGB FF336699 becomes 336699.
		/// </summary>
		private void WriteBorder(XmlTextWriter wtr, Style style, StyleModifyFlag flag, BorderType borderType, string nodeName)
		{
			if (!style.IsModified(flag)) return;
			Border border = style.Borders[borderType];
			wtr.WriteStartElement(nodeName);
			wtr.WriteAttributeString("w:val", "single");
			wtr.WriteAttributeString("w:sz", "4");
			wtr.WriteAttributeString("w:space", "0");
			Color borderColor = border.Color;
			if (!borderColor.IsEmpty)
				wtr.WriteAttributeString("w:color", PalFormatter.IntToStrX6(borderColor.ToArgb() & 0xffffff));
			wtr.WriteEndElement();
		}

		/// <summary>
		/// Writes a w:tc with its width, borders, vertical merge, vertical alignment and shading,
		/// then one paragraph per line of formatted runs.
		/// </summary>
		private void WriteDocxCell(XmlTextWriter _wtr, DocxCell _docxCell, DocxPage _page, ref int iNextColumnToWrite)
		{
			// Skips a cell that lies under the previous cell's horizontal span. For example, a
			// cell at column 2 with span 3 moves the next column to 5, so cells at columns 3 and 4
			// are dropped.
			if (iNextColumnToWrite > _docxCell.ColumnIndex)
			{
				return;
			}
			iNextColumnToWrite = _docxCell.ColumnIndex + _docxCell.ColumnSpan;
			_wtr.WriteStartElement("w:tc");
			_wtr.WriteStartElement("w:tcPr");
			int pdfCellWidth;

			// A spanning cell uses the combined width and a gridSpan. A single cell uses its own
			// width. In both cases the width is truncated to whole points before being scaled to
			// twentieths.
			if (_docxCell.ColumnSpan > 1)
			{
				pdfCellWidth = (int)_docxCell.pdfCellWidth * 20;
				_wtr.WriteStartElement("w:tcW");
				_wtr.WriteAttributeString("w:w", PalFormatter.IntToStr(pdfCellWidth));
				_wtr.WriteAttributeString("w:type", "dxa");
				_wtr.WriteEndElement();
				_wtr.WriteStartElement("w:gridSpan");
				_wtr.WriteAttributeString("w:val", PalFormatter.IntToStr(_docxCell.ColumnSpan));
				_wtr.WriteEndElement();
			}
			else
			{
				pdfCellWidth = (int)_docxCell.CellWidth * 20;
				_wtr.WriteStartElement("w:tcW");
				_wtr.WriteAttributeString("w:w", PalFormatter.IntToStr(pdfCellWidth));
				_wtr.WriteAttributeString("w:type", "dxa");
				_wtr.WriteEndElement();
			}
			if (_docxCell.CellStyle != null && _docxCell.CellStyle.HasBorders)
			{
				_wtr.WriteStartElement("w:tcBorders");
				WriteBorder(_wtr, _docxCell.CellStyle, StyleModifyFlag.TopBorder, BorderType.TopBorder, "w:top");
				WriteBorder(_wtr, _docxCell.CellStyle, StyleModifyFlag.LeftBorder, BorderType.LeftBorder, "w:left");
				WriteBorder(_wtr, _docxCell.CellStyle, StyleModifyFlag.BottomBorder, BorderType.BottomBorder, "w:bottom");
				WriteBorder(_wtr, _docxCell.CellStyle, StyleModifyFlag.RightBorder, BorderType.RightBorder, "w:right");
				_wtr.WriteEndElement();
			}
			// A restart begins a vertical merge and a continue extends it. Continuation cells are
			// the ones marked isForRowMerge.
			if (_docxCell.RowSpan > 1 || _docxCell.isForRowMerge)
			{
				_wtr.WriteStartElement("w:vMerge");
				if (_docxCell.isForRowMerge)
				{
					_wtr.WriteAttributeString("w:val", "continue");
				}
				else
				{
					_wtr.WriteAttributeString("w:val", "restart");
				}
				_wtr.WriteEndElement();
			}
			_wtr.WriteStartElement("w:vAlign");
			_wtr.WriteAttributeString("w:val", DocxUtil.GetVAlignString(_docxCell.VerticalAlignment));
			_wtr.WriteEndElement();
			// Shading is written only when the cell has a background colour.
			if (!_docxCell.backGroundColor.IsEmpty)
			{
				WriteShdInfo(_wtr, _docxCell);
			}
			_wtr.WriteEndElement();

			List<List<DataFormatRun>> paragraph = _docxCell.GetParagraph();
			for (int i = 0; i < paragraph.Count; i++)
			{
				// Only the first paragraph is flagged, so WriteP attaches the cell's shapes just
				// once.
				WriteP(_wtr, _page, iNextColumnToWrite, _docxCell, paragraph[i], i == 0);
			}
			_wtr.WriteEndElement();
		}

		/// <summary>
		/// Writes one w:p with the cell's horizontal alignment, followed by its runs. WriteTextInfo
		/// formats each run.
		/// </summary>
		private void WriteP(XmlTextWriter _wtr, DocxPage _page, int iNextColumnToWrite, DocxCell _docxCell, List<DataFormatRun> runs, bool first)
		{
			_wtr.WriteStartElement("w:p");
			_wtr.WriteStartElement("w:pPr");
			_wtr.WriteStartElement("w:jc");
			_wtr.WriteAttributeString("w:val", DocxUtil.GetHAlignString(_docxCell.HorizontalAlignment));
			_wtr.WriteEndElement();
			_wtr.WriteEndElement();
			// An empty run list still gets a single run, used only to host any shapes anchored to
			// this cell.
			if (runs.Count == 0)
			{
				_wtr.WriteStartElement("w:r");
				WriteShapesToCell(_wtr, _docxCell, _page, iNextColumnToWrite);
				_wtr.WriteEndElement();
			}
			else
			{
				for (int preIndex = 0; preIndex < runs.Count; preIndex++)
				{
					DataFormatRun run = runs[preIndex];
					_wtr.WriteStartElement("w:r");
					_wtr.WriteStartElement("w:rPr");
					WriteTextInfo(_wtr, run.Font);
					_wtr.WriteEndElement();
					// Continuation cells of a vertical merge keep the run formatting but write no
					// text, so the merged content appears only once.
					if (!_docxCell.isForRowMerge)
					{
						_wtr.WriteStartElement("w:t");
						_wtr.WriteString(run.Text);
						_wtr.WriteEndElement();
					}
					// Shapes are anchored through the first run of the first paragraph only, so
					// later runs and paragraphs of the same cell do not repeat them.
					if (first && preIndex == 0)
					{
						WriteShapesToCell(_wtr, _docxCell, _page, iNextColumnToWrite);
					}
					_wtr.WriteEndElement();
				}
			}
			_wtr.WriteEndElement();
		}

		/// <summary>
		/// Fills the cell with its background colour using a clear pattern and an automatic pattern
		/// colour.
		/// </summary>
		private void WriteShdInfo(XmlTextWriter _wtr, DocxCell _docxCell)
		{
			_wtr.WriteStartElement("w:shd");
			_wtr.WriteAttributeString("w:val", "clear");
			_wtr.WriteAttributeString("w:color", "auto");
			string colorStr = OpenXMLUtil.SysColorToRGBHexStr(_docxCell.backGroundColor);
			_wtr.WriteAttributeString("w:fill", colorStr);
			_wtr.WriteEndElement();
		}

		/// <summary>
		/// Writes run properties. Font sizes are in half-points, so size 10 becomes 20. Only the
		/// ASCII font slot is set. The colour is written only when it was modified, with alpha
		/// masked off.
		/// </summary>
		private void WriteTextInfo(XmlTextWriter _wtr, Font _font)
		{
			_wtr.WriteStartElement("w:rFonts");
			_wtr.WriteAttributeString("w:ascii", _font.Name);
			_wtr.WriteEndElement();
			_wtr.WriteStartElement("w:sz");
			int fontSize2 = _font.Size * 2;
			_wtr.WriteAttributeString("w:val", PalFormatter.IntToStr(fontSize2));
			_wtr.WriteEndElement();
			if (_font.IsBold)
			{
				_wtr.WriteStartElement("w:b");
				_wtr.WriteAttributeString("w:val", "on");
				_wtr.WriteEndElement();
			}
			if (_font.IsItalic)
			{
				_wtr.WriteStartElement("w:i");
				_wtr.WriteAttributeString("w:val", "on");
				_wtr.WriteEndElement();
			}
			if (_font.Underline != FontUnderlineType.None)
			{
				_wtr.WriteStartElement("w:u");
				_wtr.WriteAttributeString("w:val", DocxUtil.GetUnderlineString(_font.Underline));
				_wtr.WriteEndElement();
			}
			if (_font.IsColorModified)
			{
				_wtr.WriteStartElement("w:color");
				_wtr.WriteAttributeString("w:val", PalFormatter.IntToStrX6(_font.Color.ToArgb() & 0xffffff));
				_wtr.WriteEndElement();
			}
		}

		internal void InitChartAttach(Chart Chart, string globalIdx)
		{
			AbstractEntryWriter writer = null;
		}

		/// <summary>
		/// Exports an editable chart as native parts. It writes the chart XML, optional style and
		/// colour parts, the chart's relationships, and an embedded xlsx, then advances _chartId
		/// and _xlsxId for the next chart.
		/// </summary>
		private void WriteChart(DocxShape shapeInfo, DataExpDrawing drawingData)
		{
			var chart = ((ChartShape)shapeInfo.Shape).Chart;
			// This choice decides both the relationship type and the content type used for the
			// chart part.
			bool isChartEx2014 = ExpChartEx.IsChartEx2014(chart, chart.Type);
			var expChart = new DataExpChart(drawingData.ExpWorksheetData, chart, false);
			var xmlName = "charts/chart" + PalFormatter.IntToStr(_chartId) + ".xml";
			var xlsName = "Microsoft_Excel_Worksheet" + PalFormatter.IntToStr(_xlsxId) + ".xlsx";
			// The relationship id is stored on the shape, and WriteAShape later places it in the
			// graphic frame.
			var rel = _documentRelList.Add(isChartEx2014 ? "http://schemas.microsoft.com/office/2014/relationships/chartEx" : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart", "charts/chart" + _chartId + ".xml");
			shapeInfo.relId = rel.Id;
			AddOverride("/word/" + xmlName, isChartEx2014
				? "application/vnd.ms-office.chartex+xml" : "application/vnd.openxmlformats-officedocument.drawingml.chart+xml");
			// Style and colour streams are copied into the package unchanged, and each gets a
			// relationship from the chart part.
			if (chart.ChartStyleDataStream != null)
			{
				var rel2 = expChart.RelList.Add("http://schemas.microsoft.com/office/2011/relationships/chartStyle", "style" + PalFormatter.IntToStr(_chartId) + ".xml");
				AddOverride("/word/charts/style" + PalFormatter.IntToStr(_chartId) + ".xml", "application/vnd.ms-office.chartstyle+xml");
				var chartStyleEntryWriter = new BinaryEntryWriter(chart.ChartStyleDataStream);
				chartStyleEntryWriter.EntryName = "word/charts/style" + PalFormatter.IntToStr(_chartId) + ".xml";
				chartStyleEntryWriter.Write(_ZipOutputStream);
			}
			if (chart.ChartColorStyleStream != null)
			{
				var rel2 = expChart.RelList.Add("http://schemas.microsoft.com/office/2011/relationships/chartColorStyle", "colors" + PalFormatter.IntToStr(_chartId) + ".xml");
				AddOverride("/word/charts/colors" + PalFormatter.IntToStr(_chartId) + ".xml", "application/vnd.ms-office.chartcolorstyle+xml");
				var chartColorEntryWriter = new BinaryEntryWriter(chart.ChartColorStyleStream);
				chartColorEntryWriter.EntryName = "word/charts/colors" + PalFormatter.IntToStr(_chartId) + ".xml";
				chartColorEntryWriter.Write(_ZipOutputStream);
			}

			// A fresh workbook is attached to the chart export. It is saved only after the chart
			// writer has run, so whatever the writer puts into it is included in the embedded
			// file.
			var wb = new Workbook();
			AbstractEntryWriter writer;
			if (isChartEx2014)
			{
				writer = new ExpDocChartEx(wb, expChart);
			}
			else
			{
				writer = new ExpDocChart(wb, expChart);
			}

			// The target path is relative to the charts folder and points into word/embeddings.
			var rel1 = expChart.RelList.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/package", "../embeddings/" + xlsName);
			expChart.XlsxRid = rel1.Id;
			expChart.XlsxWorkbook = wb;


			writer.EntryName = "word/" + xmlName;
			writer.Write(_ZipOutputStream);
			// The chart's relationships are written after the chart itself, so they contain every
			// entry added to expChart.RelList up to this point.
			writer = new RelEntryWriter(expChart.RelList);

			writer.EntryName = "word/charts/_rels/chart" + PalFormatter.IntToStr(_chartId) + ".xml.rels";
			writer.Write(_ZipOutputStream);


			using (var mem = new MemoryStream())
			{
				AddDefault("xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
				wb.Save(mem, SaveFormat.Xlsx);
				// GetBuffer is paired with Length, so only the bytes actually written are stored,
				// not the buffer's spare capacity.
				mem.Seek(0, SeekOrigin.Begin);
				BinaryEntryWriter.Write(_ZipOutputStream, "word/embeddings/" + xlsName, mem.GetBuffer(), 0, (int)mem.Length);
			}
			_xlsxId++;
			_chartId++;
		}

        /// <summary>
        /// Assigns the next drawing id to a shape found on a rendered page and writes its data. If
        /// editable shapes are enabled, a chart is exported through WriteChart. Any other shape is
        /// written as PNG media. Its EMU size is then stored in _whMap under that id.
        /// </summary>
        private void WriteEmbeddedShapeDataToDocx(DocxShape shapeInfo, DataExpDrawing drawingData)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				string drawingId = PalFormatter.IntToStr(_drawingId);
				shapeInfo.drawingId = drawingId;
				// True means the shape is written as a picture. Only the chart case clears it.
				bool flag2 = true;
                int width, height;
                if (this._saveOptions._editableShapes && shapeInfo.Shape != null)
				{
                    switch (shapeInfo.Shape.MsoDrawingType)
					{
						case MsoDrawingType.Chart:
							flag2 = false;
							// The drawing-shape data is kept on the shape so WriteAShape can write
							// it later with the chart's relationship id.
							shapeInfo._expShape = new DataExpDrawingShape(drawingData, shapeInfo.Shape, shapeInfo.Shape.IsVMLShape);
							this.WriteChart(shapeInfo, drawingData);
							break;
					}
				}
                if (flag2)
                {
                    // A live shape is rendered to PNG. Without a shape object, the bytes already
                    // held in ImageData are stored under a .png name as they are.
                    if (shapeInfo.Shape != null)
                    {
                        shapeInfo.Shape.ToImage(memoryStream, Aspose.Cells.Drawing.ImageType.Png);
                        memoryStream.Seek(0L, SeekOrigin.Begin);
                        string entryName = "Image" + PalFormatter.IntToStr(_imageId) + ".png";
                        _imageId++;
                        BinaryEntryWriter.Write(_ZipOutputStream, "word/media/" + entryName, memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                        RelEntry item = _documentRelList.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", "media/" + entryName);
                        shapeInfo.relId = item.Id;
                    }
                    else
                    {
                        string entryName = "Image" + PalFormatter.IntToStr(_imageId) + ".png";
                        _imageId++;
                        BinaryEntryWriter.Write(_ZipOutputStream, "word/media/" + entryName, shapeInfo.ImageData, 0, shapeInfo.ImageData.Length);
                        RelEntry item = _documentRelList.Add("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", "media/" + entryName);
                        shapeInfo.relId = item.Id;
                    }
                   
                }
                width = shapeInfo.width;
                height = shapeInfo.height;
                // Stored as "widthEmu_heightEmu". WriteShapesToCell splits this value back on the
                // underscore.
                _whMap.Add(drawingId, PalFormatter.IntToStr(UnitHelper.PixelsToEmu(width)) + "_" + PalFormatter.IntToStr(UnitHelper.PixelsToEmu(height)));
                _rIdCount++;
                _drawingId++;
            }
		}

		/// <summary>
		/// Anchors every shape whose row and column match this cell as a floating drawing. It is
		/// placed at the shape's point offsets from the inside margin and does not wrap text. The
		/// last parameter is not read.
		/// </summary>
		private void WriteShapesToCell(XmlTextWriter _wtr, DocxCell _docxCell, DocxPage _page, int _iNextColumnToWrite)
		{
			foreach (DocxShape shapeInfo in _page.DocxImages)
			{
				if (shapeInfo.rowPos == _docxCell.RowIndex && shapeInfo.columnPos == _docxCell.ColumnIndex)
				{
					string shapeId = shapeInfo.drawingId;
					String pict = (string)_whMap[shapeId];
					// Shapes without a recorded size were never issued a drawing, so they are not
					// written.
					if (pict == null) continue;
					string[] szStr = pict.Split('_');
					string width = szStr[0];
					string height = szStr[1];
					_wtr.WriteStartElement("w:drawing");
					_wtr.WriteStartElement("wp:anchor");
					_wtr.WriteAttributeString("distT", "0");
					_wtr.WriteAttributeString("distB", "0");
					_wtr.WriteAttributeString("distL", "0");
					_wtr.WriteAttributeString("distR", "0");
					_wtr.WriteAttributeString("simplePos", "0");
					// The z-order is derived from the shape index. For example, index 0 gives 50
					// and index 3 gives 65, so later shapes stack above earlier ones.
					int _zOrderIndex = (shapeInfo.index + 10) * 5;
					_wtr.WriteAttributeString("relativeHeight", PalFormatter.IntToStr(_zOrderIndex));
					_wtr.WriteAttributeString("behindDoc", "0");
					_wtr.WriteAttributeString("locked", "0");
					_wtr.WriteAttributeString("layoutInCell", "1");
					_wtr.WriteAttributeString("allowOverlap", "1");
					_wtr.WriteStartElement("wp:simplePos");
					_wtr.WriteAttributeString("x", "0");
					_wtr.WriteAttributeString("y", "0");
					_wtr.WriteEndElement();

					// The offsets are stored in points and converted to EMU for wp:posOffset.
					int column = UnitHelper.PtToEmu(shapeInfo.xOffset);
					_wtr.WriteStartElement("wp:positionH");
					_wtr.WriteAttributeString("relativeFrom", "insideMargin");
					_wtr.WriteRaw("<wp:posOffset>" + PalFormatter.IntToStr(column) + "</wp:posOffset>");
					_wtr.WriteEndElement();

					int topMargin = UnitHelper.PtToEmu(shapeInfo.yOffset);
					_wtr.WriteStartElement("wp:positionV");
					_wtr.WriteAttributeString("relativeFrom", "insideMargin");
					_wtr.WriteRaw("<wp:posOffset>" + PalFormatter.IntToStr(topMargin) + "</wp:posOffset>");
					_wtr.WriteEndElement();

					_wtr.WriteStartElement("wp:extent");
					_wtr.WriteAttributeString("cx", width);
					_wtr.WriteAttributeString("cy", height);
					_wtr.WriteEndElement();
					_wtr.WriteRaw("<wp:effectExtent l=\"0\" t=\"0\" r=\"0\" b=\"0\"/>");
					_wtr.WriteRaw("<wp:wrapNone/>");
					_wtr.WriteStartElement("wp:docPr");
					_wtr.WriteAttributeString("id", shapeId);
					_wtr.WriteAttributeString("name", "Image" + shapeId);
					_wtr.WriteEndElement();
					_wtr.WriteRaw("<wp:cNvGraphicFramePr><a:graphicFrameLocks xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" noChangeAspect=\"1\"/></wp:cNvGraphicFramePr>");
					WriteAShape(_wtr, shapeInfo, shapeId, width, height);
					_wtr.WriteEndElement();
					_wtr.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Writes the graphic inside an anchored drawing. An editable chart is written through
		/// ExpOneDrawingShape using the chart relationship, and this needs _expShape, which
		/// WriteEmbeddedShapeDataToDocx set earlier. Any other shape gets a stretched picture that
		/// refers to its image relationship.
		/// </summary>
		private void WriteAShape(XmlTextWriter _wtr, DocxShape shapeInfo, string drawingId, string w, string h)
		{
			var flag = false;
            if (this._saveOptions._editableShapes && shapeInfo.Shape != null)
			{
                switch (shapeInfo.Shape.MsoDrawingType)
				{
					case MsoDrawingType.Chart:
						DataExpDrawingShape dataExpDrawingShape = shapeInfo._expShape;
						dataExpDrawingShape.Rid = shapeInfo.relId;
                        ExpOneDrawingShape expOneDrawingShape = new ExpOneDrawingShape(dataExpDrawingShape, false);
						expOneDrawingShape.Write(_wtr);
						flag = true;
						break;
				}
			}
			if (flag) return;
			_wtr.WriteStartElement("a:graphic");
			_wtr.WriteAttributeString("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			_wtr.WriteStartElement("a:graphicData");
			_wtr.WriteAttributeString("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
			_wtr.WriteStartElement("pic:pic");
			_wtr.WriteAttributeString("xmlns:pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
			StringBuilder desSb = new StringBuilder();
			desSb.Append("<pic:nvPicPr><pic:cNvPr id=\"").Append(drawingId).Append("\" name=\"").Append("Image ").Append(drawingId).Append("\"/>"
			).Append("<pic:cNvPicPr/></pic:nvPicPr>");
			_wtr.WriteRaw(desSb.ToString());
			desSb = new StringBuilder();
			desSb.Append("<pic:blipFill><a:blip r:embed=\"").Append(shapeInfo.relId).Append("\"/>"
			).Append("<a:stretch><a:fillRect/></a:stretch></pic:blipFill>");
			_wtr.WriteRaw(desSb.ToString());
			desSb = new StringBuilder();
			desSb.Append("<pic:spPr>").Append("<a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"").Append(w);
			desSb.Append("\" cy=\"").Append(h).Append("\"/></a:xfrm>").Append("<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr>");
			_wtr.WriteRaw(desSb.ToString());
			// These close pic:pic, a:graphicData and a:graphic.
			_wtr.WriteEndElement();
			_wtr.WriteEndElement();
			_wtr.WriteEndElement();
		}

		/// <summary>
		/// Picture-mode handler for one rendered page. It stores the bytes as
		/// word/media/Image{id}.emf and adds relationship rId(_rIdCount+1) for it. For example,
		/// with _rIdCount at 5 and _drawingId at 1, it writes Image1.emf with rId6 and advances
		/// both counters.
		/// </summary>
		internal override void WritePage(MemoryStream ms, int width, int height)
		{
			string _drawingId_Str = PalFormatter.IntToStr(_drawingId);
			string id = "rId" + PalFormatter.IntToStr(_rIdCount + 1);
			_drawingId++;
			string scrKey = "Image" + _drawingId_Str + ".emf";
			BinaryEntryWriter.Write(_ZipOutputStream, "word/media/" + scrKey, ms.GetBuffer(), 0, (int)ms.Length);
			_documentRelList.Add(id, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", "media/" + scrKey);
			_rIdCount++;
			// The EMU size is keyed by the drawing id taken before the increment, which is the id
			// WriteDocument looks up for this picture.
			_whMap.Add(_drawingId_Str, UnitHelper.PixelsToEmu(width) + "_" + UnitHelper.PixelsToEmu(height));
		}

		/// <summary>
		/// Registers content types by file extension, then copies the fixed template parts from the
		/// embedded resource package under relationship ids rId1 to rId5. Each copy raises
		/// _rIdCount.
		/// </summary>
		internal override void WriteKeep()
		{
			DataContentType dctype = null;
			dctype = new DataContentType(true, null, "image/jpeg", "jpeg");
			ContentTypeList.Add(dctype);
			dctype = new DataContentType(true, null, "image/emf", "emf");
			ContentTypeList.Add(dctype);
			dctype = new DataContentType(true, null, "image/png", "png");
			ContentTypeList.Add(dctype);
			dctype = new DataContentType(true, null, "application/vnd.openxmlformats-package.relationships+xml", "rels");
			ContentTypeList.Add(dctype);
			dctype = new DataContentType(true, null, "application/xml", "xml");
			ContentTypeList.Add(dctype);
			Stream scrms = PalResourceUtil.GetCanSeekStream("Aspose.Cells.dx");
			_templateZipFile = ZipFile.Read(scrms);
			CopyFile("word/styles.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml", "rId1", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles", "styles.xml");
			CopyFile("word/settings.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml", "rId2", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings", "settings.xml");
			CopyFile("word/webSettings.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.webSettings+xml", "rId3", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/webSettings", "webSettings.xml");
			CopyFile("word/theme/theme1.xml", "application/vnd.openxmlformats-officedocument.theme+xml", "rId4", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme", "theme/theme1.xml");
			CopyFile("word/fontTable.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml", "rId5", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/fontTable", "fontTable.xml");
		}

		/// <summary>
		/// Copies one entry from the template package unchanged, registers its content-type
		/// override, adds its relationship from document.xml with the given id, and counts that id.
		/// </summary>
		internal void CopyFile(string p, string contentType, string relId, string relType, string relName)
		{
			Abstract07Writer.DoCopy(_templateZipFile, _ZipOutputStream, p, p, false);
			DataContentType dctype = new DataContentType(false, "/" + p, contentType, null);
			ContentTypeList.Add(dctype);
			_documentRelList.Add(relId, relType, relName);
			_rIdCount++;
		}

		#region HeaderFooter
		/// <summary>
		/// Writes header parts, then footer parts, numbering each kind separately in the order
		/// even, default, first. For example, if only a default header and a first-page footer
		/// exist, they become header1.xml and footer1.xml. Their relationship ids come from
		/// SetHeaderFooter, not from these numbers.
		/// </summary>
		private void WriteHeadFoot()
		{
			if (_HeaderFooter == null) return;
			int targetNum = 0;
			//header
			if (IsValidHeaderFooter(_HeaderFooter.eHeader))
			{
				targetNum++;
				WriteOneHeader(_HeaderFooter.eHeader, targetNum);
			}
			if (IsValidHeaderFooter(_HeaderFooter.Header))
			{
				targetNum++;
				WriteOneHeader(_HeaderFooter.Header, targetNum);
			}
			if (IsValidHeaderFooter(_HeaderFooter.fHeader))
			{
				targetNum++;
				WriteOneHeader(_HeaderFooter.fHeader, targetNum);
			}
			//footer
			targetNum = 0;
			if (IsValidHeaderFooter(_HeaderFooter.eFooter))
			{
				targetNum++;
				WriteOneFooter(_HeaderFooter.eFooter, targetNum);
			}
			if (IsValidHeaderFooter(_HeaderFooter.Footer))
			{
				targetNum++;
				WriteOneFooter(_HeaderFooter.Footer, targetNum);
			}
			if (IsValidHeaderFooter(_HeaderFooter.fFooter))
			{
				targetNum++;
				WriteOneFooter(_HeaderFooter.fFooter, targetNum);
			}
		}

		/// <summary>
		/// A header or footer counts as present exactly when it is non-null.
		/// </summary>
		private bool IsValidHeaderFooter(OneHeaderFooter _oneHeaderFooter)
		{
			bool isValid = false;
			if (_oneHeaderFooter != null)
			{
				isValid = true;
			}
			return isValid;
		}

		/// <summary>
		/// Records the file number on the header, writes the part, and registers its content type
		/// and a document relationship using the number assigned in SetHeaderFooter.
		/// </summary>
		private void WriteOneHeader(OneHeaderFooter _oneHeaderFooter, int _targetNum)
		{
			_oneHeaderFooter.targetNum = _targetNum;
			string entryName = "header" + PalFormatter.IntToStr(_targetNum) + ".xml";
			WriteHeaderTarget(entryName, _oneHeaderFooter);
			DataContentType dct = new DataContentType(false, "/word/"
				+ entryName, "application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml", null);
			ContentTypeList.Add(dct);
			_documentRelList.Add("rId" + PalFormatter.IntToStr(_oneHeaderFooter.rId), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/header", entryName);
		}

		private void WriteOneFooter(OneHeaderFooter _oneHeaderFooter, int _targetNum)
		{
			_oneHeaderFooter.targetNum = _targetNum;
			string entryName = "footer" + PalFormatter.IntToStr(_targetNum) + ".xml";
			WriteFooterTarget(entryName, _oneHeaderFooter);
			DataContentType dct = new DataContentType(false, "/word/"
				+ entryName, "application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml", null);
			ContentTypeList.Add(dct);
			_documentRelList.Add("rId" + PalFormatter.IntToStr(_oneHeaderFooter.rId), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer", entryName);
		}

		/// <summary>
		/// Each header part holds one paragraph in the Header style. WriteContent appends its raw
		/// runs into that still-open paragraph.
		/// </summary>
		private void WriteHeaderTarget(string name, OneHeaderFooter _oneHeaderFooter)
		{
			XmlTextWriter wtr = PalXmlStreamUtil.CreateXmlWriter("word/" + name, _ZipOutputStream, true);
			wtr.WriteRaw("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
			wtr.WriteStartElement("w:hdr");
			WriteDefaultIns(wtr);
			wtr.WriteStartElement("w:p");
			wtr.WriteStartElement("w:pPr");
			wtr.WriteRaw("<w:pStyle w:val=\"Header\"/>");
			wtr.WriteEndElement();
			WriteContent(wtr, _oneHeaderFooter);
			wtr.WriteEndElement();
			wtr.WriteEndElement();
			wtr.Flush();
		}

		/// <summary>
		/// Same structure as the header part, but with a w:ftr root and the Footer paragraph style.
		/// </summary>
		private void WriteFooterTarget(string name, OneHeaderFooter _oneHeaderFooter)
		{
			XmlTextWriter wtr = PalXmlStreamUtil.CreateXmlWriter("word/" + name, _ZipOutputStream, true);
			wtr.WriteRaw("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
			wtr.WriteStartElement("w:ftr");
			WriteDefaultIns(wtr);
			wtr.WriteStartElement("w:p");
			wtr.WriteStartElement("w:pPr");
			wtr.WriteRaw("<w:pStyle w:val=\"Footer\"/>");
			wtr.WriteEndElement();
			WriteContent(wtr, _oneHeaderFooter);
			wtr.WriteEndElement();
			wtr.WriteEndElement();
			wtr.Flush();
		}

		/// <summary>
		/// Each script string becomes the runs for one section, with its position as the index. A
		/// null script array leaves an empty paragraph.
		/// </summary>
		private void WriteContent(XmlTextWriter wtr, OneHeaderFooter _oneHeaderFooter)
		{
			string[] hfScripts = _oneHeaderFooter.scripts;
			if (hfScripts == null) return;
			for (int i = 0; i < hfScripts.Length; i++)
			{
				string scripts = ToHeaderFooterScript(hfScripts[i], _oneHeaderFooter.sheet, i);
				wtr.WriteRaw(scripts);
			}
		}

		/// <summary>
		/// Turns one section's commands into raw run XML. Section 1 starts with a centre tab and
		/// section 2 with a right tab. Text and current-page commands are written, and any other
		/// command type is skipped. Returns null when there are no commands.
		/// </summary>
		private string ToHeaderFooterScript(string scripts, Worksheet sheet, int index)
		{
			HeaderFooterCommand[] cmds = sheet.InnerPageSetup.GetCommands(scripts);
			if (cmds == null || cmds.Length == 0)
			{
				return null;
			}
			StringBuilder sb = new StringBuilder();
			switch (index)
			{
				case 0://left ,default, do not have tab
					break;
				case 1://center
					sb.Append("<w:r>");
					sb.Append("<w:ptab w:relativeTo=\"margin\" w:alignment=\"center\" w:leader=\"none\"/>");
					sb.Append("</w:r>");
					break;
				case 2://right
					sb.Append("<w:r>");
					sb.Append("<w:ptab w:relativeTo=\"margin\" w:alignment=\"right\" w:leader=\"none\"/>");
					sb.Append("</w:r>");
					break;
			}
			string lineBreakFlag = "";
			foreach (HeaderFooterCommand cmd in cmds)
			{
				switch (cmd.Type)
				{
					case HeaderFooterCommandType.Text:
						// A line break is not written as a run. It is held and prefixed to the
						// next text. For example, the commands "A", "\n", "B" produce runs "A" and
						// "\nB".
						if (cmd.Text.Equals("\n") || cmd.Text.Equals("\r\n"))
						{
							lineBreakFlag = cmd.Text;
							continue;
						}
						sb.Append("<w:r>");
						AppendForFont(cmd.m_Font, sb);
						lineBreakFlag = AppendForText(cmd.Text, lineBreakFlag, sb);
						sb.Append("</w:r>");
						break;
					case HeaderFooterCommandType.CurrentPage:
						// A pending break is flushed in its own run, so it is not placed inside
						// the page field.
						if (lineBreakFlag != "")
						{
							sb.Append("<w:r>");
							AppendForFont(cmd.m_Font, sb);
							lineBreakFlag = AppendForText("", lineBreakFlag, sb);
							sb.Append("</w:r>");
						}
						// A simple PAGE field whose cached result is 1. Word recomputes the real
						// page number.
						sb.Append("<w:fldSimple w:instr=\" PAGE \">");
						sb.Append("<w:r>");
						AppendForFont(cmd.m_Font, sb);
						lineBreakFlag = AppendForText("1", lineBreakFlag, sb);
						sb.Append("</w:r>");
						sb.Append("</w:fldSimple>");
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Escapes the text for XML with any pending break placed in front, and returns an empty
		/// flag so the caller clears it.
		/// </summary>
		private string AppendForText(string text, string lineBreakFlag, StringBuilder sb)
		{
			string nText = text;
			if (lineBreakFlag != "")
			{
				nText = lineBreakFlag + nText;
			}
			sb.Append("<w:t>" + System.Security.SecurityElement.Escape(nText) + "</w:t>");
			return "";
		}

		/// <summary>
		/// Writes run properties only when a font is given. The name "-" or an empty name is left
		/// out. Sizes are doubled into half-points, for example 11 becomes 22. Bold and italic are
		/// set for both normal and complex scripts.
		/// </summary>
		private void AppendForFont(Font font, StringBuilder sb)
		{
			if (font != null)
			{
				sb.Append("<w:rPr>");
				string name = font.Name;
				if (!String.IsNullOrEmpty(name) && !name.Equals("-"))
				{
					name = System.Security.SecurityElement.Escape(name);
					sb.Append("<w:rFonts w:ascii=\"" + name
							+ "\" w:hAnsi=\"" + name + "\" w:cs=\"" + name + "\"/>");
				}
				int size = font.Size;
				if (size > 0)
				{
					sb.Append("<w:sz w:val=\"" + PalFormatter.IntToStr(size * 2) + "\"/>");
					sb.Append("<w:szCs w:val=\"" + PalFormatter.IntToStr(size * 2) + "\"/>");
				}
				if (font.IsBold)
				{
					sb.Append("<w:b/>");
					sb.Append("<w:bCs/>");
				}
				if (font.IsItalic)
				{
					sb.Append("<w:i/>");
					sb.Append("<w:iCs/>");
				}
				if (font.Underline != FontUnderlineType.None)
				{
					sb.Append("<w:u w:val=\"" + HTMLImpConstants.GetUnderLine(font.Underline) + "\"/>");
				}
				sb.Append("</w:rPr>");
			}
		}

		/// <summary>
		/// Adds header and footer references inside a sectPr. Each r:id matches the relationship
		/// written in WriteOneHeader or WriteOneFooter for the same item.
		/// </summary>
		private void WriteHeaderFooterReference(XmlTextWriter wtr)
		{
			if (_HeaderFooter == null) return;
			if (IsValidHeaderFooter(_HeaderFooter.eHeader))
			{
				wtr.WriteRaw("<w:headerReference w:type=\"even\" r:id=\"rId" + PalFormatter.IntToStr(_HeaderFooter.eHeader.rId) + "\"/>");
			}
			if (IsValidHeaderFooter(_HeaderFooter.Header))
			{
				wtr.WriteRaw("<w:headerReference w:type=\"default\" r:id=\"rId" + PalFormatter.IntToStr(_HeaderFooter.Header.rId) + "\"/>");
			}
			if (IsValidHeaderFooter(_HeaderFooter.fHeader))
			{
				wtr.WriteRaw("<w:headerReference w:type=\"first\" r:id=\"rId" + PalFormatter.IntToStr(_HeaderFooter.fHeader.rId) + "\"/>");
			}

			if (IsValidHeaderFooter(_HeaderFooter.eFooter))
			{
				wtr.WriteRaw("<w:footerReference w:type=\"even\" r:id=\"rId" + PalFormatter.IntToStr(_HeaderFooter.eFooter.rId) + "\"/>");
			}
			if (IsValidHeaderFooter(_HeaderFooter.Footer))
			{
				wtr.WriteRaw("<w:footerReference w:type=\"default\" r:id=\"rId" + PalFormatter.IntToStr(_HeaderFooter.Footer.rId) + "\"/>");
			}
			if (IsValidHeaderFooter(_HeaderFooter.fFooter))
			{
				wtr.WriteRaw("<w:footerReference w:type=\"first\" r:id=\"rId" + PalFormatter.IntToStr(_HeaderFooter.fFooter.rId) + "\"/>");
			}
		}
		#endregion
	}
}
