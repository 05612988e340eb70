/*
 * Imports an HTML document into a workbook by running an HTMLParser twice over the same stream:
 * the first pass collects styles from style blocks, linked stylesheets, comments and meta tags,
 * and the second walks elements and text and hands them to HTMLImpElementsReader, which writes the
 * cells. The handler tracks nesting state for that reader. Open start tags form a chain of
 * HtmlNodeData prefixes with per-tag counts, and flags and counters track table, tr, td, p, div,
 * li and list nesting. A stack of HtmlTableElement levels expands cell areas when a table closes.
 * Start and end tags first pass through auto-repair, which can insert a missing tr before a td or
 * close one unclosed inner tag when an outer end tag arrives. Tables can be skipped or sent to
 * another sheet according to HtmlTableLoadOption entries and can become list objects, and shapes
 * with CSS left or right offsets are re-anchored to columns once the data pass ends.
 */
namespace Aspose.Cells.HTML;

using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Converter;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Utils;
using Aspose.Cells.Utility;

class HTMLImpHandler
{
    /// <summary>
    /// Set when a span style contains "mso-spacerun:yes"; it is passed to ParseText for the next
    /// text node only and cleared after every text node.
    /// </summary>
    private bool spacerun = false;

    internal HTMLImpElementsReader _htmlEleReader;

    /// <summary>
    /// Keys hold a sheet name and a file path joined by a '\b' character, and values are the
    /// streams to parse for that sheet; ReadMultiSheet splits the keys and IsMulti tests the
    /// values.
    /// </summary>
    internal Hashtable _sheetMap;
    /// <summary>
    /// Collects the href of each link element whose id is "shLink"; HandleLink adds to it during
    /// the style pass.
    /// </summary>
    private ArrayList _displaySheets;
    /// <summary>
    /// Created on first use by ReadStyleFromCSSFile; holds both the raw href and the resolved path
    /// of every stylesheet already requested, so each external file is read once per handler.
    /// </summary>
    internal Hashtable _stylesheets;
    /// <summary>
    /// _strFilePath is replaced by the FileStream name whenever a FileStream is supplied; it is the
    /// fallback base for GetPath and for resolving relative stylesheet links.
    /// </summary>
    internal string _strFilePath, _strDirectoryPath;
    internal bool _InHtmlTag, _isMultiSheet;
    /// <summary>
    /// When set, GetPath returns this directory ahead of the attached-files directory and the
    /// file's own directory.
    /// </summary>
    internal string _shapeDir;
    /// <summary>
    /// Turned on by a styled span inside table content and off at any span end; while on, tr and td
    /// tags go to the ShapeVml variants of the reader's handlers.
    /// </summary>
    private bool _isShapeVml;
    private bool _inTableTag;
    /// <summary>
    /// Depth of open p elements: raised at each p start and lowered at each p end, never below
    /// zero; several rules for br, span and table ends test whether it is positive.
    /// </summary>
    internal int _PTagCount;
    private bool _IsInTdTag;
    /// <summary>
    /// Counts td and th starts minus their ends; a div is fully handled only while this is zero,
    /// unless div support is switched on in the load options.
    /// </summary>
    internal int _tdTagCount;
    private bool _divInTd = false;

    /// <summary>
    /// Counts only tables that do not start inside a td; when it is exactly one at the body end,
    /// all column widths are set.
    /// </summary>
    private int _tableCnt = 0;
    /// <summary>
    /// Compared with HtmlTableLoadOption.TableIndex in HandleTable; it is read before being raised,
    /// so the first top-level table on a sheet has index 0. Init resets it for each parsed stream.
    /// </summary>
    private int _currSheetTableCnt = 0;

    /// <summary>
    /// A table is open while _tableStartCnt exceeds _tableEndCnt; ParseData uses the pair to see
    /// when the outermost filtered table closes, and the p handler only treats a p as a paragraph
    /// when they are equal.
    /// </summary>
    private int _tableStartCnt = 0;
    private int _tableEndCnt = 0;
    /// <summary>
    /// divEndCount is never allowed to exceed divCount; the div end handler ignores end tags when
    /// no div was counted and none is open.
    /// </summary>
    internal int divCount = 0;
    internal int divEndCount = 0;

    internal int trDivCount = 0;

    internal Hashtable Names = new Hashtable();

    internal bool _IsParseStyle = false;

    /// <summary>
    /// While _needToFixTrTag is set, a new tr start first closes any open td and tr; the td flag
    /// works the same way for consecutive td starts, so a missing end tag does not nest cells.
    /// </summary>
    private bool _needToFixTrTag = false;
    private bool _needToFixTdTag = false;

    /// <summary>
    /// Reader position saved before a table is redirected to another sheet; the table end handler
    /// restores it together with CurrSheet when IsSheetChanged is set.
    /// </summary>
    internal int CurrRow;
    internal int CurrCol;

    /// <summary>
    /// Top-left cell of the current table, one row and one column past the reader's position at
    /// table start; used as the corner of a list object created at table end.
    /// </summary>
    internal int StartTbRow;
    internal int StartTbCol;

    /// <summary>
    /// Reset to 0 at every table start and passed as the last column when the table becomes a list
    /// object.
    /// </summary>
    internal int MaxCol;

    internal Worksheet CurrSheet;

    internal HtmlTableLoadOption CurrTableLoadOption;

    /// <summary>
    /// One less than the start column of the current table level, or -1 when no table level is
    /// open; set on each push and pop of the table stack.
    /// </summary>
    internal int ColInitIndex = -1;
    /// <summary>
    /// While true, ParseData skips every element and text node until a table end tag arrives;
    /// HandleTable sets it for tables that no load option selects.
    /// </summary>
    private bool _dropTable = false;
    /// <summary>
    /// Class and id of the table being read; both are cleared at each table end.
    /// </summary>
    internal String TableClassName = null;
    internal String TableIdName = null;

    private bool _inFontTag;
    private bool _inDivTag;
    internal HtmlLoadOptions LoadOptions;
    /// <summary>
    /// True only between a redirected table's start and its end, when the saved CurrSheet, CurrRow
    /// and CurrCol must be put back.
    /// </summary>
    internal bool IsSheetChanged = false;

    internal bool IsInTdTag
    {
        get { return _IsInTdTag; }
    }

    internal bool IsDivInTd
    {
        get { return _divInTd; }
    }
    private bool _inTrTag;

    /// <summary>
    /// Row where the current tr started and row where its last td ended; a td that finds the end
    /// row past the begin row moves the reader back so cells of one tr share a row.
    /// </summary>
    private int _tdBeginRow = 0;

    private int _tdEndRow = 0;

    internal bool InTrTag
    {
        get { return _inTrTag; }
    }

    internal int TdBeginRow
    {
        get { return _tdBeginRow; }
    }

    /// <summary>
    /// End row of each td closed in the current tr; MaxRow takes the largest to place the reader
    /// when the tr closes, then the list is cleared.
    /// </summary>
    internal ArrayList tdRows = new ArrayList();

    /// <summary>
    /// Stays false when the style pass sees no element at all, and ParseData then treats the whole
    /// input as plain text.
    /// </summary>
    internal bool hasNode;

    /// <summary>
    /// One counter per tag type, indexed by the low bits of the tag value; counts open cloned
    /// prefix nodes so IsIn can ask whether a tag such as thead encloses the current position.
    /// </summary>
    private int[] tagsCount;

    /// <summary>
    /// Innermost open node of the prefix chain; the chain starts at a Root node made by Init, and
    /// nodes link upward through Parent and downward through Child.
    /// </summary>
    private HtmlNodeData _lastPrefix;
    /// <summary>
    /// Tag type of the last end tag handled, including the synthetic br end; the br handler tests
    /// whether it was a p.
    /// </summary>
    private HtmlTagType _lastSuffix;
    internal HTMLParser _parser;
    internal bool IsInHtmlParse = false;

    private Hashtable _tagMap;

    private List<HtmlHref> _navMap;

    /// <summary>
    /// Set on the first selected table start and cleared at each table end; pending free text is
    /// written to its own row only when it is false.
    /// </summary>
    internal bool firstEnterTable = false;

    /// <summary>
    /// Stylesheet files are opened and closed through this provider from the load options.
    /// </summary>
    internal IStreamProvider StreamProvider
    {
        get { return this.LoadOptions.StreamProvider; }
    }

    /// <summary>
    /// Reset to -1 after each table end, once the boundary border has been applied.
    /// </summary>
    private int _tableBoundaryStartCol = -1;
    /// <summary>
    /// 如果不处在table中，这个值<0
    /// </summary>
    internal int TableBoundaryStartCol
    {
        get { return _tableBoundaryStartCol; }
        set { _tableBoundaryStartCol = value; }
    }
    /// <summary>
    /// A new table is created at each selected table start, handed to SetTableBoundaryBorder at the
    /// table end, and then dropped.
    /// </summary>
    private Hashtable _tableBoundaryBorderHash = null;
    internal Hashtable TableBoundaryBorderHash
    {
        get { return _tableBoundaryBorderHash; }
    }

    private bool _inStrongTag = false;

    internal bool InStrongTag
    {
        get { return _inStrongTag; }
    }

    private bool _inEmTag = false;

    internal bool InEmTag
    {
        get { return _inEmTag; }
    }

    internal bool InDivTag
    {
        get { return _inDivTag; }
    }

    private bool _isInLiTag = false;
    internal bool IsInLiTag
    {
        get { return _isInLiTag; }
    }

    
    /// <summary>
    /// Builds the elements reader first because Init clears that reader's picture map and merge
    /// list.
    /// </summary>
    public HTMLImpHandler(string filePath, Stream fileStream, Workbook workbook,
        HtmlLoadOptions options)
    {
        LoadOptions = options;
        _htmlEleReader = new HTMLImpElementsReader(workbook, this);
        _strDirectoryPath = options.AttachedFilesDirectory;

        _strFilePath = filePath;
        _sheetMap = new Hashtable();
        _isMultiSheet = false;
        _isShapeVml = false;
        _displaySheets = new ArrayList();

        // A FileStream's own name replaces the given path, so relative resources resolve next to
        // the real file.
        if (fileStream != null && fileStream is FileStream)
            _strFilePath = ((FileStream)fileStream).Name;

        Init();
    }

    private void Init()
    {
        // Init resets per-stream nesting state; counters such as _tableCnt, _tableStartCnt and
        // _tableEndCnt are not touched here and carry over between ParseHtml calls.
        _lastSuffix = HtmlTagType.Unknown;

        _currSheetTableCnt = 0;
        divCount = 0;
        divEndCount = 0;
        trDivCount = 0;
        // GetPrefix, ParentTagIsTd and suffix repair all stop when they reach this Root node.
        _lastPrefix = new HtmlNodeData(HtmlNodeType.End, HtmlTagType.Root, "Root");
        // 256 entries match the mask of 255 used when counting prefix tags.
        tagsCount = new int[256];
        // Pictures already collected are kept across streams only for ebook loading.
        if (!(LoadOptions is EbookLoadOptions))
            _htmlEleReader._picMap.Clear();
        _htmlEleReader.ClearMergeList();
    }

    /// <summary>
    /// Both passes read the same stream, so the parser is reset before each; styles must be in the
    /// maps before the data pass so class lookups in cells find them. The prefix chain is unlinked
    /// once the stream is closed.
    /// </summary>
    public void ParseHtml(string filePath, Stream fileStream, string sheetName)
    {
        _strFilePath = filePath;

        if (fileStream != null && fileStream is FileStream)
            _strFilePath = ((FileStream)fileStream).Name;

        _parser = new HTMLParser(fileStream, LoadOptions.Encoding);
        Init();

        _parser.Reset();
        ParseStyles();
        _parser.Reset();
        ParseData();
        _parser.Close();
        RemoveNodes();
    }

    /// <summary>
    /// Parse css style and style attribute.
    /// </summary>
    public void ParseStyles()
    {
        // A single node object is reused by ParseTag for each element in this pass.
        HtmlNodeData nodeData = new HtmlNodeData();
        hasNode = false;

        _IsParseStyle = true;
        // Loop-continue flag: stays true until the parser reports end of input.
        bool eof = true;

        do
        {
            HtmlNodeDataType htmlNodeType = _parser.Parse();

            switch (htmlNodeType)
            {
                case HtmlNodeDataType.EofNode: // EOF
                    eof = false;
                    break;
                case HtmlNodeDataType.Comment:
                    // Comments are parsed here because they can carry CSS, VML or XML settings
                    // that must be known before cells are written.
                    string comment = _parser.ParseComment();
                    HandleComment(comment, nodeData);
                    break;
                case HtmlNodeDataType.SpecialComment:
                    _parser.SkipSpecialComment();
                    break;
                case HtmlNodeDataType.Element:
                    hasNode = true;
                    // End tags carry no style information, so only start and self-closing elements
                    // reach HandleStyleTag.
                    HtmlNodeData nodeDataTemp = _parser.ParseTag(nodeData, false);
                    if (nodeDataTemp._nodeType != HtmlNodeType.End)
                        HandleStyleTag(nodeDataTemp);
                    break;
                case HtmlNodeDataType.Text:
                    // Do not process text
                    _parser.SkipTo('<');
                    break;
            } // switch
        } while (eof);

        _IsParseStyle = false;
    }

