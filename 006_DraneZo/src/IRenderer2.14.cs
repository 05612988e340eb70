/// <summary>
/// A single Render call that takes a bhn, a wgi array, an IGraphicsContext2 and a
/// CancellationToken.
/// </summary>
internal interface IRenderer2
{
    void Render(
        global::bhn p0,
        global::wgi[] p1,
        global::IGraphicsContext2 p2,
        global::System.Threading.CancellationToken p3);
}
