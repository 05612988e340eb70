internal sealed partial class RowFilterRule : BaseSetFunction {
	/// <summary>
	/// Stores the constructor that RegisterMappings exposes as the prototype, and keeps the
	/// prototype argument in owner.
	/// </summary>
	public RowFilterRule(Context context, ExecutionAgent agent, ProxyConstructor constructor, ArrayFunctions prototype) : base(context, agent) {
		filterValue = constructor;
		owner = prototype;
	}

	/// <summary>
	/// Builds a one-entry table whose writable prototype points at the stored constructor, plus a
	/// fixed to-string tag.
	/// </summary>
	protected override void RegisterMappings() {
		BindingTable properties = new BindingTable(1, false);
		properties[FilterKey.Prototype] = new CellValue((Value)filterValue, BindingMode.Writable);
		SetProperties(properties);
		AttributeList symbols = new AttributeList(1);
		symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(620525499), BindingMode.Fixed);
		SetSymbols(symbols);
	}
}
