namespace DraneZo
{
    /// <summary>
    /// Represents a compositing result parameters that should be obtained when the specified sequence of layers
    /// (top, middle and bottom ones, respectively) is composited by means of lossless compositing.
    /// </summary>
    public sealed class CompositingParameters
    {
        /// <summary>
        /// Immutable: all three values are fixed by the constructor and exposed read-only, so one
        /// instance can be shared between callers without copying.
        /// </summary>
        private readonly BlendMode mode;
        private readonly ImageFilterType filterType;
        private readonly bool isMasked;

        /// <summary>
        /// Creates an instance of compositing result parameters.
        /// </summary>
        /// <param name="blendMode">A blending mode to be used in this result.</param>
        /// <param name="filterType">A filter type to be used in this result.</param>
        /// <param name="isMasked">
        /// <see langword="true"/> if there should be a mask as the compositing result, otherwise - false.
        /// </param>
        public CompositingParameters(BlendMode blendMode, ImageFilterType filterType, bool isMasked)
        {
            // No validation is done: any enum value, including an undefined one, is stored as
            // given.
            this.mode = blendMode;
            this.filterType = filterType;
            this.isMasked = isMasked;
        }

        /// <summary>
        /// A blending mode to be used in the compositing result.
        /// </summary>
        public BlendMode BlendMode { get { return this.mode; } }

        /// <summary>
        /// A filter type to be used in the compositing result.
        /// </summary>
        public ImageFilterType FilterType { get { return this.filterType; } }

        /// <summary>
        /// <see langword="true"/> if there should be a mask as the compositing result, otherwise - false.
        /// </summary>
        public bool IsMasked { get { return this.isMasked; } }
    }
}
