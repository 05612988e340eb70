/*
 * Disposable image metadata source that gives response info, pixel width and height, and
 * horizontal and vertical resolution, with no pixel access.
 */
using System;
using System.Security.Permissions;

[InterfaceVersion((VersionKind)2)]
interface IImageSource : IDisposable
{
	ResponseInfo GetResponseInfo();

	int GetWidth();

	int GetHeight();

	float GetHorizontalResolution();

	float GetVerticalResolution();
}
