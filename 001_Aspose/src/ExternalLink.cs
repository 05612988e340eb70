using System;
using System.Collections;
using System.Text;
using System.IO;
using Aspose.Cells;

/// <summary>
/// 外部连接数据类
/// </summary>
internal sealed class ExternalLink
{
    private AddInKind linkType;
    /// <summary>
    /// When set, GetSheetView, GetSheetRangeView and GetSheetRow read this workbook's sheets and
    /// ignore sheetCaches; ResolveWorkbook returns it when no dependent book matches.
    /// </summary>
    [FieldFlag]
    internal Workbook LinkedBook;

    /// <summary>
    /// CellFormulaRecord name definitions. A record's column index is 0 for a book-level name and
    /// otherwise one more than its sheet's index; SortLinks reads that index against sheetNames,
    /// and UpdateLinks against the target book's worksheets.
    /// </summary>
    private ArrayList links;
    /// <summary>
    /// Sheet names of the linked source, compared case-insensitively; position i names the sheet
    /// whose cache is sheetCaches[i].
    /// </summary>
    private string[] sheetNames;
    /// <summary>
    /// EntryList3 caches by sheet index. Slots may be null, and the list may be shorter than
    /// sheetNames until GetOrCreateSheetCache pads it.
    /// </summary>
    private ArrayList sheetCaches;
    /// <summary>
    /// Encoded address as produced by EncodePathWithFlags, SetLinkParts or SetLinkTarget;
    /// GetDisplayPath, GetLinkTarget and GetResolvedPath all derive their results from it.
    /// </summary>
    internal string Reference;
    internal string FilePath;
    internal string DisplayName;
    /// <summary>
    /// Format tag. The value "oval" makes IsRelativeLink true, which GetResolvedPath passes on as
    /// isCrossPath.
    /// </summary>
    internal string ProgId = "xl";

