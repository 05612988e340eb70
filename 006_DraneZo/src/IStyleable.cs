/*
 * COM-visible DOM binding that exposes a read-only style property as a CSS style declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Level3)]
internal interface IStyleable
{
    [DomProperty("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}
