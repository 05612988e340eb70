/// <summary>
/// Availability query paired with a Refresh method.
/// </summary>
internal interface IStatusProvider
{
    bool IsAvailable();

    void Refresh();
}
