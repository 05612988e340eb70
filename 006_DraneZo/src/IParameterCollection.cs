/// <summary>
/// Collection of IItemCollection2 parameters, reached by position or by string name, with a
/// read-only switch.
/// </summary>
internal interface IParameterCollection
{
    void SetReadOnly(bool p0);
    int GetCount();
    IItemCollection2 this[int p0] { get; }
    IItemCollection2 GetParameter(string p0);
}
