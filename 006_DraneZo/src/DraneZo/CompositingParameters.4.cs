namespace DraneZo;

/// <summary>
/// Represents the parameters used for compositing images.
/// </summary>
public sealed class CompositingParameters
{
	/// <summary>
	/// Fields are readonly and there are no setters, so an instance cannot change after
	/// construction and can be shared between images.
	/// </summary>
	private readonly BlendMode blendMode;

	private readonly ImageFilterType filterType;

	private readonly bool isMasked;

	/// <summary>
	/// Instantiate the CompositingParameters from blend mode, filter type and mask embed.
	/// </summary>
	/// <param name="blendMode">See <see cref="P:DraneZo.CompositingParameters.BlendMode" />.</param>
	/// <param name="filterType">See <see cref="P:DraneZo.CompositingParameters.FilterType" />.</param>
	/// <param name="isMasked">See <see cref="P:DraneZo.CompositingParameters.IsMasked" />.</param>
	public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked)
	{
		// Nothing is validated: any enum value, including an undefined one cast from an integer,
		// is stored as given.
		this.blendMode = blendMode;
		this.filterType = filterType;
		this.isMasked = isMasked;
	}

	/// <summary>
	/// It specifies an image compositing (in the graphic state) that will affect all subsequent Image or SVG objects.
	/// </summary>
	/// <value>The blend mode of <see cref="T:DraneZo.BlendMode" />.</value>
	public BlendMode BlendMode
	{
		get
		{
			CompositingParameters compositingParameters = this;
			return compositingParameters.blendMode;
		}
	}

	/// <summary>
	/// See <see cref="T:DraneZo.ImageFilterType" />.
	/// </summary>
	public ImageFilterType FilterType
	{
		get
		{
			CompositingParameters compositingParameters = this;
			return compositingParameters.filterType;
		}
	}

	/// <summary>
	/// <see langword="true" /> if this instance is masked; <see langword="false" /> otherwise.
	/// </summary>
	public bool IsMasked
	{
		get
		{
			CompositingParameters compositingParameters = this;
			return compositingParameters.isMasked;
		}
	}
}
