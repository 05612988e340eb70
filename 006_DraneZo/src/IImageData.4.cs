/*
 * Script-bindable image data with width, height and a jxf data property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Bindable]
[ComInterfaceKind((VersionLevel)1)]
internal interface IImageData
{
	/// <summary>
	/// Width and height are ulong, so they cannot be negative.
	/// </summary>
	[JsName("width")]
	ulong Width { get; }

	[JsName("height")]
	ulong Height { get; }

	[JsName("data")]
	jxf Data { get; }
}
