using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Specifies image formats (PNG, JPEG etc.). 
    /// </summary>
    [Serializable]
    public sealed partial class RasterImageLoadOptions : BaseImageLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // No base-class settings are yielded; the vectorization state is taken from
            // IsVectorEnabled as well as from the options object.
            yield return this.Format;
            yield return this.DefaultFont;
            // The result of IsVectorEnabled is compared, not the method, so two sets differ when
            // one has vectorization on and the other off.
            yield return this.IsVectorEnabled();
            yield return this.VectorizationOptions;
            yield return this.CropArea;
            yield return this.ResetFontFolders;
        }
    }
}
