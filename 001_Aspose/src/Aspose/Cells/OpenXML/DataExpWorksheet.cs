/*
 * Gathers everything one sheet needs besides its own XML while it is saved as an Open XML package,
 * in either its XML form or its binary form with the ".bin" default extension. For each feature
 * the sheet has, it registers entry writers, content types and overrides with the shared
 * DataExpWhole. It also adds a relationship to this sheet's RelList and keeps the returned ids in
 * fields such as BgPictureRId, VmlRelId, HFVmlRelId and the per-item records for later use.
 * File-number counters live on ExpData, so part names stay unique across all sheets of the
 * package. Dispose restores the cell accessors and drops every reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Helper;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Per-sheet export state; only the four-argument constructor runs the Init steps that fill it.
	/// </summary>
	internal class DataExpWorksheet : IDisposable
	{
		[CXXRawPointerMember]
		internal Worksheet Worksheet;

		[CXXRawPointerMember]
		internal Workbook Workbook;

		internal string RId = null;

		/// <summary>
		/// Used to number this sheet's comments and threaded comments parts.
		/// </summary>
		internal int SheetsElmIdx;

		internal int SheetFileId;

		[CXXRawPointerMember]
		internal DataExpWhole ExpData;

		/// <summary>
		/// Stays null when the sheet has no hyperlinks; otherwise holds one DataExpHyperlink per
		/// hyperlink, in the same order.
		/// </summary>
		internal ArrayList HrefInfoList;

		/// <summary>
		/// Created only by the four-argument constructor, and both AddToRelList overloads write
		/// into it, so they need that constructor to have run.
		/// </summary>
		internal RelHashMap RelList;

		/// <summary>
		/// Starts as an empty instance. InitHFVmlDrawingRelList replaces it, and sets it to null
		/// when no header/footer image relationship is made.
		/// </summary>
		internal DataExpVMLDrawing HFVmlDrawingInfo = new DataExpVMLDrawing();

		[CXXRawPointerMember]
		internal DataExpDrawing DrawingInfo = null;

		/// <summary>
		/// Non-null only when the sheet has shapes and the built VML info reports HasVml.
		/// </summary>
		internal DataExpVMLDrawing VmlDrawingInfo = null;

		internal ArrayList OleObjDataList = new ArrayList();

		/// <summary>
		/// Holds form controls and ActiveX controls that got their own parts; shapes sharing one
		/// kept control appear once.
		/// </summary>
		internal List<DataExpControl> ControlList = new List<DataExpControl>();

		internal ArrayList CustPropertyList = new ArrayList();

		/// <summary>
		/// Receives a DataListObject for each table given a new table part by InitTables.
		/// </summary>
		internal ArrayList Tables = new ArrayList();

		internal string BgPictureRId;

		internal string PrinterSettingsRId;

		internal Hashtable AlternateVmlShapes = new Hashtable();

		/// <summary>
		/// Copied from Worksheet.HasShapes in the four-argument constructor; Dispose uses it to
		/// decide whether the column width and row height accessors must be recovered.
		/// </summary>
		internal bool cacheHW = false;

		/// <summary>
		/// Next number for a query table part; starts at 1 and is replaced by each AddEntry result.
		/// </summary>
		internal int QueryTableId = 1;

		internal string HFVmlRelId = null;

		internal string VmlRelId = null;

		/// <summary>
		/// Created lazily, only when some comment carries threaded comments.
		/// </summary>
		internal List<ThreadedComment> ThreadedComments;

		/// <summary>
		/// Maps a slicer Uri to its sheet relationship, so each Uri produces one slicer part.
		/// </summary>
		internal Hashtable SlicerMap;

		/// <summary>
		/// Maps a timeline Uri to its sheet relationship, so each Uri produces one timeline part.
		/// </summary>
		internal Hashtable TimelineMap;

		/// <summary>
		/// The column style accessor is always recovered, but width and height accessors only when
		/// cacheHW was set. After the fields are nulled, the object cannot be used again.
		/// </summary>
		public void Dispose()
		{
			Worksheet.Cells.RecoverColumnStyleAccessor();
			if (cacheHW)
			{
				Worksheet.Cells.RecoverColumnWidthAccessor();
				Worksheet.Cells.Rows.RecoverRowHeightAccessor();
			}
			AlternateVmlShapes = null;
			CustPropertyList = null;
			ExpData = null;
			HrefInfoList = null;
			RelList = null;
			SlicerMap = null;
			TimelineMap = null;
			Tables = null;
			Workbook = null;
			Worksheet = null;
			DrawingInfo = null;
			HFVmlDrawingInfo = null;
			VmlDrawingInfo = null;
			ControlList = null;
			OleObjDataList = null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Stores only the references; RelList stays null and no part is registered.
		/// </summary>
		internal DataExpWorksheet(DataExpWhole expData, Worksheet worksheet)
		{
			ExpData = expData;
			Workbook = expData.Workbook;
			Worksheet = worksheet;
		}

		internal DataExpWorksheet(DataExpWhole expData, Worksheet worksheet, int sheetsElmIdx, int sheetFileId)
		{
			// Recorded before anything else so Dispose can later recover the width and height
			// accessors.
			cacheHW = worksheet.HasShapes;
			ExpData = expData;
			Workbook = expData.Workbook;
			Worksheet = worksheet;
			// Binary mode is detected purely from the package's default extension.
			bool isBinary = ExpData._defaultExtention == ".bin";
			SheetsElmIdx = sheetsElmIdx;
			SheetFileId = sheetFileId;
			RelList = new RelHashMap();
			InitHrefInfoList();
			InitComments();
			InitActiveX();
			InitQueryTable(Worksheet.m_QueryTables);
			InitTables(isBinary);
			InitTableSingleCells();
			// Macro and dialog sheet types get no drawing part; every other type builds
			// DrawingInfo.
			switch (Worksheet.Type)
			{
			case SheetType.VB:
			case SheetType.BIFF4Macro:
			case SheetType.InternationalMacro:
			case SheetType.Dialog:
				break;
			default:
				InitDrawingInfo();
				break;
			}
			InitVmlDrawing();
			InitHFVmlDrawingRelList();
			InitBgPicture();
			InitprinterSettings(isBinary);
			// Custom properties are only exported for ordinary worksheets.
			if (Worksheet.Type == SheetType.Worksheet)
			{
				InitCustPropertyList();
			}
			AddPivotRelInfo();
			AddPivotSlicerRelInfo();
			AddPivotTimelineRelInfo();
		}

		/// <summary>
		/// Does nothing when ExpData.IsConverted is set or the collection is null or empty.
		/// </summary>
		internal void InitQueryTable(QueryTableCollection qs)
		{
			if (ExpData.IsConverted)
			{
				return;
			}
			if (qs != null && qs.Count != 0)
			{
				int i = 0;
				while (i < qs.Count)
				{
					QueryTable qt = qs[i];
					// Query tables owned by a ListObject are skipped here; InitTables exports them
					// through ExpData.InitQueryTable into the table's own relationship file.
					if (qt._Parent is Aspose.Cells.Tables.ListObject)
					{
						i++;
						continue;
					}
					AbstractEntryWriter entryWriter = null;
					if (ExpData._isXml)
					{
						entryWriter = new ExpQueryTable(ExpData, qs[i]);
					}
					else
					{
						entryWriter = new Aspose.Cells.OpenXLSB.XlsbQueryTableWriter(qs[i]);
					}
					// The returned value is kept as the index for the next query table, so
					// numbering continues inside this loop.
					QueryTableId = ExpData.AddEntry("xl/queryTables/queryTable", ExpData._defaultExtention, QueryTableId, entryWriter);
					ExpData.AddOverride(entryWriter.ContentPartName, ExpData._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.queryTable+xml" : "application/vnd.ms-excel.queryTable");
					AddToRelList(ExpData.RelHelper.QueryTable, "../queryTables/" + entryWriter.FileName);
					i++;
				}
			}
		}

		/// <summary>
		/// Only tables whose Read is null or empty get a new part. For example, if
		/// GetAndIncreaseTableFnIndex returns 3 and the extension is ".xml", the target is
		/// "/tables/table3.xml", the relationship points to "../tables/table3.xml" and the entry is
		/// "xl/tables/table3.xml".
		/// </summary>
		internal void InitTables(bool isBinary)
		{
			if (!Worksheet.HasListObject)
			{
				return;
			}
			string ctypePart = (isBinary ? "application/vnd.ms-excel.table" : "application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml");
			foreach (Aspose.Cells.Tables.ListObject listObj in Worksheet.m_ListObjects)
			{
				if (listObj.Read == null || listObj.Read.Length == 0)
				{
					string target = "/tables/table" + PalFormatter.IntToStr(ExpData.GetAndIncreaseTableFnIndex()) + ExpData._defaultExtention;
					DataRelationship relShip = AddToRelList(ExpData.RelHelper.Table, ".." + target);
					ExpData.AddOverride("/xl" + target, ctypePart);
					DataListObject dataListObj = new DataListObject(listObj, relShip);
					Tables.Add(dataListObj);
					if (ExpData._isXml)
					{
						ExpData.AddEntry("xl" + target, new ExpTable(this, listObj, ExpData._saveOptions));
					}
					else
					{
						ExpData.AddEntry("xl" + target, new Aspose.Cells.OpenXLSB.XlsbTableWriter(listObj));
					}
					// Each table gets its own relationship set, filled from kept relationships
					// and, for query-table sources, by ExpData.InitQueryTable.
					RelHashMap tableRels = new RelHashMap();
					if (listObj.KeepedRels != null)
					{
						tableRels.AddKept(listObj.KeepedRels);
					}
					if (listObj.DataSourceType == Aspose.Cells.Tables.TableDataSourceType.QueryTable)
					{
						QueryTable qt = listObj.QueryTable;
						if (qt != null)
						{
							ExpData.InitQueryTable(qt, tableRels);
						}
					}
					// The rels entry is written only when something was added, e.g.
					// "xl/tables/_rels/table3.xml.rels".
					if (tableRels.Count > 0)
					{
						string path = "xl/tables/_rels/" + PalPathUtil.GetFileName(target) + ".rels";
						ExpData.AddEntry(path, new RelEntryWriter(tableRels));
					}
				}
			}
		}

		/// <summary>
		/// At most one single-cell table part is made per sheet. Its number comes from
		/// ExpData.TableSingleCellsFnIndex and is written back afterwards, so the next sheet
		/// continues the numbering.
		/// </summary>
		internal void InitTableSingleCells()
		{
			if (Worksheet.TableSingleCells.Count > 0)
			{
				int fileIndex = ExpData.TableSingleCellsFnIndex;
				AbstractEntryWriter entryWriter = null;
				if (ExpData._isXml)
				{
					entryWriter = new ExpTableSingleCells(this);
				}
				else
				{
					entryWriter = new Aspose.Cells.OpenXLSB.XlsbTableSingleCellsWriter(Worksheet.TableSingleCells);
				}
				fileIndex = ExpData.AddEntry("xl/tables/tableSingleCells", ExpData._defaultExtention, fileIndex, entryWriter);
				string contentPart = (ExpData._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.tableSingleCells+xml" : "application/vnd.ms-excel.tableSingleCells");
				ExpData.AddOverride(entryWriter.ContentPartName, contentPart);
				AddToRelList(ExpData.RelHelper.TableSingleCells, "../tables/" + entryWriter.FileName);
				ExpData.TableSingleCellsFnIndex = fileIndex;
			}
		}

		/// <summary>
		/// Pushes the kept relationship info of the sheet's shapes, and of each chart that has
		/// internal shapes, into the workbook's keep data. It does nothing without keep data or
		/// without shapes.
		/// </summary>
		internal void UpdateKeepRelList()
		{
			if (Workbook.OpenXMLKeepData == null)
			{
				return;
			}
			if (Worksheet.HasShapes)
			{
				Workbook.OpenXMLKeepData.UpdateKeepRelDataList(Worksheet.m_Shapes._openXMLKeepRelInfoList);
				for (int i = 0; i < Worksheet.m_Charts.Count; i++)
				{
					Aspose.Cells.Charts.Chart chart = Worksheet.m_Charts[i];
					if (chart.GetInternalShapes() != null)
					{
						Workbook.OpenXMLKeepData.UpdateKeepRelDataList(chart.GetInternalShapes()._openXMLKeepRelInfoList);
					}
				}
			}
		}

		/// <summary>
		/// Runs only for XML packages with custom properties. Each property value is encoded with
		/// Encoding.Unicode (UTF-16 little-endian) into its own "customPropertyN.bin" under xl/,
		/// with one content type entry per part. The relationship id is stored with the property
		/// name in CustPropertyList.
		/// </summary>
		[JavaThrows(true)]
		private void InitCustPropertyList()
		{
			if (!ExpData._isXml || !Worksheet.HasCustomProperties)
			{
				return;
			}
			int n = Worksheet.m_CustomProperties.Count;
			for (int i = 0; i < n; i++)
			{
				Aspose.Cells.Properties.CustomProperty prpt = Worksheet.CustomProperties[i];
				DataExpSheetCustProperties custProperty = new DataExpSheetCustProperties();
				custProperty.Name = prpt.Name;
				string fileName = "customProperty" + PalFormatter.IntToStr(ExpData.GetAndIncreaseSheetCustPrptsFnIndex()) + ".bin";
				custProperty.Rid = AddToRelList("http://schemas.openxmlformats.org/officeDocument/2006/relationships/customProperty", "../" + fileName).Id;
				CustPropertyList.Add(custProperty);
				ExpData.AddEntry("xl/" + fileName, new BinaryEntryWriter(Encoding.Unicode.GetBytes(prpt.Value)));
				DataContentType contentType = new DataContentType();
				contentType.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.customProperty";
				contentType.PartName = "/xl/" + fileName;
				ExpData.ContentTypeList.Add(contentType);
			}
		}

		/// <summary>
		/// A null background image adds nothing. A BMP image is re-encoded as PNG through
		/// System.Drawing before it is added as a media entry.
		/// </summary>
		private void InitBgPicture()
		{
			byte[] bgPicData = Worksheet.BackgroundImage;
			if (bgPicData == null)
			{
				return;
			}
			Aspose.Cells.Drawing.ImageType type = Aspose.Cells.Drawing.ImageHelper.GetImageType(bgPicData);
			if (type == Aspose.Cells.Drawing.ImageType.Bmp)
			{
				// bgPicData and type are replaced only after Save succeeds, so if the conversion
				// throws, the original BMP bytes and type are used.
				try
				{
					MemoryStream sm3 = new MemoryStream(bgPicData);
					using (System.Drawing.Image image = System.Drawing.Image.FromStream(sm3))
					{
						MemoryStream sm2 = new MemoryStream();
						image.Save(sm2, System.Drawing.Imaging.ImageFormat.Png);
						bgPicData = sm2.ToArray();
						sm2.Close();
					}
					type = Aspose.Cells.Drawing.ImageType.Png;
					sm3.Close();
				}
				catch
				{
				}
			}
			// The media writer chooses the file name; the sheet relationship points to it under
			// "../media/".
			AbstractEntryWriter writer = ExpData.AddMediaEntry(bgPicData, type);
			BgPictureRId = AddToRelList(ExpData.RelHelper.Image, "../media/" + writer.FileName).Id;
		}

		/// <summary>
		/// Null or empty data adds nothing. Otherwise it makes one "printerSettingsN.bin" part,
		/// with N taken from ExpData.PrintInfoIndex and then incremented. The relationship id goes
		/// to the custom view when one is given, or else to PrinterSettingsRId.
		/// </summary>
		private void CreatePrinterSetting(byte[] data, CustomSheetView cView, bool isBinary)
		{
			if (data != null && data.Length != 0)
			{
				string printerFile = "/printerSettings/printerSettings" + PalFormatter.IntToStr(ExpData.PrintInfoIndex++) + ".bin";
				string pSetRid = AddToRelList(ExpData.RelHelper.PrinterSettings, ".." + printerFile).Id;
				if (cView != null)
				{
					cView.PrinterSettingRelId = pSetRid;
				}
				else
				{
					PrinterSettingsRId = pSetRid;
				}
				ExpData.AddEntry("xl" + printerFile, new BinaryEntryWriter(data));
				// Binary packages always get a per-part content type.
				if (isBinary)
				{
					ExpData.AddContentType(partFixed: false, "/xl" + printerFile, "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings");
				}
				else
				{
					// In XML packages, the first binary part to arrive claims the default content
					// type for the "bin" extension.
					if (ExpData.BinContentType == null)
					{
						DataContentType bt = ExpData.AddContentType(partFixed: true, "bin", "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings");
						ExpData.BinContentType = bt.ContentType;
					}
					// If the "bin" default already belongs to another type, such as ActiveX
					// binaries registered earlier, this part needs its own override.
					if (ExpData.BinContentType != "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings")
					{
						ExpData.AddContentType(partFixed: false, "/xl" + printerFile, "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings");
					}
				}
			}
		}

		/// <summary>
		/// Chart sheets take their printer settings from the first chart's page setup. Each custom
		/// view then gets its own part, linked to that view.
		/// </summary>
		private void InitprinterSettings(bool isBinary)
		{
			byte[] pSet = ((Worksheet.Type == SheetType.Chart) ? Worksheet.m_Charts[0].PageSetup.PrinterSettings : Worksheet.InnerPageSetup.PrinterSettings);
			CreatePrinterSetting(pSet, null, isBinary);
			if (Worksheet.m_CViews != null && Worksheet.m_CViews.Count != 0)
			{
				for (int i = 0; i < Worksheet.m_CViews.Count; i++)
				{
					pSet = Worksheet.m_CViews[i].PageSetup.PrinterSettings;
					CreatePrinterSetting(pSet, Worksheet.m_CViews[i], isBinary);
				}
			}
		}

		/// <summary>
		/// Does nothing without comments. The comments part is named from SheetsElmIdx, e.g. index
		/// 2 with ".xml" gives "comments2.xml".
		/// </summary>
		private void InitComments()
		{
			if (!HasComment())
			{
				return;
			}
			string commentName = "comments" + OpenXMLUtil.CvtToString(SheetsElmIdx) + ExpData._defaultExtention;
			AddToRelList(ExpData.RelHelper.Comments, "../" + commentName);
			AbstractEntryWriter entryWriter = null;
			ExpData.AddOverride("/xl/" + commentName, ExpData._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml" : "application/vnd.ms-excel.comments");
			if (ExpData._isXml)
			{
				entryWriter = new ExpComments(this);
			}
			else
			{
				entryWriter = new Aspose.Cells.OpenXLSB.XlsbCommentsWriter(this);
			}
			ExpData.AddEntry("xl/" + commentName, entryWriter);
			CommentCollection comments = Worksheet.m_Comments;
			// Threaded comments of all comments are gathered into one list, in comment order, for
			// a single part.
			for (int i = 0; i < comments.Count; i++)
			{
				Comment comment = comments[i];
				if (comment._threadedComments == null || comment._threadedComments.Count <= 0)
				{
					continue;
				}
				for (int j = 0; j < comment._threadedComments.Count; j++)
				{
					if (ThreadedComments == null)
					{
						ThreadedComments = new List<ThreadedComment>();
					}
					ThreadedComments.Add(comment._threadedComments[j]);
				}
			}
			if (ThreadedComments == null || ThreadedComments.Count <= 0)
			{
				return;
			}
			// The threaded comments part always uses ".xml" and is numbered like the comments
			// part.
			string filename = "threadedComments/threadedComments" + OpenXMLUtil.CvtToString(SheetsElmIdx) + ".xml";
			AddToRelList("http://schemas.microsoft.com/office/2017/10/relationships/threadedComment", "../" + filename);
			ExpData.AddOverride("/xl/" + filename, "application/vnd.ms-excel.threadedcomments+xml");
			ExpData.AddEntry("xl/" + filename, new ExpThreadedComments(ExpData, ThreadedComments));
		}

		/// <summary>
		/// Returns early, keeping the initial empty HFVmlDrawingInfo, when the package has no
		/// header/footer images. Otherwise it makes one image relationship per distinct BlipId
		/// found in HFImageFileNameMap.
		/// </summary>
		private void InitHFVmlDrawingRelList()
		{
			if (ExpData.HFImageFileNameMap == null || ExpData.HFImageFileNameMap.Count == 0)
			{
				return;
			}
			HFVmlDrawingInfo = new DataExpVMLDrawing();
			Aspose.Cells.Drawing.ShapeCollection shapes = Worksheet.InnerPageSetup.GetInternalShapes();
			if (shapes == null || shapes.Count == 0)
			{
				return;
			}
			foreach (Aspose.Cells.Drawing.Shape shape in shapes)
			{
				// Every shape in the page setup's collection is cast to Picture.
				Aspose.Cells.Drawing.Picture pic = (Aspose.Cells.Drawing.Picture)shape;
				// Blips unknown to the map, and blips already linked, are skipped, so repeated
				// images share one relationship.
				if (!ExpData.HFImageFileNameMap.ContainsKey(pic.BlipId) || HFVmlDrawingInfo.BlipIdRelMap.ContainsKey(pic.BlipId))
				{
					continue;
				}
				string target = "../media/" + (string)ExpData.HFImageFileNameMap[pic.BlipId];
				string relId = HFVmlDrawingInfo.RelList.Add(ExpData.RelHelper.Image, target, null).Id;
				HFVmlDrawingInfo.BlipIdRelMap.Add(pic.BlipId, relId);
			}
			// With no relationships, no header/footer VML part is written and HFVmlRelId stays
			// null.
			if (HFVmlDrawingInfo.RelList.Count == 0)
			{
				HFVmlDrawingInfo = null;
			}
			else
			{
				HFVmlRelId = AddVmlEntry(HFVmlDrawingInfo, isHF: true);
			}
		}

		/// <summary>
		/// Names the part from the shared VML counter, e.g. "vmlDrawing1.vml". It writes the part
		/// and its "_rels/vmlDrawing1.vml.rels" entry, then returns the id of the sheet
		/// relationship to "../drawings/vmlDrawing1.vml".
		/// </summary>
		private string AddVmlEntry(DataExpVMLDrawing vmlDrawingInfo, bool isHF)
		{
			string filename = "vmlDrawing" + OpenXMLUtil.CvtToString(ExpData.GetAndIncreaseVmlDrawingFnIndex()) + ".vml";
			string vmlPath = "xl/drawings/" + filename;
			AbstractEntryWriter vmlWriter = null;
			if (isHF)
			{
				vmlWriter = new ExpHFVmlDrawing(this);
			}
			else
			{
				vmlWriter = new ExpVmlDrawing(this);
			}
			ExpData.AddEntry(vmlPath, vmlWriter);
			string relPath = "xl/drawings/_rels/" + filename + ".rels";
			RelEntryWriter relWriter = new RelEntryWriter(vmlDrawingInfo.RelList);
			ExpData.AddEntry(relPath, relWriter);
			// The "vml" default content type is registered once per package, guarded by
			// HasDefultVml.
			if (!ExpData.HasDefultVml)
			{
				ExpData.AddDefault("vml", "application/vnd.openxmlformats-officedocument.vmlDrawing");
				ExpData.HasDefultVml = true;
			}
			vmlPath = "../drawings/" + filename;
			return AddToRelList(ExpData.RelHelper.VmlDrawing, vmlPath).Id;
		}

		private void InitVmlDrawing()
		{
			// Without shapes there is no VML, and VmlRelId stays null.
			if (!Worksheet.HasShapes)
			{
				VmlDrawingInfo = null;
				return;
			}
			VmlDrawingInfo = new DataExpVMLDrawing(this);
			if (!VmlDrawingInfo.HasVml)
			{
				VmlDrawingInfo = null;
			}
			else
			{
				VmlRelId = AddVmlEntry(VmlDrawingInfo, isHF: false);
			}
		}

		/// <summary>
		/// Walks the shapes in order. InitControlForm runs for each shape before its KeepActiveX is
		/// read.
		/// </summary>
		internal void InitActiveX()
		{
			if (!Worksheet.HasShapes)
			{
				return;
			}
			for (int i = 0; i < Worksheet.m_Shapes.Count; i++)
			{
				Aspose.Cells.Drawing.Shape shape = Worksheet.m_Shapes[i];
				shape.InitControlForm();
				DataKeepControl keepCtrl = shape.KeepActiveX;
				if (keepCtrl == null)
				{
					continue;
				}
				// findSame marks a kept control already added by an earlier shape, so its parts
				// are not written twice.
				bool findSame = false;
				foreach (DataExpControl ec in ControlList)
				{
					if (ec.KeepControl == keepCtrl)
					{
						findSame = true;
						break;
					}
				}
				DataExpControl ctrl = new DataExpControl(keepCtrl, shape);
				// Form controls are written only for XML packages, as one "ctrPropN.xml" part
				// each, with N from the shared ExpData.CtrPropId.
				if (keepCtrl.IsFormsControl)
				{
					if (findSame || !ExpData._isXml)
					{
						continue;
					}
					int ctrlPropid = ExpData.CtrPropId;
					string ctrPropPath = "/ctrProps/ctrProp" + PalFormatter.IntToStr(ctrlPropid) + ".xml";
					ExpData.AddContentType(partFixed: false, "/xl" + ctrPropPath, "application/vnd.ms-excel.controlproperties+xml");
					string target = ".." + ctrPropPath;
					ctrl.ExpRId = AddToRelList("http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp", target).Id;
					ExpData.CtrPropId++;
					ControlList.Add(ctrl);
					CtrPropWriter writer = new CtrPropWriter(ctrl, this);
					ExpData.AddEntry("xl" + ctrPropPath, writer);
					continue;
				}
				// A picture-backed control gets its image relationship even when its control parts
				// are shared with an earlier shape.
				if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture)
				{
					Aspose.Cells.Drawing.Picture pic = (Aspose.Cells.Drawing.Picture)shape;
					string bliptarg = "../media/" + (string)ExpData.ImageFileNameMap[pic.BlipId];
					ctrl.ExpImageRelId = AddToRelList(ExpData.RelHelper.Image, bliptarg, null);
				}
				if (findSame)
				{
					continue;
				}
				// The control is loaded on demand. If it still cannot be built, the shape gets no
				// control part.
				if (keepCtrl.m_ActiveXControl == null)
				{
					Aspose.Cells.Drawing.ActiveXControls.ActiveXControlReader.LoadData(keepCtrl, shape, ExpData.Workbook);
				}
				if (keepCtrl.m_ActiveXControl == null)
				{
					continue;
				}
				// drawId is the number of binary parts the control reserves: 1 for stream-init or
				// storage persistence, or the count of Additionals for other unknown controls. Bar
				// codes use a property bag, keep drawId 0 and reserve only the XML part.
				bool isStreamInit = true;
				Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType persistType = Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType.StreamInit;
				Hashtable exCtrlData = null;
				int drawId = 0;
				ControlList.Add(ctrl);
				bool hasProperty = false;
				if (keepCtrl.m_ActiveXControl.Type == Aspose.Cells.Drawing.ActiveXControls.ControlType.Unknown)
				{
					Aspose.Cells.Drawing.ActiveXControls.UnknownControl uControl = (Aspose.Cells.Drawing.ActiveXControls.UnknownControl)keepCtrl.m_ActiveXControl;
					persistType = uControl.m_PersistenceType;
					isStreamInit = uControl.m_PersistenceType == Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType.StreamInit || uControl.m_PersistenceType == Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType.Storage;
					exCtrlData = uControl.Additionals;
					if (uControl.Additionals != null)
					{
						drawId = uControl.Additionals.Count;
					}
				}
				else if (keepCtrl.m_ActiveXControl.Type == Aspose.Cells.Drawing.ActiveXControls.ControlType.BarCode)
				{
					hasProperty = true;
					persistType = Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType.PropertyBag;
					isStreamInit = false;
				}
				if (isStreamInit)
				{
					drawId = 1;
				}
				// The control takes the current MaxActiveXId as its number, which names both its
				// XML part and any binaries.
				ctrl.ActiveId = ExpData.MaxActiveXId;
				ExpData.AddContentType(partFixed: false, "/xl/activeX/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml", "application/vnd.ms-office.activeX+xml");
				string target2 = "../activeX/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml";
				ctrl.ExpRId = AddToRelList("http://schemas.openxmlformats.org/officeDocument/2006/relationships/control", target2).Id;
				if (drawId > 0)
				{
					if (ExpData.BinContentType == null)
					{
						DataContentType contType = ExpData.AddContentType(partFixed: true, "bin", "application/vnd.ms-office.activeX");
						ExpData.BinContentType = contType.ContentType;
					}
					// When "bin" already defaults to another type, each reserved binary gets an
					// override. For example, ActiveId 4 with drawId 2 overrides "activeX4.bin" and
					// "activeX5.bin".
					if (ExpData.BinContentType != "application/vnd.ms-office.activeX")
					{
						for (int j = 0; j < drawId; j++)
						{
							target2 = "/xl/activeX/activeX" + (ctrl.ActiveId + j) + ".bin";
							ExpData.AddContentType(partFixed: false, target2, "application/vnd.ms-office.activeX");
						}
					}
				}
				// Reserves the numbers used: in the example above, MaxActiveXId moves from 4 to 6,
				// and with drawId 0 it moves by 1.
				ExpData.MaxActiveXId += ((drawId == 0) ? 1 : drawId);
				byte[] data = keepCtrl.m_ActiveXControl.Data;
				string clsid = keepCtrl.m_ActiveXControl._classid;
				// With no data and no property bag, the number and sheet relationship stay
				// reserved but no part is written.
				if (data == null && !hasProperty)
				{
					continue;
				}
				// Stream-init writes the raw bytes as a ".bin" part, an XML part describing it,
				// and a rels file whose single relationship "rId1" points to that binary.
				if (isStreamInit)
				{
					string filename = "xl/activeX/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".bin";
					ExpData.AddEntry(filename, new BinaryEntryWriter(data));
					filename = "xl/activeX/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml";
					ExpData.AddEntry(filename, new ActiveXWriter(clsid, data, persistType));
					string relPath = "xl/activeX/_rels/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml.rels";
					RelHashMap rels = new RelHashMap();
					DataRelationship rel = new DataRelationship("rId1", "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary", "activeX" + ctrl.ActiveId + ".bin", null);
					rels.AddKept(rel);
					ExpData.AddEntry(relPath, new RelEntryWriter(rels));
				}
				else if (hasProperty)
				{
					string filePath = "xl/activeX/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml";
					ExpData.AddEntry(filePath, new ActiveXWriter(clsid, keepCtrl.m_ActiveXControl, persistType));
				}
				else
				{
					string filename = "xl/activeX/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml";
					ExpData.AddEntry(filename, new BinaryEntryWriter(data));
					if (exCtrlData != null)
					{
						int idx = 0;
						RelHashMap rels2 = new RelHashMap();
						foreach (string key in exCtrlData.Keys)
						{
							int id = ctrl.ActiveId + idx;
							filename = "xl/activeX/activeX" + PalFormatter.IntToStr(id) + ".bin";
							data = (byte[])exCtrlData[key];
							ExpData.AddEntry(filename, new BinaryEntryWriter(data));
							DataRelationship rel2 = new DataRelationship(key, "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary", "activeX" + id + ".bin", null);
							rels2.AddKept(rel2);
							idx++;
						}
						string relPath2 = "xl/activeX/_rels/activeX" + PalFormatter.IntToStr(ctrl.ActiveId) + ".xml.rels";
						ExpData.AddEntry(relPath2, new RelEntryWriter(rels2));
					}
				}
			}
		}

		/// <summary>
		/// Pivot tables whose cache has no DataPivotCache are skipped. Each exported pivot table
		/// gets its own rels file with one relationship to its cache definition, e.g.
		/// "../pivotCache/pivotCacheDefinition1.xml" when that is the cache's entry file name. The
		/// shared PivotTableFnSuffix is carried on to the next sheet.
		/// </summary>
		private void AddPivotRelInfo()
		{
			if (!Worksheet.HasPivotTable)
			{
				return;
			}
			int fileIndex = ExpData.PivotTableFnSuffix;
			for (int i = 0; i < Worksheet.m_PivotTables.Count; i++)
			{
				Aspose.Cells.Pivot.PivotTable pt = Worksheet.m_PivotTables[i];
				DataPivotCache cache = ExpData.GetDataPivotCache(pt._pivotCache);
				if (cache == null)
				{
					continue;
				}
				string target = "xl/pivotTables/pivotTable";
				AbstractEntryWriter writer = null;
				if (ExpData._isXml)
				{
					ExpPivotTable tmp = new ExpPivotTable(ExpData, pt, OpenXMLUtil.CvtToString(pt._pivotCache.Id));
					writer = tmp;
				}
				else
				{
					Aspose.Cells.OpenXLSB.XlsbPivotTableWriter tmp2 = new Aspose.Cells.OpenXLSB.XlsbPivotTableWriter(pt, pt._pivotCache.Id);
					writer = tmp2;
				}
				fileIndex = ExpData.AddEntry(target, ExpData._defaultExtention, fileIndex, writer);
				string ptPath = writer.FileName;
				string cachePath = "../pivotCache/" + PalPathUtil.GetFileName(cache.ImpEntryName);
				RelHashMap rels = RelHashMap.CreateOneRel(ExpData.RelHelper.PivotCacheDefinition, cachePath, null);
				ExpData.AddEntry("xl/pivotTables/_rels/" + ptPath + ".rels", new RelEntryWriter(rels));
				cachePath = "../pivotTables/" + ptPath;
				AddToRelList(ExpData.RelHelper.PivotTable, cachePath);
				ExpData.AddOverride(writer.ContentPartName, ExpData._isXml ? "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml" : "application/vnd.ms-excel.pivotTable");
			}
			ExpData.PivotTableFnSuffix = fileIndex;
		}

		/// <summary>
		/// Makes one slicer part per distinct Uri. The XML writer gets the Uri, while the binary
		/// writer gets only the collection. The shared SlicerFnIndex continues across sheets.
		/// </summary>
		private void AddPivotSlicerRelInfo()
		{
			if (!Worksheet.HasSlicers)
			{
				return;
			}
			SlicerMap = new Hashtable();
			int fileIndex = ExpData.SlicerFnIndex;
			foreach (Aspose.Cells.Slicers.Slicer s in Worksheet.m_Slicers)
			{
				if (SlicerMap[s.Uri] != null)
				{
					continue;
				}
				string target = "xl/slicers/slicer";
				AbstractEntryWriter writer = null;
				if (ExpData._isXml)
				{
					writer = new ExpSlicer(Worksheet.m_Slicers, s.Uri);
				}
				else
				{
					writer = new Aspose.Cells.OpenXLSB.XlsbSlicerWriter(Worksheet.m_Slicers);
				}
				fileIndex = ExpData.AddEntry(target, ExpData._defaultExtention, fileIndex, writer);
				DataRelationship slicerRel = AddToRelList("http://schemas.microsoft.com/office/2007/relationships/slicer", "../slicers/" + writer.FileName);
				SlicerMap.Add(s.Uri, slicerRel);
				ExpData.AddOverride(writer.ContentPartName, ExpData._isXml ? "application/vnd.ms-excel.slicer+xml" : "application/vnd.ms-excel.slicer");
			}
			ExpData.SlicerFnIndex = fileIndex;
		}

		/// <summary>
		/// Makes one timeline part per distinct Uri, always with ".xml" and the timeline+xml
		/// content type, whatever the package form.
		/// </summary>
		private void AddPivotTimelineRelInfo()
		{
			if (!Worksheet.HasTimelines)
			{
				return;
			}
			TimelineMap = new Hashtable();
			int fileIndex = ExpData.TimelineFnIndex;
			foreach (Aspose.Cells.Timelines.Timeline t in Worksheet.m_Timelines)
			{
				if (TimelineMap[t.Uri] != null)
				{
					continue;
				}
				string target = "xl/timelines/timeline";
				AbstractEntryWriter writer = null;
				writer = new ExpTimeline(Worksheet.m_Timelines, t.Uri);
				fileIndex = ExpData.AddEntry(target, ".xml", fileIndex, writer);
				DataRelationship timelineRel = AddToRelList("http://schemas.microsoft.com/office/2011/relationships/timeline", "../timelines/" + writer.FileName);
				TimelineMap.Add(t.Uri, timelineRel);
				ExpData.AddOverride(writer.ContentPartName, "application/vnd.ms-excel.timeline+xml");
			}
			ExpData.TimelineFnIndex = fileIndex;
		}

		/// <summary>
		/// The drawing relationship is added only when DataExpDrawing produced a file name;
		/// otherwise RelId is not set here.
		/// </summary>
		private void InitDrawingInfo()
		{
			DrawingInfo = new DataExpDrawing(this, true);
			if (DrawingInfo.FileName != null)
			{
				DrawingInfo.RelId = AddToRelList(ExpData.RelHelper.Drawing, "../drawings/" + DrawingInfo.FileName).Id;
			}
		}

		/// <summary>
		/// A null comment collection counts as no comments.
		/// </summary>
		internal bool HasComment()
		{
			if (Worksheet.m_Comments != null)
			{
				return Worksheet.m_Comments.Count > 0;
			}
			return false;
		}

		/// <summary>
		/// LinkType 0 and 1 become external relationships. For LinkType 2, only the part before '#'
		/// becomes an external relationship, and Address keeps the rest. Other link types get no
		/// relationship and keep their address unchanged.
		/// </summary>
		private void InitHrefInfoList()
		{
			if (Worksheet.m_Hyperlinks == null || Worksheet.m_Hyperlinks.Count < 1)
			{
				return;
			}
			int count = Worksheet.m_Hyperlinks.Count;
			HrefInfoList = new ArrayList(count);
			for (int i = 0; i < count; i++)
			{
				Hyperlink hl = Worksheet.m_Hyperlinks[i];
				DataExpHyperlink hinfo = new DataExpHyperlink();
				hinfo.Href = hl;
				hinfo.Address = hl.Address;
				hinfo.LinkType = hl.GetLinkType(Workbook.Worksheets);
				if (hinfo.LinkType == 0 || hinfo.LinkType == 1)
				{
					string address = hinfo.Address;
					string extra = null;
					int poundIndex = address.IndexOf('#');
					// A '#' followed by a quote, with a '!' anywhere in the address, marks a sheet
					// location such as "#'My Sheet'!A1". That tail is removed before ToRelTarget
					// and added back afterwards, so it is not converted.
					if (poundIndex != -1 && poundIndex + 1 < address.Length && address[poundIndex + 1] == '\'')
					{
						int excPoint = address.LastIndexOf('!');
						if (excPoint != -1)
						{
							extra = address.Substring(poundIndex);
							address = address.Substring(0, poundIndex);
						}
					}
					address = UrlHelper.ToRelTarget(address);
					if (extra != null)
					{
						address += extra;
					}
					if (address.StartsWith("\\\\"))
					{
						address = "file:///" + address;
					}
					else
					{
						int index = address.IndexOf(':');
						if (hinfo.LinkType == 1 && index <= 1 && (index != -1 || address.StartsWith("\\\\")))
						{
							address = "file:///" + address;
						}
					}
					hinfo.RId = AddToRelList(ExpData.RelHelper.Hyperlink, address, "External");
				}
				else if (hinfo.LinkType == 2)
				{
					// For example, "book.xlsx#Sheet1!A1" gives a relationship to "book.xlsx" and
					// leaves Address as "Sheet1!A1". Without a '#', no relationship is added.
					int index2 = FormulaHelper.IndexOf(hinfo.Address, '#');
					if (index2 != -1)
					{
						string address2 = hinfo.Address.Substring(0, index2);
						hinfo.RId = AddToRelList(ExpData.RelHelper.Hyperlink, address2, "External");
						hinfo.Address = hinfo.Address.Substring(index2 + 1);
					}
				}
				HrefInfoList.Add(hinfo);
			}
		}

		/// <summary>
		/// Returns the whole relationship, for callers that keep it, such as tables, slicers and
		/// timelines.
		/// </summary>
		internal DataRelationship AddToRelList(string type, string target)
		{
			DataRelationship rel = RelList.Add(type, target);
			return rel;
		}

		/// <summary>
		/// Returns only the id, with the given target mode: "External" for hyperlinks, null for
		/// control images.
		/// </summary>
		private string AddToRelList(string type, string target, string targetMode)
		{
			return RelList.Add(type, target, targetMode).Id;
		}
	}
}
