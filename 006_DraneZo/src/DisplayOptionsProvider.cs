internal sealed class DisplayOptionsProvider : OptionsBase {
	private static readonly IResolver<Element3> options;

	/// <summary>
	/// Registers five options once for the type. Standard must stay registered, because
	/// DefaultOption returns it.
	/// </summary>
	static DisplayOptionsProvider() {
		options = new IResolver<Element3>();
		options.Register(StringTable.Get(391283529), FieldCatalog.FieldKinds.Standard);
		options.Register(StringTable.Get(391283550), FieldCatalog.FieldKinds.Alternate);
		options.Register(StringTable.Get(391544554), FieldCatalog.FieldKinds.Extended);
		options.Register(StringTable.Get(391283638), FieldCatalog.FieldKinds.Minimal);
		options.Register(StringTable.Get(391283674), FieldCatalog.FieldKinds.Custom);
	}

	public override string Label() {
		return StringTable.Get(391314529);
	}

	public override ElementKind2 Category() {
		return ElementKind2.DisplayOptions;
	}

	public override bool IsHidden() {
		return false;
	}

	public override Element3 DefaultOption() {
		return FieldCatalog.FieldKinds.Standard;
	}

	/// <summary>
	/// The same shared resolver goes to every caller.
	/// </summary>
	public override IResolver<Element3> Options() {
		return options;
	}
}
