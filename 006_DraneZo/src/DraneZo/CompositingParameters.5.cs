namespace DraneZo
{
	/// <summary>
	/// Setup parameters for compositing images of elements.
	/// </summary>
	public sealed class CompositingParameters
	{
		/// <summary>
		/// All three fields are readonly and set only by the constructor, so an instance never
		/// changes after creation and its getters need no locking.
		/// </summary>
		private readonly BlendMode blendMode;

		private readonly ImageFilterType filterType;

		private readonly bool isMasked;

		/// <summary>
		/// Gets <see cref="P:DraneZo.CompositingParameters.BlendMode" />.
		/// </summary>
		public BlendMode BlendMode
		{
			get
			{

				return this.blendMode;
			}
		}

		/// <summary>
		/// Gets a <see cref="P:DraneZo.CompositingParameters.FilterType" />.
		/// </summary>
		public ImageFilterType FilterType
		{
			get
			{

				return this.filterType;
			}
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="P:DraneZo.CompositingParameters.IsMasked" />.
		/// </summary>
		public bool IsMasked
		{
			get
			{

				return this.isMasked;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.CompositingParameters" /> class.
		/// Parameters for composite images to current graphics stack.
		/// </summary>
		/// <param name="blendMode"><see cref="T:DraneZo.BlendMode" /> to use for image blending during compositing.</param><param name="filterType"><see cref="T:DraneZo.ImageFilterType" /> to use for image filtering during compositing.</param><param name="isMasked">If true, color data of image will be cleared before rendering.</param>
		public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked)
		{
			// No value is checked; any enum value, including an undefined one cast from an
			// integer, is stored as given.
			this.blendMode = blendMode;
			this.filterType = filterType;
			this.isMasked = isMasked;
		}
	}
}
