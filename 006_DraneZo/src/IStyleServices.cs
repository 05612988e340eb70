/// <summary>
/// Creates document loaders, acquires lock scopes for an element or a rule, and supplies style
/// sheets, configuration, a serializer and a format writer.
/// </summary>
internal interface IStyleServices
{
	IDocumentLoader CreateLoader(InsertRule rule, LoaderSettings settings);

	ILockScope AcquireLock(Element4 element);

	ILockScope AcquireLock(InsertRule rule);

	IStyleSheetList GetStyleSheets(InsertRule rule);

	IConfigurable GetConfiguration();

	ISerializer2 GetSerializer();

	IFormatWriter GetFormatWriter();
}
