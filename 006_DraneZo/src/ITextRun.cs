/// <summary>
/// IDisconnect extension with get/set pairs for a platform type string and an ITempMode event.
/// </summary>
internal interface ITextRun : IDisconnect
{
    string GetPlatformType();

    void SetPlatformType(string value);

    ITempMode GetEvent();

    void SetEvent(ITempMode value);
}
