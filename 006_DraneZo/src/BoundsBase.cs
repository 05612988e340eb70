/// <summary>
/// Holds four float edges and an active flag behind virtual getters and setters, so subclasses can
/// override how each is read or written. Edges start at -1 and the flag at false until something
/// sets them. CopyTo writes all five raw fields straight into the target, overwriting its values
/// and going around any overridden setters. Subclasses must supply GetValue and GetDefault.
/// </summary>
internal abstract class BoundsBase
{
	public virtual float Left()
	{
		return this.left;
	}

	public virtual void SetLeft(float value)
	{
		this.left = value;
	}

	public virtual float Top()
	{
		return this.top;
	}

	public virtual void SetTop(float value)
	{
		this.top = value;
	}

	public virtual float Right()
	{
		return this.right;
	}

	public virtual void SetRight(float value)
	{
		this.right = value;
	}

	public virtual float Bottom()
	{
		return this.bottom;
	}

	public virtual void SetBottom(float value)
	{
		this.bottom = value;
	}

	public virtual bool IsActive()
	{
		return this.isActive;
	}

	public virtual void SetActive(bool value)
	{
		this.isActive = value;
	}

	public virtual void CopyTo(BoundsBase leaf)
	{
		leaf.left = this.left;
		leaf.top = this.top;
		leaf.right = this.right;
		leaf.bottom = this.bottom;
		leaf.isActive = this.isActive;
	}

	protected BoundsBase()
	{
	}

	public abstract object GetValue();

	public abstract object GetDefault();

	internal float left = -1f;

	internal float top = -1f;

	internal float right = -1f;

	internal float bottom = -1f;

	internal bool isActive;
}
