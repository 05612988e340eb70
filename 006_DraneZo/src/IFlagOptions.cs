/// <summary>
/// Holds three independent boolean flags, each with its own getter and setter.
/// </summary>
internal interface IFlagOptions
{
    bool GetFirstFlag();
    void SetFirstFlag(bool p0 );
    bool GetSecondFlag();
    void SetSecondFlag(bool p0 );
    bool GetThirdFlag();
    void SetThirdFlag(bool p0 );
}
