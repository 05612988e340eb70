/// <summary>
/// Binds an HtmlTableElement so callers can read and change it by name. ElementName and
/// ElementNamespace give the element's name and namespace as strings from StringTable.
/// RegisterProperties registers three kinds of entries. Node-valued members such as the caption,
/// head, foot, rows and bodies are read-only and wrapped through ValueConverter with the binder's
/// GetContext(). String attributes are read-write: ToBindingValue converts them out, and the
/// setters take the value's GetStringValue() back in. Methods create or delete parts of the table
/// and insert or delete rows, and the row methods read an index from the first argument. The binder
/// holds no fields, and every handler acts directly on the table it is given.
/// </summary>
internal sealed class TableBinder : BindingBase<HtmlTableElement> {
	public override string ElementName() {
		return StringTable.GetString(-74614053);
	}

	public override string ElementNamespace() {
		return StringTable.GetString(-74625644);
	}

	/// <summary>
	/// Getters are registered before the methods, and the read-write entries pass both a getter and
	/// a setter. Some handlers are given as inline lambdas and others as named methods; each lambda
	/// does the same work as the matching private method further down.
	/// </summary>
	protected override void RegisterProperties(BindingContext<HtmlTableElement>.PropertyBuilder builder) {
		builder.AddProperty(StringTable.GetString(-74614078), ValueKind.ReadOnly, new System.Func<HtmlTableElement, BindingValue>(GetCaption), null);
		builder.AddProperty(StringTable.GetString(-74614020), ValueKind.ReadOnly, new System.Func<HtmlTableElement, BindingValue>(GetTHead), null);
		builder.AddProperty(StringTable.GetString(-74614040), ValueKind.ReadOnly, new System.Func<HtmlTableElement, BindingValue>(GetTFoot), null);
		builder.AddProperty(StringTable.GetString(-74627117), ValueKind.ReadOnly, new System.Func<HtmlTableElement, BindingValue>(GetRows), null);
		builder.AddProperty(StringTable.GetString(-74614044), ValueKind.ReadOnly, new System.Func<HtmlTableElement, BindingValue>(GetTBodies), null);
		builder.AddProperty(StringTable.GetString(-74625748), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetAlign), new System.Action<HtmlTableElement, BindingValue>(SetAlign));
		builder.AddProperty(StringTable.GetString(-74626027), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetBgColor), new System.Action<HtmlTableElement, BindingValue>(SetBgColor));
		builder.AddProperty(StringTable.GetString(-74965413), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetBorder), new System.Action<HtmlTableElement, BindingValue>(SetBorder));
		builder.AddProperty(StringTable.GetString(-74614250), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetCellPadding), new System.Action<HtmlTableElement, BindingValue>(SetCellPadding));
		// Reads CellSpacing the same way GetCellSpacing does, through ToBindingValue.
		builder.AddProperty(StringTable.GetString(-74614268), ValueKind.ReadWrite, (HtmlTableElement table) => {
			return ToBindingValue(table.CellSpacing);
		}, new System.Action<HtmlTableElement, BindingValue>(SetCellSpacing));
		builder.AddProperty(StringTable.GetString(-74614230), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetFrame), new System.Action<HtmlTableElement, BindingValue>(SetFrame));
		builder.AddProperty(StringTable.GetString(-74614234), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetRules), new System.Action<HtmlTableElement, BindingValue>(SetRules));
		builder.AddProperty(StringTable.GetString(-74614190), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetSummary), new System.Action<HtmlTableElement, BindingValue>(SetSummary));
		builder.AddProperty(StringTable.GetString(-74902733), ValueKind.ReadWrite, new System.Func<HtmlTableElement, BindingValue>(GetWidth), new System.Action<HtmlTableElement, BindingValue>(SetWidth));
		builder.AddMethod(StringTable.GetString(-74614196), new System.Func<HtmlTableElement, BindingValue[], BindingValue>(CallCreateCaption));
		builder.AddMethod(StringTable.GetString(-74614158), new System.Action<HtmlTableElement, BindingValue[]>(CallDeleteCaption));
		builder.AddMethod(StringTable.GetString(-74614176), new System.Func<HtmlTableElement, BindingValue[], BindingValue>(CallCreateTHead));
		// Registered as an Action, so deleting the head produces no BindingValue; the args array
		// is not read.
		builder.AddMethod(StringTable.GetString(-74613354), new System.Action<HtmlTableElement, BindingValue[]>((HtmlTableElement table, BindingValue[] args) => {
			table.DeleteTHead();
		}));
		builder.AddMethod(StringTable.GetString(-74613372), new System.Func<HtmlTableElement, BindingValue[], BindingValue>(CallCreateTFoot));
		builder.AddMethod(StringTable.GetString(-74613336), new System.Action<HtmlTableElement, BindingValue[]>((HtmlTableElement table, BindingValue[] args) => {
			table.DeleteTFoot();
		}));
		// Reads args[0] before touching the table, so an empty argument array throws
		// IndexOutOfRangeException and no row is inserted.
		builder.AddMethod(StringTable.GetString(-74613284), new System.Func<HtmlTableElement, BindingValue[], BindingValue>((HtmlTableElement table, BindingValue[] args) => {
			// Convert.ChangeType to int rounds a fractional number to the nearest integer, with
			// ties going to the even one: 2.5 becomes 2 and 3.5 becomes 4. A value outside the int
			// range throws OverflowException instead of wrapping around.
			int index = (int)System.Convert.ChangeType(args[0].GetNumberValue(), typeof(int));
			DomNode2 row = table.InsertRow(index);
			// A null row from InsertRow is returned as null rather than wrapped.
			if (row == null) {
				return null;
			}
			return ValueConverter.Wrap(row, GetContext()).GetValue();
		}));
		// Uses the same argument conversion as insertRow. The resulting index goes to DeleteRow
		// with no range check here, so the valid range depends on DeleteRow.
		builder.AddMethod(StringTable.GetString(-74613300), new System.Action<HtmlTableElement, BindingValue[]>((HtmlTableElement table, BindingValue[] args) => {
			int index = (int)System.Convert.ChangeType(args[0].GetNumberValue(), typeof(int));
			table.DeleteRow(index);
		}));
	}

	/// <summary>
	/// Node-typed getters return null for a missing part, such as a table with no caption.
	/// Otherwise they return the ValueConverter wrapper's value under this binder's context.
	/// </summary>
	private BindingValue GetCaption(HtmlTableElement table) {
		DomNode2 node = table.Caption;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetTHead(HtmlTableElement table) {
		DomNode2 node = table.THead;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetTFoot(HtmlTableElement table) {
		DomNode2 node = table.TFoot;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetRows(HtmlTableElement table) {
		DomNode2 node = table.Rows;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private BindingValue GetTBodies(HtmlTableElement table) {
		DomNode2 node = table.TBodies;
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	/// <summary>
	/// String attributes pass straight through ToBindingValue with no null check in this class,
	/// unlike the node getters above.
	/// </summary>
	private BindingValue GetAlign(HtmlTableElement table) {
		return ToBindingValue(table.Align);
	}

	/// <summary>
	/// Stores the string form that GetStringValue returns, so a number written from the calling
	/// side arrives as that string text, not as a number.
	/// </summary>
	private void SetAlign(HtmlTableElement table, BindingValue value) {
		table.Align = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetBgColor(HtmlTableElement table) {
		return ToBindingValue(table.BgColor);
	}

	private void SetBgColor(HtmlTableElement table, BindingValue value) {
		table.BgColor = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetBorder(HtmlTableElement table) {
		return ToBindingValue(table.Border);
	}

	private void SetBorder(HtmlTableElement table, BindingValue value) {
		table.Border = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetCellPadding(HtmlTableElement table) {
		return ToBindingValue(table.CellPadding);
	}

	private void SetCellPadding(HtmlTableElement table, BindingValue value) {
		table.CellPadding = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	/// <summary>
	/// Does the same read as the lambda registered for cell spacing.
	/// </summary>
	private BindingValue GetCellSpacing(HtmlTableElement table) {
		return ToBindingValue(table.CellSpacing);
	}

	/// <summary>
	/// Like the other setters, takes GetStringValue() and assigns it unchanged after the
	/// string-to-string ChangeType.
	/// </summary>
	private void SetCellSpacing(HtmlTableElement table, BindingValue value) {
		table.CellSpacing = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetFrame(HtmlTableElement table) {
		return ToBindingValue(table.Frame);
	}

	private void SetFrame(HtmlTableElement table, BindingValue value) {
		table.Frame = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetRules(HtmlTableElement table) {
		return ToBindingValue(table.Rules);
	}

	private void SetRules(HtmlTableElement table, BindingValue value) {
		table.Rules = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetSummary(HtmlTableElement table) {
		return ToBindingValue(table.Summary);
	}

	private void SetSummary(HtmlTableElement table, BindingValue value) {
		table.Summary = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	private BindingValue GetWidth(HtmlTableElement table) {
		return ToBindingValue(table.Width);
	}

	private void SetWidth(HtmlTableElement table, BindingValue value) {
		table.Width = (string)System.Convert.ChangeType(value.GetStringValue(), typeof(string));
	}

	/// <summary>
	/// Returns whatever node CreateCaption gives, wrapped under the current context, or null if
	/// that call returns null.
	/// </summary>
	private BindingValue CallCreateCaption(HtmlTableElement table, BindingValue[] args) {
		DomNode2 node = table.CreateCaption();
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	/// <summary>
	/// Deletion yields no value, and the args array is not read.
	/// </summary>
	private void CallDeleteCaption(HtmlTableElement table, BindingValue[] args) {
		table.DeleteCaption();
	}

	/// <summary>
	/// Same shape as CallCreateCaption, but for the table head.
	/// </summary>
	private BindingValue CallCreateTHead(HtmlTableElement table, BindingValue[] args) {
		DomNode2 node = table.CreateTHead();
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private void CallDeleteTHead(HtmlTableElement table, BindingValue[] args) {
		table.DeleteTHead();
	}

	/// <summary>
	/// Same shape as CallCreateCaption, but for the table foot.
	/// </summary>
	private BindingValue CallCreateTFoot(HtmlTableElement table, BindingValue[] args) {
		DomNode2 node = table.CreateTFoot();
		if (node == null) {
			return null;
		}
		return ValueConverter.Wrap(node, GetContext()).GetValue();
	}

	private void CallDeleteTFoot(HtmlTableElement table, BindingValue[] args) {
		table.DeleteTFoot();
	}

	/// <summary>
	/// Same steps as the insertRow lambda: args[0] must be present and is converted to int with
	/// rounding, then any returned row is wrapped.
	/// </summary>
	private BindingValue CallInsertRow(HtmlTableElement table, BindingValue[] args) {
		int index = (int)System.Convert.ChangeType(args[0].GetNumberValue(), typeof(int));
		DomNode2 row = table.InsertRow(index);
		if (row == null) {
			return null;
		}
		return ValueConverter.Wrap(row, GetContext()).GetValue();
	}

	/// <summary>
	/// Same steps as the deleteRow lambda; an empty args array throws before DeleteRow is reached.
	/// </summary>
	private void CallDeleteRow(HtmlTableElement table, BindingValue[] args) {
		int index = (int)System.Convert.ChangeType(args[0].GetNumberValue(), typeof(int));
		table.DeleteRow(index);
	}
}
