/// <summary>
/// Disposable IFillSource with a settable aafj TransformMatrix and a GetNative method that returns
/// object.
/// </summary>
internal interface MatrixTransformer : IFillSource, System.IDisposable
{
	aafj TransformMatrix { get; set; }

	object GetNative();
}
