/// <summary>
/// Reads a value as an int, a double, a float or a string.
/// </summary>
internal interface IValueReader
{
    int ReadInt();

    double ReadDouble();

    float ReadFloat();

    string ReadString();
}
