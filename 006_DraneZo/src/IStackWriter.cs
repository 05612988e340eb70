/// <summary>
/// Pushes numbers, values and flags, and exposes a kiu machine state.
/// </summary>
internal interface IStackWriter
{
    void PushNumber(double value);

    void PushValue(double value);

    void PushFlag(bool flag);

    kiu GetMachineState();
}
