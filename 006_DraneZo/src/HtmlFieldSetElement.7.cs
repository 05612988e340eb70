/// <summary>
/// COM-visible element type exposed to script as HTMLFieldSetElement, holding one private state
/// field.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[CssNameAttribute("HTMLFieldSetElement")]
[JsAccessAttribute(JsExposureKind.IE8)]
internal sealed class HtmlFieldSetElement : ElementBase
{
    private vvx state;
}
