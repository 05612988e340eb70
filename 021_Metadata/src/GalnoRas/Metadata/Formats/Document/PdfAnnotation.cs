using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents object that describes PDF annotation.
    /// </summary>
    public class PdfAnnotation : CustomPackage
    {
        /// <summary>
        /// Gets the text content of the annotation.
        /// </summary>
        public string Text
        {
            get { return GetValue(StringTable.GetTagName(-510286432)).ToClass<string>(); }
        }

        /// <summary>
        /// Setters are internal, so callers outside this assembly see the annotation as read-only.
        /// </summary>
        internal void SetText(string text)
        {
            SetValue(StringTable.GetTagName(-510286432), (object)text);
        }

        /// <summary>
        /// Gets the annotation name.
        /// </summary>
        public string Name
        {
            get { return GetValue(StringTable.GetTagName(-510286405)).ToClass<string>(); }
        }

        internal void SetName(string name)
        {
            SetValue(StringTable.GetTagName(-510286405), (object)name);
        }

        /// <summary>
        /// Gets the document's page number containing annotation.
        /// </summary>
        public int PageNumber
        {
            // The fallback handed to ToStruct is 0, which is what an unset page number reads as.
            get { return GetValue(StringTable.GetTagName(-510286450)).ToStruct(default(int)); }
        }

        /// <summary>
        /// The value is stored as a boxed int so the getter's ToStruct on int reads it back
        /// unchanged.
        /// </summary>
        internal void SetPageNumber(int pageNumber)
        {
            SetValue(StringTable.GetTagName(-510286450), (object)pageNumber);
        }
    }
}
