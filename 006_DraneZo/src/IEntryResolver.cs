/// <summary>
/// Resolves an ArchiveHeader into a FontDescriptor through a single Resolve method.
/// </summary>
internal interface IEntryResolver

{
	FontDescriptor Resolve(ArchiveHeader header);

}
