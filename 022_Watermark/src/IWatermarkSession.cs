/// <summary>
/// Session contract: ask whether the session is active, read its state object, and close it.
/// </summary>
internal interface IWatermarkSession
{
    bool IsActive();
    object GetState();
    void Close();
}
