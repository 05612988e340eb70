using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Describes load options for Data(Json) documents
    /// </summary>
    [System.Serializable]
    public partial class DataLoadOptions : LoadOptions
    {
        /// <summary>
        /// Returns new instance of <see cref="DataLoadOptions"/> class.
        /// </summary>
        public DataLoadOptions()
        {
            // New options default to Json. Xml needs XmlLoadOptions, which DataFileType.Xml
            // creates.
            Format = DataFileType.Json;
        }

        /// <summary>
        /// Gets or sets file format
        /// </summary>
        public new DataFileType Format
        {
            // The cast throws InvalidCastException if base.Format was set, through a base
            // reference, to a type other than DataFileType.
            get => (DataFileType) base.Format;
            set => base.Format = value;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
        }
    }
}
