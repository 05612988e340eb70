/// <summary>
/// Writes a single object value under a given name.
/// </summary>
internal interface IValueWriter
{
    void WriteValue(object value, string name);
}
