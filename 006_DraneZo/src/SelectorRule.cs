internal sealed class SelectorRule : IPropertyInfo {
	internal override string Name() {
		return StringTable.Get(391315734);
	}

	/// <summary>
	/// The primary selection is the container's columns, and the secondary is its rows.
	/// </summary>
	internal override Calc SelectPrimary(IEditSession style) {
		return style.GetContainer().Columns();
	}

	internal override Calc SelectSecondary(IEditSession style) {
		return style.GetContainer().Rows();
	}
}
