namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a TextTypeface of a latin text.
	/// </summary>
	internal class LatinTextTypeface : TextTypeface
	{
		/// <summary>
		/// Fixed tag. SetName(string) always adds a Latin entry first.
		/// </summary>
		internal override TextTypefaceType Type => TextTypefaceType.Latin;
	}
}
