/// <summary>
/// String name paired with a 16-bit short value, each readable and writable.
/// </summary>
internal interface INamedShortValue
{
    string GetName();

    void SetName(string name);

    short GetShortValue();

    void SetShortValue(short value);
}