    public void ParseData()
    {
        // Text is ignored until HandleTag sees the first element, so leading text before any tag
        // is skipped.
        IsInHtmlParse = false;

        // No element was seen in the style pass, so the whole input, rewound by Reset, is loaded
        // as a plain text file.
        if (!hasNode)
        {
            string strText = _parser.ReadToEnd();
            _htmlEleReader.HandleTextFile(strText);
        }
        else
        {
            HtmlNodeData nodeData = new HtmlNodeData();

            bool eof = true;
            spacerun = false;

            // Filtering applies only when the data filter is not All and includes the Table flag;
            // then everything outside tables is skipped. For example, a filter of Table alone
            // loads only table content.
            bool checkTable = LoadOptions.LoadFilter.LoadDataFilterOptions != LoadDataFilterOptions.All
                && (LoadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.Table) != 0;
            bool isInTable = false;
            do
            {
                HtmlNodeDataType htmlNodeType = _parser.Parse();

                switch (htmlNodeType)
                {
                    case HtmlNodeDataType.EofNode:
                        eof = false;
                        break;
                    case HtmlNodeDataType.Comment:
                        _parser.SkipComment();
                        break;
                    case HtmlNodeDataType.SpecialComment:
                        _parser.SkipSpecialComment();
                        break;
                    case HtmlNodeDataType.Element:
                        hasNode = true;
                        HtmlNodeData nodeDataTemp = _parser.ParseTag(nodeData, true);
                        if (checkTable)
                        {
                            if (nodeDataTemp.TagType == HtmlTagType.Table)
                            {
                                if (!isInTable)
                                {
                                    if (nodeDataTemp._nodeType == HtmlNodeType.Start)
                                    {
                                        // Entering the first filtered table moves the reader down
                                        // one row when it is already past row 0, so the table does
                                        // not start on the row of earlier output.
                                        isInTable = true;
                                        if (_htmlEleReader._currRow > 0)
                                            _htmlEleReader._currRow++;
                                    }
                                }
                                else if (nodeDataTemp._nodeType == HtmlNodeType.End)
                                {
                                    // The count of table ends is raised later in HandleEndTag, so
                                    // start == end + 1 here means this end closes the outermost
                                    // table. With two nested tables, the inner end sees 2 and 0
                                    // and stays inside; the outer end sees 2 and 1 and leaves.
                                    if (_tableStartCnt == _tableEndCnt + 1)
                                        isInTable = false;
                                }
                            }
                            else if (!isInTable)
                            {
                                // Non-table elements outside a filtered table are dropped without
                                // touching the prefix chain.
                                continue;
                            }
                        }
                        if (_dropTable && nodeDataTemp._nodeType == HtmlNodeType.End
                            && nodeDataTemp.TagType == HtmlTagType.Table)
                        {
                            // The table end that finishes a skipped table is still passed to
                            // HandleEndTag, so the table stack and counters stay balanced.
                            _dropTable = false;
                        }
                        else if (_dropTable)
                        {
                            continue;
                        }
                        if (nodeDataTemp._nodeType == HtmlNodeType.End)
                        {
                            HandleEndTag(nodeDataTemp.TagType);
                        }
                        else
                        {
                            HandleTag(nodeDataTemp);
                        }
                        break;
                    case HtmlNodeDataType.Text:
                        if (IsInHtmlParse)
                        {
                            // Text is read even when it will be dropped, so the parser moves past
                            // it.
                            string strText = _parser.ParseText(spacerun);
                            if (checkTable && !isInTable || _dropTable) continue;
                            if (!String.IsNullOrEmpty(strText))
                            {
                                _htmlEleReader.HandleText(strText);
                            }
                        }
                        else
                        {
                            _parser.SkipTo('<');
                        }
                        // The space-run flag covers only the first text node after the span that
                        // set it.
                        spacerun = false;
                        break;
                    case HtmlNodeDataType.FakeElement:
                        // A fake element is kept as the literal text "<>".
                        _htmlEleReader.HandleText("<>");
                        break;
                }// switch
            } while (eof);

            // Rich text still pending at end of input is written to the current cell.
            if (!_htmlEleReader._richtextList.IsNullOrEmpty)
            {
                _htmlEleReader.SetValue();
            }

            HandleAutoFitColumnsAndRows();
            Worksheet sheet = _htmlEleReader.Sheet;
            if (sheet != null && sheet.HasShapes)
            {
                // Sum of pixel widths of columns 0 through MaxColumn; percentage offsets in a
                // shape's CSS are resolved against this width.
                double totalWidth = 0;
                for (int i = 0; i <= sheet.Cells.MaxColumn; i++)
                {
                    totalWidth += sheet.Cells.GetColumnWidthPixel(i);
                }
                for (int i = 0; i < sheet.m_Shapes.Count; i++)
                {
                    Aspose.Cells.Drawing.Shape shape = sheet.m_Shapes[i];
                    var hs = shape.HtmlStyle;
                    if (hs != null)
                    {
                        // NaN marks a shape whose style gives neither left nor right, so its
                        // anchor is left alone.
                        double left = double.NaN;
                        if (hs.left != null)
                            left = (int)(HTMLUtil.ToHtmlPxSize(totalWidth, hs.left, -1));
                        else if (hs.right != null)
                        {
                            // A right offset becomes a left offset: total width minus right minus
                            // shape width. With a total of 500 px, right 20 px and width 100 px,
                            // left is 380 px.
                            var val = HTMLUtil.ToHtmlPxSize(totalWidth, hs.right, -1);
                            left = totalWidth - val - shape.Width;
                        }
                        // Columns are subtracted from the offset until the rest fits inside one.
                        // With widths 64 and 64 and left 100, column 0 leaves 36, which fits in
                        // column 1, so the anchor becomes column 1 at offset 36. An offset past
                        // all columns leaves the anchor unchanged.
                        if (left > 0)
                        {
                            for (int col = 0; col <= sheet.Cells.MaxColumn; col++)
                            {
                                var w = sheet.Cells.GetColumnWidthPixel(col);
                                if (left - w < 0)
                                {
                                    shape.SpContainer.ClientAnchor.LeftColumn = col;
                                    shape.SpContainer.ClientAnchor.Left = (int)left;
                                    break;
                                }
                                left -= w;
                            }
                        }
                        else if (!double.IsNaN(left))
                        {
                            // Zero or negative offsets are written as they are, without choosing a
                            // column.
                            shape.SpContainer.ClientAnchor.Left = (int)left;
                        }
                        switch (hs.position)
                        {
                            case "absolute":
                            case "fixed":
                                // Absolutely or fixed-positioned shapes with a horizontal offset
                                // are set to move with cells, unless they already move and size
                                // with them.
                                if (hs.left != null || hs.right != null)
                                    if (shape.Placement0 != Aspose.Cells.Drawing.PlacementType.MoveAndSize)
                                        shape.SpContainer.ClientAnchor.PlacementType = Aspose.Cells.Drawing.PlacementType.Move;
                                break;
                        }
                    }
                }
            }
        }
    }

    private void HandleSvgTag(HtmlNodeData _nodeData)
    {
        // Rebuilds the opening svg tag from its parsed attributes so the reader gets the complete
        // markup.
        System.Text.StringBuilder innerHTML = new System.Text.StringBuilder();
        innerHTML.Append("<svg ");
        _nodeData.ToAttrString(innerHTML);
        // The last character written, whatever ToAttrString ended with or the space after "<svg"
        // when it wrote nothing, becomes the closing '>'.
        innerHTML[innerHTML.Length - 1] = '>';
        // Everything up to the svg end marker is read into the buffer, so the inner markup is not
        // parsed as HTML tags.
        _parser.ReadInnerText(innerHTML, HtmlParserUtil.SvgEnd, false);
        _htmlEleReader.HandleSvgTag(innerHTML.ToString());
    }

    private void HandleLink(HtmlNodeData _nodeData)
    {
        var id = _nodeData._id;
        string href = null;
        string rel = null;
        // "data-glb-csshref" is read the same as "href"; when both appear, the later attribute
        // wins.
        foreach (HTMLImpAttribute attr in _nodeData._attrs)
        {
            switch (attr.Name)
            {
                case "href":
                    href = attr.Value;
                    break;
                case "data-glb-csshref":
                    href = attr.Value;
                    break;
                case "rel":
                    {
                        rel = attr.Value;
                        break;
                    }
                default: break;
            }
        }
        // A link with id "shLink" only registers a sheet and is never loaded as a stylesheet;
        // other links load only when rel ends with "stylesheet", compared without case.
        if (href != null)
            if (id != null && id.Equals("shLink"))
            {
                _displaySheets.Add(href);
            }
            else if (rel != null && PalString.EndsWithIgnoreCase(rel, "stylesheet"))
            {
                ReadStyleFromCSSFile(href, _nodeData);
            }
    }

    private void HandleMeta(HtmlNodeData _nodeData)
    {
        string atr_name = null;
        string atr_content = null;

        foreach (HTMLImpAttribute attr in _nodeData._attrs)
        {
            switch (attr.Name)
            {
                case "name":
                    atr_name = attr.Value;
                    break;
                case "content":
                    atr_content = attr.Value;
                    break;
            }
        }

        // Only the first ProgId found is kept, because the branch runs only while none is stored
        // yet.
        if (atr_name != null && atr_content != null
            && LoadOptions._ProgId == null)
        {
            // A name starting with "3D" loses its first two characters, and so does the content;
            // name "3DProgId" with content "3Dabc" yields ProgId "abc".
            if (atr_name.StartsWith("3D"))
            {
                atr_name = atr_name.Substring(2);
                atr_content = atr_content.Substring(2);
            }
            if (atr_name == "ProgId")
            {
                LoadOptions._ProgId = atr_content;
            }
        }
    }

