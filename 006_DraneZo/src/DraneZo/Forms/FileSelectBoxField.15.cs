/*
 * A sealed text box field subtype that adds nothing to its base.
 */
using DraneZo.Xref;

namespace DraneZo.Forms
{
    public sealed class FileSelectBoxField : TextBoxField
    {
        /// <summary>
        /// Internal, so only this assembly can create instances.
        /// </summary>
        internal FileSelectBoxField(cpf fieldObject, Document document) : base(fieldObject, document)
        {
        }
    }
}
