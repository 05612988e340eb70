using System.Collections.Generic;

using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Options for setting a combobox field.
/// </summary>
public class FormComboBoxFieldSetOptions : FormFieldSetOptions
{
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

    /// <summary>
    /// Shared options are applied first, then the combo box settings. Other field types get only
    /// the shared options and the appearance update.
    /// </summary>
    internal override void ApplyToField(Field field)
    {
        base.ApplyToField(field);
        if (field is ComboBoxField comboBox)
        {
            if (Editable != null)
            {
                comboBox.Editable = Editable.Value;
            }
            if (Options != null)
            {
                // Options are replaced before Selected is applied, so when both are given the
                // index in Selected refers to the replaced list.
                comboBox.ReplaceOptions(Options);
            }
            if (Selected != null)
            {
                comboBox.Selected = Selected.Value;
            }
        }

        field.UpdateAppearanceStates(field);
    }
}
