using DraneZo.Forms;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores settings for creating checkbox field
	/// </summary>
	public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FormCheckBoxFieldCreateOptions" /> class.
		/// </summary>
		/// <param name="pageNum">Page number on which to add field</param>
		/// <param name="rect">Rectangle for field placement</param>
		public FormCheckBoxFieldCreateOptions(int pageNum, Rectangle rect)
			: base(pageNum, rect)
		{
		}

		/// <summary>
		///     Defines the initial state of a checkbox
		/// </summary>
		public bool? Checked { get; set; }

		/// <summary>
		///     Checkbox style
		/// </summary>
		public BoxStyle? Style { get; set; }
	}
}
