namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a TextTypeface of a symbol.
	/// </summary>
	internal class SymbolTextTypeface : TextTypeface
	{
		/// <summary>
		/// Fixed tag that TextTypefaceCollection uses to match entries by type.
		/// </summary>
		internal override TextTypefaceType Type => TextTypefaceType.Symbol;
	}
}
