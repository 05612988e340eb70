/// <summary>
/// Exposes a root object of type ezi through GetRoot.
/// </summary>
internal interface IHasRoot
{
    ezi GetRoot();
}
