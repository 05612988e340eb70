using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Gml Load options
    /// </summary>
    [Serializable]
    public sealed class GmlLoadOptions : GisLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GmlLoadOptions"/> class.
        /// </summary>
        public GmlLoadOptions()
        {
            // The format is fixed to GML at construction; the Format property here is read-only,
            // so a private setter reaches the base one.
            SetFormat(GisFileType.Gml);
        }

        /// <summary>
        /// Gets the GML file format.
        /// </summary>
        public new GisFileType Format => base.Format;

        /// <summary>
        /// Writes straight to the base property so the read-only Format shadow cannot be bypassed
        /// from outside.
        /// </summary>
        private void SetFormat(GisFileType value)
        {
            base.Format = value;
        }

        /// <summary>
        /// Gets or sets string that specifies the schema lookup.
        /// </summary>
        public string SchemaLocation { get; set; }

        /// <summary>
        /// Gets or sets a boolean value that specifies whether to restore XSD files after the conversion.
        /// </summary>
        public bool RestoreSchema { get; set; }

        /// <summary>
        /// Gets or sets a boolean value that specifies whether the required XSD files to be loaded from the Internet at first.
        /// </summary>
        public bool LoadSchemasFromInternet { get; set; }

        /// <summary>
        /// Returns the components that make up equality comparisons for the current instance.
        /// </summary>
        /// <returns>An enumeration of the components used in equality comparisons.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // SchemaLocation, RestoreSchema and LoadSchemasFromInternet are not yielded, so
            // options differing only in schema handling compare equal.
            foreach (var component in base.GetEqualityComponents())
                yield return component;
        }
    }
}
