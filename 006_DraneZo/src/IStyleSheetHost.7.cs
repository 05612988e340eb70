/// <summary>
/// COM-visible host exposing its style sheet list under the API name styleSheets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Version3)]
internal interface IStyleSheetHost
{
    [ApiNameAttribute("styleSheets")]
    IStyleSheetList2 StyleSheets { get; }

}
