/// <summary>
/// Filters against a visit context, passing data in a Holder, and derives filters bound to a
/// context.
/// </summary>
internal interface IContextFilter
{
	bool TryFilter(VisitContext pSender, Holder<object> pData);
	IContextFilter WithContext(VisitContext pSender, object pData);
}
