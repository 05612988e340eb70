/// <summary>
/// Declares lookups that fill a ref argument and report whether an element was found.
/// </summary>
internal interface IObjectLocator
{
    bool TryGetLocation(ElementRef element, ref IStateHolder location);
    bool TryGetSpan(ElementRef element, ref IHostBase span);
}
