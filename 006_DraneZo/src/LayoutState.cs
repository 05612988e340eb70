/// <summary>
/// Carries a metrics box, bounds and an owner. The four metric getters and setters read and write
/// fields of whichever LayoutBox is held at the time, so after SetMetrics they act on the new box.
/// </summary>
internal sealed class LayoutState
{
    public LayoutBuilder2 bounds;

    public ImageItemBase owner;

    public LayoutBox metrics;

    public LayoutState(LayoutState other)
    {
        // The copy gets a new LayoutBox built from the other's, so its metric setters write to
        // that new box. Bounds and owner are taken as the same values.
        metrics = new LayoutBox(other.GetMetrics());
        bounds = other.GetBounds();
        owner = other.GetOwner();
    }

    public LayoutState(LayoutBox metrics, LayoutBuilder2 bounds, ImageItemBase owner)
    {
        // Metrics is stored exactly as passed.
        this.metrics = metrics;
        this.bounds = bounds;
        this.owner = owner;
    }

    public void SetMetricA(int value)
    {
        metrics.gxtt = value;
    }

    public void SetMetricB(int value)
    {
        metrics.gxtu = value;
    }

    public int GetMetricC()
    {
        return metrics.gxtv;
    }

    public int GetMetricD()
    {
        return metrics.gxtw;
    }

    public int GetMetricA()
    {
        return metrics.gxtt;
    }

    public int GetMetricB()
    {
        return metrics.gxtu;
    }

    public void SetMetricC(int value)
    {
        metrics.gxtv = value;
    }

    public ImageItemBase GetOwner()
    {
        return owner;
    }

    public LayoutBuilder2 GetBounds()
    {
        return bounds;
    }

    public LayoutBox GetMetrics()
    {
        return metrics;
    }

    public void SetOwner(ImageItemBase value)
    {
        owner = value;
    }

    public void SetBounds(LayoutBuilder2 value)
    {
        bounds = value;
    }

    public void SetMetrics(LayoutBox value)
    {
        metrics = value;
    }

    public void SetMetricD(int value)
    {
        metrics.gxtw = value;
    }
}
