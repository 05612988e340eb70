using System.Collections.Generic;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores options for class <see cref="FormEditor" />
	///     <para>
	///         Used for adding form fields.
	///     </para>
	/// </summary>
	/// <seealso cref="FormEditorOptions" />
	public sealed class FormEditorAddOptions : FormEditorOptions
	{
		/// <summary>
		/// The caller's list is kept by reference. Changes made to it before Process are picked up.
		/// A null list throws when the editor loops over it.
		/// </summary>
		private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

		/// <summary>
		///     Initializes a new instance of the <see cref="FormEditorAddOptions" /> class.
		/// </summary>
		/// <param name="fieldsCreateOptions">Options for creating form field</param>
		public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
		{
			_fieldsCreateOptions = fieldsCreateOptions;
		}

		internal List<FormFieldCreateOptions> GetFieldCreateOptions()
		{
			return _fieldsCreateOptions;
		}
	}
}
