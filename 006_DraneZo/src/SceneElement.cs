/*
 * Abstract base for scene elements that holds an angle, location, caption, visibility, tooltip and
 * an optional owning group, while subclasses supply their bounds. The accessors read and write the
 * fields directly, apart from owner tracking and resource release.
 */
using System;
using System.Drawing;

[Serializable]
internal abstract class SceneElement : Element4
{
	private float angle;

	/// <summary>
	/// With the parameterless constructor, location starts at (0,0), the tooltip starts empty and
	/// the caption stays null.
	/// </summary>
	private PointF location = PointF.Empty;

	private string caption;

	private bool visible = true;

	private string tooltip = string.Empty;

	private GroupElement2 owner;

	private bool hasOwner;

	public abstract RectangleF GetBounds();

	protected SceneElement(PointF location, string caption)
	{
		this.location = location;
		this.caption = caption;
	}

	protected SceneElement()
	{
	}

	internal override void ReleaseResources()
	{
		// Release runs only while ctbf is false, and it releases the owner before the base.
		if (!ctbf)
		{
			if (owner != null)
			{
				owner.ReleaseResources();
			}
			base.ReleaseResources();
		}
	}

	public float GetAngle()
	{
		return angle;
	}

	public void SetAngle(float value)
	{
		angle = value;
	}

	public PointF GetLocation()
	{
		return location;
	}

	public void SetLocation(PointF value)
	{
		location = value;
	}

	public string GetCaption()
	{
		return caption;
	}

	internal void SetCaption(string value)
	{
		caption = value;
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	internal bool HasOwner()
	{
		return hasOwner;
	}

	internal void SetHasOwner(bool value)
	{
		hasOwner = value;
	}

	public string GetTooltip()
	{
		return tooltip;
	}

	public void SetTooltip(string value)
	{
		tooltip = value;
	}

	public GroupElement2 GetOwner()
	{
		return owner;
	}

	public void SetOwner(GroupElement2 value)
	{
		owner = value;
		// This keeps hasOwner in step with a non-null owner, though SetHasOwner can still set the
		// flag on its own.
		hasOwner = owner != null;
	}
}
