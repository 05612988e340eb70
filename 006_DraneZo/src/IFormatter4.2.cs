/// <summary>
/// Generic formatting of a value to a string, optionally with ips options, plus creation of a typed
/// result provider.
/// </summary>
internal interface IFormatter4
{
    IResultProvider<T> CreateFactory<T>();
    string Format<T>(T value);
    string Format<T>(T value, ips options);
}
