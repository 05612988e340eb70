/// <summary>
/// Dispatches an HTML element to a node observer.
/// </summary>
interface INodeDispatcher
{
    void Dispatch(HtmlElementBase element, INodeObserver observer);
}
