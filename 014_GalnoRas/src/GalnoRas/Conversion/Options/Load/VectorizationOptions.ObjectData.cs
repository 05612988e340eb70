using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Vectorization options are responsible for vectorization of raster images.
    /// </summary>
    public partial class VectorizationOptions : ValueObject
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        protected override global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            // As a ValueObject override, this sequence defines equality, so every setting that
            // affects vectorization must be yielded here.
            yield return EnableVectorization;
            yield return Severity;
            yield return ColorsLimit;
            yield return LineWidth;
            yield return ImageSizeLimit;
            yield return BackgroundColor;
        }
    }
}
