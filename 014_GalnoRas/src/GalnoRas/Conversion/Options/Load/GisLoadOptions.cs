using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Load options for GIS formats, including image size.
    /// </summary>
    [Serializable]
    public class GisLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GisLoadOptions"/> class.
        /// </summary>
        public GisLoadOptions()
        {
            // KML is assumed as the source format until the caller sets one.
            Format = GisFileType.Kml;
            // The rendered image defaults to 1000 by 1000 pixels.
            Width = 1000;
            Height = 1000;
        }

        /// <summary>
        /// Gets or sets the GIS file format.
        /// </summary>
        public new GisFileType Format { get => (GisFileType)base.Format; set => base.Format = value; }

        /// <summary>
        /// Gets or sets the width of the image to convert the GIS file to.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height of the image to convert the GIS file to.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Returns components used for equality comparisons.
        /// </summary>
        /// <returns>Sequence of equality components.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Width and Height are yielded, so options differing in image size
            // do not compare equal.
            foreach (var component in base.GetEqualityComponents())
                yield return component;
            yield return Width;
            yield return Height;
        }
    }
}
