/// <summary>
/// Simple text style mode.
/// Implements the <see cref="TextStyle5" />
/// </summary>
/// <seealso cref="TextStyle5" />
internal sealed class SimpleMode : TextStyle5
{

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <returns>SimpleMode.</returns>
    public static SimpleMode Create11()
    {
        return new SimpleMode();
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>TextStyle5.</returns>
    public override TextStyle5 Clone()
    {
        // The clone holds no state, so a fresh instance is equivalent to a copy.
        return new SimpleMode();
    }

    /// <summary>
    /// Creates the layout run.
    /// </summary>
    /// <param name="colorSpace">The sink.</param>
    /// <returns>LayoutRun.</returns>
    protected internal override LayoutRun CreateLayoutRun(ValueSink2 colorSpace)
    {
        // The writer gets this style together with the sink, so each run is tied to the style that
        // created it.
        return new ExpressionWriter(colorSpace, this);
    }
}
