internal abstract partial class ScalableShape2 : ChildGroup
{
    private int position;
    private int extent;
    private ScalableShape2.ScaleParameters scaleParameters;
    private int spacing;
    public ScalableShape2(int a, int b, int c)
    {
        scaleParameters = new ScalableShape2.ScaleParameters(a, b, c);
    }

    public int GetPosition() { return position; }

    public void SetPosition(int value) { position = value; }

    public int GetExtent() { return extent; }

    public void SetExtent(int value) { extent = value; }

    public void SetPivot(int value) { scaleParameters.Pivot = value; }

    /// <summary>
    /// Rescales position about the pivot, scales extent and Current by factor, and adds the change
    /// in Current to Width; it always returns false.
    /// </summary>
    public override bool ApplyScale(double factor, int w, int h)
    {
        if (scaleParameters != null)
        {
            double scale = 1.0;

            // A negative factor adds an aspect correction chosen by the sign of position:
            // Width/Height times h/w when position is negative, else Height/Width times w/h. For
            // example, parameters 200 by 100 with w equal to h and position -5 give scale 2.
            if (factor < 0)
            {
                if (position < 0)
                    scale = (double)scaleParameters.Width / scaleParameters.Height * ((double)h / w);
                else
                    scale = (double)scaleParameters.Height / scaleParameters.Width * ((double)w / h);
            }

            // Example: position 30, pivot 10, factor 2 and scale 1 give 20*2+10 = 50; each int
            // cast truncates toward zero.
            position = (int)((position - scaleParameters.Pivot) * factor * scale) + scaleParameters.Pivot;
            extent = (int)(extent * factor);

            int oldValue = scaleParameters.Current;
            scaleParameters.Current = (int)(scaleParameters.Current * scale * factor);
            Width += scaleParameters.Current - oldValue;
        }

        return false;
    }

    public int GetSpacing() { return spacing; }

    public void SetSpacing(int value) { spacing = value; }

    internal override int GetLevelValue()
    {
        return GetLevel();
    }

    internal override int GetEffectiveLevel()
    {
        return GetHeight();
    }

    protected sealed partial class ScaleParameters : CounterNode.Counter2
    {
        internal int Pivot;
    }
}
