/// <summary>
/// Script-facing attribute node whose only member is its owning element, serialized as
/// ownerElement.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[yov]
[Provider((ProviderKind)3)]
internal interface IAttributeNode
{
    [SerialName("ownerElement")]
    ElementStore OwnerElement { get; }
}
