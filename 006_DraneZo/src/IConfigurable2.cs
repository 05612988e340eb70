/// <summary>
/// Stores a configuration held as a ValuePair and hands it back.
/// </summary>
internal interface IConfigurable2
{
    void Configure(ValuePair value);

    ValuePair GetConfig();
}
