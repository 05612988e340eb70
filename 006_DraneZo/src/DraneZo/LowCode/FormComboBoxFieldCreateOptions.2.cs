using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Options for creating a combobox field.
/// </summary>
public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FormComboBoxFieldCreateOptions"/> class.
    /// </summary>
    /// <param name="pageNum">The page number the form field is located on.</param>
    /// <param name="rect">The rectangle of the form field.</param>
    public FormComboBoxFieldCreateOptions(int pageNum, Rectangle rect)
        : base(pageNum, rect)
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether the combo box is editable.
    /// </summary>
    public bool? Editable { get; set; }

    /// <summary>
    /// Gets or sets the options.
    /// </summary>
    public List<string> Options { get; set; }

    /// <summary>
    /// Gets or sets the selected option index.
    /// </summary>
    public int? Selected { get; set; }
}
