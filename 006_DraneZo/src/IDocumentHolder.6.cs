/*
 * COM-visible holder that exposes a read-only document under the script name document.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[nic]
[ExtensionKind((ElementKind)3)]
internal interface IDocumentHolder {
    [ElementName("document")]
    IDocumentView Document {
        get;
    }

}
