/// <summary>
/// COM-visible accessor that exposes getElementById to scripts and returns the Element2 matching an
/// id string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Full)]
internal interface IDocumentAccessor
{
    [ApiNameAttribute("getElementById")]
    [LegacyAttribute]
    Element2 GetElementById(string id);
}
