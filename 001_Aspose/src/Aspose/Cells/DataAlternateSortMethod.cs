namespace Aspose.Cells
{
	/// <summary>
	/// Represents the alternate sort method of CJK characters.
	/// </summary>
	internal enum DataAlternateSortMethod
	{
		/// <summary>
		/// Keep the original sort method.
		/// </summary>
		None,
		/// <summary>
		/// Sort by the pronunciations of the Hanzi reading of the Han characters.
		/// </summary>
		PinYin,
		/// <summary>
		/// Sort by the strokes of the Han characters.
		/// </summary>
		Stroke
	}
}
