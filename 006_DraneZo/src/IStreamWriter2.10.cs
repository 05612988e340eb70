/// <summary>
/// Refreshable writer that writes to a Stream and can be attached to a ResourceRepository.
/// </summary>
internal interface IStreamWriter2 : IRefreshable
{
    void WriteTo(System.IO.Stream p0);
    void Attach(ResourceRepository p0);
}
