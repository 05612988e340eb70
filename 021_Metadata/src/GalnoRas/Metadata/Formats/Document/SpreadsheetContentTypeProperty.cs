using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the content type properties for the spreadsheet file formats.
    /// </summary>
    public sealed class SpreadsheetContentTypeProperty : MetadataProperty
    {
        /// <summary>
        /// This is only a label. Nothing here converts the value according to it.
        /// </summary>
        private string _spreadsheetPropertyType;

        /// <summary>
        /// The value is always kept as a string. The type is optional and stays null when omitted.
        /// </summary>
        internal SpreadsheetContentTypeProperty(string name, string value, string type = null) :
            base(name, new PropertyValue(value))
        {
            _spreadsheetPropertyType = type;
        }

        /// <summary>
        /// Gets the spreadsheet property type.
        /// </summary>
        public string SpreadsheetPropertyType => _spreadsheetPropertyType;

        /// <summary>
        /// Gets the spreadsheet property value.
        /// </summary>
        public string SpreadsheetPropertyValue => Value.ToClass<string>();
    }
}
