namespace DraneZo.LowCode
{
    using Forms = DraneZo.Forms;

    #region Enums

    #endregion

    #region Delegates

    #endregion

    #region Public abstract classes

    /// <summary>
    /// Represents the form options for processing documents.
    /// </summary>
    public abstract class FormOptions : IPluginOptions, IInputProvider, IOutputProvider
    {
        /// <summary>
        /// Inputs and outputs keep insertion order. The helpers below treat index 0 as the primary
        /// input.
        /// </summary>
        private System.Collections.Generic.List<IDataSource> m_inputs;
        private System.Collections.Generic.List<IDataSource> m_outputs;

        protected FormOptions()
        {
            this.m_inputs = new System.Collections.Generic.List<IDataSource>();
            this.m_outputs = new System.Collections.Generic.List<IDataSource>();
        }

        /// <summary>
        /// Only the first input is checked. An empty list gives false.
        /// </summary>
        internal bool HasFileInput()
        {
            if (this.Inputs.Count < 1)
                return false;

            return this.Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// An empty list gives false, so "all files" is never true with no inputs. Any single
        /// non-file entry also gives false.
        /// </summary>
        internal bool AllInputsAreFiles()
        {
            if (this.Inputs.Count < 1)
                return false;

            foreach (IDataSource dataSource in this.Inputs)
                if (!(dataSource is FileDataSource))
                    return false;

            return true;
        }

        /// <summary>
        /// Precondition: HasFileInput() is true. With no inputs the index throws. If the first
        /// input is not a FileDataSource, the cast yields null and reading Path throws.
        /// </summary>
        internal string GetInputFilePath()
        {
            return (this.Inputs[0] as FileDataSource).Path;
        }

        /// <summary>
        /// The list itself is returned, so callers can add, remove or reorder inputs without
        /// AddInput.
        /// </summary>
        public System.Collections.Generic.List<IDataSource> Inputs => this.m_inputs;

        /// <summary>
        /// Appends as given, with no null or duplicate check. Each call adds one more entry.
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        public System.Collections.Generic.List<IDataSource> Outputs => this.m_outputs;

        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }
    }



    #endregion

    #region Public sealed classes

    /// <summary>
    /// Represents the options to remove selected fields in a form editor.
    /// </summary>
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        private readonly Forms.SelectField m_selectField;

        /// <summary>
        /// Creates an instance of <see cref="FormRemoveSelectedFieldsOptions"/>
        /// </summary>
        public FormRemoveSelectedFieldsOptions(Forms.SelectField selectField)
        {
            this.m_selectField = selectField;
        }

        internal Forms.SelectField GetSelectField() => this.m_selectField;
    }

    /// <summary>
    ///  Represents the options to text box field setting.
    /// </summary>
    public class FormTextBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Specify only one line or multiple lines of text 
        /// </summary>
        public bool? Multiline
        {
            get; set;
        }

        /// <summary>
        /// Specify whether spell check enabled for text box field
        /// </summary>
        public bool? SpellCheck
        {
            get; set;
        }

        /// <summary>
        /// Specify whether to force character comb style or not 
        /// </summary>
        public bool? ForceCombs
        {
            get; set;
        }

        /// <summary>
        /// Specify the maximum length of text box field
        /// </summary>
        public int? MaxLen
        {
            get; set;
        }
    }

    /// <summary>
    ///  Represents the options to text box field setting.
    /// </summary>
    public class FormTextBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Specify only one line or multiple lines of text 
        /// </summary>
        public bool? Multiline
        {
            get; set;
        }

        /// <summary>
        /// Specify whether spell check enabled for text box field
        /// </summary>
        public bool? SpellCheck
        {
            get; set;
        }

        /// <summary>
        /// Specify whether to force character comb style or not 
        /// </summary>
        public bool? ForceCombs
        {
            get; set;
        }

        /// <summary>
        /// Specify the maximum length of text box field
        /// </summary>
        public int? MaxLen
        {
            get; set;
        }

        /// <summary>
        /// Base options are applied first, then the text-box options. A null option leaves that
        /// property of the field unchanged. A field that is not a TextBoxField gets only the base
        /// options.
        /// </summary>
        internal override void ApplyToField(Forms.Field field)
        {
            base.ApplyToField(field);

            if (field is Forms.TextBoxField textBoxField)
            {
                if (this.Multiline != null)
                    textBoxField.Multiline = this.Multiline.Value;
                if (this.SpellCheck != null)
                    textBoxField.SpellCheck = this.SpellCheck.Value;
                if (this.ForceCombs != null)
                    textBoxField.ForceCombs = this.ForceCombs.Value;
                if (this.MaxLen != null)
                    textBoxField.MaxLen = this.MaxLen.Value;
            }

            // The refresh runs for every field type, and only after all properties have been
            // assigned.
            field.RefreshField(field);
        }
    }

    #endregion

    #region Internal sealed classes

    #endregion
}
