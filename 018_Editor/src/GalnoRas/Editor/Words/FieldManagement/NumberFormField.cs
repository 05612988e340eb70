namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents a Number form field.
	/// </summary>
	/// <example>
	/// <code>
	/// // Load a document.
	/// var editor = new Editor(@"input/document.docx");
	/// // Get form field collection from editor model.
	/// var formFieldCollection = editor.Edit(new WordsLoadOptions()).GetFormFieldCollection();
	/// if (formFieldCollection != null)
	/// {    
	///     // Get Number form field by its type.
	///     var numberFormField = (NumberFormField)formFieldCollection.GetFormField&lt;NumberFormField&gt;("Text11");
	///     // Print form field name.
	///     Console.WriteLine($"Form field: {numberFormField.Name}");
	///     // Print the current value.
	///     Console.WriteLine("\tCurrent value is: " + numberFormField.Value);
	///     // Print maximum count of characters in text form field.
	///     Console.WriteLine("\tMaximum count of characters: " + numberFormField.MaxLength);
	///     // Leave the field uneditable by the end user.
	///     numberFormField.Readonly = true;
	/// }
	/// </code>
	/// </example>
	public sealed class NumberFormField : IFormField
	{
		/// <summary>
		/// Stylesheet and name are fixed at construction. The rest read as type defaults until set.
		/// </summary>
		private readonly string _stylesheet;
		private readonly string _name;
		private bool _readonly;
		private int _localeId;
		private HelpText _statusText;
		/// <summary>
		/// Both help texts are null until assigned, so check before reading Text or UseOwn.
		/// </summary>
		private HelpText _helpText;
		/// <summary>
		/// Single precision keeps about seven significant digits, so 123456789 is stored as
		/// 123456792.
		/// </summary>
		private float _value;
		/// <summary>
		/// This is zero when unset. Nothing in this class limits Value against it.
		/// </summary>
		private int _maxLength;

		/// <summary>
		/// Initializes a new instance of the <see cref="NumberFormField"/> class.
		/// </summary>
		/// <param name="stylesheet">The stylesheet style name.</param>
		/// <param name="name">The number field name.</param>
		public NumberFormField(string stylesheet, string name)
		{
			// No argument checks are made. FormFieldCollection keys by Name, so a null name throws
			// when the field is added.
			_stylesheet = stylesheet;
			_name = name;
		}

		/// <summary>
		/// Gets the form field's stylesheet style name.
		/// </summary>
		/// <value>
		/// The form field's stylesheet style name.
		/// </value>
		public string Stylesheet => _stylesheet;

		/// <summary>
		/// <para>Gets or sets a value indicating whether the form field is readonly.</para>
		/// </summary>
		/// <value>
		///   <c>True</c> if the form field is readonly; otherwise, <c>false</c>.
		/// </value>
		public bool Readonly
		{
			get => _readonly;
			set => _readonly = value;
		}

		/// <summary>
		/// Gets the name of the form field.
		/// </summary>
		/// <value>
		/// The name of the form field.
		/// </value>
		public string Name => _name;

		/// <summary>
		/// Gets the type of the current form field: <see cref="FormFieldType">FormFieldType</see>.Number.
		/// </summary>
		/// <value>
		/// The type of the current form field.
		/// </value>
		public FormFieldType Type => FormFieldType.Number;

		/// <summary>
		/// Gets or sets the regional language code for the Number form field.
		/// </summary>
		/// <value>
		/// The 32-bit unsigned locale identifier.
		/// </value>
		public int LocaleId
		{
			get => _localeId;
			set => _localeId = value;
		}

		/// <summary>
		/// Gets or sets the status bar text for the Number form field.
		/// </summary>
		/// <value>
		/// The status bar text for the Number form field.
		/// </value>
		public HelpText StatusText
		{
			get => _statusText;
			set => _statusText = value;
		}

		/// <summary>
		/// Gets or sets the help text for the Number form field.
		/// </summary>
		/// <value>
		/// The help text for the Number form field.
		/// </value>
		public HelpText HelpText
		{
			get => _helpText;
			set => _helpText = value;
		}

		/// <summary>
		/// Gets or sets the number value.
		/// </summary>
		/// <value>
		/// The number value.
		/// </value>
		public float Value
		{
			get => _value;
			// Any float is accepted, including NaN and the infinities.
			set => _value = value;
		}

		/// <summary>
		/// Gets or sets the maximum count of characters in the form field.
		/// </summary>
		/// <value>
		/// The maximum count of characters in the form field.
		/// </value>
		public int MaxLength
		{
			get => _maxLength;
			set => _maxLength = value;
		}
	}
}
