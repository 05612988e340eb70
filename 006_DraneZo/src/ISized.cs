/// <summary>
/// Contract for objects that report a float size.
/// </summary>
internal interface ISized
{
    float GetSize();
}
