/*
 * COM-visible access to old options, IFormatInfo security data and an enabled flag.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal interface IDocumentOptions {
    old GetOptions();
    IFormatInfo GetSecurity();
    bool IsEnabled();
}
