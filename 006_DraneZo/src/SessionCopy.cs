internal sealed partial class SessionCopy : MarkerRenderer<SVGLineElement>
{
    /// <summary>
    /// Builds a new SessionCopy from this instance's element and context and returns it as a
    /// FilterNode.
    /// </summary>
    public override FilterNode CreateCopy()
    {
        var element = GetElement();
        var context = GetContext();
        var clone = new SessionCopy(element, context);

        return clone;
    }
}
