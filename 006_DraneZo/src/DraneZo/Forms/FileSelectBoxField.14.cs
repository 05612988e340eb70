namespace DraneZo.Forms
{
    /// <summary>
    /// The FileSelectBox class represents File select box.
    /// </summary>
    public sealed class FileSelectBoxField : TextBoxField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSelectBoxField"/> class. 
        /// </summary>
        /// <param name="form">Acrobat form <see cref="FieldContext"/> for which FileSelectBoxField is created.</param>
        /// <param name="document">PDF document</param>
        internal FileSelectBoxField(FieldContext form, Document document)
            : base(form, document)
        {
        }
    }
}
