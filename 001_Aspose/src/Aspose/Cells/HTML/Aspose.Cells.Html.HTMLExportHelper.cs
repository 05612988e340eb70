/*
 * Holds the shared state for exporting one workbook to HTML or MHTML. The constructor does the
 * setup in a fixed order: it records hyperlink targets and marks used styles, then works out the
 * main file name and attached-files folder. It then calls Init to pick the sheets and switch the
 * access caches to saving mode, settles on the stream provider, and indexes defined names.
 * Exporting code then gets writers from it, each opened through that provider with its output path
 * recorded in _pathHs, and asks it for paths to put in links. Dispose restores the caches and
 * drops the workbook references, so it must come last.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.HTML
{
    internal class HTMLExportHelper : IDisposable
    {
        internal const string DoctypeXHtmlTransitional = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">";
        internal const string DoctypeXHtmlFrameset = "<!DOCTYPE html PUBLIC \"-//w3c//DTD XHTML 1.0 Frameset//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd\">";
        internal const string DoctypeHtml5 = "<!DOCTYPE html>";

        // cache options used while saving
        private const AccessCacheOptions SaveCacheOptions = (AccessCacheOptions)(-10);

        // link type value of a link inside the workbook
        private const int InnerLinkType = 2;

        internal bool IsToXHtml { get { return HtmlSaveOptions.HtmlVersion == HtmlVersion.XHtml; } }

        internal bool IsToHtml5 { get { return HtmlSaveOptions.HtmlVersion == HtmlVersion.Html5; } }

        /// <summary>
        /// Created on first read, so an export that never uses it allocates nothing.
        /// </summary>
        internal Hashtable Base64StylesMap { get { if (_base64StyleMap == null) _base64StyleMap = new Hashtable(); return _base64StyleMap; } }

        internal readonly Hashtable IconSetImagesMap = new Hashtable();
        internal readonly Hashtable TdSwapedStringMap = new Hashtable();
        internal readonly Hashtable NamesMap = new Hashtable();
        internal readonly Hashtable SpanXfMap = new Hashtable();
        internal HyperlinkCollection[] HyperlinkCollectionsFromFormula;

        internal string _pageTitle = null;
        internal string _mainFnWithExtension = null;
        internal string _attachFilesDirName = null;
        internal string _mainFileDirPath = null;


        // font metrics calculator
        private HTMLFontMetrics _metrics = null;

        private DataExpFonts _fontsInfo = null;

        // default style copy of the workbook
        private Style _dftStyleCopy = null;

        private Hashtable _picHs = null;

        internal MHtmlContentWriter mHtmlContentWriter;

        /// <summary>
        /// Returns an attached file's path as written into the output, with '/' separators; with no
        /// attached folder, the bare name is returned. Without a stream provider, a folder inside
        /// the main folder is made relative: main "C:\out\" and folder "C:\out\imgs" give
        /// "imgs/stylesheet.css". Any other folder is combined as it stands, so "Book_files" gives
        /// "Book_files/stylesheet.css".
        /// </summary>
        internal string GetDefaultAttachedFilePath(string fileName)
        {
            if (string.IsNullOrEmpty(_attachFilesDirName))
            {
                return fileName;
            }
            else
            {
                if (HtmlSaveOptions.StreamProvider == null)
                {
                    string dirPath = _mainFileDirPath.TrimEnd(Path.DirectorySeparatorChar);
                    // An index of 0 means the attached folder path starts with the main folder
                    // path. The leftover leading '\\' is trimmed so Path.Combine does not treat
                    // the remainder as rooted.
                    int index = _attachFilesDirName.IndexOf(dirPath);
                    if (index == 0)
                    {
                        string dir = _attachFilesDirName.Remove(0, dirPath.Length).TrimStart('\\');

                        return Path.Combine(dir, fileName).Replace('\\', '/');
                    }
                }
                return Path.Combine(_attachFilesDirName, fileName).Replace('\\', '/');
            }
        }

        /// <summary>
        /// Picks the reference written into the HTML for a stream the provider opened, in this
        /// order. A customPath set by the provider wins. For images, ImgUrlPrefix comes next:
        /// "img/" with "C:\tmp\a.png" gives "img/a.png", and a relative path is simply prefixed.
        /// Otherwise frameset output uses only the image's file name. Stream exports prefix
        /// relative paths with _mainFileDirPath, and everything else keeps defaultPath.
        /// </summary>
        internal string GetCustomPath(StreamProviderOptions options)
        {
            if (!string.IsNullOrEmpty(options.customPath))
            {
                return options.customPath;
            }
            else if (options.IsImage)
            {
                if (ImgUrlPrefix != null)
                {
                    if (UriUtil.IsAbsoluteLocalFilePath(options.defaultPath))
                    {
                        return ImgUrlPrefix + Path.GetFileName(options.defaultPath);
                    }
                    else return ImgUrlPrefix + options.defaultPath;
                }
                else if (IsExpToStream)
                {
                    if (IsFrameSet)
                    {
                        return Path.GetFileName(options.defaultPath);
                    }
                    else
                    {
                        return _mainFileDirPath + options.defaultPath;
                    }
                }
                else
                {
                    if (IsFrameSet)
                    {
                        return Path.GetFileName(options.defaultPath);
                    }
                    else
                    {
                        return options.defaultPath;
                    }
                }
            }
            else if (IsExpToStream)
            {
                if (UriUtil.IsAbsoluteLocalFilePath(options.defaultPath))
                {
                    return options.defaultPath;
                }
                else return _mainFileDirPath + options.defaultPath;
            }
            else return options.defaultPath;
        }

        internal bool IsFrameSet = false;

        internal bool _useSpanFlag = false;

        internal string ImgUrlPrefix = null;

        internal Hashtable _pathHs = null;

        internal int _ImageIndex = 0;

        /// <summary>
        /// HtmlSaveOptions and Workbook must be assigned before Init, GetBookAttachedFilesDirName
        /// and CollectNames, which all read them. For MHTML the helper installs its own provider in
        /// the options; the later read of option.StreamProvider picks that same provider back up.
        /// </summary>
        internal HTMLExportHelper(Workbook book, string filePath, HtmlSaveOptions option)
        {
            // A null or empty filePath means the export goes to a stream.
            IsExpToStream = string.IsNullOrEmpty(filePath);
            if (option.SaveFormat == SaveFormat.MHtml)
            {
                _expProvider = new MHtmlExpStreamProvider(null, this);
                option.StreamProvider = _expProvider;
                option.SaveAsSingleFile = false;
            }
            _picHs = new Hashtable();
            _hyperLinkRefNames = GetHyperLinkRefNames(book.Worksheets);
            this.HtmlSaveOptions = option;
            this.Workbook = book;

            WorksheetCollection sheets = book.Worksheets;
            int activeSheetIndex = sheets.ActiveSheetIndex;
            EvaHandler.AddWatermark(book, 16, FileFormatUtil.ConvertSaveFormatToFileFormat(option.SaveFormat, FileFormatType.Html));
            // Writes back the active index read before AddWatermark, because Init selects the
            // sheet by that index when only the active sheet is exported.
            if (option.ExportActiveWorksheetOnly)
            {
                sheets.ActiveSheetIndex = activeSheetIndex;
            }

            // Marks the styles in use
            StyleUsedFlags = null;
            StyleUsedFlagsPre = null;
            // Both flag arrays stay null unless ExcludeUnusedStyles is on and the pool is built
            // in. StyleUsedFlagsPre keeps the flags as they were before sheets.PrepareSave runs.
            if (option.ExcludeUnusedStyles)
            {
                IStylePool pool = sheets.StylePool;
                if (pool.IsBuiltIn)
                {
                    StyleUsedFlags = ((XfCollection)pool).GetUsedFlagsOfStyles();
                    if (StyleUsedFlags != null)
                    {
                        StyleUsedFlagsPre = Aspose.Cells.Collections.BoolArray.CreateBoolArray(StyleUsedFlags.Length);
                        StyleUsedFlags.CopyTo(0, StyleUsedFlagsPre, 0, StyleUsedFlags.Length);
                    }
                }
            }

            sheets.PrepareSave(option);
            if (option._SaveAsSingleFile)
            {
                option.ExportImagesAsBase64 = true;
            }

            _pathHs = new Hashtable();
            _metrics = new HTMLFontMetrics(book, option.DefaultFontName);
            _pageTitle = option.PageTitle;
            _fontsInfo = DataExpFonts.GetDataExpFonts(book);
            _dftStyleCopy = new Style(book.Worksheets);
            _dftStyleCopy.InnerCopy(book.Worksheets.DefaultStyle, null);

            string attachedDir = this.HtmlSaveOptions.AttachedFilesDirectory;
            HyperlinkCollectionsFromFormula = new HyperlinkCollection[sheets.Count];

            // Main file name and folders
            if (!string.IsNullOrEmpty(filePath))
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                string extension = ".htm";
                // Only the lower-cased extension is compared; a kept extension keeps its case.
                // "out\Book.HTML" gives "Book.HTML" and "Book_files", and "r.mht" gives "r.htm"
                // and "r_files". Any other extension stays in the name: "d.txt" gives "d.txt.htm"
                // and "d.txt_files".
                string fileExtension = Path.GetExtension(filePath).ToLower();
                if (fileExtension == ".htm" || fileExtension == ".html")
                {
                    extension = Path.GetExtension(filePath);
                }
                else if (fileExtension != ".mht" && fileExtension != ".mhtml")
                {
                    fileName = Path.GetFileName(filePath);
                }
                _mainFnWithExtension = fileName + extension;
                _attachFilesDirName = fileName + "_files";

                string dirName = Path.GetDirectoryName(filePath);
                // A bare file name has no directory, so the application base directory is used.
                // _mainFileDirPath always ends with a separator.
                if (string.IsNullOrEmpty(dirName))
                {
                    dirName = AppDomain.CurrentDomain.BaseDirectory;
                }
                _mainFileDirPath = dirName + Path.DirectorySeparatorChar;
            }

            // A one-character AttachedFilesDirectory is ignored. Adding a trailing separator makes
            // GetDirectoryName return the folder itself: "C:\out\imgs" becomes "C:\out\imgs\" and
            // then "C:\out\imgs".
            if (attachedDir != null && attachedDir.Length > 1)
            {
                if (attachedDir[attachedDir.Length - 1] != Path.DirectorySeparatorChar)
                {
                    attachedDir += Path.DirectorySeparatorChar;
                }
                _attachFilesDirName = Path.GetDirectoryName(attachedDir);
                // For stream exports the main folder falls back to the attached folder.
                if (_mainFileDirPath == null)
                {
                    _mainFileDirPath = _attachFilesDirName + Path.DirectorySeparatorChar;
                }
                ImgUrlPrefix = this.HtmlSaveOptions.AttachedFilesUrlPrefix;
                // With a stream provider, links use the workbook-based folder name rather than the
                // given directory.
                if (this.HtmlSaveOptions.StreamProvider != null)
                {
                    _attachFilesDirName = GetBookAttachedFilesDirName();
                }
            }
            else if (string.IsNullOrEmpty(filePath))
            {
                // For a stream export with no attached directory, the temp folder is used only
                // when there is no provider and IsExpImageToTempDir is set. Otherwise paths stay
                // relative.
                if (this.HtmlSaveOptions.StreamProvider == null && this.HtmlSaveOptions.IsExpImageToTempDir)
                {
                    _mainFileDirPath = Path.GetTempPath();
                }
                else
                {
                    _mainFileDirPath = "";
                }
                _attachFilesDirName = GetBookAttachedFilesDirName();
                ImgUrlPrefix = this.HtmlSaveOptions.AttachedFilesUrlPrefix;
            }

            Init();

            // A provider from the options wins, including the MHTML one installed above. Otherwise
            // files are written under _mainFileDirPath.
            _expProvider = option.StreamProvider;
            if (_expProvider == null)
            {
                _expProvider = new StreamProviderExportHtmlFile(_mainFileDirPath, this);
            }

            CollectNames();
        }

        /// <summary>
        /// "C:\data\Sales.xlsx" gives "Sales_files". Workbook must already be set.
        /// </summary>
        private string GetBookAttachedFilesDirName()
        {
            string bookName = string.IsNullOrEmpty(this.Workbook.FileName) ? "_files" : Path.GetFileNameWithoutExtension(this.Workbook.FileName);
            return bookName + "_files";
        }

        /// <summary>
        /// Cache settings are restored only once, since _sheetCacheOptions is then nulled. The
        /// workbook and each exported sheet get the bitwise complement of the options Init saved,
        /// with sheets taken in reverse. Afterwards Workbook and _sheetList are null, so members
        /// that read them must not be called.
        /// </summary>
        public void Dispose()
        {
            HyperlinkCollectionsFromFormula = null;

            if (_sheetCacheOptions != null)
            {
                this.Workbook.AccessCache.ClearCacheByWorkbook((AccessCacheOptions)(~(int)_bookCacheOptions), true);
                for (int i = _sheetCacheOptions.Length - 1; i > -1; i--)
                {
                    _sheetList[i].Cells.ClearAccessCacheToSheetData((AccessCacheOptions)(~(int)_sheetCacheOptions[i]));
                }
                _sheetCacheOptions = null;
            }

            if (_metrics != null)
            {
                _metrics.Dispose();
            }
            _fontsInfo = null;
            _dftStyleCopy = null;


            this.Workbook = null;
            _sheetList = null;
        }


        /// <summary>
        /// sheet name Vs (cell name Vs reference name)
        /// "RANGE!A2:G20"
        /// </summary>
        internal Hashtable HyperLinkRefNames { get { return _hyperLinkRefNames; } }
        private Hashtable _hyperLinkRefNames = null;

        /// <summary>
        /// Maps target sheet name to a table of target top-left cell name and reference string. It
        /// covers every sheet in the workbook, not only those Init later picks, because it runs
        /// before Init. Links that fail to parse or name a missing sheet are skipped, and when
        /// several links hit one cell the first is kept.
        /// </summary>
        private Hashtable GetHyperLinkRefNames(WorksheetCollection sheets)
        {
            Hashtable sheetHrefs = new Hashtable();
            int count = sheets.Count;
            Worksheet sheet = null;
            for (int i = 0; i < count; i++)
            {
                sheet = sheets[i];
                int linkCount = sheet.m_Hyperlinks.Count;

                ArrayList worksheetAllHrefs = new ArrayList();
                GetWorksheetLinks(sheet, linkCount, worksheetAllHrefs);

                int resultCount = worksheetAllHrefs.Count;
                for (int j = 0; j < resultCount; j++)
                {
                    Hyperlink link = (Hyperlink)worksheetAllHrefs[j];
                    string sheetName = null;
                    CellArea area;
                    bool status = HTMLUtil.ParseHrefAddress(sheets, link, out sheetName, out area);
                    if (status)
                    {
                        if (sheets[sheetName] == null)
                        {
                            continue;
                        }
                        if (sheetHrefs[sheetName] == null)
                        {
                            sheetHrefs[sheetName] = new Hashtable();
                        }
                        Cell cell = sheets[sheetName].Cells[area.StartRow, area.StartColumn];
                        string nameStr = "";
                        // An address without '!' is kept as written; a sheet-qualified one becomes
                        // "RANGE!" plus the area's reference.
                        if (link.Address.IndexOf('!') == -1)
                        {
                            nameStr = link.Address;
                        }
                        else
                        {
                            nameStr = "RANGE!" + area.ToRefTo();
                        }
                        Hashtable sheetHt = (Hashtable)sheetHrefs[sheetName];
                        if (sheetHt[cell.Name] == null)
                        {
                            sheetHt.Add(cell.Name, nameStr);
                        }
                    }
                }
            }
            return sheetHrefs;
        }

        /// <summary>
        /// Cell hyperlinks are added first, then shape hyperlinks with a non-empty address, each in
        /// collection order.
        /// </summary>
        private static void GetWorksheetLinks(Worksheet sheet, int linkCount, ArrayList totalLinks)
        {
            // Get all worksheet hyperlinks
            for (int i = 0; i < linkCount; i++)
                totalLinks.Add(sheet.m_Hyperlinks[i]);

            // Get shape hyperlinks
            if (sheet.HasShapes)
            {
                foreach (Shape shape in sheet.m_Shapes)
                    if (shape.Hyperlink != null && !string.IsNullOrEmpty(shape.Hyperlink.Address))
                        totalLinks.Add(shape.Hyperlink);
            }
        }

        /// <summary>
        /// Keys are sheet name, StartColumn and StartRow joined by '#'. A name whose range starts
        /// at column 2, row 0 of Sheet1 maps "Sheet1#2#0" to its text. "_FilterDatabase", empty
        /// references, "=CUBE" formulas and names without a range are skipped. A later name with
        /// the same start cell overwrites an earlier one.
        /// </summary>
        private void CollectNames()
        {
            NameCollection names = this.Workbook.Worksheets.m_Names;

            CellArea area;
            Range range = null;
            string tmpKey = "";
            foreach (Name nm in names)
            {
                switch (nm.Text)
                {
                    case "_FilterDatabase":
                        continue;
                    default:
                        string refs = nm.RefersTo;
                        if (string.IsNullOrEmpty(refs))
                            continue;
                        break;
                }
                if (nm.RefersTo.StartsWith("=CUBE"))
                    continue;
                range = nm.GetRange(false);
                if (range == null)
                {
                    continue;
                }
                area = range.Area;
                tmpKey = range.Worksheet.Name + "#" + area.StartColumn.ToString() + "#" + area.StartRow.ToString();
                this.NamesMap[tmpKey] = nm.Text;
            }
        }


        internal HTMLFontMetrics FontMetrics { get { return _metrics; } }

        internal DataExpFonts FontsInfo { get { return _fontsInfo; } }

        internal Hashtable PicHashtable { get { return _picHs; } set { _picHs = value; } }

        internal Style DefaultStyleCopy { get { return _dftStyleCopy; } }



        /// <summary>
        /// With ExportActiveWorksheetOnly, the list is just the active sheet, with no visibility,
        /// type or SheetSet check. Otherwise it keeps worksheets and chart sheets that are visible,
        /// or hidden when ExportHiddenWorksheet allows it, and in SheetSet if one is given, in
        /// workbook order.
        /// </summary>
        private void Init()
        {
            // Sets the sheets
            Aspose.Cells.Collections.IntArrayList outputSheets = HtmlSaveOptions.SheetSet == null ? null : HtmlSaveOptions.SheetSet.GetOutputSheets(this.Workbook.Worksheets);
            if (HtmlSaveOptions.ExportActiveWorksheetOnly)
            {
                Worksheet sheet = this.Workbook.Worksheets[this.Workbook.Worksheets.ActiveSheetIndex];
                _sheetList = new Worksheet[] { sheet };
            }
            else
            {
                Worksheet[] sheets = new Worksheet[this.Workbook.Worksheets.Count];
                int count = 0;
                for (int i = 0; i < sheets.Length; i++)
                {
                    Worksheet sheet = this.Workbook.Worksheets[i];
                    if ((sheet.IsVisible || this.HtmlSaveOptions.ExportHiddenWorksheet) && (sheet.Type == SheetType.Worksheet || sheet.Type == SheetType.Chart))
                    {
                        if (outputSheets == null || outputSheets.Contains(sheet.Index))
                            sheets[count++] = sheet;
                    }
                }
                // The array is trimmed to the sheets kept, so _sheetList positions are dense and
                // differ from workbook indexes whenever a sheet was skipped.
                if (count < sheets.Length)
                {
                    _sheetList = new Worksheet[count];
                    Array.Copy(sheets, 0, _sheetList, 0, count);
                }
                else
                {
                    _sheetList = sheets;
                }
            }

            // MHTML always uses a frameset. Other formats do so only when more than one sheet goes
            // out or ExportSingleTab is set.
            IsFrameSet = (HtmlSaveOptions.SaveFormat == SaveFormat.MHtml ? true : _sheetList.Length > 1) || this.HtmlSaveOptions.ExportSingleTab;

            // Reads _sheetList, so it must follow the selection above.
            InitWorkBookAllInnerHrefs();

            // Cache Options
            _bookCacheOptions = this.Workbook.AccessCache.CurrentCacheOptions;

            // Gets the sheets cache options
            _sheetCacheOptions = new AccessCacheOptions[_sheetList.Length];

            // Sets to iterate
            this.Workbook.AccessCache.CacheByWorkbook(SaveCacheOptions, Aspose.Cells.CellsSs.CellsProcessType.Saving);

            // Walk all sheet
            for (int i = _sheetList.Length - 1; i > -1; i--)
            {
                // Each sheet's cache options are saved before the sheet is switched to saving
                // mode, so Dispose can hand them back; the workbook's options were saved the same
                // way above.
                _sheetCacheOptions[i] = _sheetList[i].AccessCache.CacheOptions;
                _sheetList[i].Cells.CacheForAccessToSheetData(SaveCacheOptions);
            }

            // Shared number-formatting options for the whole export, using the workbook's
            // globalization settings.
            _fo = new Aspose.Cells.Format.FormatOptions();
            _fo.Globalization = this.Workbook.Settings.GlobalizationSettings;
            Format.CellsDigitCalculatorCachedStyle calculator;
            calculator = new Format.CellsDigitCalculatorCachedStyle(this.Workbook, true, true, false);
            _fo.DigitsCalculator = calculator;

            _ImageIndex = 0;
        }

        /// <summary>
        /// Opens "tabstrip.htm" in the attached folder through the provider and wraps
        /// options.ResultStream, using UTF-8 when no encoding is set. The reference is stored in
        /// _pathHs under the bare name. Hashtable.Add throws on a repeated key, so this may be
        /// called only once per export.
        /// </summary>
        internal HTMLStreamWriter GetTabstripFileWriter(StreamProviderOptions options)
        {
            string fullPath = "tabstrip.htm";
            options.defaultPath = GetDefaultAttachedFilePath(fullPath);
            _expProvider.InitStream(options);
            Stream stream = options.ResultStream;
            Encoding encoding = HtmlSaveOptions.Encoding;
            if (encoding == null) encoding = Encoding.UTF8;
            HTMLStreamWriter writer = new HTMLStreamWriter(stream, encoding, HtmlSaveOptions.HtmlVersion, HtmlSaveOptions.IsMobileCompatible);
            _pathHs.Add(fullPath, GetCustomPath(options));
            return writer;
        }

        /// <summary>
        /// For MHTML the passed stream is ignored: the provider opens one named
        /// _mainFnWithExtension, and its options.stream is used. The main file is never recorded in
        /// _pathHs.
        /// </summary>
        internal HTMLStreamWriter GetMainFileWriter(Stream stream)
        {
            Encoding encoding = HtmlSaveOptions.Encoding;
            if (encoding == null)
                encoding = Encoding.UTF8;
            HTMLStreamWriter writer;
            if (HtmlSaveOptions.SaveFormat == SaveFormat.MHtml)
            {
                StreamProviderOptions option = new StreamProviderOptions();
                option.defaultPath = _mainFnWithExtension;
                _expProvider.InitStream(option);
                writer = new HTMLStreamWriter(option.stream, encoding, HtmlSaveOptions.HtmlVersion, HtmlSaveOptions.IsMobileCompatible);
                return writer;
            }
            else
            {
                writer = new HTMLStreamWriter(stream, encoding, HtmlSaveOptions.HtmlVersion, HtmlSaveOptions.IsMobileCompatible);
                return writer;
            }
        }

        /// <summary>
        /// Same steps as GetTabstripFileWriter, for "stylesheet.css"; it too may be called only
        /// once.
        /// </summary>
        internal HTMLStreamWriter GetStylesheetcssWriter(StreamProviderOptions options)
        {
            string fullPath = "stylesheet.css";
            options.defaultPath = GetDefaultAttachedFilePath(fullPath);
            _expProvider.InitStream(options);
            Stream stream = options.ResultStream;
            Encoding encoding = HtmlSaveOptions.Encoding;
            if (encoding == null) encoding = Encoding.UTF8;
            HTMLStreamWriter writer = new HTMLStreamWriter(stream, encoding, HtmlSaveOptions.HtmlVersion, HtmlSaveOptions.IsMobileCompatible);
            _pathHs.Add(fullPath, GetCustomPath(options));
            return writer;
        }

        /// <summary>
        /// Same steps as GetTabstripFileWriter, for "filelist.xml"; it too may be called only once.
        /// </summary>
        internal HTMLStreamWriter GetFileListWriter(StreamProviderOptions options)
        {
            string fullPath = "filelist.xml";
            options.defaultPath = GetDefaultAttachedFilePath(fullPath);
            _expProvider.InitStream(options);
            Stream stream = options.ResultStream;
            Encoding encoding = HtmlSaveOptions.Encoding;
            if (encoding == null) encoding = Encoding.UTF8;
            HTMLStreamWriter writer = new HTMLStreamWriter(stream, encoding, HtmlSaveOptions.HtmlVersion, HtmlSaveOptions.IsMobileCompatible);
            _pathHs.Add(fullPath, GetCustomPath(options));
            return writer;
        }

        /// <summary>
        /// Unlike the other writers, a stream already present in options is reused and InitStream
        /// is skipped. Each sheetfilename may be requested only once, since it becomes a _pathHs
        /// key.
        /// </summary>
        internal HTMLStreamWriter GetSheetFileWriter(string sheetfilename, StreamProviderOptions options)
        {
            string fullPath = sheetfilename;
            options.defaultPath = GetDefaultAttachedFilePath(fullPath);
            if (options.stream == null)
            {
                _expProvider.InitStream(options);
            }
            Stream stream = options.ResultStream;
            Encoding encoding = HtmlSaveOptions.Encoding;
            if (encoding == null) encoding = Encoding.UTF8;
            HTMLStreamWriter writer = new HTMLStreamWriter(stream, encoding, HtmlSaveOptions.HtmlVersion, HtmlSaveOptions.IsMobileCompatible);
            _pathHs.Add(fullPath, GetCustomPath(options));
            return writer;
        }


        /// <summary>
        /// With one exported sheet or none, the name comes from FilePathProvider if set, else "".
        /// With several, it is built from the sheet's 1-based position in _sheetList, and a name
        /// not in _sheetList gives "".
        /// </summary>
        internal string GetSheetFileName(string sheetName)
        {
            if (_sheetList.Length <= 1)
            {
                if (this.HtmlSaveOptions != null && this.HtmlSaveOptions.FilePathProvider != null)
                {
                    return this.HtmlSaveOptions.FilePathProvider.GetFullName(sheetName);
                }
                else return "";
            }
            else
            {
                for (int i = _sheetList.Length - 1; i > -1; i--)
                {
                    Worksheet sheet = _sheetList[i];
                    if (sheet.Name == sheetName)
                    {
                        string path = "sheet" + HTMLUtil.GetLpadString(i + 1, 3) + ".htm";
                        return path;
                    }
                }
                return "";
            }
        }

        private readonly ArrayList _bookInnerHrefList = new ArrayList();
        internal ArrayList GetWorkBookAllInnerHrefs()
        {
            return _bookInnerHrefList;
        }
        /// <summary>
        /// Collects cell hyperlinks of the exported sheets whose link type is InnerLinkType. A link
        /// whose type lookup throws is skipped, so one bad address does not stop the export.
        /// </summary>
        private void InitWorkBookAllInnerHrefs()
        {
            for (int idx = 0; idx < _sheetList.Length; idx++)
            {
                Worksheet sheet = _sheetList[idx];
                if (sheet.m_Hyperlinks.Count > 0)
                {
                    for (int j = 0; j < sheet.m_Hyperlinks.Count; j++)
                    {
                        Hyperlink link = sheet.m_Hyperlinks[j];
                        try
                        {
                            if (link.GetLinkType(this.Workbook.Worksheets) == InnerLinkType)
                            {
                                _bookInnerHrefList.Add(link);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

        }

        internal Aspose.Cells.Format.FormatOptions FormatOptions { get { return _fo; } }

        private Aspose.Cells.Format.FormatOptions _fo = null;

        /// <summary>
        /// Assigned only in the constructor; null unless ExcludeUnusedStyles applied.
        /// </summary>
        internal readonly Aspose.Cells.Collections.BoolArray StyleUsedFlags;
        internal readonly Aspose.Cells.Collections.BoolArray StyleUsedFlagsPre;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Workbook Workbook;
        internal Worksheet[] _sheetList;
        /// <summary>
        /// One entry per _sheetList position, filled by Init and read by Dispose.
        /// </summary>
        private AccessCacheOptions[] _sheetCacheOptions;
        private AccessCacheOptions _bookCacheOptions;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal HtmlSaveOptions HtmlSaveOptions;

        /// <summary>
        /// Every attached file goes through this provider. It is set in the constructor, first for
        /// MHTML and then from the options or a file-based default.
        /// </summary>
        internal IStreamProvider _expProvider;
        internal bool IsExpToStream;
        internal Hashtable _base64StyleMap;

    }
}
