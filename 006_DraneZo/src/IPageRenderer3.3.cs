/// <summary>
/// Disposable, COM-visible graphics context that exposes rendered image bytes, a float bounds
/// rectangle, a color array, and an opacity that can be read and set.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ApiVersion(ApiVersionKind.Level3)]

internal interface IPageRenderer3 : IGraphicsContext4, ITypedResource, System.IDisposable

{
	byte[] GetImageData();

	float GetOpacity();

	void SetOpacity(float opacity);

	System.Drawing.RectangleF GetBounds();

	System.Drawing.Color[] GetColors();

}
