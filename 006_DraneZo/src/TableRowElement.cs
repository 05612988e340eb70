/*
 * Exposes a table row element to script, with string properties that read attributes (empty when
 * absent) and write them back. The cell list is rebuilt from the row's children through a filter
 * on two element keys. InsertCell and DeleteCell read that list once and use the same count for
 * both the range check and the chosen position.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLTableRowElement")]
[Scope(ElementKind.Html)]
internal sealed class TableRowElement : DomElement
{
    [Tag("cells")]
    public HtmlCollection Cells
    {
        get
        {
            // A new filtered collection is built on every access, so the index and count used by
            // the insert and delete methods come from the single read each method makes.
            return new ItemList10(this, new ElementFilter3(new NullableText[] { Config2.ActionKeys.ActionKey089, Config2.ActionKeys.ActionKey088 }));
        }
    }

    [Tag("align")]
    public string Align
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey023, value);
        }
    }

    [Tag("bgColor")]
    public string BgColor
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey031, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey031, value);
        }
    }

    [Tag("ch")]
    public string Ch
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey088, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey088, value);
        }
    }

    [Tag("chOff")]
    public string ChOff
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey089, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey089, value);
        }
    }

    [Tag("vAlign")]
    public string VAlign
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey095, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey095, value);
        }
    }

    [Tag("insertCell")]
    public DomElement InsertCell(int index)
    {
        HtmlCollection cells = Cells;
        // Valid indices run from -1 up to the cell count inclusive. Any other index is passed to
        // ThrowHelper.ThrowError1.
        if (index < -1 || index > cells.Length)
        {
            ThrowHelper.ThrowError1();
        }
        DomElement cell = OwnerDocument.CreateElement(StringDecoder2.GetString(1580449300)) as DomElement;
        // Both -1 and an index equal to the count append. For example, with 3 cells, indices -1
        // and 3 both add a fourth cell at the end.
        if (index == -1 || index == cells.Length)
        {
            return AppendChild(cell) as DomElement;
        }
        // Any other index inserts the new cell before the existing cell at that position.
        return InsertBefore(cell, cells[index]) as DomElement;
    }

    /// <summary>
    /// Valid indices run from -1 to count-1, and -1 removes the last cell. With no cells, -1
    /// does nothing.
    /// </summary>
    [Tag("deleteCell")]
    public void DeleteCell(int index)
    {
        HtmlCollection cells = Cells;
        if (index < -1 || index >= cells.Length)
        {
            ThrowHelper.ThrowError1();
        }
        if (cells.Length == 0)
        {
            return;
        }
        DomElement cell = (index != -1 ? cells[index] : cells[cells.Length - 1]) as DomElement;
        // The cell is removed through its own parent element rather than through this row.
        cell.ParentElement.RemoveChild(cell);
    }
}