    /// <summary>
    /// Constructor.
    /// </summary>
    internal ExternalLink() : base()
    {
        this.links = new ArrayList();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="type"></param>
    internal ExternalLink(AddInKind type)
        : base()
    {
        this.linkType = type;
        this.links = new ArrayList();
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="wb"></param>
    internal ExternalLink(Workbook wb)
        : base()
    {
        this.linkType = AddInKind.External;
        // One sheet name and one empty cache per worksheet, at matching positions, so index i
        // addresses the same sheet in both.
        this.sheetNames = new string[wb.Worksheets.Count];
        this.sheetCaches = new ArrayList(wb.Worksheets.Count);
        for (int i = 0; i < this.sheetNames.Length; i++)
        {
            this.sheetNames[i] = wb.Worksheets[i].Name;
            EntryList3 rt = new EntryList3();
            this.sheetCaches.Add(rt);
        }
        // A workbook with no file name gets a default name so Reference is not empty. EncodePath
        // passes isCrossPath true, so this name, having no separator and no "[0]" prefix, is
        // stored unchanged.
        string fileName = wb.FileName;
        if (string.IsNullOrEmpty(fileName))
        {
            fileName = "Book1.xlsx";
        }
        this.SetReference(EncodePath(fileName, PathFlags.None));

        this.links = new ArrayList();
    }

    /// <summary>
    /// 外部链接对象类型
    /// </summary>
    internal AddInKind GetSourceKind()
    {
        return this.linkType;
    }

    /// <summary>
    /// 外部链接对象类型
    /// </summary>
    internal void SetSourceKind(AddInKind value)
    {
        this.linkType = value;
    }

    /// <summary>
    /// 外部链接只有一个工作表，且引用的文件名以该工作表名开头并紧跟扩展名时返回true。
    /// </summary>
    /// <returns></returns>
    internal bool IsSameSheetReference()
    {
        // Example: sheetNames {"Data"} with Reference "Data.xlsx" or "Data" gives true, since the
        // character after the sheet name is '.' or there is none; "Database.xlsx" gives false.
        // Reference is compared as stored, without decoding.
        if (this.GetSourceKind() == AddInKind.External && sheetNames != null && sheetNames.Length == 1)
        {
            if (Reference != null)
            {
                string temp = sheetNames[0];
                if (Reference.StartsWith(temp))
                    return Reference.Length <= temp.Length || Reference[temp.Length] == '.';
            }
        }
        return false;
    }

    /// <summary>
    /// 根据sheet索引值获取单元格区域
    /// </summary>
    /// <param name="sheetIndex">索引</param>
    /// <returns></returns>
    internal LayoutMetricsBase GetSheetView(int sheetIndex)
    {
        // A loaded book wins. A worksheet gives a view from row 0, column 0 to 1048575 and 16383,
        // and any other sheet type gives null without trying the cache. Without a book, a cache is
        // used only when it exists and has entries.
        if (LinkedBook != null)
        {
            Worksheet sheet = LinkedBook.Worksheets[sheetIndex];
            if (sheet.Type == SheetType.Worksheet)
                return new CellRangeView(CellArea.CreateCellArea(0, 0, 1048575, 16383), sheet.Cells, true);
        }
        else if (sheetCaches != null && sheetIndex < sheetCaches.Count)
        {
            EntryList3 item = (EntryList3)sheetCaches[sheetIndex];
            if (item != null && item.HasEntries())
                return new SheetCacheView(item, true);
        }
        return null;
    }

    /// <summary>
    /// 根据sheet索引值和区域范围获取单元格区域
    /// </summary>
    /// <returns></returns>
    internal LayoutMetricsBase GetSheetRangeView(int sheetIndex, int firstRow, int firstColumn, int totalRows, int totalCols)
    {
        // Same source order as GetSheetView. The four bounds go unchanged to
        // CellArea.CreateCellArea for a loaded book, or to SheetCacheView for a cache.
        if (LinkedBook != null)
        {
            Worksheet sheet = LinkedBook.Worksheets[sheetIndex];
            if (sheet.Type == SheetType.Worksheet)
                return new CellRangeView(CellArea.CreateCellArea(firstRow, firstColumn, totalRows, totalCols), sheet.Cells, true);
        }
        else if (sheetCaches != null && sheetIndex < sheetCaches.Count)
        {
            EntryList3 item = (EntryList3)sheetCaches[sheetIndex];
            if (item != null && item.HasEntries())
                return new SheetCacheView(item, firstRow, firstColumn, totalRows, totalCols, true);
        }
        return null;
    }

    /// <summary>
    /// 根据指定cell获取相应的外部引用
    /// </summary>
    /// <param name="sheetIndex"></param>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <returns></returns>
    internal CellRecord4 GetSheetRow(int sheetIndex, int row, int column)
    {
        // With a loaded book, the row index's GetOrInsert receives a new CellRecord4 for the
        // column and its result is returned; a non-worksheet gives null. Without a book,
        // ExtractRange on the sheet's cache answers, and a null cache or out-of-range index gives
        // null.
        if (LinkedBook != null)
        {
            Worksheet sheet = LinkedBook.Worksheets[sheetIndex];
            if (sheet.Type == SheetType.Worksheet)
            {
                CellRecord4 cell = new CellRecord4(column);
                return sheet.Cells.Rows.CellIndex.GetOrInsert(row, cell, 4);
            }
        }
        else if (sheetCaches != null && sheetIndex < sheetCaches.Count)
        {
            EntryList3 sheet = (EntryList3)sheetCaches[sheetIndex];
            if (sheet != null)
            {
                return sheet.ExtractRange(row, column);
            }
        }
        return null;
    }

    /// <summary>
    /// 外部链接的名称定义集合
    /// </summary>
    /// <returns></returns>
    internal ArrayList GetLinks()
    {
        return this.links;
    }

    /// <summary>
    /// 外部链接的名称定义集合
    /// </summary>
    internal void SetLinks(ArrayList value)
    {
        this.links = value;
    }

    /// <summary>
    /// 重新排序：名称定义的名称
    /// 返回旧索引到新索引的映射
    /// </summary>
    internal Hashtable SortLinks()
    {
        // Orders names by a key made of their text, '!' and the upper-cased sheet name (nothing
        // after '!' for book-level names), using SortedList's default comparer. It then refills
        // links in that order and returns old index to new index for moved records only. Fewer
        // than two names returns null and leaves links as is. Records with equal keys share one
        // SortedList slot, so only the later one stays in links.
        ArrayList al;
        int i, j;
        CellFormulaRecord nc;
        SortedList indexlist = new SortedList();

        al = this.links;
        if (al == null || al.Count < 2)
        {
            return null;
        }

        for (j = 0; j < al.Count; j++)
        {
            nc = (CellFormulaRecord)al[j];

            string name;
            if (nc.GetColumnIndex() == 0)
            {
                name = nc.GetText() + "!";
            }
            else
            {
                string sheetName = sheetNames[nc.GetColumnIndex() - 1].ToUpper();
                name = nc.GetText() + "!" + sheetName;
            }

            // Example: links [Tax at column 0, Rate at column 1 on sheet s1] give keys "Tax!" and
            // "Rate!S1". Sorted, links become [Rate, Tax] and the table holds 1→0 and 0→1.
            DefinedNameEntry por = new DefinedNameEntry(nc);
            por.Index = j;
            indexlist[name] = por;
        }

        // The same ArrayList instance is cleared and refilled, so anyone holding it from GetLinks
        // sees the new order.
        al.Clear();

        Hashtable ht = new Hashtable();
        for (i = 0; i < indexlist.Count; i++)
        {
            DefinedNameEntry por = (DefinedNameEntry)indexlist.GetByIndex(i);
            al.Add(por.Record);
            // Unchanged positions are left out, so a missing key means the index stays the same.
            if (por.Index != i)
            {
                ht[por.Index] = i;
            }
        }

        return ht;
    }

    /// <summary>
    /// 修改名称定义
    /// </summary>
    internal void UpdateLinks(Workbook fromBook, Workbook toBook)
    {
        // For each name definition, finds the Name with the same text in toBook, prefixed with the
        // target sheet's name and '!' when sheet-scoped. If that Name exists and its definition is
        // not resolved against toSheets, the definition text is re-read and ApplyPtgs rebuilds the
        // record's tokens. Otherwise only SetOption(23, ...) is called, with true unless toBook is
        // loading. An empty links list does nothing.
        if (this.links.Count < 1)
        {
            return;
        }

        WorksheetCollection toSheets = toBook.Worksheets;

        FormulaTokenReader sr = null;
        SheetNameList updatedRanges = null;
        string fullName;

        // Computed once for records owned by this link; a record whose GetLink is another link
        // searches for that link's index instead, once per record.
        int oldIndex = this.IndexIn(fromBook.Worksheets.GetExternalSheets());

        NameCollection nameColl = toSheets.InternalNames;

        foreach (CellFormulaRecord nc in this.links)
        {
            fullName = nc.GetText();
            if (nc.GetColumnIndex() != 0)
            {
                // The sheet name comes from toBook's worksheet at column index minus one, not from
                // sheetNames.
                fullName = toSheets[nc.GetColumnIndex() - 1].Name + "!" + fullName;
            }

            Name name = nameColl[fullName];

            if (name != null && !name.Definition.IsResolved(toSheets))
            {
                // The token reader and SheetNameList are built on the first unresolved name and
                // reused for all later ones; the same SheetNameList is passed for both range
                // arguments of ApplyPtgs.
                if (sr == null)
                {
                    sr = toBook.CreateTokenReader();
                    updatedRanges = new SheetNameList(toSheets);
                }
                sr.Load(name.Definition.Text, 0, -1);
                nc.ApplyPtgs((nc.GetLink() == this ? oldIndex : nc.GetLink().IndexIn(fromBook.Worksheets.GetExternalSheets())), sr, updatedRanges, updatedRanges);
            }
            else
            {
                nc.Data.SetOption((byte)23, !toBook.IsLoading());
            }
        }
    }

    /// <summary>
    /// Compares by reference from the end, so the last position holding this instance is returned;
    /// -1 when absent.
    /// </summary>
    internal int IndexIn(SheetList extSheett)
    {
        for (int i = extSheett.Count - 1; i > -1; i--)
        {
            if (extSheett[i] == this)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 根据名称获取名称定义数组下标，没有则添加
    /// </summary>
    internal int FindOrAddLink(WorksheetCollection sheets, string name)
    {
        // Matches on name text only, case-insensitively, ignoring sheet scope, and returns the
        // first hit; otherwise it appends a new record owned by this link with that name. Example:
        // links [Rate, Tax] and "tax" give 1, while "Fee" is appended and gives 2.
        int index = -1;
        bool foundit = false;
        for (int i = 0; i < GetLinks().Count; i++)
        {
            if (((CellFormulaRecord)GetLinks()[i]).GetText().ToUpper() == name.ToUpper())
            {
                index = i;
                foundit = true;
                break;
            }
        }
        if (!foundit)
        {
            CellFormulaRecord nweFF = new CellFormulaRecord(this);
            nweFF.Data.Name = name;

            GetLinks().Add(nweFF);

            index = GetLinks().Count - 1;
        }

        return index;
    }

    /// <summary>
    /// 添加工作表名称，返回其索引
    /// </summary>
    internal int AddSheetName(string strSheetName)
    {
        // Always appends, even when the name is already present, by copying into an array one
        // element longer. Example: {"A","B"} plus "C" gives {"A","B","C"} and returns 2; a null
        // array becomes {name} and returns 0.
        if (sheetNames == null)
        {
            sheetNames = new string[]{strSheetName};
            return 0;
        }

        string[] names = new string[sheetNames.Length + 1];
        Array.Copy(sheetNames, 0, names, 0, sheetNames.Length);
        names[names.Length - 1] = strSheetName;
        sheetNames = names;

        return names.Length - 1;
    }

    /// <summary>
    /// 将工作簿中尚未存在的工作表名称加入
    /// </summary>
    internal void LoadSheetNames(Workbook book)
    {
        // With no existing names, it takes the book's sheet names in order. Otherwise it appends
        // each book sheet whose name matches neither an existing name nor one just appended,
        // ignoring case.
        if (this.sheetNames == null || this.sheetNames.Length < 1)
        {
            sheetNames = new string[book.Worksheets.Count];
            for (int i = sheetNames.Length - 1; i > -1; i--)
            {
                sheetNames[i] = book.Worksheets[i].Name;
            }
            return;
        }

        int oldCount = sheetNames.Length;
        string[] tempNames = new string[oldCount + book.Worksheets.Count];
        Array.Copy(sheetNames, 0, tempNames, 0, oldCount);

        // isExist stays true only when no match was found. The name is then appended and oldCount
        // grows, so later book sheets are also compared with it.
        foreach (Worksheet wks in book.Worksheets)
        {
            string name = wks.Name;
            bool isExist = true;

            for (int i = oldCount - 1; i > -1; i--)
            {
                if (StringHelper.EqualsIgnoreCase(tempNames[i], name))
                {
                    isExist = false;
                    break;
                }
            }

            if (isExist)
                tempNames[oldCount++] = name;
        }

        // Three outcomes: if every book sheet was added, tempNames is used as is; if none was
        // added, the old array is kept; otherwise the filled prefix is copied. Example: {"A","B"}
        // with book sheets "b" and "C" skips "b" and gives {"A","B","C"}.
        if (oldCount == tempNames.Length)
        {
            this.sheetNames = tempNames;
        }
        else if (oldCount == sheetNames.Length)
        {
            return;
        }
        else
        {
            this.sheetNames = new string[oldCount];
            Array.Copy(tempNames, 0, sheetNames, 0, oldCount);
        }
    }

    /// <summary>
    /// 外部工作表名数组引用
    /// </summary>
    internal string[] GetSheetNames()
    {
        return this.sheetNames;
    }

    /// <summary>
    /// 外部工作表名数组引用
    /// </summary>
    internal void SetSheetNames(string[] value)
    {
        this.sheetNames = value;
    }

    /// <summary>
    /// 根据sheet name获取相应的索引0-n
    /// </summary>
    internal int IndexOfSheet(string sheetName)
    {
        // Case-insensitive; the first match wins, and -1 covers null, empty or no match.
        if (sheetNames == null || sheetNames.Length == 0)
        {
            return -1;
        }
        for (int i = 0; i < sheetNames.Length; i++)
        {
            if (StringHelper.EqualsIgnoreCase(sheetNames[i], sheetName))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 如果两个ExternalBook引用到相同目录的相同名称的工作簿文件上，可认为它们是同一个外部工作簿。
    /// </summary>
    internal bool IsSameLink(ExternalLink eBook)
    {
        // Needs the same kind and non-null references on both links. Addresses count as the same
        // when the references are equal, or when one decoded target ends with the other, e.g.
        // "C:\dir\a.xlsx" and "a.xlsx". Sheet lists then decide. If this link has none, it takes
        // the other's array object and stays true. If both have lists, counts and each name must
        // match ignoring case. If only the other lacks a list, the result stays true.
        if (this.linkType != eBook.linkType)
        {
            return false;
        }
        if ((Reference == null || eBook.Reference == null))
        {
            return false;
        }
        bool isSameUri = false;
        if (Reference == eBook.Reference)
        {
            isSameUri = true;
        }
        else
        {
            string path = this.GetLinkTarget();
            string eBookPath = eBook.GetLinkTarget();
            if (path.EndsWith(eBookPath) || eBookPath.EndsWith(path))
            {
                isSameUri = true;
            }
        }
        if (isSameUri)
        {
            if (this.sheetNames == null)
            {
                this.sheetNames = eBook.sheetNames;
            }
            else if (eBook.sheetNames != null)
            {
                if (this.sheetNames.Length == eBook.sheetNames.Length) //sheet数要一样
                {
                    for (int i = 0; i < eBook.sheetNames.Length; i++)
                    {
                        //sheet名是一致的
                        if (!StringHelper.EqualsIgnoreCase(sheetNames[i], eBook.sheetNames[i]))
                        {
                            isSameUri = false;
                            break;
                        }
                    }
                }
                else
                {
                    isSameUri = false;
                }
            }
        }
        return isSameUri;
    }

    internal ArrayList GetSheetCaches()
    {
        return this.sheetCaches;
    }

    internal void SetSheetCaches(ArrayList value)
    {
        this.sheetCaches = value;
    }

    internal EntryList3 GetOrCreateSheetCache(int index)
    {
        // Pads the list with nulls up to the index, then fills a null slot with a new cache.
        // Example: two slots and index 4 add nulls at 2, 3 and 4, then put a new cache at 4.
        if (this.sheetCaches == null)
        {
            sheetCaches = new ArrayList();
        }
        if (index >= sheetCaches.Count)
        {
            for (int i = this.sheetCaches.Count; i < index + 1; i++)
            {
                this.sheetCaches.Add(null);
            }
        }
        EntryList3 item = (EntryList3)sheetCaches[index];
        if (item == null)
        {
            item = new EntryList3();
            sheetCaches[index] = item;
        }
        return item;
    }

    internal EntryList3 GetSheetCache(int index)
    {
        // Never creates or pads; an out-of-range index and an empty slot both give null.
        if (this.sheetCaches == null)
        {
            return null;
        }
        if (index < 0 || index >= this.sheetCaches.Count)
        {
            return null;
        }
        EntryList3 item = (EntryList3)sheetCaches[index];

        return item;
    }

    internal EntryList3 GetSheetCacheByName(string sheetName, bool createIfNone)
    {
        // Uses the first case-insensitive name match as the cache index, and createIfNone decides
        // whether a missing cache is created. Gives null when there are no names or no match.
        if (sheetNames != null)
        {
            for (int i = 0; i < sheetNames.Length; i++)
            {
                if (StringHelper.EqualsIgnoreCase(sheetNames[i], sheetName))
                {
                    if (createIfNone)
                    {
                        return GetOrCreateSheetCache(i);
                    }
                    else
                    {
                        return GetSheetCache(i);
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 判断当前连接是否为Internal
    /// </summary>
    internal bool IsInternal()
    {
        return this.linkType == AddInKind.Internal;
    }

    /// <summary>
    /// 判断当前连接是否为AddIn
    /// </summary>
    /// <returns>如果是AddIn则返回true</returns>
    internal bool IsAddIn()
    {
        return this.linkType == AddInKind.AddIn;
    }

    /// <summary>
    /// 判断当前连接是否为外部类型
    /// </summary>
    internal bool IsExternal()
    {
        return this.linkType == AddInKind.External;
    }

    /// <summary>
    /// 判断当前连接是否能存储
    /// </summary>
    /// <returns>如果可以存储则返回true</returns>
    internal bool IsFileLink()
    {
        // External links qualify unless they are relative (ProgId "oval") with a blank decoded
        // target. DDE links always qualify, and any other kind gives false.
        if (this.linkType == AddInKind.External)
        {
            if (this.IsRelativeLink() && string.IsNullOrEmpty(this.GetLinkTarget().Trim())) return false;

            return true;
        }
        if (this.linkType == AddInKind.DDELink)
        {
            return true;
        }
        return false;
    } 

    /// <summary>
    /// 根据序列化和名称比较查找名称
    /// </summary>
    /// <param name="nc">名称数据</param>
    /// <param name="idx">排序值</param>
    /// <returns></returns>
    internal int FindLinkIndex(CellFormulaRecord nc, int idx)
    {
        // A record matches when its text equals nc's exactly (case-sensitive) and its column index
        // is nc's or 0. A 0 is overwritten with nc's index, so a match can turn a book-level entry
        // into a sheet-scoped one. idx is tried first as a hint, then the list is scanned from the
        // start. Example: links[2] is Rate at column 0 and nc is Rate at column 3 with idx 2;
        // links[2] becomes column 3 and 2 is returned.
        if (this.links == null)
        {
            return -1;
        }
        //如果之前就存在于表中，则返回之前表中的值
        if (idx < links.Count)
        {
            CellFormulaRecord ec = (CellFormulaRecord)links[idx];
            if (ec.GetText() == nc.GetText())
            {
                if (ec.GetColumnIndex() == 0)
                {
                    ec.SetColumnIndex(nc.GetColumnIndex());
                    return idx;
                }
                else if (ec.GetColumnIndex() == nc.GetColumnIndex())
                {
                    return idx;
                }
            }
        }
        //在表中查找
        for (int i = 0; i < this.links.Count; i++)
        {
            CellFormulaRecord ec = (CellFormulaRecord)links[i];
            if (ec.GetText() == nc.GetText())
            {
                if (ec.GetColumnIndex() == 0)
                {
                    ec.SetColumnIndex(nc.GetColumnIndex());
                    return i;
                }
                else if (ec.GetColumnIndex() == nc.GetColumnIndex())
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Finds the name record identified by external sheet and name.
    /// </summary>
    internal int FindLinkByName(string name, int externSheetIndex, bool hasSheetIndex)
    {
        // Names compare case-insensitively. externSheetIndex 65534 maps to column index 0, any
        // other value gains 1 to match the column index convention, and the scan runs from the
        // end.
        if (links != null && links.Count > 0) // List should not be empty.
        {
            name = name.ToUpper(); // Convert to upper case, to ignore case.
            // 通过将sheet引用值转换为从0开始计算的索引的方法来找寻
            if (externSheetIndex == 65534)
            {
                externSheetIndex = 0;
            }
            else
            {
                externSheetIndex++;
            }
            int findResult = -1;
            // Match  name与externSheetIndex切记是向前匹配
            for (int j = links.Count - 1; j > -1; j--)
            {
                CellFormulaRecord nc = (CellFormulaRecord)links[j];

                // With hasSheetIndex, the last book-level name of that text is kept as a fallback
                // while an exact sheet match is still sought. Example: links [Rate at 0, Rate at
                // 2] with index 1 maps to 2 and returns 1. Index 4 maps to 5, finds no exact match
                // and returns 0; without hasSheetIndex it returns -1.
                if (hasSheetIndex) // 如果带有索引，则必须匹配相应的索引
                {
                    if (findResult <= -1)
                    {
                        if (nc.GetText().ToUpper() == name) // 名称要相同
                        {
                            if (nc.GetColumnIndex() == externSheetIndex) // 索引也要相同
                            {
                                return j;
                            }
                            if (nc.GetColumnIndex() == 0) // 如果表中为全局的定义名，则把它作为应对结果
                            {
                                findResult = j;
                            }
                        }
                    }
                    else
                    {
                        if (nc.GetColumnIndex() == externSheetIndex && nc.GetText().ToUpper() == name) // 名称和索引都相同
                        {
                            return j;
                        }
                    }
                }
                else
                {
                    if (nc.GetColumnIndex() == externSheetIndex && nc.GetText().ToUpper() == name)
                    {
                        return j;
                    }
                }
            }
            return findResult;
        }
        return -1;
    }


    /// <summary>
    /// 从另一个外部连接拷贝数据
    /// </summary>
    internal void CopyFrom(ExternalLink other, CopyOptions option)
    {
        // Copies kind, ProgId, FilePath and Reference, and gives this link its own sheet name
        // array. Each name is rebuilt as a new record owned by this link, and each cache is copied
        // into a new EntryList3 with null slots kept. When the other link has no sheet names or no
        // names, this link keeps its current ones; LinkedBook and DisplayName are not copied.
        this.ProgId = other.ProgId;
        this.FilePath = other.FilePath;
        this.linkType = other.linkType;
        this.Reference = other.Reference;
        if (other.sheetNames != null)
        {
            this.sheetNames = new string[other.sheetNames.Length];
            for (int i = 0; i < other.sheetNames.Length; i++)
            {
                this.sheetNames[i] = other.sheetNames[i];
            }
        }
        if (other.links != null && other.links.Count > 0)
        {
            this.links = new ArrayList();
            for (int i = 0; i < other.links.Count; i++)
            {
                CellFormulaRecord nc = (CellFormulaRecord)other.links[i];
                CellFormulaRecord nwe = new CellFormulaRecord(this);
                nwe.CopyFrom(nc, option);
                this.links.Add(nwe);
            }
        }

        if (other.sheetCaches != null)
        {
            this.sheetCaches = new ArrayList();
            for (int i = 0; i < other.sheetCaches.Count; i++)
            {
                EntryList3 adp = (EntryList3)other.sheetCaches[i];
                if (adp == null)
                {
                    this.sheetCaches.Add(null);
                }
                else
                {
                    EntryList3 padp = new EntryList3();
                    padp.CopyFrom(adp);
                    this.sheetCaches.Add(padp);
                }
            }
        }

    }

    /// <summary>
    /// 从另一个外部连接拷贝名称定义数据信息
    /// </summary>
    internal void CopyLinksFrom(ExternalLink other, CopyOptions option)
    {
        // Replaces links only when the other link has at least one; each copy is a new record
        // owned by this link.
        if (other.links != null && other.links.Count > 0)
        {
            this.links = new ArrayList();
            for (int i = 0; i < other.links.Count; i++)
            {
                CellFormulaRecord nc = (CellFormulaRecord)other.links[i];
                CellFormulaRecord nwe = new CellFormulaRecord(this);
                nwe.CopyFrom(nc, option);
                this.links.Add(nwe);
            }
        }
    }

    /// <summary>
    /// 取得外部引用的编码地址
    /// </summary>
    internal string GetReference()
    {
        return this.Reference;
    }

    /// <summary>
    /// 设置外部引用的编码地址
    /// </summary>
    internal void SetReference(string value)
    {
        this.Reference = value;
    }

    /// <summary>
    /// 取得外部引用文件的完整路径
    /// </summary>
    internal string GetDisplayPath()
    {
        // FilePath wins when it is non-null, even if empty. Otherwise a null or empty Reference
        // gives null, and any other Reference is decoded.
        if (this.FilePath != null)
        {
            return FilePath;
        }
        if (this.Reference == null || this.Reference == string.Empty)
        {
            return null;
        }

        return DecodePath(this.Reference);
    }

    /// <summary>
    /// 返回外部引用解码后的路径
    /// </summary>
    internal string GetSourcePath()
    {
        // Ignores FilePath and always works from Reference, so its result can differ from
        // GetDisplayPath.
        if (this.Reference == null || this.Reference == string.Empty)
        {
            return null;
        }

        return DecodePath(this.Reference);
    }

    [BoolFlag(false)]
    internal static string ResolvePath(string path, Workbook book, bool isCrossPath)
    {
        if (path == null || path == string.Empty)
            return null;

        StringBuilder sf = new StringBuilder();
        char[] chars = path.ToCharArray();
        int c = chars[0];
        switch (c)
        {
            case 0x0:
            case 0x2:
                return string.Empty;

            // Decoding rules: 0x2 is dropped and 0x3 becomes a backslash. 0x1 followed by '@'
            // becomes "[0]", and 0x1 followed by another char gives that char plus a fixed
            // StringTable string. 0x4 gives another fixed string, and 6, 7 and 8 insert the
            // CellsHelper startup, library and alternate startup paths when set. Other chars are
            // copied, as is 0x5 after the first position.
            case 0x1:    //host specfic filename
                for (int i = 1; i < chars.Length; i++)
                {
                    c = chars[i];
                    switch (c)
                    {
                        case 0x2:
                            continue;

                        case 0x1:
                            if (i + 1 >= chars.Length)
                                continue;
                            if (chars[i + 1] == '@')
                            {
                                i++;
                                sf.Append("[0]");
                                continue;
                            }
                            sf.Append(chars[i + 1]);
                            i++;
                            sf.Append(StringTable.Get(-300942444));
                            continue;

                        case 0x3:
                            sf.Append('\\');
                            continue;

                        case 0x4:
                            sf.Append(StringTable.Get(-301352266));
                            continue;

                        case 0x5:
                            if (i == 1)       //normal path short cut, escape one extra byte
                                return path.Substring(i + 2);
                            sf.Append(chars[i]);
                            continue;

                        case 6:
                            if (CellsHelper.StartupPath != null)
                                sf.Append(CellsHelper.StartupPath);
                            continue;

                        case 7:
                            if (CellsHelper.LibraryPath != null)
                                sf.Append(CellsHelper.LibraryPath);
                            continue;

                        case 8:
                            if (CellsHelper.AltStartPath != null)
                                sf.Append(CellsHelper.AltStartPath);
                            continue;
                    }
                    sf.Append(chars[i]);
                }

                // The host book's file path and AbsolutePath anchor the relative forms below; when
                // both are empty, most branches return the decoded text alone.
                string url = book.GetFilePath();
                string absPath = book.AbsolutePath;

                string tempName = null;
                c = chars[1];
                switch (c)
                {
                    case 0x1:
                    case 0x5:
                    case 0x6:
                    case 0x7:
                    case 0x8:
                        return sf.ToString();

                    // Second char 0x2 anchors to the directories of the host paths; with no host
                    // path, the result keeps 0x2 in front.
                    case 0x2:
                        if (string.IsNullOrEmpty(url) && string.IsNullOrEmpty(absPath))
                            return '\u0002' + sf.ToString();
                        url = GetDirectoryPath(url);
                        absPath = GetDirectoryPath(absPath);
                        break;

                    // Second char 0x3: the first decoded char, the backslash that came from the
                    // 0x3, is removed before joining with a host path.
                    case 0x3:
                        if (string.IsNullOrEmpty(url) && string.IsNullOrEmpty(absPath))
                            return sf.ToString();
                        sf.Remove(0, 1);
                        break;

                    // Second char 0x4: the file path's folder plus the decoded text minus its
                    // first three characters is returned if that file exists on disk. Otherwise
                    // AbsolutePath, given a trailing backslash, is joined the same way. Failing
                    // both, the unchecked candidate or the bare text is returned.
                    case 0x4:
                        if (string.IsNullOrEmpty(url) && string.IsNullOrEmpty(absPath))
                            return sf.ToString();

                        if (!string.IsNullOrEmpty(url))
                        {
                            tempName = CombineRelativePath(url, sf);
                            if(System.IO.File.Exists(tempName))
                                return tempName;
                        }

                        if (!string.IsNullOrEmpty(absPath))
                        {
                            if(absPath[absPath.Length-1]!='\\'&&absPath[absPath.Length-1]!='/')
                                absPath += "\\";
                            return CombineRelativePath(absPath, sf);
                        }

                        if(tempName != null)
                            return tempName;
                        return sf.ToString();

                    default:
                        if (string.IsNullOrEmpty(url) && string.IsNullOrEmpty(absPath))
                            return sf.ToString();
                        break;
                }

                // The file path plus text is returned when ExtensionParser accepts it as a
                // supported file. Otherwise AbsolutePath with a trailing separator plus text is
                // used, then the unaccepted candidate, then the bare text.
                if (!string.IsNullOrEmpty(url))
                {
                    tempName = CombinePath(url, sf);

                    if (ExtensionParser.IsSupportedFile(tempName))
                        return tempName;
                }
                if (!string.IsNullOrEmpty(absPath))
                {
                    if (absPath[absPath.Length - 1] != '\\' && absPath[absPath.Length - 1] != '/')
                        absPath += "\\";
                    return CombinePath(absPath, sf);
                }
                if(tempName != null)
                    return tempName;
                return sf.ToString();

            default:
                // isCrossPath, set by GetResolvedPath for links with ProgId "oval", leaves the
                // text as is; otherwise the host book path goes in front.
                if (!isCrossPath)
                {
                    AppendBookPath(book, sf);
                }

                sf.Append(path);
                return sf.ToString();
        }
    }

    /// <summary>
    /// Normally returns prefix plus text. The prefix is cut right after a backslash when it starts
    /// with "[0]", has a single quote after its first backslash from index 3 on, and the text
    /// contains the prefix from that backslash on. Example: prefix "[0]\d\'x" with a text
    /// containing "\d\'x" leaves prefix "[0]\".
    /// </summary>
    private static string CombinePath(string prefix, StringBuilder suffix)
    {
        string realName = suffix.ToString();
        
        if (prefix.StartsWith("[0]"))
        {
            int earlyBlockIndex = prefix.IndexOf('\'');
            int mid = prefix.IndexOf('\\', 3);
            if (earlyBlockIndex != -1 && mid != -1 && earlyBlockIndex > mid)
            {
                string tempStr = prefix.Substring(mid);
                if (realName.IndexOf(tempStr) != -1)
                    prefix = prefix.Substring(0, mid + 1);
            }
        }
        return prefix + realName;
    }

    /// <summary>
    /// Null stays null. Otherwise ExtensionParser's directory gets a trailing backslash, and an
    /// empty directory gives an empty string.
    /// </summary>
    private static string GetDirectoryPath(string prefix)
    {
        if (prefix == null)
            return null;

        StringBuilder sb = new StringBuilder();
        sb.Append(ExtensionParser.GetDirectory(prefix));

        if (sb.Length > 0 && sb[sb.Length - 1] != '\\')
            sb.Append('\\');

        return sb.ToString();
    }

    /// <summary>
    /// Drops the file name after the prefix's last backslash and the first three characters of the
    /// text. Example: prefix "C:\dir\book.xlsx" and a text of three leading characters then
    /// "a.xlsx" give "C:\dir\a.xlsx".
    /// </summary>
    private static string CombineRelativePath(string prefix, StringBuilder suffix)
    {
        int mlast = prefix.LastIndexOf('\\');
        if (mlast != -1 && mlast != prefix.Length - 1)
        {
            //remove filename.xls containd in currentPath
            prefix = prefix.Substring(0, mlast + 1);
        }
        return prefix + suffix.ToString(3, suffix.Length - 3);
    }

    /// <summary>
    /// Prefers the worksheet collection's full file path and adds '/' when it ends without a
    /// separator. Falls back to the book's file path, appended without a separator, and appends
    /// nothing when both are null.
    /// </summary>
    private static void AppendBookPath(Workbook book, StringBuilder sf)
    {
        if (book.Worksheets.GetFullFilePath() != null)
        {
            string tempPath = book.Worksheets.GetFullFilePath();
            sf.Append(tempPath);
            if (tempPath.Length > 0 && tempPath[tempPath.Length - 1] != '\\' && tempPath[tempPath.Length - 1] != '/')
                sf.Append('/');
        }
        else if (book.GetFilePath() != null)
        {
            sf.Append(book.GetFilePath());
        }
    }

    internal bool IsRelativeLink()
    {
        return this.ProgId == ("oval");
    }

    /// <summary>
    /// 在对象保存时使用，返回解析后的路径
    /// </summary>
    internal string GetResolvedPath(Workbook wb)
    {
        return ResolvePath(this.Reference, wb, this.IsRelativeLink());
    }

    internal string[] SplitReference()
    {
        return this.Reference.Split(new char[] { '\u0003' });
    }


    /// <summary>
    /// 用于DDE/OLE链接的地址编制
    /// </summary>
    internal void SetLinkParts(string server, string site)
    {
        this.Reference = server + "\u0003" + site;
    }

    /// <summary>
    /// 用于取得DDE/OLE链接中的地址拆分值
    /// </summary>
    internal void GetLinkParts(out string server, out string site)
    {
        server = site = string.Empty;
        if (this.linkType == AddInKind.DDELink || this.linkType == AddInKind.OLELink)
        {
            string[] names = this.Reference.Split(new char[] { '\u0003' });
            server = names[0];
            site = names[1];
            if (site != null && site.Length > 2)
            {
                if (site[1] == ':') // c:\
                    site = "file:///" + site;
                else if (site[0] == '\\' && site[1] == '\\')
                    site = "file:///" + site;//\\ADDR
            }
        }
    }

    /// <summary>
    /// 用于DDE/OLE链接的地址编制
    /// </summary>
    internal void SetLinkTarget(string server, string site)
    {
        if (site.StartsWith("file:///"))
            site = site.Substring(8);

        this.Reference = server + "\u0003" + site;
    }


    /// <summary>
    /// 给外部连接赋连接地址和工作表名称
    /// </summary>
    internal void SetPathAndSheets(string URLorPath, string[] _sheetNames, PathFlags urlFormat)
    {
        // FilePath keeps the plain path, while Reference is encoded with the given flag and
        // isCrossPath true through EncodePath. The sheet name array is stored as given, not
        // copied.
        if (URLorPath.StartsWith("file:///"))
            this.FilePath = URLorPath.Substring(8);
        else
            this.FilePath = URLorPath;

        this.Reference = EncodePath(URLorPath, urlFormat);
        this.sheetNames = _sheetNames;
    }

    /// <summary>
    /// 外部连接的真实连接地址
    /// </summary>
    internal string GetLinkTarget()
    {
        if (this.linkType == AddInKind.DDELink || this.linkType == AddInKind.OLELink)
        {
            return Reference.Split(new char[] { '\u0003' })[1];
        }

        return DecodePath(Reference);
    }

    /// <summary>
    /// return the 两个元素的字符串数组，元素0是filePath,元素1是FileFormat.
    /// </summary>
    internal string[] GetPathAndType()
    {
        string filePath = this.FilePath;

        if (this.linkType == AddInKind.DDELink || this.linkType == AddInKind.OLELink)
        {
            filePath = this.Reference.Split(new char[] { '\u0003' })[1];
        }
        else if (string.IsNullOrEmpty(filePath) && !string.IsNullOrEmpty(Reference))
        {
            filePath = DecodePath(this.Reference);
        }

        if (filePath != null && filePath.Length > 2)
        {
            if (filePath[1] == ':') // c:\
                filePath = "file:///" + filePath;
            else if (filePath[0] == '\\' && filePath[1] == '\\')
                filePath = "file:///" + filePath;//\\ADDR
        }

        string format = this.ProgId;
        // Format is ProgId unless Reference starts with 0x1 and its second char is the Excel2000,
        // Excel2007 or Excel2007_X flag, which read back as "xlsx", "xltx" and "oxls".
        // EncodePathWithFlags writes that flag only for paths without a drive or UNC lead.
        if (!string.IsNullOrEmpty(this.Reference) && this.Reference.Length > 2 && this.Reference[0] == 0x01)
        {
            switch ((PathFlags)this.Reference[1])
            {
            case PathFlags.Excel2000:
                format = "xlsx";
                break;
            case PathFlags.Excel2007:
                format = "xltx";
                break;
            case PathFlags.Excel2007_X:
                format = "oxls";
                break;
            }
        }

        return new string[]{filePath, format};
    }

    /// <summary>
    /// 设置外部连接的FilePath和FileFormat两个属性
    /// </summary>
    internal void SetPathAndType(string filePath, string format)
    {
        this.ProgId = format;

        if (filePath.StartsWith("file:///"))
            filePath = filePath.Substring(8);

        this.FilePath = filePath;

        PathFlags encode = PathFlags.None;
        bool isCrossPath = false;
        if (format != null)
        {
            switch (format)
            {
                case "oxls":
                    encode = PathFlags.Excel2007_X;
                    break;

                case "xlsx":
                    encode = PathFlags.Excel2000;
                    break;

                case "oxltx":
                    encode = PathFlags.Excel2007_X;
                    break;

                case "xlsm":
                    encode = PathFlags.Excel2000;
                    break;

                case "xltx":
                    encode = PathFlags.Excel2007;
                    break;

                case "htm.xltx":
                    encode = PathFlags.Excel2007;
                    break;

                case "oval":
                    isCrossPath = true;
                    break;
            }
        }

        // Unlike EncodePath, isCrossPath is false unless the format is "oval". Example: ("a.xlsx",
        // "xls") stores "[0]a.xlsx", while ("a.xlsx", "oval") stores "a.xlsx".
        this.Reference = EncodePathWithFlags(filePath, encode, isCrossPath);
    }

    internal Workbook ResolveWorkbook(EvalContext3 imoq)
    {
        // A dependent book whose file matches this link's resolved path wins; otherwise LinkedBook
        // is returned, which may be null.
        if (imoq.Engine.Settings.DependentBooks != null)
        {
            int index = this.FindWorkbookIndex(imoq.Engine.Book, imoq.Engine.Settings.DependentBooks);
            if (index > -1)
                return imoq.Engine.Settings.DependentBooks[index];
        }

        return this.LinkedBook;
    }

    /// <summary>
    /// 取得book在host的book数组中的索引位置
    /// </summary>
    internal int FindWorkbookIndex(Workbook book, Workbook[] decentBooks)
    {
        // Only external links are searched. The path is resolved against the host book and its
        // separators normalised before the search.
        if (this.linkType != AddInKind.External)
        {
            return -1;
        }
        string resolvedPath = this.GetResolvedPath(book);
        string fullPath = resolvedPath == null ? null : NormalizeSeparators(resolvedPath);
        return FindWorkbookIndexByPath(fullPath, decentBooks);
    }

    /// <summary>
    /// 将正斜杆和反斜杆转换为当前操作系统的文件路径符
    /// </summary>
    internal static string NormalizeSeparators(string fileName)
    {
        // Example: on a system using '\', "C:/d/a.xlsx" becomes "C:\d\a.xlsx"; on one using '/',
        // the reverse happens.
        if (System.IO.Path.DirectorySeparatorChar == '\\')
        {
            return fileName.Replace('/', '\\');
        }
        else if (System.IO.Path.DirectorySeparatorChar == '/')
        {
            return fileName.Replace('\\', '/');
        }
        else
        {
            return fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace('/', System.IO.Path.DirectorySeparatorChar);
        }
    }

    [BoolFlag(false)]
    internal static int FindWorkbookIndexByPath(string book, Workbook[] decentBooks)
    {
        // An empty target matches the last dependent book without a file name. Otherwise the last
        // book wins whose normalised file name, or normalised full path from Path.GetFullPath,
        // equals the target ignoring case. Returns -1 when none does.
        if (string.IsNullOrEmpty(book))
        {
            for (int k = decentBooks.Length - 1; k > -1; k--)
            {
                if (string.IsNullOrEmpty(decentBooks[k].FileName))
                {
                    return k;
                }
            }

            return -1;
        }

        for (int k = decentBooks.Length - 1; k > -1; k--)
        {
            string fileName = decentBooks[k].FileName;
            if (!string.IsNullOrEmpty(fileName))
            {
                fileName = NormalizeSeparators(fileName);

                if (StringHelper.EqualsIgnoreCase(fileName, book) || StringHelper.EqualsIgnoreCase(NormalizeSeparators(System.IO.Path.GetFullPath(fileName)), book))
                {
                    return k;
                }
            }
        }

        return -1;
    }

    internal static string EncodePath(string URLorPath, PathFlags urlFormat)
    {
        // With isCrossPath true, a bare name without separators is stored as is rather than with a
        // "[0]" prefix.
        return EncodePathWithFlags(URLorPath, urlFormat, true);
    }

    internal static bool IsUrlPath(string str)
    {
        if (str.Length < 6)
            return false;

        char[] chrs = str.ToCharArray();
        switch (chrs[0])
        {
            case 'h':
                if (chrs[1] == 't' && chrs[2] == 't' && chrs[3] == 'p')
                {
                    if (chrs[4] == ':')
                        return true;
                    if (chrs[4] == 's' && chrs[5] == ':')
                        return true;
                }
                return false;

            case 'f':
                if (chrs[1] == 't' && chrs[2] == 'p' && chrs[3] == ':')
                    return true;
                return false;

            case 'w':
                if (chrs[1] == 'w' && chrs[2] == 'w' && chrs[3] == '.')
                    return true;
                return false;
                
        }

        return false;
    }

    internal static string EncodePathWithFlags(string URLorPath, PathFlags encode, bool isCrossPath)
    {
        // URLs are stored as 0x1, 0x5, '\' and the original text. Otherwise slashes become
        // backslashes. A name with no backslash under PathFlags.None is returned bare, or as "[0]"
        // plus the name when isCrossPath is false; a "[0]" name under isCrossPath is wrapped like
        // a URL. Everything else starts with 0x1.
        if (URLorPath.StartsWith("file:///"))
            URLorPath = URLorPath.Substring(8);

        StringBuilder sf = new StringBuilder();
        string originalString = URLorPath;

        if (IsUrlPath(URLorPath))
        {
            sf.Append((char)0x1); //Start
            sf.Append((char)0x5); //normalName
            sf.Append('\\');
            sf.Append(originalString);
            return sf.ToString();
        }

        URLorPath = URLorPath.Replace('/', '\\');

        if (encode == PathFlags.None)
        {
            if (URLorPath.IndexOf('\\') == -1)
            {
                if (isCrossPath)
                {
                    if (URLorPath.StartsWith("[0]"))
                    {
                        sf.Append((char)0x1); //Start
                        sf.Append((char)0x5); //normalName
                        sf.Append('\\');
                        sf.Append(originalString);
                        return sf.ToString();
                    }

                    return URLorPath;
                }
                else
                {
                    return "[0]" + URLorPath;
                }
            }
        }

        char[] chars = URLorPath.ToCharArray();

        sf.Append((char)0x1); //start char

        int index = 0;

        bool hasPath = false;

        #region compute begining  letter

        // Lead forms: "\\server" gives VolumeRoot and '@' and skips two chars; "\" gives Root and
        // skips one. ".." gives ParentDirectory and skips three, the dots and the following
        // separator. "X:" gives VolumeRoot and the drive letter and skips three. Only the UNC and
        // drive forms set hasPath.
        if (chars.Length >= 2)
        {
            if (chars[0] == '\\' && chars[1] == '\\')
            {	
                //server should encode the host name
                hasPath = true;
                sf.Append(ToChar(PathFlags.VolumeRoot));
                sf.Append('@');
                index = 2;
            }
            else if (chars[0] == '\\')
            {
                sf.Append(ToChar(PathFlags.Root));
                index = 1;
            }
            else if (chars[0] == '.' && chars[1] == '.')
            {
                sf.Append(ToChar(PathFlags.ParentDirectory)); //up level
                index = 3;
            }
            else if (chars[1] == ':')
            {
                hasPath = true;
                sf.Append(ToChar(PathFlags.VolumeRoot));
                sf.Append(chars[0]);
                index = 3;
            }
        }

        #endregion

        #region  output host specfic operator and relative path operator

        // Format flags go right after the leading 0x1, and only when there is no drive or UNC
        // lead; GetPathAndType reads them from that position.
        if (!hasPath && (encode == PathFlags.Excel2000 || encode == PathFlags.Excel2007 || encode == PathFlags.Excel2007_X))
        {
            if (sf.Length >= 2)
                sf.Insert(1, ToChar(encode));
            else
                sf.Append(ToChar(encode));
        }


        // Remaining backslashes become Separator flags. Example: "..\d\a.xlsx" with PathFlags.None
        // gives 0x1, ParentDirectory, 'd', Separator, then "a.xlsx".
        for (; index < chars.Length; index++)
        {
            if (chars[index] == '\\')
            {
                sf.Append(ToChar(PathFlags.Separator));
            }
            else
            {
                sf.Append(chars[index]);
            }
        }

        #endregion

        return sf.ToString();
    }

    /// <summary>
    /// 将编码后的地址解码为路径
    /// </summary>
    internal static string DecodePath(string path)
    {
        // Builds a display path without looking at the host book. Null or empty input gives an
        // empty string, as does a lead 0x0 or 0x2, and any lead other than 0x1 returns the text
        // unchanged.
        if (path == null || path == string.Empty)
            return string.Empty;

        StringBuilder sf = new StringBuilder();
        char[] chars = path.ToCharArray();
        int c = chars[0];
        switch (c)
        {
            case 0x0:
            case 0x2:
                return string.Empty;

            case 0x1:    //host specfic filename
                for (int i = 1; i < chars.Length; i++)
                {
                    c = chars[i];
                    switch (c)
                    {
                        case 6:
                            continue;
                        case 7:
                            continue;
                        case 8:
                            continue;

                        case 0x1:
                            if (i + 1 < chars.Length)
                            {
                                if (chars[i + 1] == '@')
                                {
                                    i++;
                                    sf.Append("[0]");
                                    continue;
                                }
                                sf.Append(chars[i + 1]);
                                i++;
                                sf.Append(StringTable.Get(-300942444));
                                continue;
                            }
                            sf.Append(chars[i]);
                            continue;

                        case 0x2:
                            sf.Append('\\');
                            continue;

                        case 0x3:
                            sf.Append('\\');
                            continue;

                        case 0x4:
                            sf.Append(StringTable.Get(-301352266));
                            continue;

                        case 0x5:
                            i++;
                            continue;
                    }
                    sf.Append(chars[i]);
                }
                return sf.ToString();

            default:
                return path;
        }
    }

    internal static char ToChar(PathFlags c)
    {
        return (char)c;
    }
}
