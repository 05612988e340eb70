namespace DraneZo.LowCode
{
    /// <summary>
    /// Specifies options for removing PDF form fields that match certain conditions.
    /// </summary>
    /// <remarks>Use this class when you need to remove only selected fields in a PDF document's interactive form using <see cref="SelectField"/> method.</remarks>
    /// <example>
    /// <para>The following sample shows removing fields whose values match a phone number pattern.</para>
    /// <code language="cs">
    /// using var formEditor = new FormEditor();
    /// var options = new FormRemoveSelectedFieldsOptions(field => Regex.IsMatch(field.Value ?? string.Empty, @"^\d{3}-\d{3}-\d{4}$"))
    /// {
    ///     Inputs = 
    ///     { 
    ///         new FileDataSource(TestConfig.InputDocsPath + "my_document.pdf")
    ///     },
    ///     Outputs = 
    ///     {
    ///         new FileDataSource(TestConfig.OutputDocsPath + "pdf_without_phone_numbers.pdf")
    ///     }
    /// };
    /// var result = formEditor.Process(options);
    /// </code>
    /// </example>
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        /// <summary>
        /// The predicate is kept exactly as passed and is only reachable through the internal
        /// accessor below.
        /// </summary>
        private readonly SelectField selectField;

        /// <summary>
        /// Fields for which the predicate returns true are the ones selected for removal.
        /// </summary>
        public FormRemoveSelectedFieldsOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }

        /// <summary>
        /// This accessor is internal, so the predicate is not exposed through the public API.
        /// </summary>
        internal SelectField GetSelectField() => selectField;
    }
}
