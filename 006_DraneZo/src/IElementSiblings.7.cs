using System.Security.Permissions;

/// <summary>
/// Script-visible pair of properties that give the element before this one and the element after it
/// among its siblings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Level3)]
internal interface IElementSiblings
{
	[DomName("previousElementSibling")]
	Element2 PreviousElementSibling { get; }
	[DomName("nextElementSibling")]
	Element2 NextElementSibling { get; }
}
