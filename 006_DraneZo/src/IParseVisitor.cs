/// <summary>
/// Visitor with Accept overloads for two node types, syx and oqh.
/// </summary>
internal interface IParseVisitor
{
    void Accept(syx node);
    void Accept(oqh node);
}
