/// <summary>
/// Accepts color matchers through Register and answers fill, stroke and general color queries for
/// DOM elements. It also supplies a color space and a default color.
/// </summary>
internal interface IColorResolver2
{
    void Register(IColorMatcher matcher);
    mem GetFillColor(DomElement element);
    mem GetStrokeColor(DomElement element);
    NodeRef.dia GetColorSpace();
    ITargetHolder GetDefaultColor();
    ITargetHolder GetColorOf(DomElement element);
}
