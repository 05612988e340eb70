/// <summary>
/// Named byte-array holder with emptiness and validity checks, name lookup by index, and
/// application to a graphics context.
/// </summary>
internal interface IValueHolder3
{
    bool IsEmpty();
    bool IsValid();
    string GetName();
    byte[] GetBytes();
    void SetBytes(byte[] value);
    int IndexOf(string name);
    void Apply(IGraphicsContext2 context);
    string ToString();
}
