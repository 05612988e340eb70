using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using CoreColor = GalnoRas.Conversion.Options.Convert.CoreColor;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents specific options for loading Cad documents.
    /// </summary>
    [Serializable]
    public sealed partial class CadLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets cad format
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public CadLoadFormat Format { get; set; }

        /// <summary>
        /// Get or sets the image output width. The default value is 100.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Width { get; set; }

        /// <summary>
        /// Get or sets the image output height. The default value is 100.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public int? Height { get; set; }

        /// <summary>
        /// Gets or sets Layout Names. The layout name(s) used to create drawings.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public string[] LayoutNames { get; set; }

        /// <summary>
        /// Gets or sets the DrawType to convert supported file formats to images.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public DrawType DrawType { get; set; }

        /// <summary>
        /// Gets or sets the CoreColor.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public CoreColor BackgroundColor { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Base is not called, so only these six settings identify CAD load options.
            yield return Format;
            yield return Width;
            yield return Height;
            // LayoutNames is an array that is yielded as one object. Whether two arrays with the
            // same names compare equal depends on how ValueObject compares elements.
            yield return LayoutNames;
            yield return DrawType;
            // BackgroundColor is compared through CoreColor's own equality.
            yield return BackgroundColor;
        }
    }
}
