/*
 * Abstract base that adds a wrap mode and a transform matrix to a MarkupNode of a given FillKind.
 */
using System.Drawing.Drawing2D;

internal abstract class WrappedBrushBase : MarkupNode
{
	private TransformMatrix transform;
	private System.Drawing.Drawing2D.WrapMode wrapMode;
	protected WrappedBrushBase(FillKind e) : base(e)
	{
	}

	protected WrappedBrushBase(System.Drawing.Drawing2D.WrapMode e, FillKind f) : this(f)
	{
		SetWrapMode(e);
	}

	/// <summary>
	/// Creates a new matrix whenever the field is null, including after SetFillSettings(null), so
	/// the result is never null.
	/// </summary>
	public TransformMatrix GetFillSettings()
	{
		if (transform == null)
		{
			transform = new TransformMatrix();
		}
		return transform;
	}

	public void SetFillSettings(TransformMatrix e)
	{
		transform = e;
	}

	public System.Drawing.Drawing2D.WrapMode GetWrapMode()
	{
		return wrapMode;
	}

	public void SetWrapMode(System.Drawing.Drawing2D.WrapMode e)
	{
		wrapMode = e;
	}
}
