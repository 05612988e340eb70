/// <summary>
/// COM-visible holder that exposes a read-only ISheet through its Sheet property.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.High)]
interface ISheetHolder
{
    ISheet Sheet
    {
        get;
    }
}
