/// <summary>
/// CanvasGradient
/// </summary>
[Scriptable]
[DomName("CanvasGradient")]
internal sealed class CanvasGradientWrapper : BrushBase4, Chart, IShadingSource
{
	private readonly Chart _gradient;
	public CanvasGradientWrapper(Chart gradient)
	{
		this._gradient = gradient;
	}
	/// <summary>
	/// Passes the stop unchanged to the wrapped gradient; offset and color are not checked here.
	/// </summary>
	public void AddColorStop(double offset, string color)
	{
		this._gradient.AddColorStop(offset, color);
	}
	/// <summary>
	/// Returns null when the wrapped gradient does not implement ITypedObject.
	/// </summary>
	public ITypedObject GetInnerGradient()
	{
		return this._gradient as ITypedObject;
	}
}
