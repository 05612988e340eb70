/*
 * Script-exported DOM type named HTMLFieldSetElement, holding one private state field.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Export]
[DOMInterface("HTMLFieldSetElement")]
[JSModuleExport(JSExportMode.Type)]
internal sealed class HtmlFieldSetElement : DefaultAutorunEventArgs
{
    private StyleOutlineTextWidth state;
}
