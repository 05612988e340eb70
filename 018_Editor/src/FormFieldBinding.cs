/*
 * Ties a form field to its field and bookmark start; the constructor hands all setup to
 * Initialize.
 */
using ZenbeMex;
using ZenbeMex.Fields;

internal sealed partial class FormFieldBinding
{
    FormField formField;
    Field field;
    BookmarkStart bookmarkStart;

    internal FormFieldBinding(FormField formField)
    {
        Initialize(formField);
    }
}
