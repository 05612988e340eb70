/// <summary>
/// Builds a form field from creation options and adds it to the document's form. CreateField picks
/// a builder by the runtime type of the options: text box, combo box or check box. Any other type
/// returns with nothing created. Each builder makes the field on the page from GetPageNumber at the
/// options' rectangle, runs ApplyTo, copies only the nullable settings that have values, then adds
/// the field to the form for that page. Combo box choices are added in list order. Selected is set
/// only if a list exists and the index is at most its count, so with three choices 3 is kept and 4
/// is ignored.
/// </summary>
internal sealed class FormFieldFactory
{
    internal static void CreateField(DraneZo.Document document, DraneZo.LowCode.FormFieldCreateOptions options)
    {
        DraneZo.LowCode.FormTextBoxFieldCreateOptions textBoxOptions = options as
            DraneZo.LowCode.FormTextBoxFieldCreateOptions;
        if (textBoxOptions != null)
        {
            CreateTextBox(document, textBoxOptions);
            return;
        }

        DraneZo.LowCode.FormComboBoxFieldCreateOptions comboBoxOptions = options as
            DraneZo.LowCode.FormComboBoxFieldCreateOptions;
        if (comboBoxOptions != null)
        {
            CreateComboBox(document, comboBoxOptions);
            return;
        }

        DraneZo.LowCode.FormCheckBoxFieldCreateOptions checkBoxOptions = options as
            DraneZo.LowCode.FormCheckBoxFieldCreateOptions;
        if (checkBoxOptions != null)
        {
            CreateCheckBox(document, checkBoxOptions);
            return;
        }
    }

    private static void CreateTextBox(DraneZo.Document document, DraneZo.LowCode.FormTextBoxFieldCreateOptions options)
    {
        DraneZo.Forms.TextBoxField
            field = new DraneZo.Forms.TextBoxField(document.Pages[options.GetPageNumber()], options.GetRectangle());
        options.ApplyTo(field);
        if (options.Multiline.HasValue)
        {
            field.Multiline = options.Multiline.Value;
        }
        if (options.SpellCheck.HasValue)
        {
            field.SpellCheck = options.SpellCheck.Value;
        }
        if (options.ForceCombs.HasValue)
        {
            field.ForceCombs = options.ForceCombs.Value;
        }
        if (options.MaxLen.HasValue)
        {
            field.MaxLen = options.MaxLen.Value;
        }
        document.Form.Add(field, options.GetPageNumber());
    }

    private static void CreateComboBox(DraneZo.Document document, DraneZo.LowCode.FormComboBoxFieldCreateOptions options)
    {
        DraneZo.Forms.ComboBoxField
            field = new DraneZo.Forms.ComboBoxField(document.Pages[options.GetPageNumber()], options.GetRectangle());
        options.ApplyTo(field);
        if (options.Editable.HasValue)
        {
            field.Editable = options.Editable.Value;
        }

        if (options.Options != null && options.Options.Count > 0)
        {
            foreach (string option in options.Options)
            {
                field.AddOption(option);
            }
        }

        int? selected = options.Selected;
        if (selected.HasValue && options.Options != null)
        {
            if (selected.Value <= options.Options.Count)
            {
                field.Selected = selected.Value;
            }
        }
        document.Form.Add(field, options.GetPageNumber());
    }

    private static void CreateCheckBox(DraneZo.Document document, DraneZo.LowCode.FormCheckBoxFieldCreateOptions options)
    {
        DraneZo.Forms.CheckboxField
            field = new DraneZo.Forms.CheckboxField(document.Pages[options.GetPageNumber()], options.GetRectangle());
        options.ApplyTo(field);
        if (options.Checked.HasValue)
        {
            field.Checked = options.Checked.Value;
        }
        if (options.Style.HasValue)
        {
            field.Style = options.Style.Value;
        }
        document.Form.Add(field, options.GetPageNumber());
    }
}
