namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores options for <see cref="FormExporter" />
	///     <para>
	///         Exports form values to .csv file.
	///     </para>
	/// </summary>
	/// <seealso cref="FormExporterOptions" />
	public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
	{
		private readonly SelectField _selectField;
		private readonly char _delimeter;

		/// <summary>
		///     Initializes a new instance of the <see cref="FormExporterValuesToCsvOptions" /> class.
		/// </summary>
		/// <param name="selectField">The select field.</param>
		/// <param name="delimeter">The delimeter.</param>
		public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',')
		{
			// The delimiter is a single char that defaults to ','. The exporter relies on its
			// length being one when it trims each line.
			_selectField = selectField;
			_delimeter = delimeter;
		}

		internal SelectField GetSelectField()
		{
			return _selectField;
		}

		internal char GetDelimiter()
		{
			return _delimeter;
		}
	}
}
