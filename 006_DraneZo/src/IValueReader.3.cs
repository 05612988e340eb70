/// <summary>
/// Reads a char, a LookupKey, an ldj key, a double, an int or a count.
/// </summary>
internal interface IValueReader
{
    char ReadChar();
    LookupKey ReadValue();
    ldj ReadKey();
    double ReadDouble();
    int ReadInt();
    int ReadCount();
}
