/*
 * Holds a workbook's worksheets in the CollectionBase list. It also tracks the active and first
 * visible tab, a list of cell styles addressed by an external index that skips 4, a link
 * collection, a lazily built pair of data source objects and five layout metrics. Sheets added
 * through AddSheet get a generated name, made unique by a counter and compared without regard to
 * case. ValidateActive requires at least one visible sheet, moves the active tab onto one,
 * registers link styles into the style list and refreshes cell text on protected sheets.
 */
using System.Collections;

internal sealed class SheetCollection : CollectionBase
{
    private bool isModified;
    private CompoundFile owner;
    private DocumentSession session;
    private string name;
    private int activeIndex;
    internal SharedStringTable settings;
    private int sheetCounter;
    private int resetCounter;
    private SegmentCollection listener;
    private ArrayList itemList;
    private ItemCollection2 links;
    private int firstVisible;
    private Cell2 summary;
    private ElementCatalog dataSource;
    private ParameterCollection dataSourceAdapter;
    private int layoutHeight;
    private int layoutWidth;
    private int layoutSpacing;
    private int layoutX;
    private int layoutY;

    /// <summary>
    /// links.InitializeDefaults runs here, so the link collection holds entries before any sheet
    /// exists. The sheet counter starts at 1, so the first generated name uses 2.
    /// </summary>
    internal SheetCollection(DocumentSession documentSession)
    {
        this.session = documentSession;
        this.sheetCounter = 1;
        this.listener = new SegmentCollection(this);
        this.itemList = new ArrayList();
        this.links = new ItemCollection2(this);
        this.links.InitializeDefaults();
        this.LoadLayoutMetrics();
        this.settings = new SharedStringTable();
    }
    public bool GetIsModified()
    {
        return this.isModified;
    }

    public void SetIsModified(bool value)
    {
        this.isModified = value;
    }

    internal CompoundFile GetOwner()
    {
        return this.owner;
    }

    internal void SetOwner(CompoundFile value)
    {
        this.owner = value;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        this.name = value;
    }

    internal ColorPalette GetStyles()
    {
        return this.session.GetContext().GetPalette();
    }

    internal DocumentSession GetWorkbook()
    {
        return this.session;
    }

    public Worksheet2 this[int index]
    {
        get
        {
            return (Worksheet2)this.InnerList[index];
        }
    }

    /// <summary>
    /// Compares case-insensitively through ToUpper. The first match wins, and null means no sheet
    /// has that name.
    /// </summary>
    public Worksheet2 FindByName(string sheetName)
    {
        for (int i = 0; i < this.InnerList.Count; i++)
        {
            Worksheet2 sheet = (Worksheet2)this.InnerList[i];
            if (sheet.Name.ToUpper() == sheetName.ToUpper())
            {
                return sheet;
            }
        }
        return null;
    }

    /// <summary>
    /// Throws when no sheet is visible. If the active sheet is hidden, the first visible sheet is
    /// selected instead.
    /// </summary>
    internal void ValidateActive()
    {
        int num = -1;
        for (int i = 0; i < this.Count; i++)
        {
            if (this[i].IsVisible)
            {
                num = i;
                break;
            }
        }
        if (num == -1)
        {
            throw new ProcessingException(ErrorCode.InvalidOperation, StringTable2.GetString(1901498578));
        }
        if (!this[this.GetActiveIndex()].IsVisible)
        {
            this.SelectSheet(num);
        }
        this.RegisterLinkStyles();
        this.RefreshCellTexts();
    }

    internal SegmentCollection GetListener()
    {
        return this.listener;
    }

    /// <summary>
    /// Like SetActiveIndex, this assigns the index with no bounds check and no tab updates, unlike
    /// SelectSheet.
    /// </summary>
    internal void SetActiveIndexValue(int value)
    {
        this.activeIndex = value;
    }

    public int GetActiveIndex()
    {
        return this.activeIndex;
    }

    /// <summary>
    /// An out-of-range index leaves activeIndex and firstVisible unchanged but still clears
    /// IsTabSelected on every sheet. For an index of 5 or more, firstVisible starts five tabs back
    /// and moves forward to the first visible sheet; index 8, for example, starts the search at 3.
    /// Below 5, firstVisible keeps its value.
    /// </summary>
    public void SelectSheet(int index)
    {
        if (index >= 0 && index < this.Count)
        {
            this.activeIndex = index;
            if (index - 5 >= 0)
            {
                this.firstVisible = index - 5;
                for (int i = this.firstVisible; i < this.Count; i++)
                {
                    if (this[i].IsVisible)
                    {
                        this.firstVisible = i;
                        break;
                    }
                }
            }
        }
        for (int j = 0; j < this.Count; j++)
        {
            if (index != j)
            {
                this[j].IsTabSelected = false;
            }
            else
            {
                this[j].IsTabSelected = true;
            }
        }
    }

