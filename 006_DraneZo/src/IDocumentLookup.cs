/// <summary>
/// Looks up a container element by its id string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
interface IDocumentLookup
{

    [DomName("getElementById")]
    [Optional]
    ContainerElement GetElementById(string elementId);
}
