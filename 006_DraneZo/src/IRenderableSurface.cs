/// <summary>
/// COM-visible, disposable surface that combines paint, style and data-reader contracts and adds
/// settable RectangleF bounds and a settable float scale.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface IRenderableSurface : IPaintContext, IStyleContext, IDataReader, System.IDisposable
{
	System.Drawing.RectangleF GetBounds();
	void SetBounds(System.Drawing.RectangleF bounds);
	float GetScale();
	void SetScale(float scale);
}