    internal void SetActiveIndex(int value)
    {
        this.activeIndex = value;
    }

    /// <summary>
    /// The counter goes to 0 rather than the constructor's 1, so the next generated name uses 1.
    /// The links, the style list and the listener are cleared along with the sheets.
    /// </summary>
    internal void Reset()
    {
        this.sheetCounter = 0;
        this.resetCounter = 0;
        this.InnerList.Clear();
        this.summary = null;
        this.ClearCollections();
    }

    /// <summary>
    /// Allows at most 65535 sheets; past that an exception is thrown. The counter is raised until
    /// the generated name matches no existing sheet, ignoring case, and the name is then set
    /// unchecked.
    /// </summary>
    public int AddSheet()
    {
        if (this.Count < 65535)
        {
            Worksheet2 sheet = new Worksheet2(this.settings, this);
            string text;
            bool flag;
            do
            {
                this.sheetCounter++;
                text = StringTable2.GetString(1901498547) + this.sheetCounter;
                flag = false;
                for (int i = 0; i < this.Count; i++)
                {
                    string text2 = this[i].Name;
                    if (text2.ToUpper() == text.ToUpper())
                    {
                        flag = true;
                    }
                }
            }
            while (flag);
            sheet.SetNameUnchecked(text);
            return this.InnerList.Add(sheet);
        }
        throw new ProcessingException(ErrorCode.InvalidOperation, StringTable2.GetString(1901498559));
    }

    /// <summary>
    /// Sets the requested name through the Name property, while AddSheetWithName uses
    /// SetNameUnchecked.
    /// </summary>
    public Worksheet2 AddNamedSheet(string sheetName)
    {
        int index = this.AddSheet();
        this[index].Name = sheetName;
        return this[index];
    }

    internal int AddSheetWithName(string sheetName)
    {
        int index = this.AddSheet();
        this[index].SetNameUnchecked(sheetName);
        return index;
    }

    public void ClearItems()
    {
        this.InnerList.Clear();
    }

    internal ArrayList GetItemList()
    {
        return this.itemList;
    }

    /// <summary>
    /// Converts an external index to a list position. Values up to 4 are used as they are, and
    /// larger ones are reduced by 1. So external 5 reads position 4, and external 4 also reads
    /// position 4.
    /// </summary>
    internal CellStyle GetItem(int index)
    {
        return (CellStyle)this.GetItemList()[(index <= 4) ? index : (index - 1)];
    }

    /// <summary>
    /// Uses the same mapping as GetItem, but negative or too-large indexes return null instead of
    /// throwing.
    /// </summary>
    internal CellStyle TryGetItem(int index)
    {
        CellStyle result;
        if (index < 0)
        {
            result = null;
        }
        else
        {
            if (index > 4)
            {
                index--;
            }
            if (index >= this.itemList.Count)
            {
                result = null;
            }
            else
            {
                result = (CellStyle)this.GetItemList()[index];
            }
        }
        return result;
    }

    internal ItemCollection2 GetLinks()
    {
        return this.links;
    }

    internal int IndexOfLink(Cell2 link)
    {
        return this.links.AddOrMatchNode(link);
    }

    private void RegisterLinkStyles()
    {
        for (int i = 0; i < this.links.Count; i++)
        {
            Cell2 link = this.links[i];
            RegisterCellStyle(link);
        }
    }

    private void ClearCollections()
    {
        this.links.Clear();
        this.itemList.Clear();
        this.listener.ClearAll();
    }

    /// <summary>
    /// Reuses a matching style's external index or appends the style. After appending, the new
    /// position is mapped the same way, with the +1 shift for positions of 4 and up.
    /// </summary>
    private void RegisterCellStyle(Cell2 cell)
    {
        bool flag = false;
        for (int i = 0; i < this.itemList.Count; i++)
        {
            CellStyle style = (CellStyle)this.itemList[i];
            if (cell.Annotations.MatchesStyle(style))
            {
                if (i < 4)
                {
                    cell.Annotations.SetIndexNumber(i);
                }
                else
                {
                    cell.Annotations.SetIndexNumber(i + 1);
                }
                flag = true;
                break;
            }
        }
        if (!flag)
        {
            int pos = this.itemList.Add(cell.Annotations);
            // The new position follows the same i < 4 rule used elsewhere.
            cell.Annotations.SetIndexNumber(pos < 4 ? pos : pos + 1);
        }
    }

