using DraneZo.Forms;
using DraneZo;

namespace DraneZo.LowCode;

/// <summary>
/// Represents options for removing specific fields from a form.
/// </summary>
public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
{
    /// <summary>
    /// Predicate that picks the fields to remove; it is stored as given, null included.
    /// </summary>
    private readonly SelectField selectField;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormRemoveSelectedFieldsOptions" /> class.
    /// </summary>
    /// <param name="selectField">The select field.</param>
    public FormRemoveSelectedFieldsOptions(SelectField selectField)
    {
        this.selectField = selectField;
    }

    /// <summary>
    /// Returns the predicate that was passed to the constructor.
    /// </summary>
    internal SelectField GetSelectField()
    {
        return selectField;
    }
}
