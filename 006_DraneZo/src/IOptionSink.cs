/// <summary>
/// Sets or removes options identified by string values.
/// </summary>
internal interface IOptionSink
{
    void SetOption(string value);
    void RemoveOption(string value);
}
