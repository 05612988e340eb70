/// <summary>
/// Visitor with nine Accept overloads, one for each shape type from msw to xrk, so adding a shape
/// type means adding an overload here.
/// </summary>
internal interface IShapeVisitor
{
    void Accept(msw shape);

    void Accept(ypu shape);

    void Accept(mww shape);

    void Accept(ygc shape);

    void Accept(omr shape);

    void Accept(yeg shape);

    void Accept(gsn shape);

    void Accept(zbi shape);

    void Accept(xrk shape);
}
