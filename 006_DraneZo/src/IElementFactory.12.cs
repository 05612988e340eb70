/// <summary>
/// Creates an IElementResult from any source object within an IElementContext.
/// </summary>
internal interface IElementFactory
{
    IElementResult CreateElement(object source, IElementContext context);
}
