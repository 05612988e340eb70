namespace DraneZo.Forms
{
    /// <summary>Represents the file select box field.</summary>
    public sealed class FileSelectBoxField : TextBoxField
    {
        /// <summary>
        /// Internal, so only library code creates these; TextBoxField supplies every behavior.
        /// </summary>
        internal FileSelectBoxField(oli fieldObject, Document document) : base(fieldObject, document)
        {
        }
    }
}
