/// <summary>
/// Registers qbu handlers keyed either by an integer or by a string.
/// </summary>
internal interface IHandlerRegistry2
{
    void Register(int p0, qbu p1);
    void Register(string p0, qbu p1);
}
