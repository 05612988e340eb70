/// <summary>
/// Visitor with one Accept overload for each of nine DispatchTarget types. The overload is chosen
/// at compile time from the argument's static type.
/// </summary>
internal interface IDispatchVisitor
{
    void Accept(DispatchTarget1 target);
    void Accept(DispatchTarget2 target);
    void Accept(DispatchTarget3 target);
    void Accept(DispatchTarget4 target);
    void Accept(DispatchTarget5 target);
    void Accept(DispatchTarget6 target);
    void Accept(DispatchTarget7 target);
    void Accept(DispatchTarget8 target);
    void Accept(DispatchTarget9 target);
}
