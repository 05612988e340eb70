/// <summary>
/// Exposes the script-visible ownerElement property as a read-only Element2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible((CompatibilityLevel)3)]
internal interface IAttributeOwner
{
    [DomName("ownerElement")]
    Element2 OwnerElement { get; }
}
