using System;

namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents a Date form field.
	/// </summary>
	/// <remarks>Date form fields are formfield controls for entering dates, letting the end user enter a date or pick one 
	/// from a calendar.</remarks>
	/// <example>
	/// <code>
	/// // Load a document.
	/// var editor = new Editor(@"input/document.docx");
	/// // Get form field collection from editor model.
	/// var formFieldCollection = editor.Edit(new WordsLoadOptions()).GetFormFieldCollection();
	/// if (formFieldCollection != null)
	/// {    
	///     // Get Date form field by its type.
	///     var dateFormField = (DateFormField)formFieldCollection.GetFormField&lt;DateFormField&gt;("Text16");
	///     // Print form field name.
	///     Console.WriteLine($"Form field: {dateFormField.Name}");
	///     // Print the current value.
	///     Console.WriteLine($"\tCurrent value: {dateFormField.Value}");
	///     // Leave the field uneditable by the end user.
	///     dateFormField.Readonly = true;
	/// }
	/// </code>
	/// </example>
	public sealed class DateFormField : IFormField
	{
		/// <summary>
		/// Stylesheet and name are fixed at construction. Every other setting can change and reads
		/// as its type default (false, 0, null) until set.
		/// </summary>
		private readonly string _stylesheet;
		private readonly string _name;
		private bool _readonly;
		/// <summary>
		/// There is no range check, and an unset locale reads as 0.
		/// </summary>
		private int _localeId;
		/// <summary>
		/// Both help texts stay null until assigned, so callers must check for null before reading
		/// Text or UseOwn.
		/// </summary>
		private HelpText _statusText;
		private HelpText _helpText;
		/// <summary>
		/// When unset, this holds DateTime.MinValue, which cannot be told apart from an explicitly
		/// stored minimum date.
		/// </summary>
		private DateTime _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="DateFormField"/> class.
		/// </summary>
		/// <param name="stylesheet">The stylesheet style name.</param>
		/// <param name="name">The date field name.</param>
		public DateFormField(string stylesheet, string name)
		{
			// Neither argument is checked. FormFieldCollection keys fields by Name, so a null name
			// makes adding the field throw.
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
		/// Gets the name of the Date form field.
		/// </summary>
		/// <value>
		/// The name of the Date form field.
		/// </value>
		public string Name => _name;

		/// <summary>
		/// Gets the type of the current form field: <see cref="FormFieldType">FormFieldType</see>.Date.
		/// </summary>
		/// <value>
		/// The type of the current form field.
		/// </value>
		public FormFieldType Type => FormFieldType.Date;

		/// <summary>
		/// Gets or sets the regional language code for the Date form field.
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
		/// Gets or sets the status bar text for the Date form field.
		/// </summary>
		/// <value>
		/// The status bar text for the Date form field.
		/// </value>
		public HelpText StatusText
		{
			get => _statusText;
			set => _statusText = value;
		}

		/// <summary>
		/// Gets or sets the help text for the Date form field.
		/// </summary>
		/// <value>
		/// The help text for the Date form field.
		/// </value>
		public HelpText HelpText
		{
			get => _helpText;
			set => _helpText = value;
		}

		/// <summary>
		/// Gets or sets the date value.
		/// </summary>
		/// <value>
		/// The date value.
		/// </value>
		public DateTime Value
		{
			get => _value;
			// The date is stored as given, including its Kind. Nothing here converts it to local
			// or UTC time.
			set => _value = value;
		}
	}
}
