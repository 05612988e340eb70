namespace DraneZo.Forms
{
    /// <summary>
    /// Represents an interactive control on a PDF form that enables the file uploading
    /// </summary>
    public sealed class FileSelectBoxField: TextBoxField
    {
		/// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FileSelectBoxField"/>.
        /// </summary>
        internal FileSelectBoxField(FieldAnnotation obj,Document doc):base(obj, doc)
        {
        }
    }
}
