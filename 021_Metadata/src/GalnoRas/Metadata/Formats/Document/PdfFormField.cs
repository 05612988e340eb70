using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents object that describes PDF form field.
    /// </summary>
    public class PdfFormField : CustomPackage
    {
        /// <summary>
        /// Gets the form field name.
        /// </summary>
        public string Name
        {
            get { return GetValue(StringTable.GetTagName(-510286587)).ToClass<string>(); }
        }

        internal void SetName(string name)
        {
            SetValue(StringTable.GetTagName(-510286587), (object)name);
        }

        /// <summary>
        /// Gets the form field value.
        /// </summary>
        public string Value
        {
            // The field value is stored and returned as a string.
            get { return GetValue(StringTable.GetTagName(-510286571)).ToClass<string>(); }
        }

        /// <summary>
        /// This one-argument overload forwards to the two-argument base SetValue, so the call
        /// inside does not recurse into itself.
        /// </summary>
        internal void SetValue(string value)
        {
            SetValue(StringTable.GetTagName(-510286571), (object)value);
        }
    }
}
