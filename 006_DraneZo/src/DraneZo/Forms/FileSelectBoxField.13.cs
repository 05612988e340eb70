using DraneZo;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a form field that allows to select a file to upload. FileSelectBox is an input box with the
    /// paper-clip button to select the file from the disk.
    /// </summary>
    public sealed class FileSelectBoxField : TextBoxField
    {
        /// <summary>
        /// Internal, so only library code creates it; all behavior is inherited from TextBoxField.
        /// </summary>
        internal FileSelectBoxField(FieldDictionary javaLangObject, Document pdfDocument): base(javaLangObject, pdfDocument)
        {
        }
    }
}
