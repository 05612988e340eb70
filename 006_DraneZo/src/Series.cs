/// <summary>
/// Holds a series' line width, which stays zero until set, and its points. GetEntries returns the
/// live list, so callers add or remove points directly.
/// </summary>
internal sealed class Series
{
    private float lineWidth;
    private System.Collections.Generic.List<SeriesPoint> entries = new System.Collections.Generic.List<SeriesPoint>();

    public Series()
    {
    }

    public System.Collections.Generic.List<SeriesPoint> GetEntries()
    {
        return entries;
    }

    public float GetLineWidth()
    {
        return lineWidth;
    }

    public void SetLineWidth(float value)
    {
        lineWidth = value;
    }
}
