using System.Drawing.Drawing2D;

internal abstract partial class GradientWrapper : BrushBase3
{
	private TransformMatrix2 handler;
	private WrapMode wrapMode;

	/// <summary>
	/// Created on first access; after SetHandler(null), the next call creates a fresh one.
	/// </summary>
	public TransformMatrix2 Handler()
	{
		if (handler == null)
		{
			handler = new TransformMatrix2();
		}
		return handler;
	}

	public void SetHandler(TransformMatrix2 value)
	{
		handler = value;
	}

	public WrapMode WrapMode()
	{
		return wrapMode;
	}

	public void SetWrapMode(WrapMode value)
	{
		wrapMode = value;
	}

	protected GradientWrapper(WrapMode mode, BrushType brushType)
		: this(brushType)
	{
		SetWrapMode(mode);
	}
}
