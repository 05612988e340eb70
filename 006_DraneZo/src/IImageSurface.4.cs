/// <summary>
/// Disposable render surface that gives raw image bytes, a settable opacity, float bounds and a
/// color palette.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IImageSurface : IRenderSession, IResourceType, System.IDisposable
{
	byte[] GetImageData();

	float GetOpacity();

	void SetOpacity(float opacity);

	System.Drawing.RectangleF GetBounds();

	System.Drawing.Color[] GetPalette();
}
