/// <summary>
/// IsInit returns a bool, and InitId accepts a bool value.
/// </summary>
internal interface IFlagHolder2
{
    bool IsInit();

    void InitId(bool value);
}
