/// <summary>
/// Named string value tied to a font descriptor target.
/// </summary>
internal interface ITextResource
{
    string GetName();
    string GetValue();
    FontDescriptor GetTarget();
}
