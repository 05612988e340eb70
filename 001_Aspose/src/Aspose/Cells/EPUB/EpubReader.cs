/*
 * Imports an EPUB archive into a workbook. The container file leads to the OPF package. Its
 * manifest supplies CSS, which is merged into shared style tables, and images, which are buffered
 * in memory, while its NCX table of contents drives sheet creation. Read has to load styles and
 * pictures before any page is parsed, because each HTML page gets its own HTMLImpHandler that
 * receives those tables. NCX entries pointing at .htm or .xhtml files become worksheets, and sheet
 * 0 holds either a generated catalog or the parsed nav document. Links gathered while parsing are
 * resolved last, once their target sheets exist, and are written as internal hyperlinks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;
using Aspose.Cells.HTML;
using Aspose.Cells.Internal.Porting;
using System.Collections;

namespace Aspose.Cells.EPUB
{
    /// <summary>
    /// Epub文件读取
    /// </summary>
    internal class EpubReader
    {
        private Workbook _book = null;

        private EbookLoadOptions _loadOptions;
        /// <summary>
        /// Collects the parsed container, package and NCX, together with their absolute paths
        /// inside the zip.
        /// </summary>
        private EpubDocument _epubFormat;
        //styles
        private Hashtable _styleMap;
        /// <summary>
        /// Together with _styleMap, holds the rules merged from all manifest stylesheets by
        /// CombineHashtable, so a key defined in a later stylesheet replaces the earlier value;
        /// both tables are handed to every page handler.
        /// </summary>
        private Hashtable _htmlStyleMap;
        //pictures
        private Hashtable _picMap;
        //hrefs
        private Hashtable _tagMap;

        /// <summary>
        /// Assigned at the start of Read and used by GetEntryStream, so no entry can be fetched
        /// before Read runs.
        /// </summary>
        private ZipFile _zipFile = null;

        internal bool IsEncrypted = false;

        /// <summary>
        /// Next free row on sheet 0 for the generated catalog; CreateCatelog advances it once per
        /// entry across all recursive calls, so rows follow depth-first order.
        /// </summary>
        private int navRow = 0;

        public EpubReader(Workbook workbook, LoadOptions loadOptions)
        {
            _book = workbook;
            // Options are normalized into an EbookLoadOptions: null gets a fresh one, any other
            // LoadOptions type is copied into a fresh one, and an EbookLoadOptions is used as is,
            // so in that case SetLoadFormat below changes the caller's own object.
            if (loadOptions == null)
            {
                _loadOptions = new EbookLoadOptions(LoadFormat.Epub);
            }
            else if ((loadOptions is EbookLoadOptions) == false)
            {
                _loadOptions = new EbookLoadOptions(LoadFormat.Epub);
                this._loadOptions.Copy(loadOptions);
            }
            else
            {
                this._loadOptions = (EbookLoadOptions)loadOptions;
            }
            this._loadOptions.SetLoadFormat(LoadFormat.Epub);
        }

        internal void Read(ZipFile zipFile)
        {
            this._zipFile = zipFile;
            _epubFormat = new EpubDocument();


            // The container file gives the path of the OPF package; without a root file there is
            // nothing to follow, hence the exception.
            _epubFormat.Ocf = OcfReader.Read(zipFile);
            _epubFormat.OcfAbsolutePath = "META-INF/container.xml";
            _epubFormat.OpfAbsolutePath = _epubFormat.Ocf.RootFilePath;
            if (_epubFormat.OpfAbsolutePath == null)
            {
                throw new CellsException(ExceptionType.FileFormat, "Epub OCF doesn't specify a root file.");
            }

            _epubFormat.Opf = OpfReader.Read(zipFile, _epubFormat.OpfAbsolutePath);



            // The nav document path from the OPF is relative to the OPF's folder, so it is joined
            // with that folder to form a zip entry path.
            string navPath = _epubFormat.Opf.FindNavPath();
            if (navPath != null)
            {
                _epubFormat.NavAbsolutePath = Path.Combine(Path.GetDirectoryName(_epubFormat.OpfAbsolutePath), navPath);
            }

            HTMLImpCssParser cssParser = new HTMLImpCssParser();
            _styleMap = new Hashtable();
            _htmlStyleMap = new Hashtable();
            _picMap = new Hashtable();
            _tagMap = new Hashtable();
            // Manifest hrefs are relative to the OPF folder; dir turns them into zip entry names.
            string dir = Path.GetDirectoryName(_epubFormat.OpfAbsolutePath);

            //parse css
            foreach (OpfManifestItem item in _epubFormat.Opf.Manifest.Items)
            {
                // Each stylesheet is run through its own handler and its tables are merged into
                // the shared maps; stylesheets missing from the zip are skipped.
                if (item.MediaType == "text/css")
                {
                    string cssPath = HTMLUtil.Combine(dir, item.Href);
                    Stream stream = GetEntryStream(cssPath);
                    if (stream == null) continue;
                    HTMLImpHandler handler = new HTMLImpHandler(null, stream, this._book, this._loadOptions);
                    handler.ProcessCss(stream, null);
                    CombineHashtable(_styleMap, handler._htmlEleReader.StyleMap);
                    CombineHashtable(_htmlStyleMap, handler._htmlEleReader.HtmlStyleMap);
                }
                else if (item.MediaType.StartsWith("image"))
                {
                    // Images are read whole and keyed by their combined zip path; CreateWorksheet
                    // later rewrites these keys relative to each page.
                    string picPath = HTMLUtil.Combine(dir, item.Href);
                    Stream stream = GetEntryStream(picPath);
                    if (stream == null) continue;
                    string key= picPath;
                    _picMap.Add(key, stream);
                }
            }

            // The NCX drives sheet creation; without it no content sheets are made and only the
            // nav document, if present, fills sheet 0.
            string ncxPath = _epubFormat.Opf.FindNcxPath();
            if (ncxPath != null)
            {
                _epubFormat.NcxAbsolutePath = HTMLUtil.Combine(Path.GetDirectoryName(_epubFormat.OpfAbsolutePath), ncxPath);
                _epubFormat.Ncx = NcxReader.Read(zipFile, _epubFormat.NcxAbsolutePath);

                //load worksheets
                for (int i = 0; i < _epubFormat.Ncx.NavMap.NavPoints.Count;i++ )
                {
                    NcxNavPoint navPoint = _epubFormat.Ncx.NavMap.NavPoints[i];
                    if (navPoint.ContentSrc == null) continue;
                    // Only entries whose target names an .htm or .xhtml file get a sheet; this is
                    // a substring test, so a fragment target such as ch1.xhtml#sec2 also
                    // qualifies.
                    bool isFileNavpoint = (navPoint.ContentSrc.Contains(".xhtm") || navPoint.ContentSrc.Contains(".htm"));
                    if (isFileNavpoint)
                    {
                        CreateWorksheet(navPoint, Path.GetDirectoryName(_epubFormat.NcxAbsolutePath));
                    }
                    // The catalog is built from the NCX only when there is no nav document,
                    // because otherwise sheet 0 receives the parsed nav; it runs after
                    // CreateWorksheet so navPoint.Worksheet is already set for the links.
                    if (navPath == null)
                    {
                        CreateCatelog(navPoint, 0);
                    }
                }
                // Sheet 0, holding the catalog or nav, is named after the NCX title, cleaned and
                // made unique by HandleSheetName.
                _book.Worksheets[0].Name = HandleSheetName(_book,_epubFormat.Ncx.DocTitle);
            }

            //read nav
            if (navPath != null)
            {
                // A nav entry missing from the zip ends Read here, before the tag-link pass below.
                Stream stream = GetEntryStream(_epubFormat.NavAbsolutePath);
                if (stream == null) return;
                HTMLImpHandler handler = new HTMLImpHandler(null, stream,
                this._book, this._loadOptions);
                // The nav document is parsed onto sheet 0 with the shared styles and images;
                // pictures keep their zip-path keys here, unlike the per-page rewrite in
                // CreateWorksheet.
                Worksheet navs = this._book.Worksheets[0];
                handler._htmlEleReader.Sheet = navs;
                handler._htmlEleReader.StyleMap = _styleMap;
                handler._htmlEleReader.HtmlStyleMap = _htmlStyleMap;
                foreach (string key in _picMap.Keys)
                {
                    handler._htmlEleReader._picMap.Add(key, this._picMap[key]);
                }
                handler.ParseHtml(null, stream, navs.Name);

                // AddLink resolves targets through the NCX tree, so nav links are only added when
                // an NCX was read.
                if (this._epubFormat.Ncx != null)
                {
                    foreach (HtmlHref href in handler.NavMap)
                    {
                        Cell targetCell = href.TargetCell;
                        if (targetCell != null)
                        {
                            AddLink(navs, targetCell.Row,targetCell.Column, href.Href, null);
                        }
                    }
                }

                if (ncxPath == null)
                {
                    // Without an NCX, sheet 0 is named from the document title with its last eight
                    // characters removed.
                    string name = this._book.Worksheets.BuiltInDocumentProperties.Title;
                    name = name.Substring(0, name.Length - 8);
                    navs.Name = HandleSheetName(_book,name);
                }

            }

            //handle tag cells
            foreach (string name in this._tagMap.Keys)
            {
                // Each sheet's recorded hrefs become hyperlinks only now, after every content
                // sheet exists, so links to later chapters can find their target sheet.
                List<HtmlHref> hrefs = (List<HtmlHref>)this._tagMap[name];
                foreach (HtmlHref href in hrefs)
                {
                    Cell targetCell = href.TargetCell;
                    if (targetCell != null)
                    {
                        AddLink(this._book.Worksheets[name], targetCell.Row, targetCell.Column, href.Href, null);
                    }
                }
            }


        }

        //navMap
        private void CreateWorksheet(NcxNavPoint navPoint, string dir)
        {
            // Builds one sheet for a file entry and then recurses into its children, so a nested
            // NCX yields a flat run of sheets in depth-first order; entries without content are
            // ignored.
            if (navPoint.ContentSrc == null) return;
            bool isFileNavpoint = (navPoint.ContentSrc.Contains(".xhtm") || navPoint.ContentSrc.Contains(".htm"));
            if (isFileNavpoint)
            {
                string name = HandleSheetName(_book, navPoint.NavLabelText);
                Worksheet ws = _book.Worksheets.Add(name);
                navPoint.Worksheet = ws;
                string tag = GetHrefTag(navPoint.ContentSrc);
                // The fragment and its '#' are stripped before locating the file: for
                // ch1.xhtml#sec2 the tag is sec2, and src keeps the first 14 - 1 - 4 = 9
                // characters, ch1.xhtml.
                string src = tag == null ? navPoint.ContentSrc : navPoint.ContentSrc.Substring(0, navPoint.ContentSrc.Length - 1 - tag.Length);
                string filePath = Path.Combine(dir, src);
                // A page missing from the zip still leaves an empty sheet but creates no handler,
                // so nothing is added to _tagMap for it.
                Stream stream = GetEntryStream(filePath);
                HTMLImpHandler handler = null;
                if (stream != null)
                {
                    handler = new HTMLImpHandler(null, stream,
                        this._book, this._loadOptions);
                    handler._htmlEleReader.Sheet = ws;
                    handler._htmlEleReader.StyleMap = _styleMap;
                    handler._htmlEleReader.HtmlStyleMap = _htmlStyleMap;
                    // Every image key is rewritten relative to this page's folder, so image
                    // references inside the page match the handler's picture lookup.
                    foreach (string key in _picMap.Keys)
                    {
                        string path = GetImageRelativePath(key, _epubFormat.OpfAbsolutePath, filePath);
                        handler._htmlEleReader._picMap.Add(path, this._picMap[key]);
                    }
                    handler.ParseHtml(null, stream, ws.Name);
                }

                // Child entries whose target names this page's file start out pointing at this
                // sheet; the recursive call then runs for each child and may give it a sheet of
                // its own.
                foreach (NcxNavPoint point in navPoint.NavPoints)
                {
                    if (point.ContentSrc.Contains(Path.GetFileName(src)))
                    {
                        point.Worksheet = navPoint.Worksheet;
                    }
                    CreateWorksheet(point, dir);
                }

                // Hrefs found while parsing are stored under the sheet name, for the final link
                // pass in Read and for anchor lookup in AddLink.
                if (handler != null && handler.NavMap.Count > 0)
                {
                    this._tagMap.Add(ws.Name, handler.NavMap);
                }
            }
        }

        public static string GetImageRelativePath(string imagePath,string opfPath,string htmlPath)
        {
            // Both paths are placed under the OPF folder, split on either slash, and compared
            // segment by segment; the result climbs out of the page folder with one '..' per
            // unshared segment and then descends into the image folder.
            string opfDir = Path.GetDirectoryName(opfPath);

            string htmlDir = Path.GetDirectoryName(Path.Combine(opfDir,htmlPath));
            string imageDir = Path.GetDirectoryName(Path.Combine(opfDir, imagePath));
            char[] seps ={ '\\', '/' };
            string[] htmlDirs = htmlDir.Split(seps);
            string[] imageDirs = imageDir.Split(seps);
            int samedirlen=0;
            for (int i = 0; i < Math.Min(htmlDirs.Length, imageDirs.Length); i++)
            {
                if (!PalString.Equals(htmlDirs[i], imageDirs[i], true))
                {
                    break;
                }
                samedirlen++;
            }
            // Example: image images/a.png, OPF OEBPS/content.opf and page text/ch1.xhtml give the
            // segments OEBPS,text and OEBPS,images; one segment is shared and one '..' is needed,
            // so the result is ../images/a.png.
            int updir = htmlDirs.Length - samedirlen;
            // An empty last segment means the page folder is empty, as when the page and the OPF
            // sit at the zip root, and it must not add a '..': OPF content.opf, page ch1.xhtml and
            // image img/a.png give img/a.png.
            if(String.IsNullOrEmpty(htmlDirs[htmlDirs.Length-1]))
            {
                updir--;
            }
            StringBuilder sb = new StringBuilder(255);
            for (int i = 0; i < updir; i++)
            {
                if(sb.Length>0)
                    sb.Append("/");
                sb.Append("..");
            }
            for(int i=samedirlen;i<imageDirs.Length;i++)
            {
                if (sb.Length > 0)
                    sb.Append("/");
                sb.Append(imageDirs[i]);
            }
            if (sb.Length > 0)
                sb.Append("/");
            sb.Append( Path.GetFileName(imagePath));
            return sb.ToString();
        }

        public static string GetImageRelativePath0(string imageRelativePath,string opfPath,string htmlPath)
        {
            // Builds a path from the page's folder back to the OPF folder and appends
            // imageRelativePath, splitting only on backslashes; for example, OEBPS\content.opf and
            // OEBPS\text\ch1.xhtml share one segment, so images/a.png becomes ../images/a.png.
            string opfDir = Path.GetDirectoryName(opfPath);
           
            string htmlDir = Path.GetDirectoryName(htmlPath);
            string[] opfChars = string.IsNullOrEmpty(opfDir)?new string[0]:opfDir.Split('\\');
            string[] htmlChars = htmlDir.Split('\\');
            int size = 0;
            while (size < opfChars.Length && size < htmlChars.Length && opfChars[size] == htmlChars[size])
            {
                size++;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = size; i < htmlChars.Length; i++)
            {
                sb.Append("..").Append("/");
            }
            for (int i = size; i < opfChars.Length; i++)
            {
                sb.Append(opfChars[i]).Append("/");
            }
            sb.Append(imageRelativePath); 
            return sb.ToString();
        }

        //catelog sheet
        private void CreateCatelog(NcxNavPoint navPoint, int indent)
        {
            // Writes the entry label in column A of sheet 0 at navRow, left-aligned and indented
            // one level per nesting depth, then links it to the entry's sheet; children whose
            // target is not an .htm or .xhtml file are skipped along with their descendants.
            Worksheet nav = this._book.Worksheets[0];
            Cell cell=nav.Cells[navRow, 0];
            cell.Value = navPoint.NavLabelText;
            Style style = cell.GetStyle();
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.IndentLevel = indent;
            cell.SetStyle(style);
            Worksheet targetWs = navPoint.Worksheet;
            AddLink(nav, navRow,0, navPoint.ContentSrc, targetWs);
            navRow++;

            foreach (NcxNavPoint point in navPoint.NavPoints)
            {
                if (!(point.ContentSrc.Contains(".xhtm") || point.ContentSrc.Contains(".htm")))  continue;
                CreateCatelog(point, indent + 1);
            }
        }

        //find file in zip
        private Stream GetEntryStream(string path)
        {
            // Returns null when the entry is absent; otherwise copies the whole entry into a fresh
            // MemoryStream rewound to 0, so each caller gets its own seekable copy and the zip
            // input stream can be closed at once.
            ZipEntry entry = this._zipFile.GetEntry(path);
            if (entry == null) return null;
            MemoryStream ms = new MemoryStream();
            Stream input = this._zipFile.GetInputStream(entry);
            PalStreamUtil.CopyStream(input, ms);
            input.Close();
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        internal static string HandleSheetName(Workbook book,string sheetName)
        {
            // Names longer than 31 characters are cut to 28 characters plus '...', giving exactly
            // 31.
            if (sheetName.Length > 31)
            {
                sheetName = sheetName.Substring(0, 28) + "...";
            }
            // Each listed character, including the full-width colon, is replaced by '-', so the
            // length does not change.
            for (int i = sheetName.Length - 1; i >= 0; i--)
            {
                switch (sheetName[i])
                {
                    case ':':
                    case '\\':
                    case '/':
                    case '*':
                    case '[':
                    case ']':
                    case '?':
                     case '：':
                        sheetName = sheetName.Remove(i, 1);
                        sheetName = sheetName.Insert(i, "-");
                        break;
                }
            }
            // On a collision, -2, -3 and so on are appended until the name is free, e.g. Chapter
            // becomes Chapter-2; if that exceeds 31 characters the base is cut so that base +
            // '...' + counter is 31 long, e.g. 27 characters + '...' + 2.
            string baseName = sheetName;
            int c = 2;
            while (book.Worksheets[sheetName] != null)
            {
                sheetName = baseName + "-" + c.ToString();
                if (sheetName.Length > 31)
                {
                    sheetName = baseName.Substring(0, 28 - PalFormatter.IntToStr(c).Length) + "..." + c;
                }
                c++;
            }
            return sheetName;
        }

        private void AddLink(Worksheet ws, int row, int col, string href, Worksheet linkToWs)
        {
            // The fragment is split off the href: it selects a cell in the target sheet, while the
            // remaining part names the file.
            string hrefTag=GetHrefTag(href);
            if(hrefTag!=null)
            {
                href = href.Substring(0, href.Length - hrefTag.Length - 1);
            }
            string name=null;
            if(linkToWs!=null)
            {
                name = linkToWs.Name;
            }
            // When no target sheet is given, the first NCX entry in depth-first order whose
            // content contains the file part decides the sheet; an href with no match gets no
            // hyperlink.
            if (linkToWs == null)
            {
                NcxNavPoint point = FindNavpoint(this._epubFormat.Ncx.NavMap.NavPoints, href);
                if (point != null)
                {
                    linkToWs = point.Worksheet;
                }
            }
            if (linkToWs != null)
            {
                // Links point to A1 unless the fragment equals an href recorded for the target
                // sheet in _tagMap whose target cell is set, in which case that cell's name is
                // used.
                string tager="A1";
                if (hrefTag != null)
                {
                    if (_tagMap.ContainsKey(linkToWs.Name))
                    {
                        List<HtmlHref> hrefs = (List<HtmlHref>)this._tagMap[linkToWs.Name];
                        foreach (HtmlHref hh in hrefs)
                        {
                            if (hh.Href == hrefTag)
                            {
                                Cell targetCell = hh.TargetCell;
                                if(targetCell!=null)
                                {
                                    tager = targetCell.Name;
                                }
                                break;
                            }
                        }
                    }
                }
                // The address has the form 'Chapter 1'!B7, with the sheet name quoted.
                ws.m_Hyperlinks.Add(row, col, 1, 1, "'" + linkToWs.Name + "'!" + tager);
                
            }
        }

        internal static string GetHrefTag(string href)
        {
            // Returns the text after the last .xhtml# marker, else .html#, else .htm#, or null
            // when none is found; for ch1.xhtml#sec2 the marker sits at 3, so the tag starts at 3
            // + 7 = 10 and is sec2. A marker at position 0 counts as no match because of the index
            // > 0 tests.
            int index = href.LastIndexOf(".xhtml#");
            if (index > 0)
            {
                index += ".xhtml#".Length;
            }
            else
            {
                index = href.LastIndexOf(".html#");
                if (index > 0)
                {
                    index += ".html#".Length;
                }
                else
                {
                    index = href.LastIndexOf(".htm#");
                    if (index > 0)
                    {
                        index += ".htm#".Length;
                    }
                }

            }

            if(index>0)
            {
                return href.Substring(index);
            }
            return null;
        }

        private NcxNavPoint FindNavpoint(List<NcxNavPoint> points, string content)
        {
            // Depth-first search with a substring test, so the first entry in document order whose
            // ContentSrc contains the text wins; for example, ch1.xhtml also matches
            // ch1.xhtml#sec2.
            foreach (NcxNavPoint point in points)
            {
                if (point.ContentSrc.Contains(content)) return point;
                NcxNavPoint p = FindNavpoint(point.NavPoints, content);
                if (p != null) return p;
            }
            return null;
        }

        //combine 
        private void CombineHashtable(Hashtable t1, Hashtable t2)
        {
            // Copies every entry of t2 into t1; keys present only in t1 are kept.
            foreach (string key in t2.Keys)
            {
                if (t1.ContainsKey(key))
                {
                    //overwrite key and value
                    t1[key] = t2[key];
                }
                else
                {
                    t1.Add(key, t2[key]);
                }
            }
        }
    }
}
