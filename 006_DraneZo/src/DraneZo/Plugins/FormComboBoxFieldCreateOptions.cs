using System.Collections.Generic;

using DraneZo.Forms;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores settings for creating combo box field
	/// </summary>
	public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FormComboBoxFieldCreateOptions" /> class.
		/// </summary>
		/// <param name="pageNum">Page number on which to add field</param>
		/// <param name="rect">Rectangle for field placement</param>
		public FormComboBoxFieldCreateOptions(int pageNum, Rectangle rect)
			: base(pageNum, rect)
		{
		}

		/// <summary>
		///     Defines whether a combo box field is to be editable
		/// </summary>
		public bool? Editable { get; set; }

		/// <summary>
		///     Combo box options
		/// </summary>
		public List<string> Options { get; set; }

		/// <summary>
		///     Index of selected option
		/// </summary>
		public int? Selected { get; set; }
	}
}
