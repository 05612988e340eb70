/// <summary>
/// Binds a Link3 through an INodeWriter and returns nothing.
/// </summary>
internal interface IBinder
{
    void Bind(Link3 p0, INodeWriter p1);
}
