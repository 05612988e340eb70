/// <summary>
/// Disposable resource holder with get/set pairs for an IGraphicsCanvas4 font and a PointF
/// position.
/// </summary>
internal interface ITextElement : gsv, IResourceHolder, IDisposableHandle, System.IDisposable
{IGraphicsCanvas4 GetFont();
	void SetFont(IGraphicsCanvas4 p0);
	System.Drawing.PointF GetPosition();
	void SetPosition(System.Drawing.PointF p0);
}
