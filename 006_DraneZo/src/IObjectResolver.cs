/// <summary>
/// Resolves an arbitrary object to an AnchorValue.
/// </summary>
internal interface IObjectResolver
{
    AnchorValue Resolve(object value);
}
