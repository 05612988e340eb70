/*
 * Interop contract whose single member applies an isp transform.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[NoInterface]
[InteropLevel(InteropLevelKind.Full)]
internal interface ICanvasContext
{
	[XmlInterop("setTransform")]
	void SetTransform(isp transform);
}
