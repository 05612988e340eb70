/*
 * Declares the script-visible HTMLFieldSetElement class, which keeps its fieldset state in one
 * private field.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("HTMLFieldSetElement")]
[Flags2(DispatchKind.Dispatch)]
internal sealed class HtmlFieldSetElement : ElementBase
{
    private FieldSetState state;
}
