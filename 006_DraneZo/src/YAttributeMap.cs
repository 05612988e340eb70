/// <summary>
/// Exposes the Y float of PositionedElement as one read-write member. It reuses the Y key and the
/// namespace key that ArcSegmentElementMap also uses.
/// </summary>
internal sealed class YAttributeMap : ElementBinding<PositionedElement> {
	public YAttributeMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880899534);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880900055);
	}

	protected override void RegisterMembers(AttributeRegistry<PositionedElement>.Builder builder) {
		builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, new System.Func<PositionedElement, ScriptValue2>(GetY), new System.Action<PositionedElement, ScriptValue2>(SetY));
	}

	private ScriptValue2 GetY(PositionedElement element) {
		return cxub((object)element.Y);
	}

	private void SetY(PositionedElement element, ScriptValue2 value) {
		// A value ChangeType cannot turn into a float throws before Y is assigned. An int 3
		// becomes 3f.
		element.Y = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
	}
}
