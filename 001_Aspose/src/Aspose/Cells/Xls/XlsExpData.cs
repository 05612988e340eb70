/*
 * Holds the shared state of one XLS export: the workbook, the global export data, the save
 * options, the encryption objects, one wrapper per worksheet and one prepared pivot cache per
 * workbook pivot cache. The constructor may add a watermark. It sets a unique temporary-file
 * prefix when a cache folder is given, and enables light-cells output when a provider is set and
 * processing is allowed. It then builds the sheet array and the pivot cache array. Dispose drops
 * these references and cleans up the global export data.
 */
using Aspose.Cells.Converter;
using Aspose.Cells.Encryption;
using Aspose.Cells.FormulaUtility;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Pivot;
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.Xls
{
	internal class XlsExpData : IDisposable
	{
		internal GlobalExpData _globalExpData;

		internal DataPivotCache[] _DataPivotCaches;

		internal XlsDataWorksheet[] _DataSheets;

		internal LightCellsExpData _lightCellsExpData;

		internal string _cachedFileHeader;

		[CXXRawPointerMember]
		internal XlsSaveOptions _SaveOptions;

		internal BIFF8XEncrypter StrongEncrypter;

		internal Encrypter Encrypter;

		[CXXRawPointerMember]
		internal Workbook Workbook;

		public void Dispose()
		{
			_cachedFileHeader = null;
			_DataPivotCaches = null;
			_DataSheets = null;
			_lightCellsExpData = null;
			_SaveOptions = null;
			Encrypter = null;
			StrongEncrypter = null;
			Workbook = null;
			_globalExpData.CleanUp();
			_globalExpData = null;
		}

		public XlsExpData(GlobalExpData globalExpData, Workbook wb, SaveOptions saveOptions)
		{
			Workbook = wb;
			XlsxCharsUtil xlsxCharsUtil = new XlsxCharsUtil();
			int evalFlags = xlsxCharsUtil.GetEvalFlags(wb, 4, FileFormatUtil.ConvertSaveFormatToFileFormat(saveOptions.SaveFormat, FileFormatType.Excel97To2003));
			// The watermark is added only when both low bits of the flags are clear and
			// IsInnerEval accepts today's date formatted as yyyyMMdd.
			if ((evalFlags & 3) == 0)
			{
				string text = DateTime.Now.ToString("yyyyMMdd");
				if (NodeHeaderName.IsInnerEval(text))
				{
					DataExpWhole.AddWatermark(wb.Worksheets);
				}
			}
			// _SaveOptions stays null for other option types.
			if (saveOptions is XlsSaveOptions)
			{
				_SaveOptions = (XlsSaveOptions)saveOptions;
			}
			// Creates its own global export data when the caller passes none.
			if (globalExpData == null)
			{
				_globalExpData = new GlobalExpData(wb, SaveFormat.Excel97To2003);
			}
			else
			{
				_globalExpData = globalExpData;
			}
			if (saveOptions != null)
			{
				if (!string.IsNullOrEmpty(saveOptions.CachedFileFolder))
				{
					_cachedFileHeader = saveOptions.CachedFileFolder;
					// Appends a separator unless the folder already ends in one, then a fixed
					// prefix and a new GUID, so each export's temporary files get distinct names.
					switch (_cachedFileHeader[_cachedFileHeader.Length - 1])
					{
					case '\\':
					case '/':
						break;
					default:
						_cachedFileHeader += "/";
						break;
					}
					Guid guid = Guid.NewGuid();
					_cachedFileHeader = _cachedFileHeader + "Aspose.Cells" + guid.ToString();
				}
				// Light-cells data must exist before InitSheets and before any cell writer reads
				// it.
				if (saveOptions.InnerLightCellsDataProvider != null && Workbook.AccessCache.ProcessAllowed)
				{
					_lightCellsExpData = new LightCellsExpData(_globalExpData, saveOptions.InnerLightCellsDataProvider);
				}
			}
			InitSheets();
			InitPivotCaches();
		}

		private void InitSheets()
		{
			// One entry per worksheet, in collection order, so a sheet index maps directly into
			// the array.
			_DataSheets = new XlsDataWorksheet[Workbook.Worksheets.Count];
			int num = 0;
			foreach (Worksheet worksheet in Workbook.Worksheets)
			{
				_DataSheets[num++] = new XlsDataWorksheet(worksheet);
			}
		}

		private void InitPivotCaches()
		{
			Aspose.Cells.Pivot.PivotCacheCollection pivotCaches = Workbook.Worksheets.PivotCaches;
			// _DataPivotCaches stays null when the workbook has no pivot caches.
			if (pivotCaches == null || pivotCaches.Count <= 0)
			{
				return;
			}
			_DataPivotCaches = new DataPivotCache[pivotCaches.Count];
			int num = 0;
			foreach (PivotCache item in pivotCaches)
			{
				DataPivotCache dataPivotCache = new DataPivotCache(item);
				// Each cache is prepared without forcing its field items to be parsed.
				dataPivotCache.Init(forcelyParseFieldItems: false, null);
				_DataPivotCaches[num++] = dataPivotCache;
			}
		}
	}
}
