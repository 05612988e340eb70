namespace DraneZo.LowCode
{
    using DraneZo.Forms;

    /// <summary>
    /// Defines processing options of the <see cref="DraneZo.LowCode.FormEditor"/> setting fields.
    /// </summary>
    /// <example>
    /// The example below demonstrates the multiple textbox fields setting.
    /// <code>
    /// using DraneZo.Forms;
    /// using DraneZo.LowCode;
    ///
    /// const string inputFilePath = "C:/path/to/file.pdf";
    /// const string outputFilePath = "C:/path/to/output/file.pdf";
    /// FileDataSource inFile = new FileDataSource(inputFilePath);
    /// FileDataSource outFiles = new FileDataSource(outputFilePath);
    /// SelectField selectField = SelectField.FromTypeName(typeof(TextBoxField));
    /// FormFieldSetOptions setOptions = new FormTextBoxFieldSetOptions
    /// {
    ///     IsPassword = true,
    /// };
    /// FormEditorSetOptions editOptions = new FormEditorSetOptions(selectField, setOptions);
    /// FormEditor formEditor = new FormEditor();
    ///
    /// editOptions.Inputs.Add(inFile);
    /// editOptions.Outputs.Add(outFiles);
    /// formEditor.Process(editOptions);
    ///
    /// // this code is checking, 5 textboxes are setted
    /// Document doc = new Document(outFiles.Path);
    /// Assert.AreEqual(doc.Form.Fields.Length, 5);
    /// Assert.IsInstanceOf&lt;TextBoxField&gt;(doc.Form.Fields[0]);
    /// Assert.IsInstanceOf&lt;TextBoxField&gt;(doc.Form.Fields[1]);
    /// Assert.IsInstanceOf&lt;TextBoxField&gt;(doc.Form.Fields[2]);
    /// Assert.IsInstanceOf&lt;TextBoxField&gt;(doc.Form.Fields[3]);
    /// Assert.IsInstanceOf&lt;TextBoxField&gt;(doc.Form.Fields[4]);
    /// Assert.AreEqual(true, ((TextBoxField)doc.Form.Fields[0]).IsPasswordProtected);
    /// Assert.AreEqual(true, ((TextBoxField)doc.Form.Fields[1]).IsPasswordProtected);
    /// Assert.AreEqual(true, ((TextBoxField)doc.Form.Fields[2]).IsPasswordProtected);
    /// Assert.AreEqual(true, ((TextBoxField)doc.Form.Fields[3]).IsPasswordProtected);
    /// Assert.AreEqual(true, ((TextBoxField)doc.Form.Fields[4]).IsPasswordProtected);
    /// </code>
    /// </example>
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        /// <summary>
        /// Both values are stored exactly as given, and neither is checked for null here.
        /// </summary>
        private readonly SelectField selectField;
        private readonly FormFieldSetOptions setOptions;

        /// <summary>
        /// Constructs new instance of FormEditorSetOptions.
        /// </summary>
        /// <param name="selectField">Selecting function by which the selection will be carried out.</param>
        /// <param name="settedOptions"><see cref="FormFieldSetOptions"/>.</param>
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
        {
            this.selectField = selectField;
            this.setOptions = settedOptions;
        }

        /// <summary>
        /// Read once per Process call, before the field loop starts.
        /// </summary>
        internal SelectField GetSelectField()
        {
            return this.selectField;
        }

        /// <summary>
        /// The same instance is applied to every selected field. Static settings it carries, such
        /// as FitIntoRectangle, affect every field, not just the selected ones.
        /// </summary>
        internal FormFieldSetOptions GetSetOptions()
        {
            return this.setOptions;
        }
    }
}
