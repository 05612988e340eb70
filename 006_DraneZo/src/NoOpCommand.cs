/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed class NoOpCommand : ModelBase
{
    public NoOpCommand(string value, ReportElement element)
    {
        this.text = value;
        this.target = element;
    }

    /// <summary>
    /// Both overrides do nothing; the command only keeps the text and element passed to its
    /// constructor.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement rootElement)
    {
    }

    public override void Complete()
    {
    }
}
