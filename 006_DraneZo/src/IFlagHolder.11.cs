/// <summary>
/// Single boolean flag exposed through a getter and setter pair.
/// </summary>
internal interface IFlagHolder
{
    bool GetFlag();
    void SetFlag(bool value);
}
