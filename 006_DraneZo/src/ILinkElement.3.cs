/*
 * COM-visible link exposing a read-only href as FilterOutput.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[nic]
[ExtensionKind((ElementKind)3)]
internal interface ILinkElement {
    [ElementName("href")]
    FilterOutput Href {
        get;
    }

}
