namespace DraneZo.LowCode
{
    /// <summary>
    /// Specifies options for flattening only selected PDF form fields.
    /// </summary>
    /// <remarks>Create an instance of this class to indicate which fields in a PDF document's interactive form should be flattened using <see cref="SelectField"/> method.</remarks>
    /// <example>
    /// <para>The following example demonstrates how to flatten only those fields that contain specific text patterns, such as those matching simple phone numbers, from the input PDF:</para>
    /// <code language="cs">
    /// using var formFlattener = new FormFlattener();
    /// var options = new FormFlattenSelectedFieldsOptions(field =&gt; Regex.IsMatch(field.Value ?? string.Empty, @"^\d{3}-\d{3}-\d{4}$")) 
    /// { 
    ///     Inputs = { new FileDataSource(TestConfig.InputDocsPath + "automatic-demo.pdf") } 
    /// };
    /// var result = formFlattener.Process(options);
    /// </code>
    /// </example>
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        /// <summary>
        /// The predicate is kept exactly as passed and is called once for each form field during
        /// flattening.
        /// </summary>
        private readonly SelectField selectField;

        /// <summary>
        /// Fields for which the predicate returns true are flattened, and all other fields are left
        /// interactive.
        /// </summary>
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }

        /// <summary>
        /// This accessor is internal, so FormFlattener can read the predicate without it being
        /// public.
        /// </summary>
        internal SelectField GetSelectField() => selectField;
    }
}
