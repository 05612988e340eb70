/// <summary>
/// Two boolean flags, each queried separately and each set from a string value.
/// </summary>
internal interface IFlagPair
{
    bool IsFirstSet();
    bool IsSecondSet();
    void SetFirst(string value);
    void SetSecond(string value);
}
