/// <summary>
/// Disposable shader resource with a settable IMatrix2 transform that produces a
/// System.Drawing.Brush.
/// </summary>
internal interface IBrushTransform : IShaderProvider, ITypedResource, System.IDisposable

{
	IMatrix2 TransformMatrix

	{
		get;

		set;

	}

	System.Drawing.Brush CreateBrush();

}
