/// <summary>
/// COM-visible disposable render session that exposes bitmap styles, scale factors and offsets as
/// three get and set array pairs.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.All)]
internal interface IBitmapDrawable : IRenderSession, IHasType, System.IDisposable { IOutlineStyle[] GetBitmaps(); void SetBitmaps(IOutlineStyle[] bitmaps); float[] GetScaleFactors(); void SetScaleFactors(float[] factors); float[] GetOffsets(); void SetOffsets(float[] offsets); }
