/// <summary>
/// Represents a number that converts to several types and text, and gives negated, absolute,
/// inverted or cloned scalars.
/// </summary>
internal interface IScalar
{
    short ToInt16();
    IScalar Negated();
    IScalar Absolute();
    IScalar Inverted();
    int ToInt32();
    float ToSingle();
    string ToText();
    string Describe();
    IScalar Clone();
    string ToDisplayString();
}
