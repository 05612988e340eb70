/// <summary>
/// Named handler bound to a report element.
/// </summary>
internal sealed class AttachableHandler : ModelBase
{
    /// <summary>
    /// Creates a new instance of class <see cref="AttachableHandler"/>.
    /// </summary>
    /// <param name="name">Handler name.</param>
    /// <param name="element">Target element.</param>
    public AttachableHandler(string name, ReportElement element)
    {
        // Name and target are assigned to base class fields.
        eqwd = name;
        target = element;
    }

    /// <summary>
    /// Left empty, so this notification has no effect.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
