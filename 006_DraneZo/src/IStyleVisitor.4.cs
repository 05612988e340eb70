/// <summary>
/// Visitor with nine Accept overloads, and the compile-time type of the argument picks which
/// overload runs.
/// </summary>
internal interface IStyleVisitor
{
    void Accept(udl element);
    void Accept(utq element);
    void Accept(anf element);
    void Accept(aawk element);
    void Accept(gst element);
    void Accept(nuf element);
    void Accept(kmd element);
    void Accept(ajh element);
    void Accept(rny element);
}
