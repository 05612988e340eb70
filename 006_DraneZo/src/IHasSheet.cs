/// <summary>
/// COM-visible contract that exposes a read-only Sheet of type IPanelItem.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute(CompatibilityLevel.Level3)]
internal interface IHasSheet
{
    IPanelItem Sheet
    {
        get;
    }
}
