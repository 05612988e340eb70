/// <summary>
/// Block builder where Begin returns an IMatrix2 and Open, Discard, Commit and Apply act on the
/// block; the interface does not enforce an order for these calls.
/// </summary>
internal interface IBlockBuilder
{
    IMatrix2 Begin(IRenderContext2 p0, IStreamContext p1, kkl p2, bool p3);
    void Open();
    void Discard();
    void Commit();
    void Apply(IMatrix2 p0);
}
