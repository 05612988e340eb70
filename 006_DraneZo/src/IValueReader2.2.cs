/// <summary>
/// Reads a value of type T0 by name from a read context, hiding the base interface's ReadValue.
/// </summary>
internal interface IValueReader2<T0> : IValueReaderBase
{
    new T0 ReadValue(
        IReadContext stmdict, string name);
}
