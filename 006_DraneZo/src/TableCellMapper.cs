/*
 * Maps a table cell element to script properties. TagName and ParentTagName give the element's tag
 * and its parent's tag from StringTable. RegisterProperties adds one entry per cell attribute to
 * the builder: each getter wraps the property through cxub. Each setter takes value.apuz() and
 * converts it with Convert.ChangeType to the property's type, which is string, int or bool. The
 * cell index is the one entry registered with MemberKind 1 and no setter; the rest use MemberKind
 * 3 with a setter.
 */
using System;

internal sealed class TableCellMapper : ElementBinding<TableCell> {
	/// <summary>
	/// All state lives in the base binding, which receives the context unchanged.
	/// </summary>
	public TableCellMapper(BindingContext context)
		: base(context)
	{
		
	}

	/// <summary>
	/// Tag name this binding answers for, read from StringTable on each access.
	/// </summary>
	public override string TagName
	{
		get
		{
			return StringTable.zlf(-880874423);
		}
	}

	/// <summary>
	/// Tag name of the parent element under which this cell element is expected.
	/// </summary>
	public override string ParentTagName
	{
		get
		{
			return StringTable.zlf(-880878109);
		}
	}

	/// <summary>
	/// Registration order follows the calls below. Each setter converts with the current culture,
	/// because Convert.ChangeType(object, Type) is used without a format provider.
	/// </summary>
	protected override void RegisterProperties(AttributeRegistry<TableCell>.Builder builder)
	{
		// The setter is null, so scripts can read the index but this binding gives them no way to
		// assign it.
		builder.cxuh(StringTable.zlf(-880874414), (MemberKind)1, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub((object)cell.CellIndex)), (Action<TableCell, ScriptValue2>)null);
		// For string properties a null apuz() result stays null, and a number becomes its
		// current-culture text. An object that does not implement IConvertible throws
		// InvalidCastException.
		builder.cxuh(StringTable.zlf(-880874462), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Abbr)), (Action<TableCell, ScriptValue2>)delegate(TableCell cell, ScriptValue2 value)
		{
			cell.Abbr = (string)Convert.ChangeType(value.apuz(), typeof(string));
		});
		builder.cxuh(StringTable.zlf(-880877989), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Align)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.Align = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		builder.cxuh(StringTable.zlf(-880874433), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Axis)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.Axis = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		builder.cxuh(StringTable.zlf(-880877726), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.BgColor)), (Action<TableCell, ScriptValue2>)delegate(TableCell cell, ScriptValue2 value)
		{
			cell.BgColor = (string)Convert.ChangeType(value.apuz(), typeof(string));
		});
		builder.cxuh(StringTable.zlf(-881123144), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Ch)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.Ch = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		builder.cxuh(StringTable.zlf(-880874488), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.ChOff)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.ChOff = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		// Int conversion parses text such as "3" to 3 and rounds a double, so 2.6 gives 3 and 2.5
		// gives 2. Non-integer text throws FormatException, and null throws InvalidCastException.
		builder.cxuh(StringTable.zlf(-880874492), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub((object)cell.ColSpan)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.ColSpan = (int)Convert.ChangeType(value.apuz(), typeof(int))));
		builder.cxuh(StringTable.zlf(-880874478), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Headers)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.Headers = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		builder.cxuh(StringTable.zlf(-881163022), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Height)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.Height = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		// Bool conversion accepts "True" or "false" in any case and maps nonzero numbers to true.
		// The text "1" throws FormatException.
		builder.cxuh(StringTable.zlf(-881176556), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub((object)cell.NoWrap)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.NoWrap = (bool)Convert.ChangeType(value.apuz(), typeof(bool))));
		builder.cxuh(StringTable.zlf(-880874272), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub((object)cell.RowSpan)), (Action<TableCell, ScriptValue2>)delegate(TableCell cell, ScriptValue2 value)
		{
			cell.RowSpan = (int)Convert.ChangeType(value.apuz(), typeof(int));
		});
		builder.cxuh(StringTable.zlf(-880874242), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Scope)), (Action<TableCell, ScriptValue2>)delegate(TableCell cell, ScriptValue2 value)
		{
			cell.Scope = (string)Convert.ChangeType(value.apuz(), typeof(string));
		});
		builder.cxuh(StringTable.zlf(-881151343), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.VAlign)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.VAlign = (string)Convert.ChangeType(value.apuz(), typeof(string))));
		builder.cxuh(StringTable.zlf(-881162750), (MemberKind)3, (Func<TableCell, ScriptValue2>)((TableCell cell) => cxub(cell.Width)), (Action<TableCell, ScriptValue2>)((TableCell cell, ScriptValue2 value) => cell.Width = (string)Convert.ChangeType(value.apuz(), typeof(string))));
	}
}
