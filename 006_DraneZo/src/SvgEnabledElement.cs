/// <summary>
/// Carries one enabled flag on top of ModelHolder, false until SetEnabled sets it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Svg)]
internal sealed class SvgEnabledElement : ModelHolder
{
    private bool enabled;

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
