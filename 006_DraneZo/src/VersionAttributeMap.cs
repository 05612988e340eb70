/// <summary>
/// Exposes the element's Version string as one read-write member. Its getter wraps the string with
/// cxub, and its setter uses Convert.ChangeType to coerce the unwrapped value to string.
/// </summary>
internal sealed class VersionAttributeMap : ElementBinding<VersionedElement> {
	public VersionAttributeMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880881594);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880878109);
	}

	protected override void RegisterMembers(AttributeRegistry<VersionedElement>.Builder builder) {
		builder.cxuh(StringTable.zlf(-881077371), MemberKind.ReadWrite, new System.Func<VersionedElement, ScriptValue2>(GetVersion), new System.Action<VersionedElement, ScriptValue2>(SetVersion));
	}

	private ScriptValue2 GetVersion(VersionedElement element) {
		return cxub(element.Version);
	}

	private void SetVersion(VersionedElement element, ScriptValue2 value) {
		// A number becomes its text form, for example 2 becomes "2". A conversion that throws
		// leaves Version unchanged.
		element.Version = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
	}
}
