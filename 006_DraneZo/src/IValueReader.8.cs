/// <summary>
/// Reads bytes, values, numbers and text from a Context3; named reads take a double default.
/// </summary>
internal interface IValueReader
{
    byte[] ReadBytes(Context3 context);
    object ReadValue(Context3 context);
    Result ReadNumber(Context3 context, string name, double defaultValue);
    string ReadText(Context3 context, string name, double defaultValue);
}
