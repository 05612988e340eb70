/// <summary>
/// Holds one shared object identifier built from a string-table entry.
/// </summary>
internal sealed class MessageCatalog
{
	private MessageCatalog()
	{
	}

	public static readonly ObjectIdentifier Default = new ObjectIdentifier(StringTable.Get(-301978785));
}
