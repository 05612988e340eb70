/*
 * Abstract holder for render settings: resolution, smoothing, interpolation and an enabled flag.
 * Subclasses supply a resource name and create the ImageKind2 buffer.
 */
using System.Diagnostics;
using System.Drawing.Drawing2D;

internal abstract class RenderSettingsBase : EncodedImage2
{
    /// <summary>
    /// The backing fields are hidden from debugger views; the getters still expose them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float resolution;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SmoothingMode smoothingMode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private InterpolationMode interpolationMode;

    internal abstract string ResourceName();
    internal abstract ImageKind2 CreateBuffer();

    /// <summary>
    /// Starts true through its initializer, which runs before the constructor body.
    /// </summary>
    private bool enabled = true;

    /// <summary>
    /// Defaults are a resolution of 96, high-quality smoothing and bicubic interpolation. The
    /// setters take any value with no range checks.
    /// </summary>
    public RenderSettingsBase()
    {
        SetResolution(96f);
        SetSmoothingMode(SmoothingMode.HighQuality);
        SetInterpolationMode(InterpolationMode.HighQualityBicubic);
    }

    public float GetResolution()
    {
        return resolution;
    }


    public void SetResolution(float value)
    {
        resolution = value;
    }


    public SmoothingMode GetSmoothingMode()
    {
        return smoothingMode;
    }


    public void SetSmoothingMode(SmoothingMode value)
    {
        smoothingMode = value;
    }


    public InterpolationMode GetInterpolationMode()
    {
        return interpolationMode;
    }


    public void SetInterpolationMode(InterpolationMode value)
    {
        interpolationMode = value;
    }


    public bool GetEnabled()
    {
        return enabled;
    }


    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
