namespace DraneZo.Forms
{
	/// <summary>
	/// Represents a form field widget of FileSelectBox.
	/// </summary>
	public sealed class FileSelectBoxField : TextBoxField
	{
		/// <summary>
		/// Internal constructor: code outside the library cannot create this field directly.
		/// </summary>
		internal FileSelectBoxField(inu fieldObject, Document document) : base(fieldObject, document)
		{
		}
	}
}
