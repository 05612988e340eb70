internal sealed class ContextHolder10 : LayoutNode6
{
    private VisitorBase visitor;

    public ContextHolder10(VisitorBase visitor)
    {
        this.visitor = visitor;
    }

    /// <summary>
    /// Returns the visitor as a ReportElement.
    /// </summary>
    public ReportElement GetContext()
    {
        return visitor;
    }
}
