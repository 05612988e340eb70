namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a TextTypeface of a complex script text.
	/// </summary>
	internal class ComplexScriptTextTypeface : TextTypeface
	{
		/// <summary>
		/// Fixed tag that TextTypefaceCollection uses to match entries by type.
		/// </summary>
		internal override TextTypefaceType Type => TextTypefaceType.ComplexScript;
	}
}
