/// <summary>
/// Timeout settings extended with a settable minimum and a settable inclusive flag.
/// </summary>
internal interface IRedirectSettings : ITimeoutSettings
{
    int GetMinimum();

    void SetMinimum(int value);

    bool IsInclusive();

    void SetInclusive(bool value);
}
