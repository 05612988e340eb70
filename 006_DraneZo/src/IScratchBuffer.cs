/// <summary>
/// Exposes only two operations, Flush and Reset, with no data members.
/// </summary>
internal interface IScratchBuffer
{
    void Flush();
    void Reset();
}
