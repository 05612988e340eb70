/// <summary>
/// Declares a visitor with one Accept overload for each of its five node types, and the three text
/// script positions.
/// </summary>
internal interface IVisitor5 {
    void Accept(FirstVisitNode node);
    void Accept(SecondVisitNode node);
    void Accept(ThirdVisitNode node);
    void Accept(FourthVisitNode node);
    void Accept(FifthVisitNode node);
}
internal enum TextScript : int {
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}
