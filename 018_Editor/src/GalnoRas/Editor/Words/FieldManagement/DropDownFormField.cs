using System.Collections.Generic;

namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents a Drop-down form field.
	/// </summary>
	/// <example>
	/// <code>
	/// // Load a document.
	/// var editor = new Editor(@"input/document.docx");
	/// // Get form field collection from editor model.
	/// var formFieldCollection = editor.Edit(new WordsLoadOptions()).GetFormFieldCollection();
	/// if (formFieldCollection != null)
	/// {    
	///     // Get Drop-down form field by its type.
	///     var dropDownField = (DropDownFormField)formFieldCollection.GetFormField&lt;DropDownFormField&gt;("Dropdown1");
	///     // Print form field name.
	///     Console.WriteLine($"Form field: {dropDownField.Name}");
	///     // Print the drop-down options.
	///     Console.WriteLine("\tCurrent value is: ");
	///     foreach(string item in dropDownField.Value)
	///     {
	///         Console.Write($"{item}");
	///     }
	///     // Leave the field uneditable by the end user.
	///     dropDownField.Readonly = true;
	/// }
	/// </code>
	/// </example>
	public sealed class DropDownFormField : IFormField
	{
		/// <summary>
		/// Stylesheet and name are fixed at construction. The rest read as type defaults (false, 0,
		/// null) until set.
		/// </summary>
		private readonly string _stylesheet;
		private readonly string _name;
		private bool _readonly;
		/// <summary>
		/// The index is not checked against Value. The default 0 with a null or empty option list
		/// points at nothing, so readers must bound-check before indexing.
		/// </summary>
		private int _selectedIndex;
		private int _localeId;
		private HelpText _statusText;
		private HelpText _helpText;
		/// <summary>
		/// The option list stays null until set.
		/// </summary>
		private List<string> _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownFormField"/> class.
		/// </summary>
		/// <param name="stylesheet">The stylesheet style name.</param>
		/// <param name="name">The drop-down field name.</param>
		public DropDownFormField(string stylesheet, string name)
		{
			// No argument checks are made. A null name makes FormFieldCollection.Add throw,
			// because the name is the dictionary key.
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
		/// Gets the name of the Drop-down form field.
		/// </summary>
		/// <value>
		/// The name of the Drop-down form field.
		/// </value>
		public string Name => _name;

		/// <summary>
		/// Gets or sets the selected index.
		/// </summary>
		/// <value>
		/// The selected index.
		/// </value>
		public int SelectedIndex
		{
			get => _selectedIndex;
			set => _selectedIndex = value;
		}

		/// <summary>
		/// Gets the type of the current form field: <see cref="FormFieldType">FormFieldType</see>.DropDown.
		/// </summary>
		/// <value>
		/// The type of the current form field.
		/// </value>
		public FormFieldType Type => FormFieldType.DropDown;

		/// <summary>
		/// Gets or sets the regional language code for the Drop-down form field.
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
		/// Gets or sets the status bar text for the Drop-down form field.
		/// </summary>
		/// <value>
		/// The status bar text for the Drop-down form field.
		/// </value>
		public HelpText StatusText
		{
			get => _statusText;
			set => _statusText = value;
		}

		/// <summary>
		/// Gets or sets the help text for the Drop-down form field.
		/// </summary>
		/// <value>
		/// The help text for the Drop-down form field.
		/// </value>
		public HelpText HelpText
		{
			get => _helpText;
			set => _helpText = value;
		}

		/// <summary>
		/// Gets or sets the value - list of the drop-down options.
		/// </summary>
		/// <value>
		/// The value - list of the drop-down options.
		/// </value>
		public List<string> Value
		{
			get => _value;
			// The list is stored by reference, so later changes to the caller's list show up here.
			// SelectedIndex is not adjusted when items are removed.
			set => _value = value;
		}
	}
}
