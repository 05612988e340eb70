using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Defines information about bitmap.
    /// </summary>
    public class BitmapInfo : ValueObject
    {
        /// <summary>
        /// Bitmap pixels format
        /// </summary>
        public object Format { get; set; }

        /// <summary>
        /// Bitmap height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Bitmap width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Bitmap pixels in byte array
        /// </summary>
        public byte[] PixelBytes { get; set; }

        /// <summary>
        /// Equality is built from these four values in this order; a new property affects equality
        /// only if it is also yielded here.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return Height;
            yield return Width;
            // The pixel array is yielded as one component, so how two arrays compare depends on
            // the base class.
            yield return PixelBytes;
        }
    }
}
