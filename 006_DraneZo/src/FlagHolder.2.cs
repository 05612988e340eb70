/// <summary>
/// Holds one boolean flag, false until SetEnabled changes it.
/// </summary>
internal sealed class FlagHolder : ActionResult
{
    private bool enabled;

    internal bool GetEnabled() => enabled;

    internal void SetEnabled(bool value) => enabled = value;
}
