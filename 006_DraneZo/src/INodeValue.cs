/// <summary>
/// A value node with conversions to short, int, float and text, and with Negate, Clone, Invert and
/// Normalize each returning an INodeValue.
/// </summary>
internal interface INodeValue
{
    short GetShort();
    INodeValue Negate();
    INodeValue Clone();
    INodeValue Invert();
    int GetInt();
    float GetFloat();
    string GetText();
    string GetLabel();
    INodeValue Normalize();
    string Describe();
}
