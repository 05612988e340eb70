/*
 * Holds one COM-visible boolean enabled flag, which starts false until SetEnabled changes it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope((ElementKind)3)]
internal sealed class FlagHolder5 : ModelHolder
{
    public bool IsEnabled() { return this.enabled; }
    public void SetEnabled(bool value) { enabled = value; }
    private bool enabled;
}
