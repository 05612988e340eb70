/// <summary>
/// Binds EmptyElement3 under an element name and namespace from StringTable.zlf. RegisterMembers
/// adds nothing, so the binding exposes no members.
/// </summary>
internal sealed class NoOpElementMap : ElementBinding<EmptyElement3> {
	public NoOpElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880876333);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880876343);
	}

	protected override void RegisterMembers(AttributeRegistry<EmptyElement3>.Builder builder) {
	}
}
