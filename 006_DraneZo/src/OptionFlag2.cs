/// <summary>
/// A NodeGroup3 node carrying one flag, false until SetEnabled is called.
/// </summary>
internal sealed class OptionFlag2 : NodeGroup3
{
    private bool enabled;

    internal bool IsEnabled() { OptionFlag2 self = this; bool result = self.enabled; return result; }
    internal void SetEnabled(bool value) { enabled = value; }
}
