/// <summary>
/// Accepts single dkw marks and xnp ranges.
/// </summary>
internal interface IMarkSink
{
    void AddMark(dkw p0);
    void AddRange(xnp p0);
}
