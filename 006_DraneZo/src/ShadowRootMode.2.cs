/// <summary>
/// Script-exposed shadow root mode, bound as lowercase open or closed, whose default value is Open.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("ShadowRootMode")]
[ElementType(ElementKind.Exposed)]
internal enum ShadowRootMode
{
	[BindingName("open")]
	Open = 0,

	[BindingName("closed")]
	Closed = 1,
}
