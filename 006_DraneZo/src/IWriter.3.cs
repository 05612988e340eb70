/// <summary>
/// Writes an int or a string value with a qrg context.
/// </summary>
internal interface IWriter
{
    void Write(int value, qrg context);
    void Write(string value, qrg context);
}
