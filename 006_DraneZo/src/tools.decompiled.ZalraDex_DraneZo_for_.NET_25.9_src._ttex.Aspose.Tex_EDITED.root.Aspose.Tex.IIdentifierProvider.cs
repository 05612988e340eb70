/// <summary>
/// Returns ushort ids for documents or mrq items, and a ulong next id.
/// </summary>
internal interface IIdentifierProvider
{
	ushort GetIdOf(IXmlDocument document);

	ushort GetIdOf(mrq item);

	ulong GetNextId();
}
