/*
 * Holds drawing flags, a decorator and a transform for rendering. The public static Default is the
 * usual starting point. WithClipped and WithVisible return a new instance only when the requested
 * value differs, and the new instance comes from the private copy constructor.
 */
#pragma warning disable 1591

internal partial class RenderState
{
	public static readonly RenderState Default = new RenderState();

	private bool outlined;

	private bool filled;

	private bool clipped;

	private bool visible;

	private Decorator decorator;

	private Transform2 transform;

	/// <summary>
	/// Copies only clipped, visible and decorator. Outlined and filled start false and transform
	/// keeps its default value in the copy.
	/// </summary>
	private RenderState(RenderState previousLayoutInformation)
	{
		SetClipped(previousLayoutInformation.GetClipped());
		SetVisible(previousLayoutInformation.GetVisible());
		SetDecorator(previousLayoutInformation.GetDecorator());
	}

	public bool GetOutlined()
	{
		return outlined;
	}

	private void SetOutlined(bool value)
	{
		outlined = value;
	}

	public bool GetFilled()
	{
		return filled;
	}

	private void SetFilled(bool value)
	{
		filled = value;
	}

	public bool GetClipped()
	{
		return clipped;
	}

	public void SetClipped(bool value)
	{
		clipped = value;
	}

	public bool GetVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public Decorator GetDecorator()
	{
		return decorator;
	}

	private void SetDecorator(Decorator value)
	{
		decorator = value;
	}

	/// <summary>
	/// When the value is unchanged, the same instance is returned, so callers can compare
	/// references to detect a change.
	/// </summary>
	public RenderState WithClipped(bool newClipped)
	{
		if (newClipped != GetClipped())
		{
			RenderState renderState = new RenderState(this);
			renderState.SetClipped(newClipped);
			return renderState;
		}
		return this;
	}

	public RenderState WithVisible(bool newVisible)
	{
		if (newVisible != GetVisible())
		{
			RenderState renderState = new RenderState(this);
			renderState.SetVisible(newVisible);
			return renderState;
		}
		return this;
	}

	public Transform2 GetTransform()
	{
		return transform;
	}

	public void SetTransform(Transform2 value)
	{
		transform = value;
	}

	/// <summary>
	/// Derived states can override this to supply their own SegmentOperator bound to the writer.
	/// </summary>
	protected internal virtual SegmentOperator CreateSegmentOperator(ValueWriter writer)
	{
		return new SegmentOperator(writer, this);
	}
}
