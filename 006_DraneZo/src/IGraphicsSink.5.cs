/// <summary>
/// Hands out drawing sub-objects for path, stroke, fill, font, image, text, shading and layer, plus
/// an hq Names list. It also gives the current PointF, a CurveTo that takes two floats and a bool,
/// and Close.
/// </summary>
internal interface IGraphicsSink
{
    hq<global::IStringValue> Names();

    global::vhp Path();

    global::zek Stroke();

    global::vei Fill();

    global::idl Font();

    global::ixd Image();

    global::yvh Text();

    global::ewi Shading();

    global::avg Layer();

    global::System.Drawing.PointF CurrentPoint();

    void CurveTo(
        global::System.Single p0,
        global::System.Single p1,
        global::System.Boolean p2);

    void Close();
}
