namespace DraneZo.LowCode
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines creation options of the combobox field.
    /// </summary>
    /// <example>
    /// The example below demonstrates the combobox field creating by converting
    /// a PDF file into another PDF format with combobox field adding.
    /// <code>
    /// using DraneZo;
    /// using DraneZo.LowCode;
    ///
    /// const string inputPdf = "C:\\Path\\File.pdf";
    /// const string outputPdf = "C:\\Path\\NewFile.pdf";
    /// FileDataSource fds = new FileDataSource(inputPdf);
    /// FileDataSource outFiles = new FileDataSource(outputPdf);
    /// PdfFileEditor editor = new PdfFileEditor();
    /// FormFieldCreateOptions createOptions = new FormComboBoxFieldCreateOptions(1, new Rectangle(140, 150, 240, 80),
    ///     new List&lt;string&gt;
    ///     {
    ///         "option 1",
    ///         "option 2",
    ///         "option 3",
    ///         "option 4",
    ///         "option 5",
    ///     },
    ///     2)
    /// {
    ///     Name = "ComboBoxField",
    ///     Color = Color.Red,
    /// };
    /// FormEditorAddOptions formEditOptions = new FormEditorAddOptions(new List&lt;FormFieldCreateOptions&gt; { createOptions });
    /// FormEditor formEditor = new FormEditor();
    ///
    /// formEditOptions.Inputs.Add(fds);
    /// formEditOptions.Outputs.Add(outFiles);
    /// formEditor.Process(formEditOptions);
    /// </code>
    /// </example>
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// All three stay null unless set. Null here means the value was not given, which is
        /// different from false, an empty list or zero.
        /// </summary>
        private bool? editable;
        /// <summary>
        /// The list is kept by reference, so later changes the caller makes to the same list are
        /// seen through this property.
        /// </summary>
        private List<string>? options;
        /// <summary>
        /// Base-1 index into Options. 1 picks the first entry and 0 selects none, so with the five
        /// options in the example, 2 selects "option 2".
        /// </summary>
        private int? selected;

        /// <summary>
        /// Gets and sets the value that indicates whether the combobox field is editable.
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
        /// Gets and sets base 1 index of options selected.
        /// 0 - none options are selected.
        /// </summary>
        public int? Selected
        {
            get => selected;
            set => selected = value;
        }
    }
}
