/// <summary>
/// Exposes a BoxOptions resource held by the implementer.
/// </summary>
internal interface IResourceHolder
{
    BoxOptions GetResource();
}
