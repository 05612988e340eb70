/*
 * Turns a paint source into a fill a renderer can use. A colour becomes a SolidFillBrush with the
 * given opacity, and an image resource becomes a PNG ImageFill2 placed by the resource's
 * transform. With the page-context constructor only, a PathEvaluator is evaluated into an
 * ITransaction kept as effect, leaving image null. Produce returns the fill, and SetImage can
 * replace it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ImagePaint : IOperationScope, System.IDisposable, IProducer<ScaledSource>
{
	private IByteCursor source;

	private ScaledSource image;

	private ITransaction effect;

	/// <summary>
	/// Opacity is applied only to colour sources; any unhandled source type throws
	/// NotSupportedException.
	/// </summary>
	public ImagePaint(IByteCursor source, double opacity)
	{
		this.source = source;
		if (source is ColorValue5)
		{
			image = new SolidFillBrush(GraphicsConverter.ToColor(source, opacity));
			return;
		}
		if (source is ImageResource resource)
		{
			image = CreateImageFill(source, resource.Produce());
			return;
		}
		throw new System.NotSupportedException();
	}

	public ImagePaint(IByteCursor source, double opacity, IPageContext2 context)
	{
		this.source = source;
		if (source is ColorValue5)
		{
			image = new SolidFillBrush(GraphicsConverter.ToColor(source, opacity));
			return;
		}
		if (source is ImageResource resource)
		{
			image = CreateImageFill(source, resource.Produce());
			return;
		}
		if (source is PathEvaluator evaluator)
		{
			effect = evaluator.Evaluate(context, opacity, true, null);
			return;
		}
		throw new System.NotSupportedException();
	}

	internal ITransaction GetEffect()
	{
		return effect;
	}

	/// <summary>
	/// The wrap mode is set to Clamp only for owned resources.
	/// </summary>
	private ScaledSource CreateImageFill(IByteCursor source, Image picture)
	{
		ImageFill2 fill = new ImageFill2(picture);
		fill.SetImageFormat(ImageFormat.Png);
		if (source != null)
		{
			ImageResource resource = source as ImageResource;
			fill.SetTransform(MatrixAdapter.FromMatrix((resource.GetRenderOptions() as TransformMatrix5).Produce()));
			if (resource.IsOwned())
			{
				fill.SetWrapMode(WrapMode.Clamp);
			}
		}
		return fill;
	}

	public ScaledSource Produce()
	{
		return image;
	}

	public void SetImage(ScaledSource value)
	{
		image = value;
	}

	public IByteCursor Source()
	{
		return source;
	}

	public void Dispose()
	{
	}
}
