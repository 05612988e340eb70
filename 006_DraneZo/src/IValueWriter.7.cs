/// <summary>
/// Accepts string values one call at a time and returns nothing.
/// </summary>
internal interface IValueWriter
{
    void Write(string value);
}