    /// <summary>
    /// Uses the same matching as RegisterCellStyle, applied to a style directly. The first matching
    /// entry's external index is assigned; if nothing matches, the style is appended.
    /// </summary>
    internal void AddItem(CellStyle item)
    {
        bool flag = false;
        for (int i = 0; i < this.itemList.Count; i++)
        {
            CellStyle style = (CellStyle)this.itemList[i];
            if (item.MatchesStyle(style))
            {
                if (i < 4)
                {
                    item.SetIndexNumber(i);
                }
                else
                {
                    item.SetIndexNumber(i + 1);
                }
                flag = true;
                break;
            }
        }
        if (!flag)
        {
            int num = this.itemList.Add(item);
            item.SetIndexNumber(num < 4 ? num : num + 1);
        }
    }

    /// <summary>
    /// Returns the external index of the first matching style, appending the item when none
    /// matches. For example, with 6 styles and no match, the item lands at position 6 and 7 is
    /// returned.
    /// </summary>
    internal int GetItemIndex(CellStyle item)
    {
        int i = 0;
        while (i < this.itemList.Count)
        {
            CellStyle style = (CellStyle)this.itemList[i];
            if (item.MatchesStyle(style))
            {
                if (i < 4)
                {
                    return i;
                }
                return i + 1;
            }
            else
            {
                i++;
            }
        }
        int num = this.itemList.Add(item);
        if (num >= 4)
        {
            return num + 1;
        }
        return num;
    }

    /// <summary>
    /// Every cell on every sheet interns its shared formula. Only non-empty cells on protected
    /// sheets also have their text refreshed.
    /// </summary>
    private void RefreshCellTexts()
    {
        Worksheet sheet = null;
        for (int i = 0; i < this.InnerList.Count; i++)
        {
            sheet = this[i].CellTable;
            SegmentList cells = sheet.GetCells();
            for (int j = 0; j < cells.Count; j++)
            {
                SheetRow row = cells.GetEntry(j);
                for (int k = 0; k < row.GetCellCount(); k++)
                {
                    Cell cell = row.GetCell(k);
                    cell.InternSharedFormula();
                    if (sheet.IsProtected() && cell.GetValueType() != CellValueType.Empty)
                    {
                        cell.RefreshText();
                    }
                }
            }
        }
    }

    internal int GetFirstVisible()
    {
        return this.firstVisible;
    }

    internal void SetFirstVisible(int value)
    {
        this.firstVisible = value;
    }

    /// <summary>
    /// Created on the first call and linked to this collection with the value 15.
    /// </summary>
    internal Cell2 GetSummary()
    {
        if (this.summary == null)
        {
            this.summary = new Cell2(this);
            this.summary.LinkToWorksheet(this, 15);
        }
        return this.summary;
    }

    /// <summary>
    /// Either this getter or GetDataSourceAdapter builds both the catalog and the adapter and fills
    /// them from the owner in place at that moment. After that, both getters return the existing
    /// objects.
    /// </summary>
    public ElementCatalog GetDataSource()
    {
        if (this.dataSource == null)
        {
            this.dataSource = new ElementCatalog();
            this.dataSourceAdapter = new ParameterCollection(this);
            XmlTextHelper.RestoreInnerText(this.owner, this.dataSource, this.dataSourceAdapter);
        }
        return this.dataSource;
    }

    public ParameterCollection GetDataSourceAdapter()
    {
        if (this.dataSourceAdapter == null)
        {
            this.dataSourceAdapter = new ParameterCollection(this);
            this.dataSource = new ElementCatalog();
            XmlTextHelper.RestoreInnerText(this.owner, this.dataSource, this.dataSourceAdapter);
        }
        return this.dataSourceAdapter;
    }

    /// <summary>
    /// Reads the annotations of the link at position 15.
    /// </summary>
    internal CellStyle GetSelectedItem()
    {
        return this.links[15].Annotations;
    }

    internal int GetLayoutHeight()
    {
        return this.layoutHeight;
    }

    internal int GetLayoutWidth()
    {
        return this.layoutWidth;
    }

    internal int GetLayoutSpacing()
    {
        return this.layoutSpacing;
    }

    /// <summary>
    /// The metrics array is read at positions 0 to 4, in order X, Y, width, height and spacing.
    /// This also runs from the constructor.
    /// </summary>
    internal void LoadLayoutMetrics()
    {
        int[] metrics = TextMeasurer.GetFontMetrics(this);
        this.layoutX = metrics[0];
        this.layoutY = metrics[1];
        this.layoutWidth = metrics[2];
        this.layoutHeight = metrics[3];
        this.layoutSpacing = metrics[4];
    }

    internal int GetLayoutX()
    {
        return this.layoutX;
    }

    internal int GetLayoutY()
    {
        return this.layoutY;
    }
}
