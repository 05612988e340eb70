/// <summary>
/// Handles one element per call, receiving its data as an argument object.
/// </summary>
interface IElementHandler {
    void HandleElement(ElementArgs args);
}
