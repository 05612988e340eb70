/*
 * Wraps the list of field creation settings that FormEditor adds, in list order, when these
 * options reach its add path.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode;

public sealed class FormEditorAddOptions : FormEditorOptions
{
    private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

    public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
    {
        _fieldsCreateOptions = fieldsCreateOptions;
    }

    internal List<FormFieldCreateOptions> GetFieldCreateOptions()
    {
        return _fieldsCreateOptions;
    }
}
