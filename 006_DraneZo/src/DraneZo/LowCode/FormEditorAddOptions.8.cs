using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Provides options for adding form fields to an existing PDF.
/// </summary>
public sealed class FormEditorAddOptions : FormEditorOptions
{
    private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

    /// <summary>
    /// Initializes an instance of the <see cref="FormEditorAddOptions"/> class with the specified create options.
    /// </summary>
    /// <param name="fieldsCreateOptions">Fields parameters.</param>
    public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
    {
        // The list is stored as given, not copied. Later changes by the caller alter which fields
        // are added.
        _fieldsCreateOptions = fieldsCreateOptions;
    }

    /// <summary>
    /// Gets the field-creation parameters; read-only.
    /// </summary>
    internal List<FormFieldCreateOptions> GetFieldCreateOptions()
    {
        // Returns the stored list itself, including null if null was passed.
        return _fieldsCreateOptions;
    }
}
