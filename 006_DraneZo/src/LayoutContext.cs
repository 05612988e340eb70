/// <summary>
/// Holds a layout engine and layout options. The engine is created as a DefaultLayoutEngine on
/// first use. Gradient stops are built by applying the engine to rules and a combiner, using either
/// the options' default offset or a given one.
/// </summary>
internal sealed class LayoutContext
{
    private LayoutEngine layoutEngine;
    private LayoutOptions2 layoutOptions = new LayoutOptions2();

    public LayoutContext()
    {
    }

    /// <summary>
    /// The copy gets a cloned engine but shares the same options object, so a change to the options
    /// shows in both contexts.
    /// </summary>
    public LayoutContext Clone()
    {
        LayoutContext copy = new LayoutContext();
        copy.SetLayoutEngine(GetLayoutEngine().Clone());
        copy.SetLayoutOptions(GetLayoutOptions());
        return copy;
    }

    public GradientStop2 CreateGradientStop(IRuleCollection rules, IMatrixCombiner combiner)
    {
        return new GradientStop2(GetLayoutEngine().Apply(rules, combiner), (float)GetLayoutOptions().GetDefaultOffset());
    }

    public GradientStop2 CreateGradientStop(float offset, IRuleCollection rules, IMatrixCombiner combiner)
    {
        return new GradientStop2(GetLayoutEngine().Apply(rules, combiner), offset);
    }

    public LayoutEngine GetLayoutEngine()
    {
        if (layoutEngine == null)
            layoutEngine = new DefaultLayoutEngine();
        return layoutEngine;
    }

    public void SetLayoutEngine(LayoutEngine engine)
    {
        layoutEngine = engine;
    }

    public LayoutOptions2 GetLayoutOptions()
    {
        return layoutOptions;
    }

    public void SetLayoutOptions(LayoutOptions2 options)
    {
        layoutOptions = options;
    }
}
