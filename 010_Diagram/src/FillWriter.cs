/*
 * Writes a fill into the owner's output as a kind byte through iic, followed by kind-specific
 * data. WriteFill emits an extra iic(1) before dispatching on GetSource(), while WriteFillByType
 * dispatches without it. Path gradients and unknown kinds fall back to a solid fill of
 * ArgbColor.Empty. Texture and hatch fills share WritePatternFill, which registers the pattern
 * bytes with the wrapped writer to get a short id.
 */
using System.Drawing.Drawing2D;

internal sealed class FillWriter : DocumentWrapper
{
	public FillWriter(PageWriter2 pageWriter)
		: base(pageWriter)
	{
	}

	public void WriteFill(MarkupNode e)
	{
		GetOwner().iic(1);
		switch (e.GetSource())
		{
		case FillKind.Solid:
			WriteSolidFill((SolidFillShape)e);
			break;
		case FillKind.Texture:
			WriteTextureFill((TextureBrushSettings)e);
			break;
		case FillKind.Hatch:
			WriteHatchFill((HatchBrushInfo)e);
			break;
		case FillKind.LinearGradient:
			WriteGradientFill((GradientBrush)e);
			break;
		case FillKind.PathGradient:
		default:
			WriteSolidFill(new SolidFillShape(ArgbColor.Empty));
			break;
		}
	}

	public void WriteFillByType(MarkupNode e)
	{
		switch (e.GetSource())
		{
		case FillKind.Solid:
			WriteSolidFill((SolidFillShape)e);
			break;
		case FillKind.Texture:
			WriteTextureFill((TextureBrushSettings)e);
			break;
		case FillKind.Hatch:
			WriteHatchFill((HatchBrushInfo)e);
			break;
		case FillKind.LinearGradient:
			WriteGradientFill((GradientBrush)e);
			break;
		case FillKind.PathGradient:
		default:
			WriteSolidFill(new SolidFillShape(ArgbColor.Empty));
			break;
		}
	}

	private void WriteSolidFill(SolidFillShape e)
	{
		GetOwner().iic(0);
		GetOwner().iid(e.GetShape());
	}

	private void WriteGradientFill(GradientBrush e)
	{
		GetOwner().iic(16);
		TransformMatrix matrix = ((e.GetFillSettings() != null) ? e.GetFillSettings().ymm() : new TransformMatrix());
		// Centres the gradient on its rectangle, then scales by size/32768; a width of 65536 gives
		// an x scale of 2.
		matrix.ymf((float)e.jrx().X + (float)(e.jrx().Width / 2f), (float)e.jrx().Y + (float)(e.jrx().Height / 2f), MatrixOrder.Prepend);
		matrix.yme((float)e.jrx().Width / 32768f, (float)e.jrx().Height / 32768f, MatrixOrder.Prepend);
		GetOwner().iic(matrix);
		GradientWriter gradientWriter = new GradientWriter(GetWrapped());
		gradientWriter.WriteGradient(e);
	}

	private void WriteTextureFill(TextureBrushSettings e)
	{
		WritePatternFill(e.GetImageData(), e.GetFillSettings(), e.GetWrapMode());
	}

	private void WriteHatchFill(HatchBrushInfo e)
	{
		byte[] s = HatchPatterns.jsu(e);
		WritePatternFill(s, null, WrapMode.Tile);
	}

	private void WritePatternFill(byte[] s, TransformMatrix xf, WrapMode wm)
	{
		if (xf == null)
		{
			xf = new TransformMatrix();
		}
		short v = GetWrapped().GetGuidId(s);
		// Clamp writes kind 65; every other wrap mode writes 64.
		GetOwner().iic((byte)((wm != WrapMode.Clamp) ? 64 : 65));
		GetOwner().iid(v);
		GetOwner().iic(xf);
	}

	public void WriteNoFill()
	{
		GetOwner().iic(0);
	}
}
