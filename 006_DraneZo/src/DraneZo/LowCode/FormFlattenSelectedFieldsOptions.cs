using DraneZo;
using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Represents options for flattening selected form fields in a PDF document.
/// </summary>
public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
{
    /// <summary>
    /// Predicate deciding which fields get flattened; a null value throws when flattening starts.
    /// </summary>
    private readonly SelectField selectField;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormFlattenSelectedFieldsOptions" /> class.
    /// </summary>
    /// <param name="selectField">The select field.</param>
    public FormFlattenSelectedFieldsOptions(SelectField selectField)
    {
        this.selectField = selectField;
    }

    /// <summary>
    /// Read by FormFlattener for each field of the document.
    /// </summary>
    internal SelectField GetSelectField()
    {
        return selectField;
    }
}
