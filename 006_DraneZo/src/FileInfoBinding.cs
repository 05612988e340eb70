/// <summary>
/// Exposes nmo objects to script under a fixed element name and namespace. It has two read-only
/// properties, name and last-modified, both wrapped with cxub.
/// </summary>
internal sealed class FileInfoBinding : ElementBinding<nmo>
{
	public FileInfoBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880878278);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-881248128);
	}

	protected override void RegisterProperties(AttributeRegistry<nmo>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-881142247), MemberKind.ReadOnly, this.GetName, null);
		builder.cxuh(StringTable.zlf(-880878281), MemberKind.ReadOnly, this.GetLastModified, null);
	}

	private ScriptValue2 GetName(nmo item)
	{
		return this.cxub(item.Name);
	}

	private ScriptValue2 GetLastModified(nmo item)
	{
		// If LastModified is a value type, the object cast boxes it before cxub wraps it.
		return this.cxub((object)item.LastModified);
	}
}
