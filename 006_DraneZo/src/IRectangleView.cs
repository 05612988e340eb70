/// <summary>
/// Read-only rectangle bound to the DOM name DOMRectReadOnly. Each double property is exposed under
/// its lowercase CSS name, so X2 appears to script as x.
/// </summary>
[DomBinding]
[CssName("DOMRectReadOnly")]
internal interface IRectangleView
{
  [CssName("x")]
  double X2 { get; }

  [CssName("y")]
  double Y2 { get; }

  [CssName("width")]
  double Width3 { get; }

  [CssName("height")]
  double Height3 { get; }

  [CssName("left")]
  double Left { get; }

  [CssName("top")]
  double Top { get; }

  [CssName("right")]
  double Right { get; }

  [CssName("bottom")]
  double Bottom { get; }
}
