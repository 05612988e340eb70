/// <summary>
/// Contract that exposes three boolean flags, each with a getter and setter.
/// </summary>
internal interface IFlagSet
{
    bool GetFlag1();
    void SetFlag1(bool value);
    bool GetFlag2();
    void SetFlag2(bool value);
    bool GetFlag3();
    void SetFlag3(bool value);
}
