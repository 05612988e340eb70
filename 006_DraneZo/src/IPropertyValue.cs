/// <summary>
/// Property value readable as a short, int, float, text, name or label, with Resolve, Dereference,
/// Simplify, Wrap and Unwrap steps that each return another IPropertyValue.
/// </summary>
interface IPropertyValue
{
    short GetShort();
    IPropertyValue Resolve();
    IPropertyValue Dereference();
    IPropertyValue Simplify();
    int GetInt();
    float GetFloat();
    string GetText();
    string GetName();
    IPropertyValue Wrap();
    string GetLabel();
    IPropertyValue Unwrap();
}
