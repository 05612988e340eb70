namespace DraneZo.LowCode
{
    using System.Collections.Generic;
    using DraneZo.Forms;

    /// <summary>
    /// Defines set options of the combobox field.
    /// </summary>
    /// <example>
    /// The example below demonstrates the combobox fields setting.
    /// <code>
    /// using DraneZo.Forms;
    /// using DraneZo.LowCode;
    ///
    /// const string inputPdf = "C:/path/to/file.pdf";
    /// const string outputPdf = "C:/path/to/output/file.pdf";
    /// FileDataSource inFile = new FileDataSource(inputPdf);
    /// FileDataSource outFiles = new FileDataSource(outputPdf);
    /// SelectField selectField = SelectField.FromTypeName(typeof(ComboBoxField));
    /// FormFieldSetOptions setOptions = new FormComboBoxFieldSetOptions
    /// {
    ///     Editable = false,
    /// };
    /// FormEditorSetOptions editOptions = new FormEditorSetOptions(selectField, setOptions);
    /// FormEditor formEditor = new FormEditor();
    ///
    /// editOptions.Inputs.Add(inFile);
    /// editOptions.Outputs.Add(outFiles);
    /// formEditor.Process(editOptions);
    /// </code>
    /// </example>
    public class FormComboBoxFieldSetOptions : FormFieldSetOptions
    {
        private bool? editable;
        private List<string>? options;
        private int? selected;

        /// <summary>
        /// Gets and sets a value that indicates whether the combobox field is editable.
        /// </summary>
        public bool? Editable
        {
            get => editable;
            set => editable = value;
        }

        /// <summary>
        /// Gets and sets the options of the combobox field.
        /// </summary>
        public List<string>? Options
        {
            get => options;
            set => options = value;
        }

        /// <summary>
        /// Gets and sets base 1 index of options which must be selected.
        /// 0 - none options are selected.
        /// </summary>
        public int? Selected
        {
            get => selected;
            set => selected = value;
        }

        /// <summary>
        /// Shared settings are applied first, then the combobox-only ones. Fields of other types
        /// still get the shared settings and are saved.
        /// </summary>
        internal override void ApplyToField(Field field)
        {
            base.ApplyToField(field);
            // The cast gives null for fields that are not comboboxes, so a selector that matches
            // mixed field types skips only this block.
            var comboBoxField = field as ComboBoxField;

            if (comboBoxField != null)
            {
                if (Editable != null)
                {
                    comboBoxField.Editable = (bool)Editable;
                }

                // Any non-null list, even an empty one, is passed on. Only null leaves the
                // existing options as they are.
                if (Options != null)
                {
                    comboBoxField.ReplaceOptions(Options);
                }

                // This is applied after ReplaceOptions, so when both are given the base-1 index
                // counts into the list just set.
                if (Selected != null)
                {
                    comboBoxField.Selected = Selected.Value;
                }
            }

            // Runs for every field passed in, whether or not it is a combobox.
            field.Save(field);
        }
    }
}
