/// <summary>
/// Visitor with one Visit overload for each of thirty-six element types, Element01 through
/// Element36. The overload is bound at compile time from the argument's static type. No member has
/// a body, so every implementing class must supply all thirty-six methods. Adding an element type
/// therefore means adding an overload here and then changing each implementer.
/// </summary>
internal interface IElementVisitor2
{
    void Visit(Element01 element);
    void Visit(Element02 element);
    void Visit(Element03 element);
    void Visit(Element04 element);
    void Visit(Element05 element);
    void Visit(Element06 element);
    void Visit(Element07 element);
    void Visit(Element08 element);
    void Visit(Element09 element);
    void Visit(Element10 element);
    void Visit(Element11 element);
    void Visit(Element12 element);
    void Visit(Element13 element);
    void Visit(Element14 element);
    void Visit(Element15 element);
    void Visit(Element16 element);
    void Visit(Element17 element);
    void Visit(Element18 element);
    void Visit(Element19 element);
    void Visit(Element20 element);
    void Visit(Element21 element);
    void Visit(Element22 element);
    void Visit(Element23 element);
    void Visit(Element24 element);
    void Visit(Element25 element);
    void Visit(Element26 element);
    void Visit(Element27 element);
    void Visit(Element28 element);
    void Visit(Element29 element);
    void Visit(Element30 element);
    void Visit(Element31 element);
    void Visit(Element32 element);
    void Visit(Element33 element);
    void Visit(Element34 element);
    void Visit(Element35 element);
    void Visit(Element36 element);
}
