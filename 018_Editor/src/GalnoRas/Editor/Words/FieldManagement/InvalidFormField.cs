using System;

namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents an invalid form field.
	/// </summary>
	/// <seealso cref="IFormField" />
	public sealed class InvalidFormField
	{
		private readonly string _name;
		private string _fixedName;

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidFormField"/> class.
		/// </summary>
		/// <param name="name">The form field name.</param>
		public InvalidFormField(string name)
		{
			_name = name;
			// This goes through the setter, so FixedName starts as the original name formatted
			// into a stored pattern. Callers may overwrite it afterwards, while Name never
			// changes.
			FixedName = String.Format(StringTable.Lookup(2080160391), name);
		}

		/// <summary>
		/// Gets the name of the form field.
		/// </summary>
		public string Name => _name;

		/// <summary>
		/// Gets or sets the new name of the form field.
		/// </summary>
		/// <value>The new name of the form field.</value>
		public string FixedName
		{
			get => _fixedName;
			set => _fixedName = value;
		}
	}
}
