/// <summary>
/// Adds a generic Convert method, which returns an untyped object, on top of value reading.
/// </summary>
internal interface IStreamConverter : IValueReader, axh
{
    object Convert<T>();
}
