using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Editor.Words.FieldManagement
{
	/// <summary>
	/// Represents a collection of form fields in a Microsoft Word document.
	/// </summary>
	public sealed class FormFieldCollection : IEnumerable<IFormField>
	{
		/// <summary>
		/// Fields are keyed by name with the default ordinal, case-sensitive comparison, so "Text1"
		/// and "text1" are distinct entries.
		/// </summary>
		private readonly Dictionary<string, IFormField> _formFields;

		/// <summary>
		/// Initializes a new instance of the <see cref="FormFieldCollection"/> class.
		/// </summary>
		public FormFieldCollection() 
		{
			_formFields = new Dictionary<string, IFormField>();
		}

		/// <summary>
		/// Gets an enumerator for the collection.
		/// </summary>
		/// <returns>
		/// An enumerator that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<IFormField> GetEnumerator() => _formFields.Values.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		internal void Add(IFormField formField)
		{
			// A second field with a name already present is dropped silently, so the first one
			// added wins.
			if (!_formFields.ContainsKey(formField.Name))
			{
				_formFields.Add(formField.Name, formField);
			}
		}

		/// <summary>
		/// Gets the form field with the specified name.
		/// </summary>
		/// <param name="name">A <see cref="string"/> representing the name of the form field to get.</param>
		/// <returns>
		/// An instance of <see cref="IFormField"/> in the collection, or <c>null</c> if the form field with the specified name does not exist.
		/// </returns>
		public IFormField this[string name]
		{
			get
			{
				// A null name throws ArgumentNullException here rather than returning null.
				if (!_formFields.TryGetValue(name, out IFormField formField))
				{
					return null;
				}

				return formField;
			}
		}

		/// <summary>
		/// Gets the form field by its name and type.
		/// </summary>
		/// <typeparam name="T">A type implementing <see cref="IFormField" />.</typeparam>
		/// <param name="name">A <see cref="System.String" /> representing the name of the form field to get.</param>
		/// <returns>
		/// An instance implementing <see cref="IFormField"/> of the type <typeparamref name="T"/> in the collection, or <c>null</c>
		/// if the form field with the specified name does not exist.
		/// </returns>
		public T GetFormField<T>(string name) where T : IFormField
		{
			if (!_formFields.TryGetValue(name, out IFormField formField))
			{
				return default;
			}

			// This throws InvalidCastException when the name exists but holds a different field
			// type. A missing name returns default, which is null for class types.
			return (T)formField;
		}
	}
}
