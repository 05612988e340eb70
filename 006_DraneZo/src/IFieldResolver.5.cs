/// <summary>
/// Resolves fields from page content, with begin, end, reset and release calls around resolution.
/// </summary>
internal interface IFieldResolver
{
	ResolvedField Resolve(IPageContent content, IReaderSession session, ResolveContext context, bool strict);

	void Reset();

	void Begin();

	void End();

	void Release(ResolvedField field);
}
