/// <summary>
/// Writes a value either as a typed T or as an untyped object.
/// </summary>
interface IValueWriter<T>
{
    void Write(T value);
    void Write(object value);
}
