using System.Drawing;
using System.Runtime.CompilerServices;

/// <summary>
/// Wraps a NativeBrush and forwards color, transform and inner-brush access to it.
/// </summary>
internal sealed class BrushAdapter : BrushProvider
{
	private NativeBrush nativeBrush;

	internal BrushAdapter(NativeBrush brush)
	{
		nativeBrush = brush;
	}

	public BrushAdapter(BrushProvider provider)
	{
		nativeBrush = new NativeBrush(provider.CreateBrush());
	}

	[SpecialName]
	internal override Brush CreateBrush()
	{
		// Returns the wrapped instance itself, so later SetColor or SetTransform calls show in it,
		// and Dispose releases this same brush.
		Brush brush = nativeBrush;
		return brush;
	}

	public ColorValue GetColor()
	{
		ColorValue result = ColorMapper.FromNative(nativeBrush.GetColor());
		return result;
	}

	public void SetColor(ColorValue color)
	{
		nativeBrush.SetColor(ColorMapper.ToNative(color));
	}

	public BrushProvider GetInnerBrush()
	{
		BrushProvider result = BrushProviderFactory.FromNative(nativeBrush.GetInnerBrush());
		return result;
	}

	public TransformMatrix GetTransform()
	{
		TransformMatrix result = new TransformMatrix(nativeBrush.GetTransform());
		return result;
	}

	public void SetTransform(TransformMatrix matrix)
	{
		nativeBrush.SetTransform(matrix.ToNative());
	}

	public override object Clone()
	{
		// The clone wraps nativeBrush.Clone() instead of sharing the original wrapped brush.
		object result = new BrushAdapter((NativeBrush)(object)nativeBrush.Clone());
		return result;
	}

	public override void Dispose()
	{
		nativeBrush.Release();
	}
}
