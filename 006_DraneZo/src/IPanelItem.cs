/// <summary>
/// COM-visible item with a type, a disabled flag, an owning Config node, a parent item, a label, a
/// title and IStringList media.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Exchange | CompatibilityLevel.Stable)]
interface IPanelItem
{
    string Type { get; }

    bool Disabled { get; set; }

    Config OwnerNode { get; }

    IPanelItem GetParentItem();

    string GetLabel();

    string Title { get; }

    IStringList Media { get; }
}
