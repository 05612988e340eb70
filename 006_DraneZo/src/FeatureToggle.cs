/*
 * Holds one on/off flag that starts enabled, because the constructor calls SetEnabled(true).
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class FeatureToggle
{
    private bool _enabled;

    public FeatureToggle()
    {
        this.SetEnabled(true);
    }

    public bool GetEnabled()
    {
        return _enabled;
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
    }

}
