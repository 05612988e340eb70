/// <summary>
/// Binds a name to a report element.
/// </summary>
internal sealed class NamedBinding : ModelBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NamedBinding"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="element">The target element.</param>
    public NamedBinding(string name, ReportElement element)
    {
        // The name is kept in one field and only copied to the other when the override below runs.
        eqwd = name;
        target = element;
    }

    /// <summary>
    /// Intentionally empty; this binding takes no action for the given element.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = eqwd;
    }
}
