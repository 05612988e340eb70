/// <summary>
/// Read-only open and closed state queries together with a float ratio.
/// </summary>
internal interface IFlags
{
    bool IsOpen();
    bool IsClosed();
    float Ratio();
}
