/*
 * Holds an immutable set of compositing settings, a blend mode, an image filter type and a mask
 * flag, fixed at construction and exposed only through read-only properties.
 */
namespace DraneZo
{
    public sealed class CompositingParameters
    {
        private readonly BlendMode blendMode;
        private readonly ImageFilterType filterType;
        private readonly bool masked;

        public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked)
        {
            this.blendMode = blendMode;
            this.filterType = filterType;
            this.masked = isMasked;
        }

        public BlendMode BlendMode => this.blendMode;

        public ImageFilterType FilterType => this.filterType;

        public bool IsMasked => this.masked;
    }
}
