/// <summary>
/// Reads int, double, float and string values.
/// </summary>
internal interface IValueReader
{
    int ReadInt32();
    double ReadDouble();
    float ReadSingle();
    string ReadString();
}
