/// <summary>
/// Binds an IPathGeometry to an iob target in a single call.
/// </summary>
internal interface IBindable
{
    void Bind(IPathGeometry geometry, iob target);
}
