/// <summary>
/// Scriptable table-row element. Cells builds a new collection on every read, filtered to th and td
/// children. Align, bgColor, ch, chOff and vAlign map onto stored attribute values and read as an
/// empty string when unset. insertCell and deleteCell check their index against Cells. In both, -1
/// means the end of the row.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLTableRowElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class TableRow : HtmlElement {
    [DomName("cells")]
    public CellList Cells {
        get {
            return new CellCollection(this, new NameMatchFilter(new AttributeKey3[]{AttributeNames.AttributeNameTable.Th, AttributeNames.AttributeNameTable.Td}));
        }
    }
    [DomName("align")]
    public string Align {
        get {
            return GetStyleValue(AttributeNames.AttributeKeyTable.Align, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeKeyTable.Align, value);
        }
    }
    [DomName("bgColor")]
    public string BgColor {
        get {
            return GetStyleValue(AttributeNames.AttributeKeyTable.BgColor, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeKeyTable.BgColor, value);
        }
    }
    [DomName("ch")]
    public string Ch {
        get {
            return GetStyleValue(AttributeNames.AttributeKeyTable.Char, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeKeyTable.Char, value);
        }
    }
    [DomName("chOff")]
    public string ChOff {
        get {
            return GetStyleValue(AttributeNames.AttributeKeyTable.CharOff, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeKeyTable.CharOff, value);
        }
    }
    [DomName("vAlign")]
    public string VAlign {
        get {
            return GetStyleValue(AttributeNames.AttributeKeyTable.VAlign, string.Empty);
        }
        set {
            SetStyleValue(AttributeNames.AttributeKeyTable.VAlign, value);
        }
    }
    [DomName("insertCell")]
    public HtmlElement InsertCell(int index) {
        CellList cells = Cells;
        // Valid indexes run from -1 to Length inclusive; any other index goes to
        // ErrorHelper.ThrowErrorCode1.
        if (index < -1 || index > cells.Length) {
            ErrorHelper.ThrowErrorCode1();
        }
        HtmlElement cell = OwnerDocument.CreateElement(StringTable5.Lookup(-845016679)) as HtmlElement;
        // With 3 cells, -1 or 3 appends the new cell, while 1 inserts it before cells[1].
        if (index == -1 || index == cells.Length) {
            return AppendChild(cell) as HtmlElement;
        }
        return InsertBefore(cell, cells[index]) as HtmlElement;
    }
    [DomName("deleteCell")]
    public void DeleteCell(int index) {
        CellList cells = Cells;
        // Valid indexes run from -1 to Length - 1. A row with no cells therefore accepts only -1,
        // which returns without removing anything.
        if (index < -1 || index >= cells.Length) {
            ErrorHelper.ThrowErrorCode1();
        }
        if (index == -1 && cells.Length == 0) {
            return;
        }
        // With 3 cells, -1 removes cells[2]; the cell is detached through its own parent.
        HtmlElement cell = (index != -1 ? cells[index] : cells[cells.Length - 1]) as HtmlElement;
        cell.ParentElement.RemoveChild(cell);
    }
}
