namespace DraneZo.LowCode
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents available options to add form fields using <see cref="FormEditor"/>.
    /// </summary>
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        /// <summary>
        /// The caller's list is kept by reference, so changes made to it before Process runs are
        /// seen. Fields are added in list order.
        /// </summary>
        private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormEditorAddOptions"/> class.
        /// </summary>
        /// <param name="fieldsCreateOptions">List of form fields options that are used to create and add fields to document.</param>
        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
        {
            _fieldsCreateOptions = fieldsCreateOptions;
        }

        /// <summary>
        /// Returns the same list instance that was passed to the constructor.
        /// </summary>
        internal List<FormFieldCreateOptions> GetFieldCreateOptions()
        {
            return _fieldsCreateOptions;
        }
    }
}
