/*
 * Binds table cell attributes to names by handing a getter and setter pair for each one to the
 * registrar. Reads wrap the cell's value with ToCssValue. Writes unwrap the CssValue with
 * GetValue, coerce it with Convert.ChangeType to the property's own type and assign it. CellIndex
 * is registered with a null setter, so it can be read but not written by name. The row map
 * supplies its names but adds no entries.
 */
using System;

#pragma warning disable 1591

/// <summary>
/// Cells are named "Cells" as a table and "Cell" as an element, and all of their members are set up
/// in RegisterMembers.
/// </summary>
internal sealed class TableCellMap : StylePropertyGroupBase<TableCell>
{
	public override string TableName() => "Cells";

	public override string ElementName() => "Cell";

	protected override void RegisterMembers(PropertyCollectionBase<TableCell>.PropertyRegistrar registrar)
	{
		// A null setter goes with ValueKind.Read. Every other entry pairs a getter and a setter
		// with ValueKind.ReadWrite.
		registrar.Register("CellIndex", ValueKind.Read, new PropertyGetter<TableCell, CssValue>(GetCellIndex), null);
		// The first argument is the name the styling system looks the member up by, and each
		// delegate is bound to one of the private methods below.
		registrar.Register("Abbr", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetAbbr), new PropertySetter<TableCell, CssValue>(SetAbbr));
		registrar.Register("Align", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetAlign), new PropertySetter<TableCell, CssValue>(SetAlign));
		registrar.Register("Axis", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetAxis), new PropertySetter<TableCell, CssValue>(SetAxis));
		registrar.Register("BgColor", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetBgColor), new PropertySetter<TableCell, CssValue>(SetBgColor));
		registrar.Register("Ch", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetCh), new PropertySetter<TableCell, CssValue>(SetCh));
		registrar.Register("ChOff", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetChOff), new PropertySetter<TableCell, CssValue>(SetChOff));
		registrar.Register("ColSpan", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetColSpan), new PropertySetter<TableCell, CssValue>(SetColSpan));
		registrar.Register("Headers", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetHeaders), new PropertySetter<TableCell, CssValue>(SetHeaders));
		registrar.Register("Height", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetHeight), new PropertySetter<TableCell, CssValue>(SetHeight));
		registrar.Register("NoWrap", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetNoWrap), new PropertySetter<TableCell, CssValue>(SetNoWrap));
		registrar.Register("RowSpan", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetRowSpan), new PropertySetter<TableCell, CssValue>(SetRowSpan));
		registrar.Register("Scope", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetScope), new PropertySetter<TableCell, CssValue>(SetScope));
		registrar.Register("VAlign", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetVAlign), new PropertySetter<TableCell, CssValue>(SetVAlign));
		registrar.Register("Width", ValueKind.ReadWrite, new PropertyGetter<TableCell, CssValue>(GetWidth), new PropertySetter<TableCell, CssValue>(SetWidth));
	}

	/// <summary>
	/// Only a getter exists for this member, so the index flows out through ToCssValue and never
	/// back in.
	/// </summary>
	private CssValue GetCellIndex(TableCell cell)
	{
		return ToCssValue(cell.CellIndex);
	}

	private CssValue GetAbbr(TableCell cell) { return ToCssValue(cell.Abbr); }
	/// <summary>
	/// Convert.ChangeType returns null for a null input when the target is string, so a null value
	/// clears the attribute. Other inputs become text through their IConvertible conversion, which
	/// uses the current culture: the integer 5 becomes "5", and 1.5 may become "1.5" or "1,5".
	/// </summary>
	private void SetAbbr(TableCell cell, CssValue value) { cell.Abbr = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetAlign(TableCell cell) { return ToCssValue(cell.Align); }
	private void SetAlign(TableCell cell, CssValue value) { cell.Align = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetAxis(TableCell cell) { return ToCssValue(cell.Axis); }
	private void SetAxis(TableCell cell, CssValue value) { cell.Axis = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetBgColor(TableCell cell) { return ToCssValue(cell.BgColor); }
	private void SetBgColor(TableCell cell, CssValue value) { cell.BgColor = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetCh(TableCell cell) { return ToCssValue(cell.Ch); }
	private void SetCh(TableCell cell, CssValue value) { cell.Ch = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetChOff(TableCell cell) { return ToCssValue(cell.ChOff); }
	private void SetChOff(TableCell cell, CssValue value) { cell.ChOff = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetColSpan(TableCell cell) { return ToCssValue(cell.ColSpan); }
	/// <summary>
	/// A null value throws InvalidCastException, text such as "wide" throws FormatException, and
	/// numbers beyond Int32 range throw OverflowException. A double is rounded to even, so 2.5
	/// gives 2 and 3.5 gives 4.
	/// </summary>
	private void SetColSpan(TableCell cell, CssValue value) { cell.ColSpan = (int)Convert.ChangeType(value.GetValue(), typeof(int)); }
	private CssValue GetHeaders(TableCell cell) { return ToCssValue(cell.Headers); }
	private void SetHeaders(TableCell cell, CssValue value) { cell.Headers = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetHeight(TableCell cell) { return ToCssValue(cell.Height); }
	private void SetHeight(TableCell cell, CssValue value) { cell.Height = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetNoWrap(TableCell cell) { return ToCssValue(cell.NoWrap); }
	/// <summary>
	/// Text converts only as "True" or "False" in any letter case. Numbers convert by zero versus
	/// non-zero, so 0 gives false and 2 gives true. A null value throws because bool is a value
	/// type.
	/// </summary>
	private void SetNoWrap(TableCell cell, CssValue value) { cell.NoWrap = (bool)Convert.ChangeType(value.GetValue(), typeof(bool)); }
	private CssValue GetRowSpan(TableCell cell) { return ToCssValue(cell.RowSpan); }
	/// <summary>
	/// Uses the same int coercion as SetColSpan, with the same exceptions and rounding.
	/// </summary>
	private void SetRowSpan(TableCell cell, CssValue value) { cell.RowSpan = (int)Convert.ChangeType(value.GetValue(), typeof(int)); }
	private CssValue GetScope(TableCell cell) { return ToCssValue(cell.Scope); }
	private void SetScope(TableCell cell, CssValue value) { cell.Scope = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetVAlign(TableCell cell) { return ToCssValue(cell.VAlign); }
	private void SetVAlign(TableCell cell, CssValue value) { cell.VAlign = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
	private CssValue GetWidth(TableCell cell) { return ToCssValue(cell.Width); }
	/// <summary>
	/// Width is kept as a string like Height, so a value such as "50%" passes through unparsed.
	/// </summary>
	private void SetWidth(TableCell cell, CssValue value) { cell.Width = (string)Convert.ChangeType(value.GetValue(), typeof(string)); }
}

/// <summary>
/// Gives rows the name and key "Charset" and registers no members of its own.
/// </summary>
internal sealed class EmptyRowMap : StylePropertyGroupBase<TableRow>
{
	public override string RowName() => "Charset";

	public override string RowKey() => "Charset";

	/// <summary>
	/// The empty body leaves the registrar untouched, so rows get names but no getters or setters
	/// from this map.
	/// </summary>
	protected override void RegisterRowMembers(PropertyCollectionBase<TableRow>.PropertyRegistrar registrar) { }
}

#pragma warning restore 1591
