/// <summary>
/// Three independent boolean flags, each with its own getter and setter.
/// </summary>
internal interface IFlagSet
{
    bool GetFlagA();

    void SetFlagA(bool value);

    bool GetFlagB();

    void SetFlagB(bool value);

    bool GetFlagC();

    void SetFlagC(bool value);
}
