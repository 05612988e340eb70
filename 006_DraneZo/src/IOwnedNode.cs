/*
 * COM-visible, DOM-named ownerElement accessor that returns the owning CodeEntry.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IOwnedNode {
    [DomName("ownerElement")]
    CodeEntry OwnerElement {
        get;
    }

}
