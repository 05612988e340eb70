/// <summary>
/// Holds a path engine and a ScaledCoordinate and builds LineStyle3 objects from them; the engine
/// is created as a SolidColorPaint on the first GetEngine call. Build passes the engine's transform
/// of source and chain, plus either the options value cast to float or the explicit number. Copy
/// duplicates the engine but shares the same options object between both copies.
/// </summary>
internal sealed class Layout2
{
    private IPathSegments engine;

    private ScaledCoordinate options = new ScaledCoordinate();

    public Layout2()
    {
    }

    public Layout2 Copy()
    {
        Layout2 copy = new Layout2();
        copy.SetEngine(GetEngine().Duplicate());
        copy.SetOptions(GetOptions());
        return copy;
    }

    public LineStyle3 Build(DataSource source, IChainable2 chain)
    {
        return new LineStyle3(GetEngine().Transform(source, chain), (float)GetOptions().GetValue());
    }

    public LineStyle3 Build(float number, DataSource source, IChainable2 chain)
    {
        return new LineStyle3(GetEngine().Transform(source, chain), number);
    }

    public IPathSegments GetEngine()
    {
        if (engine == null)
        {
            engine = new SolidColorPaint();
        }
        return engine;
    }

    public void SetEngine(IPathSegments value)
    {
        engine = value;
    }

    public ScaledCoordinate GetOptions()
    {
        return options;
    }

    public void SetOptions(ScaledCoordinate value)
    {
        options = value;
    }
}
