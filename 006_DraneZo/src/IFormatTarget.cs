/// <summary>
/// Accepts a value to format, with overloads for three distinct value types.
/// </summary>
internal interface IFormatTarget
{
    void Format(dgh value);
    void Format(vkx value);
    void Format(pzz value);
}
