/// <summary>
/// Single-method contract for handing an object a PageElementHandler.
/// </summary>
internal interface IAttachable
{
void Attach(PageElementHandler handler);
}
