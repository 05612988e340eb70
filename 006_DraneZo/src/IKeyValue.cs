/// <summary>
/// Holds a string key and a short value, and both can be set.
/// </summary>
internal interface IKeyValue
{
    string GetKey();
    void SetKey(string value);
    short GetValue();
    void SetValue(short value);
}
