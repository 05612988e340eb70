/*
 * Exposes a table section element to script. Four string properties read attributes through
 * GetStyleValue, which defaults to an empty string, and write them through SetStyleValue. Rows
 * builds a new CellCollection, filtered by the Tr name, on every access, and insertRow and
 * deleteRow add or remove a row by index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLTableSectionElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class TableSectionElement : HtmlElement
{
	[DomName("align")]
	public string Align
	{
		get
		{
			return GetStyleValue(AttributeNames.AttributeNames.Align, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.AttributeNames.Align, value);
		}
	}

	[DomName("ch")]
	public string Ch
	{
		get
		{
			return GetStyleValue(AttributeNames.AttributeNames.Ch, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.AttributeNames.Ch, value);
		}
	}

	[DomName("chOff")]
	public string ChOff
	{
		get
		{
			return GetStyleValue(AttributeNames.AttributeNames.ChOff, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.AttributeNames.ChOff, value);
		}
	}

	[DomName("vAlign")]
	public string VAlign
	{
		get
		{
			return GetStyleValue(AttributeNames.AttributeNames.VAlign, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.AttributeNames.VAlign, value);
		}
	}

	[DomName("rows")]
	public CellList Rows => new CellCollection(this, NodeFilter.Create(AttributeNames.AttributeNameTable.Tr, (Node3)this));

	[DomName("insertRow")]
	public HtmlElement InsertRow(int index)
	{
		// Rows creates a new collection each time it is read, so it is read once here and reused.
		CellList rows = Rows;
		// Valid indexes run from -1 to Length, and both -1 and Length append at the end. With
		// three rows, index 3 appends and index 1 inserts before the second row.
		if (index < -1 || index > rows.Length)
		{
			ErrorHelper.ThrowErrorCode1();
		}
		HtmlElement htmlElement = base.OwnerDocument.CreateElement(StringTable5.Lookup(-845016649)) as HtmlElement;
		if (index == -1)
		{
			return AppendChild(htmlElement) as HtmlElement;
		}
		if (index == rows.Length)
		{
			return AppendChild(htmlElement) as HtmlElement;
		}
		return InsertBefore(htmlElement, rows[index]) as HtmlElement;
	}

	[DomName("deleteRow")]
	public void DeleteRow(int index)
	{
		CellList rows = Rows;
		// Length itself is out of range here, and -1 removes the last row; on an empty section -1
		// does nothing.
		if (index < -1 || index >= rows.Length)
		{
			ErrorHelper.ThrowErrorCode1();
		}
		if (index == -1 && rows.Length == 0)
		{
			return;
		}
		// Index -1 targets the last row, and any other index targets rows[index]; the row is
		// removed through its own ParentElement, not through this element.
		HtmlElement htmlElement = ((index != -1) ? rows[index] : rows[rows.Length - 1]) as HtmlElement;
		htmlElement.ParentElement.RemoveChild(htmlElement);
	}
}
