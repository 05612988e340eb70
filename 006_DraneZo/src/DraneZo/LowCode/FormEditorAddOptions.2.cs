using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// The options for adding new form fields.
/// </summary>
public sealed class FormEditorAddOptions : FormEditorOptions
{
    private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormEditorAddOptions"/> class.
    /// </summary>
    /// <param name="fieldsCreateOptions">The form fields create options.</param>
    public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
    {
        // The list is kept by reference, so changes the caller makes before processing are seen by
        // the editor.
        _fieldsCreateOptions = fieldsCreateOptions;
    }

    internal List<FormFieldCreateOptions> GetFieldCreateOptions()
    {
        return _fieldsCreateOptions;
    }
}
