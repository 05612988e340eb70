/// <summary>
/// Serializes values of any type T to strings, optionally with settings.
/// </summary>
internal interface ISerializer
{
    IValueSource2<T> Create<T>();
    string Serialize<T>(T value);
    string Serialize<T>(T value, cmc settings);
}
