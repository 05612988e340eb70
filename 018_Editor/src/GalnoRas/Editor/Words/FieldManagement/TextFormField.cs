namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents a Text form field.
	/// </summary>
	/// <remarks>Text form fields are formfield controls for entering body text. 
	/// End users can type anything you want when using your protected form.</remarks>
	/// <example>
	/// <code>
	/// // Load a document.
	/// var editor = new Editor(@"input/document.docx");
	/// // Get form field collection from editor model.
	/// var formFieldCollection = editor.Edit(new WordsLoadOptions()).GetFormFieldCollection();
	/// if (formFieldCollection != null)
	/// {    
	///     // Get Text form field by its type.
	///     var textFormField = (TextFormField)formFieldCollection.GetFormField&lt;TextFormField&gt;("Text16");
	///     // Print form field name.
	///     Console.WriteLine($"Form field: {textFormField.Name}");
	///     // Print 'Prompt Message on Entering' string.
	///     Console.WriteLine("\tCurrent value is: " + textFormField.Value);
	///     // Print maximum count of characters in text form field.
	///     Console.WriteLine("\tMaximum count of characters: " + textFormField.MaxLength);
	///     // Leave the field uneditable by the end user.
	///     textFormField.Readonly = true;
	/// }
	/// </code>
	/// </example>
	public sealed class TextFormField : IFormField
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
		/// The text stays null until set.
		/// </summary>
		private string _value;
		/// <summary>
		/// This is zero when unset. The setter takes any int, including negatives.
		/// </summary>
		private int _maxLength;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextFormField"/> class.
		/// </summary>
		/// <param name="stylesheet">The stylesheet style name.</param>
		/// <param name="name">The text field name.</param>
		public TextFormField(string stylesheet, string name)
		{
			_stylesheet = stylesheet;
			// No argument checks are made. A null name makes FormFieldCollection.Add throw,
			// because the name is the dictionary key.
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
		/// Gets the name of the Text form field.
		/// </summary>
		/// <value>
		/// The name of the Text form field.
		/// </value>
		public string Name => _name;

		/// <summary>
		/// Gets the type of the current form field: <see cref="FormFieldType">FormFieldType</see>.Text.
		/// </summary>
		/// <value>
		/// The type of the current form field.
		/// </value>
		public FormFieldType Type => FormFieldType.Text;

		/// <summary>
		/// Gets or sets the regional language code for the Text form field.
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
		/// Gets or sets the status bar text for the Text form field.
		/// </summary>
		/// <value>
		/// The status bar text for the Text form field.
		/// </value>
		public HelpText StatusText
		{
			get => _statusText;
			set => _statusText = value;
		}

		/// <summary>
		/// Gets or sets the help text for the Text form field.
		/// </summary>
		/// <value>
		/// The help text for the Text form field.
		/// </value>
		public HelpText HelpText
		{
			get => _helpText;
			set => _helpText = value;
		}

		/// <summary>
		/// Gets or sets the prompt message on entering.
		/// </summary>
		/// <value>
		/// The prompt message on entering.
		/// </value>
		public string Value
		{
			get => _value;
			// The text is stored as given. A string longer than MaxLength is neither truncated nor
			// rejected here.
			set => _value = value;
		}

		/// <summary>
		/// Gets or sets the maximum count of characters in text form field.
		/// </summary>
		/// <value>
		/// The maximum count of characters in text form field.
		/// </value>
		public int MaxLength
		{
			get => _maxLength;
			set => _maxLength = value;
		}
	}
}
