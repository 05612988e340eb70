[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[DefinitionAttribute]
[ComponentVersion(AttributeTarget.Version3)]
internal interface IElementOwner
{
    /// <summary>
    /// Returns the "parent element" as HTML element if this
    /// CSS style rule is attached to an element.
    /// </summary>
    [ApiNameAttribute("ownerElement")]
    Element2 OwnerElement { get; }
}
