/*
 * Exposes a table section element to script through four string attributes, a rows collection, and
 * row insertion and deletion. The attribute properties read through GetAttribute with an
 * empty-string default and write through SetAttribute. InsertRow and DeleteRow both get Rows
 * first, check the index against its Length, and treat -1 as the end.
 */
using System.Text;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLTableSectionElement")]
[Scope(ElementKind.Html)]
internal sealed class TableSectionElement : DomElement
{
    [Tag("align")]
    public string Align
    {
        get { string val = GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty); return val; }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey023, value); }
    }

    [Tag("ch")]
    public string ChildCharacter
    {
        get { string val = GetAttribute(Config2.CatalogKeys.CatalogKey088, string.Empty); return val; }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey088, value); }
    }

    [Tag("chOff")]
    public string ChOff
    {
        get { string val = GetAttribute(Config2.CatalogKeys.CatalogKey089, string.Empty); return val; }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey089, value); }
    }

    [Tag("vAlign")]
    public string VAlign
    {
        get { string val = GetAttribute(Config2.CatalogKeys.CatalogKey095, string.Empty); return val; }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey095, value); }
    }

    [Tag("rows")]
    public HtmlCollection Rows
    {
        get
        {
            // Builds a new filtered collection of this element's table-row matches on every
            // access.
            NodeMatchFilter collection = NodeMatchFilter.Create(Config2.ActionKeys.TableRow, (Node4)this);

            return new ItemList10(this, collection);
        }
    }

    [Tag("insertRow")]
    public DomElement InsertRow(int index)
    {
        HtmlCollection childCollection = Rows;
        // Valid indexes run from -1 to Length inclusive. For example, with 3 rows an index of 3
        // appends and 4 reaches ThrowError1.
        if (index < -1 || index > childCollection.Length)
        {
            ThrowHelper.ThrowError1();
        }

        var clone = OwnerDocument.CreateElement(StringDecoder2.GetString(1580449318)) as DomElement;

        // Both -1 and Length append. Any other index inserts before the row that is currently at
        // that index.
        if (index == -1 || index == childCollection.Length)
        {
            return AppendChild(clone) as DomElement;
        }
        else
        {
            return InsertBefore(clone, childCollection[index]) as DomElement;
        }
    }

    [Tag("deleteRow")]
    public void DeleteRow(int index)
    {
        DomElement elementReference = null;
        HtmlCollection childCollection = Rows;

        // Unlike InsertRow, Length itself is out of range here. An index of -1 removes the last
        // row and does nothing when there are no rows.
        if (index < -1 || index >= childCollection.Length)
        {
            ThrowHelper.ThrowError1();
        }

        if (index == -1)
        {
            if (childCollection.Length > 0)
            {
                elementReference = childCollection[childCollection.Length - 1] as DomElement;
            }
        }
        else
        {
            elementReference = childCollection[index] as DomElement;
        }

        if (elementReference != null)
        {
            // The row is removed through its own ParentElement rather than through this element.
            elementReference.ParentElement.RemoveChild(elementReference);
        }
    }
}
