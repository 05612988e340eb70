/*
 * Password-box field built from an existing field dictionary, adding nothing to TextBoxField.
 */
namespace DraneZo.Forms
{
    public sealed class PasswordBoxField : TextBoxField
    {
        internal PasswordBoxField(FieldDictionary container, Document doc) : base(container, doc)
        {
        }
    }
}
