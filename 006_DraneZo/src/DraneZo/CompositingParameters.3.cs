/*
 * An immutable bundle of a blend mode, an image filter type and a mask flag, set once through the
 * constructor and exposed by read-only properties.
 */
namespace DraneZo
{
    public sealed class CompositingParameters
    {
        private readonly BlendMode blendMode;
        private readonly ImageFilterType filterType;
        private readonly bool isMasked;

        public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked)
        {
            this.blendMode = blendMode;
            this.filterType = filterType;
            this.isMasked = isMasked;
        }

        public BlendMode BlendMode => blendMode;

        public ImageFilterType FilterType => filterType;

        public bool IsMasked => isMasked;
    }
}
