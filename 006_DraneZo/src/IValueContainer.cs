/// <summary>
/// Returns an IGraphicsSink, either with no argument or from a sink passed in.
/// </summary>
[ComponentVersion(AttributeTarget.Secondary)]
internal interface IValueContainer
{
    IGraphicsSink GetValue();
    IGraphicsSink GetValue(IGraphicsSink sink);
}
