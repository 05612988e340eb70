/// <summary>
/// Factory that builds a shape or shape info from a zwr and a GraphicsStateValue, and builds text
/// listeners from an lko with a string or an object.
/// </summary>
internal interface IShapeFactory2
{
    CodeEntry CreateShape(zwr p0, GraphicsStateValue p1);
    mss CreateShapeInfo(zwr p0, GraphicsStateValue p1);
    IEventListener CreateText(lko p0, string p1);
    IEventListener CreateTextObject(lko p0, object p1);
}
