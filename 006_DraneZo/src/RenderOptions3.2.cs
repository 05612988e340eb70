/// <summary>
/// Holds render settings in get/set pairs, and each setter stores its value without checks. The
/// constructor sets depth to 3, scale to 2.5 and opacity to 0.5. Enabled and visible start as
/// false, the default for bool.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Extended)]
internal sealed class RenderOptions3
{
    private bool _enabled;
    private bool _visible;
    private int _depth;
    private float _scale;
    private float _opacity;

    public RenderOptions3()
    {
        SetDepth(3);
        SetScale(2.5f);
        SetOpacity(0.5f);
    }

    public bool GetEnabled()
    {
        return _enabled;
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
    }

    public bool GetVisible()
    {
        return _visible;
    }

    public void SetVisible(bool value)
    {
        _visible = value;
    }

    public int GetDepth()
    {
        return _depth;
    }

    public void SetDepth(int value)
    {
        _depth = value;
    }

    public float GetScale()
    {
        return _scale;
    }

    public void SetScale(float value)
    {
        _scale = value;
    }

    public float GetOpacity()
    {
        return _opacity;
    }

    public void SetOpacity(float value)
    {
        _opacity = value;
    }
}
