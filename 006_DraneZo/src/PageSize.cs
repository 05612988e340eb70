/*
 * Style metrics for a page. Top, right, scales, rotation, skew and opacity all read as zero, with
 * a top-left anchor and no margin set, while bottom and left report the stored height and width.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class PageSize : IStyleMetrics
{
	[SpecialName]
	public MarginSet GetOrigin()
	{
		return null;
	}

	[SpecialName]
	public ValueParser.AnchorPosition GetSize()
	{
		return ValueParser.AnchorPosition.TopLeft;
	}

	[SpecialName]
	public float GetTop()
	{
		return 0f;
	}

	[SpecialName]
	public float GetRight()
	{
		return 0f;
	}

	[SpecialName]
	public float GetBottom()
	{
		return this.size.Height;
	}

	public void SetHeight(float height)
	{
		this.size.Height = height;
	}

	[SpecialName]
	public float GetLeft()
	{
		return this.size.Width;
	}

	public void SetWidth(float width)
	{
		this.size.Width = width;
	}

	[SpecialName]
	public float GetScaleX()
	{
		return 0f;
	}

	[SpecialName]
	public float GetScaleY()
	{
		return 0f;
	}

	[SpecialName]
	public float GetRotation()
	{
		return 0f;
	}

	[SpecialName]
	public float GetSkew()
	{
		return 0f;
	}

	[SpecialName]
	public int GetOpacity()
	{
		return 0;
	}

	public bool GetClipContent()
	{
		return this.clipContent;
	}

	public void SetClipContent(bool value)
	{
		this.clipContent = value;
	}

	public bool GetWrapText()
	{
		return this.wrapText;
	}

	public void SetWrapText(bool value)
	{
		this.wrapText = value;
	}

	internal PageSize(SizeF size)
	{
		this.size = size;
	}

	internal PageSize(PageSize other)
	{
		// Copies the size and both flags, so later changes to either instance do not affect the
		// other.
		this.size = other.size;
		this.SetClipContent(other.GetClipContent());
		this.SetWrapText(other.GetWrapText());
	}

	internal PageSize WithHeight(float height)
	{
		// Changes this instance and returns it rather than a copy, so every holder of the same
		// reference sees the new height.
		this.size = new SizeF(this.size.Width, height);
		return this;
	}

	private SizeF size;

	private bool clipContent;

	private bool wrapText;
}
