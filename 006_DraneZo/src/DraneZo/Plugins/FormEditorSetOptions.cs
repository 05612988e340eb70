namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores options for setting fields with <see cref="FormEditor" /> instance.
	///     <para>
	///         Used to set options for existing form fields.
	///     </para>
	/// </summary>
	/// <seealso cref="FormEditorOptions" />
	public sealed class FormEditorSetOptions : FormEditorOptions
	{
		private readonly SelectField _selectField;
		private readonly FormFieldSetOptions _settedOptions;

		/// <summary>
		///     Initializes a new instance of the <see cref="FormEditorSetOptions" /> class.
		/// </summary>
		/// <param name="selectField">Field selector for setting new options.</param>
		/// <param name="settedOptions">Options for changing form field.</param>
		public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
		{
			// Neither argument is checked. Both must be non-null once the document has any field
			// to test.
			_selectField = selectField;
			_settedOptions = settedOptions;
		}

		/// <summary>
		/// The selector decides per field whether the set options are applied.
		/// </summary>
		internal SelectField GetSelectField()
		{
			return _selectField;
		}

		internal FormFieldSetOptions GetSetOptions()
		{
			return _settedOptions;
		}
	}
}
