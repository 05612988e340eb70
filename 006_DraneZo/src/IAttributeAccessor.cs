/// <summary>
/// Get and set over an IPathBuilder; SetValue also returns an IPathBuilder.
/// </summary>
internal interface IAttributeAccessor
{
    IPathBuilder GetValue();
    IPathBuilder SetValue(IPathBuilder value);
}