    /// <summary>
    /// Style-pass dispatcher: style blocks are parsed as CSS, scripts are skipped so their content
    /// is not read as tags, and link and meta tags are inspected; every other tag is ignored here.
    /// </summary>
    public void HandleStyleTag(HtmlNodeData _nodeData)
    {
        switch (_nodeData.TagType)
        {
            case HtmlTagType.Style:
                {
                    System.Text.StringBuilder innerStyle = new System.Text.StringBuilder();
                    _parser.ReadInnerText(innerStyle, HtmlParserUtil.StyleEnd, true);
                    // The trimmed style text goes to ProcessCss, which drops lone comment markers
                    // and @import rules.
                    string strStyle = HtmlParserUtil.TrimStyle(innerStyle);
                    ProcessCss(strStyle, _nodeData);
                }
                break;
            case HtmlTagType.Script:
                {
                    _parser.SkipElement(HtmlParserUtil.ScriptEnd);
                }
                break;
            case HtmlTagType.Link:
                {
                    HandleLink(_nodeData);
                }
                break;
            case HtmlTagType.Meta:
                {
                    //get progId
                    HandleMeta(_nodeData);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Data-pass dispatcher for start and self-closing tags; style, script and link were already
    /// handled in the style pass, so here their content is only skipped.
    /// </summary>
    public void HandleTag(HtmlNodeData _nodeData)
    {
        // From the first element on, ParseData processes text instead of skipping it.
        IsInHtmlParse = true;

        switch (_nodeData.TagType)
        {
            case HtmlTagType.Svg:
                {
                    HandleSvgTag(_nodeData);
                    break;
                }
            case HtmlTagType.Script:
                {
                    _parser.SkipElement(HtmlParserUtil.ScriptEnd);
                    break;
                }
            case HtmlTagType.Style:
                {
                    _parser.SkipElement(HtmlParserUtil.StyleEnd);
                    break;
                }
            case HtmlTagType.Link:
            case HtmlTagType.Meta:
            case HtmlTagType.Octype:
            case HtmlTagType.Wbr:
                {
                    break;
                }
            case HtmlTagType.Xml:
                {
                    // The inner text of an xml element is suffixed with "<![endif]" and treated as
                    // a comment, so HandleComment routes it like a conditional block; the element
                    // still enters normal start-tag handling.
                    System.Text.StringBuilder innerVml = new System.Text.StringBuilder();
                    _parser.ReadInnerText(innerVml, HtmlParserUtil.XmlEnd, true);
                    innerVml.Append("<![endif]");
                    HandleComment(innerVml.ToString(), _nodeData);
                    HandleStartTag(_nodeData);
                    break;
                }
            default:
                {
                    HandleStartTag(_nodeData);
                    break;
                }
        }
    }
    //写html时TR前找不到TABLE（除非程序故意将tr放在table外面，这种可能性不大）
    //in MS Excel 2007, success to write is \<tr maxrow=0\>
    //but success to read file is \<td\>, because \<tr\> does not excute
    //so, must set the maximum row in table.
    private int MaxRow(ArrayList tdRows)
    {
        // Starts from the largest td end row, or the reader's current row when no td ended. For
        // example, rows {3, 5, 4} give 5; if the parent table starts at row 2 with MaxRow 6, the
        // result becomes 8.
        int max = -1;
        for (int i = 0, count = tdRows.Count; i < count; i++)
        {
            if (max < (int)tdRows[i])
            {
                max = (int)tdRows[i];
            }
        }
        max = max < 0 ? _htmlEleReader.CurrRow : max;
        // A parent table's bottom row wins over the td rows; failing that, the root table's bottom
        // row is used only when the current prefix lies under the root table's node.
        if (_lastPrefix != null && _lastPrefix._ParentTable != null)
        {
            int maxRowInTable = _lastPrefix._ParentTable.StartRow + _lastPrefix._ParentTable.MaxRow;
            if (maxRowInTable > max)
                return maxRowInTable;
        }
        else if (_htmlEleReader.RootTbNode != null && _htmlEleReader.RootTbNode.NodeData.ChildTable != null)
        {
            int maxRowInTable = _htmlEleReader.RootTbNode.StartRow + _htmlEleReader.RootTbNode.MaxRow;
            if (maxRowInTable > max)
            {
                for (var p = _lastPrefix; p != null; p = p.Parent)
                {
                    if (p == _htmlEleReader.RootTbNode.NodeData)
                    {
                        return maxRowInTable;
                    }
                }
            }
        }
        return max;
    }

    internal List<HtmlHref> NavMap
    {
        get
        {
            // Created on first use, so callers never see null.
            if (_navMap == null)
            {
                _navMap = new List<HtmlHref>();
            }
            return _navMap;
        }
    }

    internal Hashtable TagMap
    {
        get
        {
            // Created on first use, so callers never see null.
            if (_tagMap == null)
            {
                _tagMap = new Hashtable();
            }
            return _tagMap;
        }
    }

    /// <summary>
    /// -1 means no table level is open; otherwise it is the index of the innermost
    /// HtmlTableElement, pushed in PrepareDealNeedExpandAreasStart and popped in
    /// PrepareDealNeedExpandAreasEnd.
    /// </summary>
    private int _tableLevel = -1;
    private HtmlTableElementCollection _tableElements = null;
    
    internal HtmlTableElement GetCurTableElement()
    {
        // Throws if called before any table level has been created, because the collection is
        // still null then.
        return _tableElements.GetElementByLevel(_tableLevel);
    }


    /// <summary>
    /// Number of div starts seen in the current td; every td start resets it.
    /// </summary>
    internal int tdDivs = 0;
    /// <summary>
    /// Decides whether this table is loaded and where. Without table load settings every table
    /// loads on the current sheet. With settings, the first option that matches selects the table:
    /// its original sheet index must be negative or equal the current sheet, and its id must equal
    /// the table id, or, when it has no id, its TableIndex must equal the count of top-level tables
    /// already seen on this sheet.
    /// </summary>
    private void HandleTable(HtmlNodeData nodeData)
    {
        // The local flag is true when the table is loaded; the field _dropTable is set when it is
        // not.
        bool dropTable = true;
        MaxCol = 0; //用于将表格转换为listObject时，计算此listObject应有的最大列
        CurrTableLoadOption = null;
        if (LoadOptions._tableLoadSettings != null && LoadOptions._tableLoadSettings.Count > 0)
        {
            dropTable = false;
            // Option matching needs a current sheet, so the first worksheet is used when none is
            // set.
            if (_htmlEleReader.Sheet == null)
            {
                _htmlEleReader.Sheet = _htmlEleReader.Worksheets[0];
            }
            foreach (HtmlTableLoadOption option in LoadOptions.TableLoadOptions)
            {
                if (option.OriginalSheetIndex >= 0 && option.OriginalSheetIndex != _htmlEleReader.Sheet.Index) continue;
                if (!string.IsNullOrEmpty(option.Id))
                {
                    if (nodeData._id != option.Id) continue;
                }
                else if (option.TableIndex != _currSheetTableCnt)
                    continue;

                dropTable = true;

                CurrTableLoadOption = option;
                // Target sheet: TargetSheetIndex if not negative, else OriginalSheetIndex, else
                // sheet 0; worksheets are appended until that index exists.
                int targetSheetIndex = option.TargetSheetIndex;
                if (targetSheetIndex < 0)
                {
                    targetSheetIndex = option.OriginalSheetIndex < 0 ? 0 : option.OriginalSheetIndex;
                }

                if (targetSheetIndex != _htmlEleReader.Sheet.Index)
                {
                    while (targetSheetIndex >= _htmlEleReader.Worksheets.Count)
                    {
                        _htmlEleReader.Worksheets.Add();
                    }

                    // The current position is saved so the table end handler can return to it, and
                    // the reader starts on the target sheet below its last used row with column
                    // -1.
                    CurrSheet = _htmlEleReader.Sheet;
                    CurrRow = _htmlEleReader.CurrRow;
                    CurrCol = _htmlEleReader.CurrCol;
                    IsSheetChanged = true;
                    _htmlEleReader.Sheet = _htmlEleReader.Worksheets[targetSheetIndex];
                    _htmlEleReader.CurrRow = _htmlEleReader.Sheet.Cells.MaxRow;
                    _htmlEleReader.CurrCol = -1;
                }
                break;
            }
        }
        if (!dropTable)
        {
            // An unselected table still raises the open-table counters, so later end tags and
            // nesting tests stay consistent while its content is skipped.
            _dropTable = true;
            _needToFixTrTag = false;
            _needToFixTdTag = false;
            _inTableTag = true;
            _tableStartCnt++;
            if (!IsInTdTag)
            {
                // Tables nested inside a td are not counted, so TableIndex options refer only to
                // tables that are not inside a cell.
                _tableCnt++;
                _currSheetTableCnt++;
            }
            StartTbRow = _htmlEleReader.CurrRow + 1;//和显示的excel行数有关
            StartTbCol = _htmlEleReader.CurrCol + 1;
        }
        else
        {

            // Selected table: free text collected before the table is written out first.
            _htmlEleReader.HandleFreeText();
            if (!firstEnterTable)
            {
                // On the first table, pending rich text outside any p is written on a new row at
                // column 0, and the text buffer is then cleared.
                if (_PTagCount <= 0)
                {
                    if (!_htmlEleReader._richtextList.IsNullOrEmpty)
                    {
                        _htmlEleReader.CurrRow++; //txt 流的表格主要体现在换行上
                        _htmlEleReader.CurrCol = 0;
                        _htmlEleReader.PutStringVal();
                    }
                    _htmlEleReader.ClearText();
                }
                firstEnterTable = true;
            }
            // Pushes a new table level that starts one row below the reader.
            PrepareDealNeedExpandAreasStart();

            //处理表格边框
            _tableBoundaryBorderHash = new Hashtable();
            //--end table边框

            //after loading an aspose file in MS Excel 2007 successfully
            //there is an element in the file content:<table class=\"xl65\">
            //at the same time you can find the "selector .xl65"
            if (nodeData._class != null)
            {
                // For a multi-class attribute only the part after the first space is used, for
                // example "a xl65" gives "xl65"; when nothing follows the space, the full string
                // is kept.
                TableClassName = nodeData._class;
                int index = TableClassName.IndexOf(' ');
                if (index != -1 && index + 1 < TableClassName.Length)
                {
                    string name = nodeData._class.Substring(index + 1);
                    if (!string.IsNullOrEmpty(name))
                    {
                        TableClassName = name;
                    }
                }
                // The chosen class is resolved through the reader into the node's class list
                // before the whole table is handled.
                nodeData._classes = _htmlEleReader.GetCompand(TableClassName);
            }
            TableIdName = nodeData._id;

            _htmlEleReader.HandleWholeTable(nodeData, TableClassName);

            _needToFixTrTag = false;
            _needToFixTdTag = false;
            _inTableTag = true;
            _tableStartCnt++;
            if (!IsInTdTag)
            {
                _tableCnt++;
                _currSheetTableCnt++;
            }
            // The list object for this table, if any, starts at this row and column.
            StartTbRow = _htmlEleReader.CurrRow + 1;//和显示的excel行数有关
            StartTbCol = _htmlEleReader.CurrCol + 1;
        }
    }

    private void AddPrefixTag(HtmlNodeData nodeData)
    {
        // Only cloned start nodes join the chain; self-closing and end nodes never become
        // prefixes.
        if (nodeData._nodeType == HtmlNodeType.Start && nodeData.IsCloned)
        {
            _lastPrefix.AddChild(nodeData);
            //调整parent
            _lastPrefix = nodeData;
            //记录表头标签数
            tagsCount[(int)nodeData.TagType & 255]++;
        }

    }

    /// <summary>
    /// Returns the ancestor c generations up, counting the current prefix as 1: GetPrefix(1) is
    /// _lastPrefix and GetPrefix(2) its parent. The walk stops at Root, and a c of 0 or less walks
    /// all the way to Root.
    /// </summary>
    internal HtmlNodeData GetPrefix(int c)
    {
        HtmlNodeData prefix = _lastPrefix;
        c--;
        while (prefix.TagType != HtmlTagType.Root && c != 0)
        {
            prefix = prefix.Parent;
            c--;
        }
        return prefix;
    }
    /// <summary>
    /// Repair runs first so a synthetic tr enters the chain before the td; the node is then added
    /// as a prefix before its tag is handled, so handlers see it as the innermost node.
    /// </summary>
    public void HandleStartTag(HtmlNodeData nodeData)
    {
        AutoRepairMissingPrefixTag(nodeData);

        AddPrefixTag(nodeData);


        switch (nodeData.TagType)
        {
            case HtmlTagType.Html:
                HandleHtmlTag(nodeData);
                break;
            case HtmlTagType.Head:
                break;
            case HtmlTagType.Col:
                _htmlEleReader.HandleColTag(nodeData);
                break;
            case HtmlTagType.Table:
                HandleTable(nodeData);
                break;
            case HtmlTagType.Caption:
                // While the caption is open, br does not start a new row, and the caption end
                // steps back a row if nothing was written.
                this._IsInCaption = true;
                _htmlEleReader.HandlePTag(nodeData);
                _htmlEleReader.HandleClassStyle(nodeData);
                _htmlEleReader.HandleStyleInPTag(nodeData);
                break;
            case HtmlTagType.P:
                _PTagCount++;
                if (IsInTdTag)
                {
                    //spec: case p in td ,If the begin col is 0 ,then treat it i.24515827_iter as a shift
                    //see case: 24515827_iter2
                    if (_htmlEleReader.CurrCol == 0)
                    {
                        _htmlEleReader.HandShiftInPTag(nodeData);
                    }
                    else
                    {
                        //需要内部再插入换行（应当用Alt+Enter的方式，以形成/r/n的格式）
                        bool mergeP = true;
                        //系统当前无值使用default去处理
                        if(_htmlEleReader.ReadedValueNotNullOrEmpty() && _htmlEleReader._richtextList.IsEndNewLine )
                        {
                            if (_htmlEleReader.IsBrNewLine)
                                mergeP = false;
                        }
                        // Unless the cell text already ends with a line break that did not come
                        // from a br, the new paragraph starts on a new line in the same cell.
                        if (mergeP)
                        {
                            this._htmlEleReader.HandleContainedBrTag(false);
                        }
                        this.mergePTextInTdCell = true;
                    }
                }
                // A p is handled as its own paragraph only when no table is open.
                if (!_inTableTag && _tableStartCnt == _tableEndCnt)
                {
                    _htmlEleReader.HandlePTag(nodeData);
                }
                _htmlEleReader.HandleClassStyle(nodeData);
                _htmlEleReader.HandleStyleInPTag(nodeData);
                break;
            case HtmlTagType.Div:
                {
                    // When the div has just joined the chain, GetPrefix(2) is its parent; a
                    // class-less div directly under a tr is skipped.
                    HtmlNodeData prefix = GetPrefix(2);
                    if (string.IsNullOrEmpty(nodeData._class) && _inTrTag)
                    {
                        if (prefix.TagType == HtmlTagType.Tr)
                        {
                            //don't parse div
                            break;
                        }
                    }

                    if (IsInTdTag)
                    {
                        tdDivs++;
                    }

                    //如果当前位于单元格中，则先不解析div标签
                    if (!IsInTdTag && _tdTagCount == 0
                         || LoadOptions.SupportDivTag) //issue 20467
                    {
                        divCount++;
                        _htmlEleReader.HandleDivTag(nodeData);
                    }
                    else
                    {
                        //处理标签style属性上的样式信息
                        _htmlEleReader.HandleDivStyle(nodeData);
                    }
                    _inDivTag = true;
                    //处于Td中的div标签
                    if (_IsInTdTag)
                    {
                        _divInTd = true;
                    }
                }
                break;
            case HtmlTagType.Thead:
                break;
            case HtmlTagType.Tr:
                if (_needToFixTrTag)
                {
                    if (IsInTdTag)
                    {
                        this.HandleEndTag(HtmlTagType.Td);
                    }
                    if (_inTrTag)
                    {
                        this.HandleEndTag(HtmlTagType.Tr);
                    }
                }
                _needToFixTrTag = true;

                // A tr outside any table, before cells exist, still gets a table level so area
                // expansion works at its end.
                if (_tableCnt == 0 && _htmlEleReader.Cells == null)
                {
                    PrepareDealNeedExpandAreasStart();
                }
                _inTrTag = true;

                // Both markers start at the row where this tr begins.
                _tdBeginRow = _htmlEleReader.CurrRow;
                _tdEndRow = _htmlEleReader.CurrRow;

                //Handle TrTag only says it is not necessary to put \\r\\n into cell value
                if (_isShapeVml)
                {
                    _htmlEleReader.HandleTrStartTag4ShapeVml(nodeData);
                }
                else
                {
                    _htmlEleReader.HandleTrTag(nodeData);
                }
                // Cleared for each new row; a td sets it again when it moves the reader back.
                _resetStartRow = false;
                break;
            case HtmlTagType.Td:
                // A td start while the previous td is still open closes that td first.
                if (_needToFixTdTag && this.IsInTdTag)
                {
                    this.HandleEndTag(HtmlTagType.Td);
                }
                _needToFixTdTag = true;
                //deal with wrong formated tr,like this:
                //\<table width="400"\>
                //\<tr height="50" align="center"\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">腾讯科技</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">新浪科技</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">TOM科技</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">盛大游戏</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">华夏经纬</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">分众传媒</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">易趣网</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">巨人网络</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">凤凰政治</div>\</td\>
                //\<td width="200"\> <div height="40" style="background-color:#66CCFF;text-align: center">洪恩在线</div>\</td\>
                //\</tr\>
                if (this._inTrTag && _tdEndRow > _tdBeginRow)
                {
                    _htmlEleReader.CurrRow = _tdBeginRow;
                    _resetStartRow = true;
                }
                else
                {
                    //*spec th/td pass null param,so,existence td.whole node may communicate error message
                    //* for example:html/tableFormat/wps_ormal_comparison/1008925.htm
                    //*this spec also believe that null param means expansion of area
                    if (_tdBeginRow == -1 && _tdEndRow == -1)
                    {
                        _resetStartRow = true;
                    }
                    // Without a spill, the begin marker follows the current row.
                    _tdBeginRow = _htmlEleReader.CurrRow;
                }

                //Handle TdTag only says it is not necessary to put \\r\\n into cell value
                if (_isShapeVml)
                {
                    _htmlEleReader.HandleTdStartTag4ShapeVml(nodeData);
                }
                else
                {
                    _htmlEleReader.HandleTdTag(nodeData);
                }
                if (nodeData._nodeType == HtmlNodeType.Start)
                {
                    //计算被包含在td中的table标签数
                    _tdTagCount++;
                    // Only a real start tag opens a cell; a self-closing td is closed at once so
                    // the counters stay balanced.
                    _IsInTdTag = true;
                }
                else if (nodeData._nodeType == HtmlNodeType.SelfClose)
                {
                    HandleEndTag(HtmlTagType.Td);
                }
                tdDivs = 0;
                break;
            case HtmlTagType.Th: //<th> 标签定义 HTML 表格中的表头单元格。
                // A th takes no auto-close, row reset or ShapeVml handling; it only records its
                // start row and opens a cell.
                _tdBeginRow = _htmlEleReader.CurrRow;
                _htmlEleReader.HandleTdTag(nodeData);
                if (nodeData._nodeType == HtmlNodeType.Start)
                {
                    _tdTagCount++;
                    _IsInTdTag = true;
                }
                break;
            case HtmlTagType.Title:
                System.Text.StringBuilder title = new System.Text.StringBuilder();
                // The title text is read ahead up to "/title>" and set as a document property.
                _parser.ReadInnerText(title, new char[] { '/', 't', 'i', 't', 'l', 'e', '>' }, false);
                _htmlEleReader.SetTitleProperty(title);
                break;
            case HtmlTagType.A: //<a> 标签定义超链接。
                _htmlEleReader.InATag = true;
                _htmlEleReader.HandleHyperlink(nodeData);
                break;
            case HtmlTagType.Span:
                // Outside an html element and outside cells, a span with no open p is ignored
                // entirely.
                if (!_InHtmlTag && !IsInTdTag)
                {
                    if (_PTagCount <= 0)
                    {
                        break;
                    }
                }

                _htmlEleReader.InSpan(true);

                //only process span class in table 
                if (!IsInTdTag)
                {
                    _htmlEleReader.HandleClassStyle(nodeData);
                }

                string strStyle = nodeData._style;
                if (strStyle == null)
                {
                    // A span without inline style still goes through span style handling.
                    _htmlEleReader.HandleStyleInSpanTag(nodeData,true);
                    break;
                }
                if (strStyle.Contains("mso-spacerun:yes"))
                {
                    spacerun = true;
                }
                // Inside a paragraph outside tables the span becomes a rich-text run.
                if (!_inTableTag && !IsInTdTag && _PTagCount > 0)
                {
                    _htmlEleReader.HandleRichTxt4OtherEditer(nodeData);
                    break;
                }
                //MS vml
                _isShapeVml = true;
                if (strStyle.IndexOf("mso-databar:") > -1)
                {
                }
                else if (strStyle.IndexOf("z-index") > -1)	//inserting shape could not have zindex property
                {
                    _htmlEleReader.HandleSpanStartTag4Shape(nodeData, GetPath());
                }
                else
                {
                    _htmlEleReader.HandleStyleInSpanTag(nodeData,true);
                }
                break;
            //Shape
            case HtmlTagType.Img:
                {
                    // A failing image is logged and skipped so the rest of the document still
                    // loads.
                    try
                    {
                        _htmlEleReader.HandleImgTag(nodeData, _lastPrefix);
                    }
                    catch (Exception e)
                    {
                        PalDebugUtil.Debug(e);
                    }
                }
                break;
            case HtmlTagType.Font:
                _inFontTag = true;
                _htmlEleReader.SetCellFont(HtmlTagType.Font, nodeData);//前一个参数好像不需要
                break;
            case HtmlTagType.Sup:
                _htmlEleReader.SetCellFont(HtmlTagType.Sup, nodeData);//前一个参数好像不需要
                break;
            case HtmlTagType.Sub:
                _htmlEleReader.SetCellFont(HtmlTagType.Sub, nodeData);//前一个参数好像不需要
                break;
            case HtmlTagType.Del:
            case HtmlTagType.S: //废弃
            case HtmlTagType.Strike: //<strike>标签定义加删除线的文本。
                _htmlEleReader.SetCellFont(HtmlTagType.Strike, nodeData);
                break;
            case HtmlTagType.H1: //h1 to h6
            case HtmlTagType.H2:
            case HtmlTagType.H3:
            case HtmlTagType.H4:
            case HtmlTagType.H5:
            case HtmlTagType.H6:
                // A heading that does not start at column 0 is merged into the current cell after
                // a line break, and its end tag is then skipped.
                if (_htmlEleReader.CurrCol > 0)
                {
                    _htmlEleReader.HandleContainedBrTag(false);
                    //bold
                    _htmlEleReader.SetCellFont(nodeData.TagType, nodeData);
                    mergeHTextInTdCell = true;
                }
                else
                {
                    HandleHTag(nodeData);
                }
                break;
            case HtmlTagType.U: //<u> 标签定义文本的下加线
                _htmlEleReader.SetCellFont(HtmlTagType.U, nodeData);
                break;
            case HtmlTagType.Br:
                //htmlface exists insufficiency about cut <br> representation,cannot influence wrapText in OutputData phase
                //so,in this phase we spread Br rolling change .RolllingChanging represent \r\n
                //<br> has single line attribute  not as contrast in <input> and <link>
                //so we need not HandleEndTag().then it will not disturb sing line index.
                

                var brP = nodeData.Parent;
                // A br inherits its parent's cell style through a new style object, so styling on
                // the parent carries past the line break.
                if (brP != null && brP.CellStyle != null)
                {
                    nodeData.CellStyle = new Aspose.Cells.Style(_htmlEleReader.Worksheets);
                    Aspose.Cells.HTML.HtmlCssReader.ApplyToInnerStyleForOuterStyle(nodeData.CellStyle, brP.CellStyle);
                }
                //此条件成立时<br>换行<br> 不换行,同时<br><br>换行
                //值含有\r\n时表示某行实际内容为空,此时需移动剩下行
                bool notInDivOrInTd = !_inDivTag || (IsInTdTag && _inDivTag);

                // When br is not configured as a new row, each of these cases turns the br into a
                // line break inside the current cell instead of moving to another row: a caption,
                // a neighbouring merge area, pending rich text, text directly in a td, or text
                // inside a p outside tables and divs.
                if (!_htmlEleReader.brAsNewLine)
                {
                    //first <p> in cell and after <span> </span>
                    //diag4row_pt:the content of cell A1 which is written by html is "line1" and "line2",excel treat this content as 
                    //two rows ,using <br> represent new line although this explanation is not correct 
                    bool br_not_new_line = _IsInCaption
                        || _htmlEleReader.NextCellHasBeenInMergeArea()
                        || (_htmlEleReader.CurrCol >= 0 && notInDivOrInTd && _htmlEleReader.CountRichText() > 0
                            && !_htmlEleReader.CurrentCellHasBeenInMergeArea())
                        || (_htmlEleReader.CurrCol >= 0 && IsInTdTag && _htmlEleReader.ReadedValueNotNullOrEmpty()
                            && _htmlEleReader.CountRichText() <= 0 && ParentTagIsTd())
                        || (_htmlEleReader.CurrCol >= 0 && IsInTdTag && !_htmlEleReader.ReadedValueNotNullOrEmpty()
                            && ParentTagIsTd() && _htmlEleReader.CountRichText() <= 0 && _htmlEleReader.CurrentCellHasBeenInMergeArea())
                        || (_htmlEleReader.CurrCol >= 0 && _PTagCount > 0 && !IsInTdTag && !_inTableTag && !_inDivTag
                            && _htmlEleReader.ReadedValueNotNullOrEmpty());

                    if (br_not_new_line)
                    {
                        bool ignoreBr = true;
                        // Text that already ends with a line break not made by a br gets no second
                        // break.
                        if (_htmlEleReader.ReadedValueNotNullOrEmpty() && _htmlEleReader._richtextList.IsEndNewLine && !_htmlEleReader.IsBrNewLine)
                        {
                            ignoreBr = false;
                        }
                        if (ignoreBr)
                        {
                            _htmlEleReader.HandleContainedBrTag(true);
                            // A br right after a closing p is not counted as a br-made line break.
                            if (HtmlTagType.P == _lastSuffix)
                            {
                                _htmlEleReader.IsBrNewLine = false;
                            }
                        }
                        // The synthetic br end only records br as the last end tag; br has no case
                        // in the end handler.
                        this.HandleEndTag(HtmlTagType.Br);
                        break;

                    }
                }
                // Inside a div outside tables, the current value is flushed and the rows below
                // move down.
                if (_inDivTag && !_inTableTag)
                {
                    _htmlEleReader.SetValue();
                    _htmlEleReader.ShiftRowDownward();
                }
                else
                {
                    _htmlEleReader.HandleBrTag(nodeData); //HandleEndTag是负责处理\\r\\n的
                    HandleEndTag(HtmlTagType.Br);  //为了统一性让\r\n换行
                }

                break;
            case HtmlTagType.B: //粗体
            case HtmlTagType.Strong:
                _htmlEleReader.SetCellFont(HtmlTagType.B, nodeData); //粗体
                _inStrongTag = true;//
                break;
            case HtmlTagType.Em: //斜体
            case HtmlTagType.I:
                _htmlEleReader.SetCellFont(HtmlTagType.I, nodeData); //斜体
                _inEmTag = true;
                break;
            case HtmlTagType.Li:
                //列表处理
                _isInLiTag = true;
                _htmlEleReader.HandleClassStyle(nodeData);
                _htmlEleReader.HandleStyleInLiTag(nodeData);

                if (_htmlEleReader.CurrCol <= 0)
                {
                    bool isSingleLi = false;
                    // The parent of the li is expected to be an OUlHtmlNode when its tag is UL or
                    // Ol; counting lis there marks whether this li is the first one.
                    if (nodeData.Parent.TagType == HtmlTagType.UL || nodeData.Parent.TagType == HtmlTagType.Ol)
                    {
                        //set the whole \<li\> having been not merged therein
                        OUlHtmlNode pOlUlNode = (OUlHtmlNode)nodeData.Parent;
                        pOlUlNode.CountOfLi++;
                        isSingleLi = pOlUlNode.CountOfLi == 1;
                        pOlUlNode.Merged = false;
                    }
                    _htmlEleReader.HandleLiTag(nodeData, isSingleLi);
                }
                else
                {
                    // An li that does not start at column 0 is merged into the current cell after
                    // a line break.
                    _htmlEleReader.HandleContainedBrTag(false);
                    mergeLITextInTdCell = true;
                }
                break;
            case HtmlTagType.Ol:
                _inOLTag = true;
                _LiIndexInOLTag = 0;
                // The counter starts at start minus one because the li end raises it before
                // numbering; start="3" gives 2, so the first item gets the prefix "3. ".
                string start = nodeData.GetAttr("start");
                //according to spec 
                //when \<ol\> appears we need set default value as zero for idicating numbering thereinafter.
                if (!string.IsNullOrEmpty(start))
                {
                    _LiIndexInOLTag = OpenXMLUtil.ParseInt(start) - 1;
                }
                // Every ol and ul start raises the indent level and the matching end lowers it.
                _styleIndent++;
                // let the OboutList_58.htm be well formated.
                if (_htmlEleReader.CurrCol == 0)
                {
                    // A list at column 0 first ends an open li and, inside a cell, moves to the
                    // next row.
                    if (_isInLiTag)
                    {
                        this.ProcessLiEndTag();
                    }
                    if (this.IsInTdTag)
                    {
                        _htmlEleReader.CurrRow++;
                    }
                }
                else
                {
                    this._htmlEleReader.HandleContainedBrTag(false);
                    mergeOLTextInTdCell = true;
                }
                break;
            case HtmlTagType.UL:
                _styleIndent++;
                if (_htmlEleReader.CurrCol == 0)
                {
                    if (_isInLiTag)
                    {
                        this.ProcessLiEndTag();
                    }
                    // Inside a cell, a ul moves to the next row when the reader has left the td's
                    // start row or the current cell already has text.
                    if (this.IsInTdTag && (!(_tdBeginRow == -1 || _tdBeginRow == _htmlEleReader.CurrRow) || (_htmlEleReader.GetCurrCell() != null && (!string.IsNullOrEmpty(_htmlEleReader.GetCurrCell().StringValue)))))
                    {
                        _htmlEleReader.CurrRow++;
                    }
                }
                else
                {
                    this._htmlEleReader.HandleContainedBrTag(false);
                    mergeULTextInTdCell = true;
                }
                break;
            case HtmlTagType.Hr:
                _htmlEleReader.HandleHrNode(nodeData);
                break;
            case HtmlTagType.Input:
                _htmlEleReader.HandleInputNode(nodeData);
                break;
            default:
                break;
        }//switch
    }

    /// <summary>
    /// Pushes a table level: the first level, or a level after all were removed, creates the
    /// collection on the current cells. Start and end rows are the row below the reader, and the
    /// start column is the reader's column, or 0 when it is -1.
    /// </summary>
    private void PrepareDealNeedExpandAreasStart()
    {
        //add 2009.6.5
        Cells cells = this._htmlEleReader.GetNonNullCells();
        //add 2012.6.25
        if (_tableLevel < 0 || _tableElements.GetCount() == 0)
        {
            _tableLevel = 0;
            _tableElements = new HtmlTableElementCollection(cells);
        }
        else
        {
            _tableLevel++;
        }
        HtmlTableElement te = new HtmlTableElement(_tableLevel, _tableElements);
        te.TableStartRowIndex = _htmlEleReader.CurrRow + 1;
        te.TableEndRowIndex = _htmlEleReader.CurrRow + 1;
        te.TableStartColIndex = _htmlEleReader.CurrCol == -1 ? 0 : _htmlEleReader.CurrCol;
        this.ColInitIndex = te.TableStartColIndex - 1;
        // Nested levels keep the reader's current tr style so it can be restored when the inner
        // table ends.
        te.TrStyle = _tableLevel == 0 ? null : _htmlEleReader._trStyle;
        _tableElements.Add(te);
        return;
    }

    /// <summary>
    /// Pops the innermost table level: its end row becomes the reader's row, the reader returns to
    /// its start column, the table area is expanded and the saved tr style is restored. Returns
    /// null when no table collection exists.
    /// </summary>
    private HtmlTableElement PrepareDealNeedExpandAreasEnd()
    {
        if (_tableElements == null)
        {
            return null;
        }
        HtmlTableElement te = _tableElements.GetElementByLevel(_tableLevel);
        if (te != null)
        {
            te.TableEndRowIndex = _htmlEleReader.CurrRow;
            _htmlEleReader.CurrCol = te.TableStartColIndex;
            _tableElements.ExpandTable(_tableLevel);
            _htmlEleReader._trStyle = te.TrStyle;
        }
        // The level drops even when no element was found, and ColInitIndex then follows the parent
        // level or falls back to -1.
        _tableLevel--;
        HtmlTableElement parentTe = _tableElements.GetElementByLevel(_tableLevel);
        if (parentTe != null)
        {
            this.ColInitIndex = parentTe.TableStartColIndex - 1;
        }
        else
        {
            this.ColInitIndex = -1;
        }
        return te;
    }

    /// <summary>
    /// Walks up through font, div and span only: td &gt; div &gt; span gives true, while td &gt; p
    /// &gt; span stops at p and gives false, and so does reaching Root.
    /// </summary>
    private bool ParentTagIsTd()
    {
        HtmlNodeData prefix = _lastPrefix;
        while (prefix.TagType != HtmlTagType.Root)
        {
            HtmlTagType tagType = prefix.TagType;
            if (tagType == HtmlTagType.Td || tagType == HtmlTagType.Th)
            {
                //the parent node is td or th
                return true;
            }
            else if (tagType == HtmlTagType.Font || tagType == HtmlTagType.Div || tagType == HtmlTagType.Span)
            {
                prefix = prefix.Parent;
                continue;
            }
            break;
        }
        return false;
    }

    /// <summary>
    /// True when a td in the current row moved the reader back to the row start; cleared at each tr
    /// start.
    /// </summary>
    private bool _resetStartRow = false;

    internal bool ResetStartRow
    {
        get { return _resetStartRow; }
    }

    /// <summary>
    /// h1,h2..h6的处理.采用列合并的方法实现宽度撑开
    /// </summary>
    /// <param name="nodeData"></param>
    private void HandleHTag(HtmlNodeData nodeData)
    {
        // Outside a cell the heading gets its own row through HandleTrTag; inside a cell the
        // column is restored, and the row advances only when the row is unchanged, already past
        // the td's end row and the current cell holds a value.
        int originalCol = _htmlEleReader.CurrCol;
        int originalRow = _htmlEleReader.CurrRow;

        if (!IsInTdTag)
        {
            //if TrTag, no need to add RowColSpanFlag
            _htmlEleReader.HandleTrTag(nodeData);
        }
        if (IsInTdTag)
        {
            _htmlEleReader.CurrCol = originalCol;
            if (originalRow == _htmlEleReader.CurrRow)
            {
                if (_htmlEleReader.CurrRow > this._tdEndRow)
                {
                    Cell curCell = _htmlEleReader.GetNonNullCells().CheckCell(_htmlEleReader.CurrRow, originalCol);
                    if (curCell == null || curCell.IsBlank)
                    {

                    }
                    else
                        _htmlEleReader.CurrRow++;
                }
            }
        }

        // Default size and bold weight for each heading level; this method is only reached for h1
        // to h6, so a value is always set.
        String class2Handle = null;

        switch (nodeData.TagType)
        {
            case HtmlTagType.H1:
                class2Handle = "font-size:24pt;font-weight:bold";
                break;
            case HtmlTagType.H2:
                class2Handle = "font-size:18pt;font-weight:bold";

                break;
            case HtmlTagType.H3:
                class2Handle = "font-size:13.5pt;font-weight:bold";
                break;
            case HtmlTagType.H4:
                class2Handle = "font-size:12pt;font-weight:bold";
                break;
            case HtmlTagType.H5:
                class2Handle = "font-size:10pt;font-weight:bold";
                break;
            case HtmlTagType.H6:
                class2Handle = "font-size:7.5pt;font-weight:bold";
                break;
        }

        string hTagStyle = nodeData._style;

        if (hTagStyle != null)
        {
            // An inline text-align of center or right widens the heading with HandleHTagColspan.
            int ti = hTagStyle.IndexOf("text-align");
            if (ti != -1)
            {
                String[] s = hTagStyle.Split(';');
                for (int j = 0; j < s.Length; j++)
                {
                    if (s[j].IndexOf("text-align") != -1)
                    {
                        String[] ss = s[j].Split(':');
                        if (ss[1].Trim().Equals("center") || ss[1].Trim().Equals("right"))
                        {
                            this._htmlEleReader.HandleHTagColspan(18);
                        }
                    }
                }
            }

            // The defaults are placed before the node's own declarations, so its inline style
            // comes after them.
            if (class2Handle.EndsWith(";"))
            {
                hTagStyle = class2Handle + hTagStyle;
            }
            else
            {
                hTagStyle = class2Handle + ";" + hTagStyle;
            }
        }
        else
        {
            hTagStyle = class2Handle;
            // Without inline style, a class whose horizontal alignment is explicitly set to center
            // widens the heading the same way, but only outside cells.
            if (!this.IsInTdTag && !string.IsNullOrEmpty(nodeData._class))
            {
                Style s = this._htmlEleReader.GetRefCssStyle(nodeData._class);
                if (s != null && s.HorizontalAlignment == TextAlignmentType.Center && s.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
                {
                    this._htmlEleReader.HandleHTagColspan(18);
                }
            }
        }

        nodeData._style = hTagStyle;
        //if production sequence changed by 
        //changing shift method or altering caller sequence of h1...h6 in HandleStartTag()
        //the _htmlEleReader.CurrCol will need relocate
        if (IsInTdTag)
        {
            _htmlEleReader.HandShiftInHnTag();
        }
        else
        {
            // Set display:none style to Row
            List<HTMLImpAttribute> styleElements = null;

            // Outside cells the combined style is parsed into attributes so a display:none rule
            // can hide the row.
            if (nodeData._style != null)
            {
                HTMLImpStyleParser parser = new HTMLImpStyleParser();
                parser.Source = nodeData._style;
                styleElements = parser.Parse();
            }

            _htmlEleReader.SetDispalyHideStyle(nodeData, styleElements);
        }

        // The heading is then written as a cell.
        _htmlEleReader.HandleTdTag(nodeData);

    }

    /// <summary>
    /// Removes one node from the chain by joining its parent to its child; if it was the innermost
    /// node, the parent becomes innermost.
    /// </summary>
    private void RemovePrefix(HtmlNodeData d)
    {
        HtmlNodeData parent = d.Parent;
        HtmlNodeData child = d.Child;
        parent.Child = child;

        if (child != null)
        {
            child.Parent = parent;
        }

        if (d == _lastPrefix)
        {
            _lastPrefix = parent;
        }
    }

    //用于判断所用前缀是否存在
    internal bool IsIn(HtmlTagType tagType)
    {
        // True while at least one counted prefix of this tag type is open.
        return tagsCount[(int)tagType & HtmlConsts.TagTypeMask] > 0;
    }

    //标签自动修复后缀
    private void AutoRepairMissingSuffixTag(HtmlTagType tagType)
    {
        //遇到结尾标签，自动修复前缀，达到异常处理的目的
        if (tagType == HtmlTagType.Unknown)
            return;

        // Only tag types carrying the clone bit are counted, so only those are decremented, never
        // below zero.
        if (((int)tagType & HtmlConsts.CloneNodeMask) != 0)
        {
            int c = (int)tagType & HtmlConsts.TagTypeMask;
            if (tagsCount[c] > 0)
            {
                tagsCount[c]--;
            }
        }

        // A matching innermost prefix is simply removed.
        HtmlNodeData prefix = _lastPrefix;
        //标签语法正确
        if (prefix.TagType == tagType)
        {
            RemovePrefix(prefix);
            return;
        }
       
        //到达根节点
        if (prefix.TagType == HtmlTagType.Root)
        {
            return;
        }
        // When the tag one level up matches, the unclosed inner tag is ended through HandleEndTag
        // first and then the matching parent is removed; mismatches deeper than one level leave
        // the chain unchanged.
        HtmlNodeData pPrefix = prefix.Parent;
        if (pPrefix.TagType == tagType)
        {
            HandleEndTag(prefix.TagType);
            RemovePrefix(pPrefix);
        }

    }

    //标签自动修复前缀
    void AutoRepairMissingPrefixTag(HtmlNodeData nodeData)
    {
        // A td or th with no open tr, inside a table or thead, gets a synthetic tr start so its
        // row logic runs.
        switch (nodeData.TagType)
        {
            case HtmlTagType.Td:
            case HtmlTagType.Th:
                {
                    if (_inTrTag)
                    {
                        return;
                    }
                    var tt = _lastPrefix.TagType;
                    if (tt == HtmlTagType.Tr)
                    {
                        return;
                    }
                    if (IsInTableTag || IsIn(HtmlTagType.Thead))
                    {
                        HtmlNodeData trNodeData = null;                                              
                        trNodeData = new HtmlNodeData(HtmlNodeType.Start, HtmlTagType.Tr, "tr");
                        HandleStartTag(trNodeData);
                    }
                }
                break;
        }
    }

    public void HandleEndTag(HtmlTagType tagType)
    {
        // The chain is repaired before the tag is recorded as the last end tag and handled.
        AutoRepairMissingSuffixTag(tagType);
        _lastSuffix = tagType;
        //处理<li>标签中的style

        switch (tagType)
        {
            case HtmlTagType.Head:
                break;
            case HtmlTagType.Thead:
                break;
            case HtmlTagType.Li:
                // Inside an ol the item number is raised and its prefix built; the third item
                // gives "3. " with a prefix length of 3.
                if (_inOLTag)
                {
                    _LiIndexInOLTag++;
                    string prefix = _LiIndexInOLTag.ToString() + ". ";
                    _prefixLiTextLength = prefix.Length;
                    if (mergeLITextInTdCell)
                    {
                        this._htmlEleReader.HandleMergeLIPrefixTextInOLTag(prefix);
                    }
                    else
                    {
                        _htmlEleReader.HandleLIPrefixTextInOLTag(prefix);
                    }
                }
                // A merged li ends without writing a value; a separate li writes its cell through
                // ProcessLiEndTag.
                if (mergeLITextInTdCell)
                {
                    mergeLITextInTdCell = false;
                }
                else
                {
                    this.ProcessLiEndTag();
                }
                _prefixLiTextLength = 0;
                _isInLiTag = false;
                this.PostponePInLiTag = false;
                break;
            case HtmlTagType.Ol:
                _inOLTag = false;
                _styleIndent--;
                mergeOLTextInTdCell = false;
                break;
            case HtmlTagType.UL:
                _styleIndent--;
                mergeULTextInTdCell = false;
                break;
            case HtmlTagType.Td:
            case HtmlTagType.Th:
                // Cell state is cleared before the value is written, so the reader no longer sees
                // the td style.
                _tdTagCount--;
                _IsInTdTag = false;
                _needToFixTdTag = false;
                _divInTd = false;
                _htmlEleReader.ClearTdStyle();

                if (!_isShapeVml)
                {
                    _htmlEleReader.SetValue();
                    _htmlEleReader.IsTdTag = false;
                    _htmlEleReader.AppendColSpan();
                    _htmlEleReader.RowColSpanFlag = 0;
                }
                else
                {
                    _htmlEleReader.HandleTdEndTag4ShapeVml();
                }

                // The row where this cell ended is recorded for the tr end.
                this._tdEndRow = _htmlEleReader.CurrRow;

                tdRows.Add(_tdEndRow);
                break;
            case HtmlTagType.B:
            case HtmlTagType.Strong:
                _inStrongTag = false;
                break;
            case HtmlTagType.Em:
                _htmlEleReader.HandleEmEndTag();
                _inEmTag = false;
                break;
            case HtmlTagType.Span:
                // A span end is ignored while a p is open and the reader counts no open span.
                if (_htmlEleReader._SpanCount <= 0 && _PTagCount > 0)
                {
                    break;
                }

                _htmlEleReader.InSpan(false);
                _isShapeVml = false;
                _htmlEleReader.HandleSpanEndTag();
                break;
            case HtmlTagType.Title:
                break;
            case HtmlTagType.Tr:
                _needToFixTrTag = false;

                //最后一个TD有跨行。
                if (_isShapeVml)
                {
                    _htmlEleReader.HandleTrEndTag4ShapeVml();
                }

                _htmlEleReader.HandleTrEndTag();

                // After the tr, the reader moves to the lowest row reached by any of its cells or
                // by the enclosing table.
                _htmlEleReader.CurrRow = MaxRow(tdRows);
                tdRows.Clear();
                _inTrTag = false;
                break;
            case HtmlTagType.Font:
                _inFontTag = false;
                break;
            case HtmlTagType.Table:
                //有的表格在table标签外包裹td标签...
                //table标签中td标签的行处理
                firstEnterTable = false;
                // The table level is popped first; its element supplies the row range for borders
                // and merge adjustment.
                HtmlTableElement te = this.PrepareDealNeedExpandAreasEnd();
                _tableEndCnt++;
                //如果table里还包了table,td标签一样处理
                if (!(_tableStartCnt > _tableEndCnt))
                {
                    _inTableTag = false;
                }
                TableClassName = null;
                TableIdName = null;

                _htmlEleReader.ClearTableStyle();

                //设置table边框
                this._htmlEleReader.SetTableBoundaryBorder(this._tableBoundaryBorderHash, te, this._tableBoundaryStartCol);
                _tableBoundaryBorderHash = null;
                _tableBoundaryStartCol = -1;
                //--end

                if (!_inFontTag && _PTagCount <= 0 && !IsInTdTag &&
                       !_isInLiTag //doubt
                       )
                {
                    //When there is no <div> tags and no <td> tags and not in listItem and no table tags and no p tags, 
                    //we need to set all column width
                    _htmlEleReader.SetAllColWidth();
                }

                //If the table is in another sheet, then we have to restore the current row and column and sheet.
                if (IsSheetChanged)
                {
                    IsSheetChanged = false;
                    _htmlEleReader.CurrRow = CurrRow;
                    _htmlEleReader.CurrCol = CurrCol;
                    _htmlEleReader.Sheet = CurrSheet;
                }
                _dropTable = false;

                // When the table ends inside a td, merge areas in the reader's merge list taller
                // than the inner table are shortened. An area on rows 2 to 9 with an inner table
                // spanning rows 3 to 6 has differentRow 7 - 3 = 4 and ends at row 5; the end never
                // goes above the start row.
                if (this._lastPrefix.TagType == HtmlTagType.Td && te != null)
                {
                    //外部表格扩大，但内部的选择区域不变，说明外部没有码格扩大
                    int expandRows = (te.TableEndRowIndex - te.TableStartRowIndex);
                    for (int i = 0; i < this._htmlEleReader._mergeList.Count; i++)
                    {
                        CellArea mArea = (CellArea)_htmlEleReader._mergeList[i];
                        int differentRow = mArea.EndRow - mArea.StartRow - expandRows;
                        if (differentRow > 0)
                        {
                            mArea.EndRow = Math.Max(mArea.StartRow, mArea.EndRow - differentRow);
                            _htmlEleReader._mergeList[i] = mArea;
                            // The matching merged area in the cells is searched from the end and
                            // replaced in place; the search stops at areas that end at or above
                            // the start row.
                            for (int j = this._htmlEleReader.Cells.mergeAreaList.Count - 1; j >= 0; j--)
                            {
                                CellArea merged = this._htmlEleReader.Cells.mergeAreaList[j];
                                if (merged.EndRow <= mArea.StartRow)
                                {
                                    break;
                                }
                                if (merged.StartRow == mArea.StartRow && merged.StartColumn == mArea.StartColumn && merged.EndRow != mArea.EndRow)
                                {
                                    this._htmlEleReader.Cells.mergeAreaList.RemoveAt(j);
                                    this._htmlEleReader.Cells.mergeAreaList.Insert(j, mArea); //始终等于endRow
                                    break;
                                }
                            }
                        }
                    }
                    if (this._lastPrefix.Parent != null && this._lastPrefix.Parent.TagType == HtmlTagType.Tr)
                    {
                        // A td without width takes the pixel width of the nearest ancestor table
                        // that has a width attribute; non-positive results are ignored.
                        if (string.IsNullOrEmpty(this._lastPrefix._width) && (this._lastPrefix._HtmlStyle == null || this._lastPrefix._HtmlStyle.width == null))
                        {
                            for (var p = this._lastPrefix.Parent; p != null; p = p.Parent)
                            {
                                if (p.TagType == HtmlTagType.Table && !string.IsNullOrEmpty(p._width))
                                {
                                    int tw = (int)HTMLUtil.ToHtmlPxSize(-1, p._width, -1); //会导致tr的特性大的话外部表格会一直以此为边框
                                    if (tw > 0)
                                    {
                                        this._htmlEleReader.Cells.SetColumnWidthPixel(this._lastPrefix._tdCell.Column, tw);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                if (LoadOptions.TableLoadOptions.TableToListObject || (CurrTableLoadOption != null && CurrTableLoadOption.TableToListObject))
                {
                    // A list object is made only when the table spans at least three rows:
                    // StartTbRow 5 with CurrRow 7 qualifies, CurrRow 6 does not.
                    if (_htmlEleReader.CurrRow > StartTbRow + 1)
                    {
                        int index = _htmlEleReader.Sheet.InitListObjects().Add(StartTbRow, StartTbCol,
                            _htmlEleReader.CurrRow, MaxCol, true);
                        if (CurrTableLoadOption != null)
                        {
                            _htmlEleReader.Sheet.m_ListObjects[index].TableStyleType = CurrTableLoadOption.TableStyleType;
                        }
                    }
                }

                break;
            case HtmlTagType.Caption:
                if (this._IsInCaption)
                {
                    this._IsInCaption = false;
                    if (_htmlEleReader._richtextList.IsNullOrEmpty)
                    {
                        // An empty caption gives back the row it took.
                        _htmlEleReader.CurrRow--;
                    }
                    else
                    {
                        this._htmlEleReader.SetValue();
                    }
                }
                break;
            case HtmlTagType.P:
                if (mergePTextInTdCell)
                {
                    // The merge flag lasts until the outermost p closes.
                    if (_PTagCount <= 1)
                    {
                        mergePTextInTdCell = false;
                    }
                }
                else
                {
                    // A p ending inside an li of an ol does not write its value; the li end writes
                    // it and clears the postponement.
                    if (_inOLTag && _isInLiTag)
                    {
                        this.PostponePInLiTag = true;
                    }
                    else if (_PTagCount <= 1)
                    {
                        _htmlEleReader.SetValue();
                    }
                }
                if (_PTagCount > 0)
                {
                    _PTagCount--;
                }

                break;
            case HtmlTagType.Div:
                //add 2011.10.31 scl,处理table的style是通过div形式出现时可能出现的异常
                //The div tag does not has the relationship between real row and data.
                if (divCount == 0 && !this.InDivTag)
                {
                    break;
                }
                divEndCount++;
                // End tags beyond the counted starts are not counted.
                if (divEndCount > divCount)
                {
                    divEndCount--;
                }
                // Div rows are ended by the reader only for divs that did not start in a cell,
                // unless div support is switched on.
                if (!_divInTd ||
                    LoadOptions.SupportDivTag //issue 20467
                    )
                {
                    _htmlEleReader.HandleDivEndTag();
                }
                _inDivTag = false;
                break;
            case HtmlTagType.Body:
                //处理外层无表格，以表格框台式(只有一个表格)
                if (_tableCnt == 1)
                {
                    _htmlEleReader.SetAllColWidth();
                }
                _htmlEleReader.SetValue(); //防止最后一个单元格没有设置值
                break;
            case HtmlTagType.A:
                _htmlEleReader.HandleAEndTag();
                _htmlEleReader.InATag = false;
                break;
            case HtmlTagType.H1:
            case HtmlTagType.H2:
            case HtmlTagType.H3:
            case HtmlTagType.H4:
            case HtmlTagType.H5:
            case HtmlTagType.H6:
                if (mergeHTextInTdCell)
                {
                    mergeHTextInTdCell = false;
                    break;
                }
                // An empty heading clears its style and gives back the row HandleTrTag took;
                // otherwise the value is written and, outside cells, a new row begins.
                if (!_htmlEleReader.ReadedValueNotNullOrEmpty())
                {
                    _htmlEleReader.ClearHaveSettedStyle();
                    _htmlEleReader.CurrRow = _htmlEleReader.CurrRow - 1;
                }
                else
                {
                    _htmlEleReader.SetValue();
                    if (!IsInTdTag)
                    {
                        _htmlEleReader.HandleTrTag(null);
                    }
                }
                break;
        }//switch
    }
    /// <summary>
    /// 处理<li>End标签的事情
    /// </summary>
    private void ProcessLiEndTag()
    {
        // Nothing is written when the reader has no current cell.
        Cell c = this._htmlEleReader.GetCurrCell();
        if (c == null)
        {
            return;
        }
        this._htmlEleReader.SetValue();
    }

    /// <summary>
    /// Each merge flag is set when that element's content was added to the existing cell after a
    /// line break, and cleared at the matching end tag.
    /// </summary>
    internal bool mergePTextInTdCell = false;
    internal bool mergeOLTextInTdCell = false;
    internal bool mergeULTextInTdCell = false;
    internal bool mergeLITextInTdCell = false;
    internal bool mergeHTextInTdCell = false;
    /// <summary>
    /// A single flag for all ol levels: set at any ol start and cleared at any ol end.
    /// </summary>
    private bool _inOLTag = false;
    private int _LiIndexInOLTag = 0;
    private int _prefixLiTextLength = 0;
    internal int PrefixLiTextLength
    {
        get { return _prefixLiTextLength; }
    }
    /// <summary>
    /// Set when a p inside an ol item ends; cleared at the li end.
    /// </summary>
    internal bool PostponePInLiTag = false;



    // ms office vml style
    public void HandleComment(string commentNew, HtmlNodeData nodeData)
    {
        string comment = commentNew.Trim();
        String startCommentFlag = "/*", endCommentFlag = "*/";
        int indexOfStart, indexOfEnd;
        indexOfStart = comment.IndexOf(startCommentFlag);
        while (indexOfStart != -1)
        {
            indexOfEnd = comment.IndexOf(endCommentFlag, indexOfStart);
            if (indexOfEnd == -1)
            {
                break;// comment missing match,can't get the other part of content
            }
            comment = comment.Remove(indexOfStart, indexOfEnd - indexOfStart + endCommentFlag.Length);
            indexOfStart = comment.IndexOf(startCommentFlag);
        }

        // Blocks starting with "table" or "@page" apply @page settings at once; their CSS is
        // parsed here only for single-sheet input.
        if (comment.StartsWith("table") || comment.StartsWith("@page"))
        {
            //Process worksheet page setup requires @pages selector in style section
            if (-1 != comment.IndexOf("@page"))
            {
                ProcessWorkSheetStyleCss(comment);
            }

            // postpone parsing Multi-Sheet style.
            if (!_isMultiSheet)
            {
                ProcessCss(comment, nodeData);
            }
        }
        else if (comment.StartsWith("[if gte vml 1]"))
        {
            HtmlImpVmlHandler handler = new HtmlImpVmlHandler(this, _htmlEleReader);
            handler.ProcessVml(comment);
        }
        else if (comment.StartsWith("[if !mso & vml]"))
        {
            HtmlImpVmlHandler handler = new HtmlImpVmlHandler(this, _htmlEleReader);
            handler.ProcessMsoVml(comment);
        }
        //TS4 indexs settings in <xml>
        else if (-1 != comment.IndexOf("<xml>"))
        {
            HtmlImpXmlHandler handler = new HtmlImpXmlHandler(this, this._htmlEleReader);
            handler.ProcessXml(comment);
        }
        else
        {
            ProcessCss(comment, nodeData);
        }
    }

    private void ProcessWorkSheetStyleCss(String source)
    {
        // Lone comment markers and @import rules carry no page settings.
        if (source == "/*" || source == "*/"
            || source.StartsWith("@import"))
        {
            return;
        }
        HTMLImpCssParser parser = new HTMLImpCssParser();
        parser.SetSource(source);
        ArrayList elements = parser.ParseCss();

        if (elements.Count > 0)
        {
            ProcessPageSetupCss(elements);
        }
    }

    private void ProcessPageSetupCss(ArrayList elements)
    {
        // Ignore styleSheet.
        if (_htmlEleReader.Sheet == null)
        {
            _htmlEleReader.Sheet = _htmlEleReader.Worksheets[0];
        }
        Worksheet currentSheet = _htmlEleReader.Sheet;

        foreach (HTMLImpCssElement element in elements)
        {
            if ("@page".Equals(element.ElementName))
            {
                SetWorkSheetPageSetupProps(currentSheet, element.List);
                break;
            }
        }
    }

    private void SetWorkSheetPageSetupProps(Worksheet currentSheet, List<HTMLImpAttribute> cssList)
    {
        foreach (HTMLImpAttribute attr in cssList)
        {
            // Property names are matched without case.
            switch (attr.Name.ToLower())
            {
                case "mso-page-orientation":
                    // Any value other than landscape, compared without case, gives portrait.
                    if ("landscape".Equals(attr.Value.ToLower()))
                    {
                        currentSheet.InnerPageSetup.Orientation = PageOrientationType.Landscape;
                    }
                    else
                    {
                        currentSheet.InnerPageSetup.Orientation = PageOrientationType.Portrait;
                    }
                    break;
                case "mso-page-numbers-start":
                    currentSheet.InnerPageSetup.FirstPageNumber = OpenXMLUtil.ParseInt(attr.Value);
                    break;
                case "margin":
                    this.PageSetupMarginsSet(currentSheet, attr.Value);
                    break;
                case "mso-header-margin":
                    // A value containing "in" has its last two characters dropped and is set in
                    // inches, so "0.3in" gives 0.3; other values go to the plain margin setter.
                    if (attr.Value.IndexOf("in") != -1)
                    {
                        currentSheet.InnerPageSetup.HeaderMarginInch = HTMLUtil.toDouble(attr.Value.Substring(0, attr.Value.Length - 2));
                    }
                    else
                    {
                        currentSheet.InnerPageSetup.HeaderMargin = HTMLUtil.toDouble(attr.Value);
                    }
                    break;
                case "mso-footer-margin":
                    if (attr.Value.IndexOf("in") != -1)
                    {
                        currentSheet.InnerPageSetup.FooterMarginInch = HTMLUtil.toDouble(attr.Value.Substring(0, attr.Value.Length - 2));
                    }
                    else
                    {
                        currentSheet.InnerPageSetup.FooterMargin = HTMLUtil.toDouble(attr.Value);
                    }
                    break;
                case "mso-horizontal-page-align":
                    // The mere presence of an alignment property turns centring on; its value is
                    // not read.
                    currentSheet.InnerPageSetup.CenterHorizontally = true;
                    break;
                case "mso-vertical-page-align":
                    currentSheet.InnerPageSetup.CenterVertically = true;
                    break;
                case "mso-header-data":
                    {
                        // Quotes are removed, hex Unicode escapes converted and backslashes
                        // removed before the text is split into three parts; parts 0 to 2 are set
                        // only when not null.
                        attr.Value = attr.Value.Replace("\"", "");
                        attr.Value = HTMLUtil.ConverHexUnicodeStr(attr.Value);
                        attr.Value = attr.Value.Replace("\\", "");

                        string[] headerStrs = PageUtility.SplitHeaderFooter(attr.Value);
                        for (int i = 0; i < 3; i++)
                        {
                            if (headerStrs[i] != null)
                            {
                                currentSheet.InnerPageSetup.SetHeader(i, headerStrs[i]);
                            }
                        }
                    }
                    break;
                case "mso-footer-data":
                    {
                        attr.Value = attr.Value.Replace("\"", "");
                        attr.Value = HTMLUtil.ConverHexUnicodeStr(attr.Value);
                        attr.Value = attr.Value.Replace("\\", "");
                        string[] footerStrs = PageUtility.SplitHeaderFooter(attr.Value);
                        for (int i = 0; i < 3; i++)
                        {
                            if (footerStrs[i] != null)
                            {
                                currentSheet.InnerPageSetup.SetFooter(i, footerStrs[i]);
                            }
                        }
                    }
                    break;
            }
        }
    }

    private void PageSetupMarginsSet(Worksheet currentSheet, String value)
    {
        //margin:.8in .44in .8in .44in;
        //0.59055 0.393701 0.984251 0.590551 

        string[] pageSetupMargins = value.Split(' ');
        // Exactly four space-separated values are required, in CSS order top, right, bottom, left;
        // any other count, including one produced by a double space, is logged and ignored.
        if (4 != pageSetupMargins.Length)
        {
            PalDebugUtil.Debug(new Exception("pagesetup margins error"));
            return;
        }

        // A value ending in a digit goes to the plain margin setter; a value with a unit is
        // converted to points and then to inches, so ".8in" sets 0.8 inches.
        if (Char.IsDigit(pageSetupMargins[0][pageSetupMargins[0].Length - 1]))
        {
            currentSheet.InnerPageSetup.TopMargin = HTMLUtil.toDouble(pageSetupMargins[0]);
        }
        else
        {
            currentSheet.InnerPageSetup.TopMarginInch = UnitHelper.PtToInch(HTMLUtil.ToHtmlPtSize(-1000, pageSetupMargins[0], -1));
        }

        if (Char.IsDigit(pageSetupMargins[1][pageSetupMargins[1].Length - 1]))
        {
            currentSheet.InnerPageSetup.RightMargin = HTMLUtil.toDouble(pageSetupMargins[1]);
        }
        else
        {
            currentSheet.InnerPageSetup.RightMarginInch = UnitHelper.PtToInch(HTMLUtil.ToHtmlPtSize(-1000, pageSetupMargins[1], -1));
        }

        if (Char.IsDigit(pageSetupMargins[2][pageSetupMargins[2].Length - 1]))
        {
            currentSheet.InnerPageSetup.BottomMargin = HTMLUtil.toDouble(pageSetupMargins[2]);
        }
        else
        {
            currentSheet.InnerPageSetup.BottomMarginInch = UnitHelper.PtToInch(HTMLUtil.ToHtmlPtSize(-1000, pageSetupMargins[2], -1));
        }

        if (Char.IsDigit(pageSetupMargins[3][pageSetupMargins[3].Length - 1]))
        {
            currentSheet.InnerPageSetup.LeftMargin = HTMLUtil.toDouble(pageSetupMargins[3]);
        }
        else
        {
            currentSheet.InnerPageSetup.LeftMarginInch = UnitHelper.PtToInch(HTMLUtil.ToHtmlPtSize(-1000, pageSetupMargins[3], -1));
        }
        return;
    }

    /// <summary>
    /// Stream variant reads CSS in the load encoding and applies it without the marker filter.
    /// </summary>
    public void ProcessCss(Stream stream, HtmlNodeData nodeData)
    {
        HTMLImpCssParser parser = new HTMLImpCssParser();
        parser.SetSource(stream,LoadOptions.Encoding);
        ArrayList elements = parser.ParseCss();

        if (elements.Count > 0)
        {
            SetStyle(elements, nodeData);
        }
    }

    public void ProcessCss(String source, HtmlNodeData nodeData)
    {
        if (source == "/*" || source == "*/"
            || source.StartsWith("@import"))
        {
            return;
        }
        HTMLImpCssParser parser = new HTMLImpCssParser();
        parser.SetSource(source);
        ArrayList elements = parser.ParseCss();

        if (elements.Count > 0)
        {
            SetStyle(elements, nodeData);
        }
    }

    private void SetStyle(ArrayList elements, HtmlNodeData nodeData)
    {

        // @page rules set page options on the current sheet; every other rule becomes a cell style
        // keyed by its selector.
        foreach (HTMLImpCssElement element in elements)
        {
            if (element.ElementName.Equals("@page"))
            {
                //process the sheet style to print the sheet
                if (_htmlEleReader.Sheet == null)
                {
                    _htmlEleReader.Sheet = _htmlEleReader.Worksheets[0];
                }
                Worksheet currentSheet = _htmlEleReader.Sheet;
                SetWorkSheetPageSetupProps(currentSheet, element.List);
            }
            else
            {
                /*css公有属性 这部分代码主要是先获取Style的公有属性(高,宽)，用来确定后面的div的宽度与高度*/
                string styleWidthHeight = this.GetCSSWidthHeightStr(element.List);
                //处理几种情况.mul1,mul2


                ArrayList subLists = new ArrayList();

                //处理","的情况
                if (element.ElementName.IndexOf(',') != -1)
                {
                    String[] eles = element.ElementName.Split(',');
                    int len = eles.Length;
                    // Comma-separated selectors are split, trimming spaces, commas and dots, so
                    // ".a, .b" gives "a" and "b"; "%." becomes "%" and "%>%" becomes "$".
                    char[] trimChars = new char[] { ' ', ',', '.' };
                    for (int j = 0; j < len; j++)
                    {
                        string str = eles[j].Trim(trimChars);
                        str = str.Replace("%.", "%");
                        //for containing ">",split crash
                        str = str.Replace("%>%", "$");
                        subLists.Add(str);
                    }
                }
                else
                {
                    string str = element.ElementName;
                    str = str.Replace("%.", "%");
                    //for containing ">",split crash
                    str = str.Replace("%>%", "$");
                    subLists.Add(str);
                }

                int subCount = subLists.Count;

                //有子标签
                if (subCount > 1)
                {
                    //处理相同的style
                    for (int i = 0; i < subCount; i++)
                    {
                        string sub = (string)subLists[i];

                        int type = 0;
                        int xfIndex = 0;
                        Style style;
                        object obj = _htmlEleReader.StyleMap[sub];
                        HtmlStyle htmlStyle = new HtmlStyle(nodeData);
                        // A selector with no style yet, or one mapped to index 15, gets a new
                        // style; otherwise the rule's declarations are applied to the pool style
                        // it already maps to.
                        if (obj == null || (int)obj == 15)
                        {
                            style = (Style)_htmlEleReader.Workbook.CreateStyle();//seems creating style is not necessary here
                            //根据List给单元格赋格式,并添加到styleMap中
                            HtmlCssReader.SetCssStyle(element.List, style, htmlStyle, _htmlEleReader.FontMetrics);
                            xfIndex = _htmlEleReader.Workbook.Worksheets.StylePool.FindXFIndex(style);
                            this.CombineStyleMap(_htmlEleReader.StyleMap, sub, xfIndex);

                            //add 2011.10.19 scl
                            if (!"".Equals(styleWidthHeight))
                            {
                                this.AddMapValue(_htmlEleReader.StyleWidthHeightMap, sub, styleWidthHeight);
                            }
                        }
                        else
                        {
                            type = (int)obj;
                            style = _htmlEleReader.Workbook.Worksheets.StylePool.GetRefStyle(type);

                            HtmlCssReader.SetCssStyle(element.List, style, htmlStyle, _htmlEleReader.FontMetrics);
                            xfIndex = _htmlEleReader.Workbook.Worksheets.StylePool.FindXFIndex(style);
                            this.CombineStyleMap(_htmlEleReader.StyleMap, sub, xfIndex);

                            //add 2011.10.19 scl
                            if (!"".Equals(styleWidthHeight))
                            {
                                this.AddMapValue(_htmlEleReader.StyleWidthHeightMap, sub, styleWidthHeight);
                            }
                        }
                        // The first HtmlStyle stored for a selector is kept; later rules do not
                        // replace it.
                        if (!_htmlEleReader.HtmlStyleMap.ContainsKey(sub))
                        {
                            _htmlEleReader.HtmlStyleMap.Add(sub, htmlStyle);
                        }
                    }
                }
                else
                {//无子标签
                    int type = 0;
                    Style style;
                    // The "style0" rule updates the workbook default style and maps to index 0.
                    if (element.ElementName.Equals("style0"))
                    {
                        style = _htmlEleReader.Workbook.DefaultStyle;
                        type = 0;
                    }
                    else
                    {
                        style = (Style)_htmlEleReader.Workbook.CreateStyle();
                        type = -1;
                    }
                    //根据List给单元格赋格式,并添加到styleMap中
                    HtmlStyle htmlStyle = new HtmlStyle(nodeData);
                    HtmlCssReader.SetCssStyle(element.List, style, htmlStyle, _htmlEleReader.FontMetrics);
                    if (type < 0)
                    {
                        //如果是普通的css元素，看看是否有内部元素
                        if (_htmlEleReader.StyleMap.ContainsKey(element.ElementName))
                        {
                            int inner = (int)_htmlEleReader.StyleMap[element.ElementName];
                            Style innerStyle = _htmlEleReader.Workbook.Worksheets.StylePool.GetRefStyle(inner);

                            Style outerStyle = new Style(_htmlEleReader.Worksheets);
                            outerStyle.Copy(innerStyle);

                            //根据List给单元格赋格式,并添加到styleMap中
                            //内部样式对外部样式的覆盖
                            HtmlCssReader.ApplyToInnerStyleForOuterStyle(outerStyle, style);

                            type = _htmlEleReader.Workbook.Worksheets.StylePool.FindXFIndex(outerStyle);
                            _htmlEleReader.StyleMap[element.ElementName] = type;

                        }
                        else
                        {
                            type = _htmlEleReader.Workbook.Worksheets.StylePool.FindXFIndex(style);
                        }

                    }
                    else
                    {
                        _htmlEleReader.Workbook.DefaultStyle = style;
                    }

                    //add 2011.10.10 solve the ">" split crash
                    string eleN = element.ElementName.Replace("%.", "%");
                    eleN = eleN.Replace("%>%", "$");

                    this.CombineStyleMap(_htmlEleReader.StyleMap, eleN, type);
                    if (!_htmlEleReader.HtmlStyleMap.ContainsKey(eleN))
                    {
                        _htmlEleReader.HtmlStyleMap.Add(eleN, htmlStyle);
                    }
                    //add 2011.10.19 scl
                    if (!"".Equals(styleWidthHeight))
                    {
                        this.AddMapValue(_htmlEleReader.StyleWidthHeightMap, eleN, styleWidthHeight);
                    }
                }
            }//if
        }//foreach

        return;
    }

    /// <summary>
    /// Stores refIndex under key, but if the style already mapped there has an explicitly set
    /// horizontal alignment, a copy of the new style keeps that alignment. For example, if ".a" was
    /// centered and a new ".a" rule sets only the font, the result has the new font and stays
    /// centered.
    /// </summary>
    private void CombineStyleMap(Hashtable dest, String key, int refIndex)
    {
        if (dest[key] != null)
        {
            //合并局部样式到全局样式
            int pos_Name = (int)dest[key];
            WorksheetCollection wSCollection = _htmlEleReader.Worksheets;
            Style rs = wSCollection.StylePool.GetRefStyle(pos_Name);
            if (rs.IsModified(StyleModifyFlag.HorizontalAlignment))
            {
                Style gs = wSCollection.StylePool.GetRefStyle(refIndex);
                Style out_Style_Ori = new Style(wSCollection);
                out_Style_Ori.Copy(gs);
                out_Style_Ori.HorizontalAlignment = rs.HorizontalAlignment;
                int out_Style_Index = wSCollection.StylePool.FindXFIndex(out_Style_Ori);
                dest[key] = out_Style_Index;
            }
            else
            {
                dest[key] = refIndex;
            }
        }
        else
        {
            dest.Add(key, refIndex);
        }
    }

    /// <summary>
    /// Stores the value, replacing any non-null earlier one.
    /// </summary>
    private void AddMapValue(Hashtable dest, String key, Object value)
    {
        if (dest[key] != null)
        {
            dest[key] = value;
        }
        else
        {
            dest.Add(key, value);
        }
    }

    /// <summary>
    /// 获取style=\"width:234pt;height:310pt;\"中的width和height的值
    /// </summary>
    /// <param name="list">样式列表</param>
    /// <returns></returns>
    private string GetCSSWidthHeightStr(List<HTMLImpAttribute> list)
    {
        // Returns "width;height", for example "234pt;310pt", or "234pt;" when only width is set,
        // or an empty string when neither is; for repeated properties the last one wins.
        string width = "";
        string height = "";
        foreach (HTMLImpAttribute attr in list)
        {
            switch (attr.Name.ToLower())
            {
                case "width":
                    width = attr.Value;
                    break;
                case "height":
                    height = attr.Value;
                    break;
            }
        }
        return (width.Length == 0 && height.Length == 0) ? "" : width + ";" + height;
    }

    public string GetPath()
    {
        // Base directory for resources: the shape directory first, then the attached-files
        // directory, then the folder of the source file.
        string path = null;

        //this._picMap ==> keep picture name ,no pictures in path was also keep in map ,so 
        //picture in _picMap will crash while pls change pic path
        if (_shapeDir == null)
        {
            if (_strDirectoryPath == null)
            {
                if (_strFilePath == null)
                {
                    return null;
                }
                else
                {
                    // A backslash path keeps a trailing backslash, "C:\a\b.htm" gives "C:\a\";
                    // otherwise the last '/' is used, "a/b.htm" gives "a/".
                    if (_strFilePath.LastIndexOf('\\') == -1)
                    {
                        int l = _strFilePath.LastIndexOf('/');
                        if (l != -1)
                        {
                            path = _strFilePath.Substring(0, l) + "/";//<<issue 20348 #17
                        }
                        else
                            path = _strFilePath + "/";
                    }
                    else
                        path = _strFilePath.Substring(0, _strFilePath.LastIndexOf('\\')) + "\\";
                }
            }
            else
                path = _strDirectoryPath;
        }
        else
            path = _shapeDir;

        return path;
    }
    public string GetFilePath()
    {
        return _strFilePath;
    }

    private void HandleHtmlTag(HtmlNodeData nodeData)
    {
        _InHtmlTag = true;

        string dir = nodeData.GetAttr("dir");
        //RTL
        if (dir != null && PalString.EndsWithIgnoreCase(dir, "rtl"))
        {
            this._htmlEleReader.HandleSheetDirection();
        }
    }

    /// <summary>
    /// 将外部文件存到Map里，以表示读过
    /// </summary>
    /// <param name="href"></param>
    internal void ReadStyleFromCSSFile(String href, HtmlNodeData nodeData)
    {
        if (this._stylesheets == null)
        this._stylesheets = new Hashtable();

        // A raw href that was already requested is ignored before any path work.
        if (this._stylesheets[href] == null)
            this._stylesheets[href] = true;
        else
            return;

        String path = "";
        if (href.StartsWith("file:///"))
        {
           path = HTMLImpConstants.ReplaceFilePath(href);
        }
        else if (href.ToLower().StartsWith("http://") || href.ToLower().StartsWith("https://"))
        {
            path = href;
        }
        else
        {
            // Relative links resolve against the sheet file being parsed in multi-sheet input;
            // otherwise the attached-files directory, when set, overrides the source file's
            // folder.
            if (this.CurrentFileName != null)
            {
                path = System.IO.Path.GetDirectoryName(this.CurrentFileName) + "/" + HTMLImpConstants.ReplaceFilePath(href);
            }
            else
            {
                if (_strFilePath != null)
                {
                    path = System.IO.Path.GetDirectoryName(_strFilePath) + "/" + HTMLImpConstants.ReplaceFilePath(href);
                }
                if (_strDirectoryPath != null)
                {
                    path = _strDirectoryPath + "/" + HTMLImpConstants.ReplaceFilePath(href);
                }
            }
        }

        // A resolved path that was already loaded through another href is not read again.
        if (path != href && this._stylesheets[path] != null)
        {
            return;//Temp阻止再次的解析重复的href files
        }

        _stylesheets[href] = Constants.True;
        _stylesheets[path] = Constants.True;

        StreamProviderOptions options = new StreamProviderOptions();
        options.defaultPath = href;
        options.customPath = path;
        // The stream provider opens the stylesheet; the result is parsed only when readable and
        // non-empty, and CloseStream is called in both cases.
        this.StreamProvider.InitStream(options);

        Stream reader = options.ResultStream;

        if (reader != null && reader.CanRead && reader.Length > 0)
        {
            HTMLImpCssParser parser = new HTMLImpCssParser();
            parser.SetSource(reader, LoadOptions.Encoding );
            ArrayList elements = parser.ParseCss();

            SetStyle(elements, nodeData);
        }

        this.StreamProvider.CloseStream(options);
    }


    internal bool IsInTableTag
    {
        get { return _inTableTag; }
    }

    internal bool _IsInCaption;

    /// <summary>
    /// Nesting depth of ol and ul lists: raised at each start and lowered at each end.
    /// </summary>
    internal int StyleIndent
    {
        get { return _styleIndent; }
    }
    private int _styleIndent = 0;

    internal void HandleAutoFitColumnsAndRows()
    {
        _htmlEleReader.HandleAutoFitColumnsAndRows();
    }

    /// <summary>
    /// True when at least one sheet entry has a stream to parse.
    /// </summary>
    internal bool IsMulti()
    {
        foreach (Stream sheetStream in _sheetMap.Values)
        {
            if (sheetStream != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each sheet entry is parsed into the worksheet named by its key, so the Hashtable's
    /// enumeration order does not decide which sheet receives which file.
    /// </summary>
    public void ReadMultiSheet(Workbook workbook, Encoding encode)
    {
        ArrayList disPlaySheets = _displaySheets;
        Hashtable multiSheetMaps = _sheetMap;
        IDictionaryEnumerator IDE = multiSheetMaps.GetEnumerator();
        while (IDE.MoveNext())
        {
            String[] sheetAndPath = ((String)IDE.Key).Split('\b');
            string sheetName = sheetAndPath[0];
            string path = sheetAndPath[1];
            _htmlEleReader.Sheet = _htmlEleReader.Worksheets[sheetName];
            Stream sheetStream = (Stream)IDE.Value;
            // CurrentFileName is set during the parse so relative stylesheet links resolve against
            // that sheet's own file.
            CurrentFileName = path;
            this.ParseHtml(path, sheetStream, (string)IDE.Key);
            // Reader state is cleared and the sheet's stream closed before the next entry.
            _htmlEleReader.Clear();
            sheetStream.Close();


            CurrentFileName = null;
        }
    }
    /// <summary>
    /// 纠正如果是多Sheet页，则会以这些sheet页居多，设置默认的没有格网线的效果
    /// </summary>
    /// <param name="workbook"></param>
    internal void SetDefaultGridline(Aspose.Cells.Workbook workbook)
    {
        // Every worksheet has its gridlines hidden.
        for (int i = 0; i < workbook.Worksheets.Count; i++)
        {
            workbook.Worksheets[i].IsGridlinesVisible = false;
        }

    }


    /// <summary>
    /// Unlinks the nodes still open at the end, walking from the innermost one to Root and clearing
    /// each node's Parent and Child.
    /// </summary>
    private void RemoveNodes()
    {
        HtmlNodeData node = _lastPrefix;

        while (node != null)
        {
            HtmlNodeData t = node;
            node = node.Parent;
            t.Parent = null;
            t.Child = null;
        }
    }

    /// <summary>
    /// Set only while ReadMultiSheet parses one sheet file, and null otherwise.
    /// </summary>
    internal string CurrentFileName;


}
