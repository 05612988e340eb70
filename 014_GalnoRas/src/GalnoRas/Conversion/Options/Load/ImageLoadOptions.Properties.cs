using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines image format which document will be loaded from. The image may be vectorized in advance.
    /// See also <see cref="T:BaseImageLoadOptions.VectorizationOptions" /> property to learn how
    /// this could be achieved.
    /// </summary>
    [Serializable]
    public sealed partial class ImageLoadOptions : BaseImageLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // This set yields no base-class settings, so inherited vectorization settings do not
            // take part in its equality.
            yield return this.Format;
            yield return this.DefaultFont;
            // ResetFontFolders is last; append new settings after it to keep the order.
            yield return this.ResetFontFolders;
        }
    }
}
