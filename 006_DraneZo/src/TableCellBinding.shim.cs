/*
 * Binds TableCell for scripting as a read-only cell index plus read-write cell attributes, each
 * registered under a name from the string table. Getters wrap the current value. Setters convert
 * the incoming object with Convert.ChangeType to the property's type before assigning it, so a
 * failed conversion throws before the property is touched.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TableCellBinding : BindingBase<TableCell>
{
	/// <summary>
	/// ElementName and DisplayName both return fixed names from the string table.
	/// </summary>
	[SpecialName]
	public override string ElementName()
	{
		return StringTable.Get(-74613954);
	}

	[SpecialName]
	public override string DisplayName()
	{
		return StringTable.Get(-74625644);
	}

	protected override void RegisterCellMappings(BindingContext<TableCell>.PropertyBuilder map)
	{
		// CellIndex is given no setter delegate, so it is registered as read-only.
		map.DefineProperty(StringTable.Get(-74613979), ValueKind.Read, (TableCell s) => ToBindingValue((object)s.CellIndex), null);
		// Converting a null object to string yields null, so a null value clears a string
		// attribute such as Abbr rather than failing.
		map.DefineProperty(StringTable.Get(-74613931), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Abbr), delegate(TableCell s, BindingValue v)
		{
			s.Abbr = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74625748), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Align), delegate(TableCell s, BindingValue v)
		{
			s.Align = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74613952), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Axis), delegate(TableCell s, BindingValue v)
		{
			s.Axis = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74626027), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.BgColor), delegate(TableCell s, BindingValue v)
		{
			s.BgColor = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74926342), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Ch), delegate(TableCell s, BindingValue v)
		{
			s.Ch = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74613889), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.ChOff), delegate(TableCell s, BindingValue v)
		{
			s.ChOff = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		// ColSpan accepts numeric strings: "3" becomes 3, while "abc" throws FormatException and
		// null throws InvalidCastException.
		map.DefineProperty(StringTable.Get(-74613909), ValueKind.ReadWrite, (TableCell s) => ToBindingValue((object)s.ColSpan), delegate(TableCell s, BindingValue v)
		{
			s.ColSpan = (int)Convert.ChangeType(v.ToObject(), typeof(int));
		});
		map.DefineProperty(StringTable.Get(-74613915), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Headers), delegate(TableCell s, BindingValue v)
		{
			s.Headers = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74903229), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Height), delegate(TableCell s, BindingValue v)
		{
			s.Height = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		// NoWrap parses strings such as "true" or "False". Numbers convert with nonzero meaning
		// true, so 0 gives false.
		map.DefineProperty(StringTable.Get(-74857183), ValueKind.ReadWrite, (TableCell s) => ToBindingValue((object)s.NoWrap), delegate(TableCell s, BindingValue v)
		{
			s.NoWrap = (bool)Convert.ChangeType(v.ToObject(), typeof(bool));
		});
		// RowSpan uses the same integer conversion as ColSpan, so a double such as 2.5 rounds to
		// even, giving 2.
		map.DefineProperty(StringTable.Get(-74614121), ValueKind.ReadWrite, (TableCell s) => ToBindingValue((object)s.RowSpan), delegate(TableCell s, BindingValue v)
		{
			s.RowSpan = (int)Convert.ChangeType(v.ToObject(), typeof(int));
		});
		map.DefineProperty(StringTable.Get(-74614143), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Scope), delegate(TableCell s, BindingValue v)
		{
			s.Scope = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		map.DefineProperty(StringTable.Get(-74897748), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.VAlign), delegate(TableCell s, BindingValue v)
		{
			s.VAlign = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
		// Width, like Height, is kept as a string, so values such as "50%" pass through without
		// any numeric parsing.
		map.DefineProperty(StringTable.Get(-74902733), ValueKind.ReadWrite, (TableCell s) => ToBindingValue(s.Width), delegate(TableCell s, BindingValue v)
		{
			s.Width = (string)Convert.ChangeType(v.ToObject(), typeof(string));
		});
	}
}
