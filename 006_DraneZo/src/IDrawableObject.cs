/// <summary>
/// Extends a bitmap drawable with a settable drawing context and a PointF origin.
/// </summary>
internal interface IDrawableObject : IBitmapDrawable, IRenderSession, IHasType, System.IDisposable { IDrawingContext2 GetDrawable(); void SetDrawable(IDrawingContext2 drawable); System.Drawing.PointF GetOrigin(); void SetOrigin(System.Drawing.PointF origin); }
