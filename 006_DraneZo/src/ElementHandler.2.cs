/// <summary>
/// COM-visible delegate that receives a list of ElementItem values and a HandlerContext, returning
/// nothing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ApiVersion(ApiVersionKind.Level3)]

internal delegate void ElementHandler(System.Collections.Generic.IList<ElementItem> items, HandlerContext context);
