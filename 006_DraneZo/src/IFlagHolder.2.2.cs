/// <summary>
/// Single boolean flag with a getter and a setter.
/// </summary>
internal interface IFlagHolder {
    bool GetFlag();
    void SetFlag(bool value);
}
