using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Vectorization;
using GalnoRas.Conversion.InternalContracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options used in raster images loading operation.
    /// </summary>
    [System.Serializable(), ]
    public sealed partial class RasterImageLoadOptions : BaseImageLoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public IEnumerable<object> GetObjectData()
        {
            // The order is fixed so that two instances yielding the same values in the same
            // positions compare as equal.
            yield return Format;
            yield return DefaultFont;
            // The base sequence is yielded as one element rather than flattened, so its values sit
            // nested at this position.
            yield return base.GetObjectData();
            yield return VectorizationOptions;
            yield return CropArea;
            yield return ResetFontFolders;
        }
    }
}
