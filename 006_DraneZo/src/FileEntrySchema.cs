/// <summary>
/// Exposes a FileEntry's name and last-modified value to the style layer as two read-only
/// properties. Each is converted with ToCssValue on every read.
/// </summary>
internal sealed class FileEntrySchema : StylePropertyGroupBase<FileEntry>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990690531);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990599257);
	}

	protected override void DefineAttributes(PropertyCollectionBase<FileEntry>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990426436), ValueKind.ReadOnly, GetName, null);
		registrar.AddProperty(ResourceStrings.Get(990690518), ValueKind.ReadOnly, GetLastModified, null);
	}

	private CssValue GetName(FileEntry entry)
	{
		return ToCssValue(entry.Name);
	}

	/// <summary>
	/// The value reaches ToCssValue exactly as the entry holds it; no formatting or null check
	/// happens here.
	/// </summary>
	private CssValue GetLastModified(FileEntry entry)
	{
		return ToCssValue(entry.LastModified);
	}
}
