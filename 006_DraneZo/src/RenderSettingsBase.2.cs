/*
 * Abstract base for render elements that carry raster settings: resolution, smoothing, text
 * hinting, interpolation, size, position, an index array and a list of typed pipelines. The
 * constructor sets quality-oriented defaults. Subclasses supply a label and a content source.
 * CreateConfiguration copies the indices, the required flag and the pipelines into a new
 * RenderSnapshot, which is always marked not shared.
 */
using System.Collections.Generic;
using System.Drawing;

internal abstract class RenderSettingsBase : ElementBase2, IIndexBuffer, IPositionable, IListProvider
{
    private int[] _indices;
    private float _resolution;
    private System.Drawing.Drawing2D.SmoothingMode _smoothingMode;
    private System.Drawing.Text.TextRenderingHint _textRenderingHint;
    private System.Drawing.Drawing2D.InterpolationMode _interpolationMode;
    private Size _size;
    private int _position;

    internal abstract string GetLabel();

    internal abstract ContentSource2 GetContentSource();

    private readonly IList<TypedPipeline> _pipelines = new List<TypedPipeline>();

    /// <summary>
    /// Defaults are 96 dpi, high-quality smoothing and bicubic interpolation, anti-aliased grid-fit
    /// text and position 10.
    /// </summary>
    public RenderSettingsBase()
    {
        SetResolution(96f);
        SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.HighQuality);
        SetTextRenderingHint(System.Drawing.Text.TextRenderingHint.AntiAliasGridFit);
        SetInterpolationMode(System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic);
        SetPosition(10);
    }

    public int[] GetIndices()
    {
        return _indices;
    }

    /// <summary>
    /// Arrays are reference types, so the caller's array is stored as-is and later changes to it
    /// show through here.
    /// </summary>
    public void SetIndices(int[] value)
    {
        _indices = value;
    }

    public float GetResolution()
    {
        return _resolution;
    }

    public void SetResolution(float value)
    {
        _resolution = value;
    }

    public System.Drawing.Drawing2D.SmoothingMode GetSmoothingMode()
    {
        return _smoothingMode;
    }

    public void SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode value)
    {
        _smoothingMode = value;
    }

    public System.Drawing.Text.TextRenderingHint GetTextRenderingHint()
    {
        return _textRenderingHint;
    }

    public void SetTextRenderingHint(System.Drawing.Text.TextRenderingHint value)
    {
        _textRenderingHint = value;
    }

    public System.Drawing.Drawing2D.InterpolationMode GetInterpolationMode()
    {
        return _interpolationMode;
    }

    public void SetInterpolationMode(System.Drawing.Drawing2D.InterpolationMode value)
    {
        _interpolationMode = value;
    }

    public Size GetSize()
    {
        return _size;
    }

    public void SetSize(Size value)
    {
        _size = value;
    }

    public int GetPosition()
    {
        return _position;
    }

    public void SetPosition(int value)
    {
        _position = value;
    }

    /// <summary>
    /// Returns the live list; items added by callers are picked up by CreateConfiguration.
    /// </summary>
    public IList<TypedPipeline> GetPipelines()
    {
        return _pipelines;
    }

    /// <summary>
    /// Returns true here, but subclasses may override it; CreateConfiguration reads this value.
    /// </summary>
    internal override bool IsRequired()
    {
        return true;
    }

    /// <summary>
    /// The snapshot gets the same index array reference and the same pipeline objects, added one at
    /// a time into the snapshot's own list. Shared is always false.
    /// </summary>
    internal RenderSnapshot CreateConfiguration()
    {
        var snapshot = new RenderSnapshot();
        snapshot.SetIndices(GetIndices());
        snapshot.SetRequired(IsRequired());
        snapshot.SetShared(false);
        foreach (var pipeline in GetPipelines())
        {
            snapshot.GetPipelines().Add(pipeline);
        }
        return snapshot;
    }
}
