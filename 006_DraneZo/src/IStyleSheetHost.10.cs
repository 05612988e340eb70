/// <summary>
/// COM-visible contract that exposes a read-only styleSheets list of type IStyleSheetList.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisibleAttribute(CompatibilityLevel.Level3)]
internal interface IStyleSheetHost
{
    [DomName("styleSheets")]
    IStyleSheetList StyleSheets
    {
        get;
    }
}
