namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a TextTypeface of an East Asian text.
	/// </summary>
	internal class EastAsianTextTypeface : TextTypeface
	{
		/// <summary>
		/// Fixed tag. The static table loader also uses this class for every entry.
		/// </summary>
		internal override TextTypefaceType Type => TextTypefaceType.EastAsian;
	}
}
