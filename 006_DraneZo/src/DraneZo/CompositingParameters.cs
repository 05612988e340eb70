/*
 * Bundles a blend mode, an image filter type and a mask flag, set once in the constructor and
 * readable afterwards only through get-only properties.
 */
namespace DraneZo
{
    public sealed class CompositingParameters
    {
		public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked)
		{
			this.blendMode = blendMode;
			this.filterType = filterType;
			this.isMasked = isMasked;
		}

		public BlendMode BlendMode
		{
			get
			{
				return this.blendMode;
			}
		}

		public ImageFilterType FilterType
		{
			get
			{
				return this.filterType;
			}
		}

		public bool IsMasked
		{
			get
			{
				return this.isMasked;
			}
		}

		/// <summary>
		/// Readonly fields keep each value as the constructor set it, so the values stay the same
		/// wherever an instance is shared.
		/// </summary>
		private readonly BlendMode blendMode;

		private readonly ImageFilterType filterType;

		private readonly bool isMasked;
	}
}
