namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents line spcing or space before/after in TextParagraph.
	/// </summary>
	internal class SpaceSize
	{
		/// <summary>
		/// Line spcing or space before/after type in TextParagraph.
		/// </summary>
		internal LineSpaceSizeType Type;
		/// <summary>
		/// Line spcing or space before/after size in TextParagraph.
		/// </summary>
		internal int Size;
		/// <summary>
		/// Copies both fields by value from source, which must not be null.
		/// </summary>
		internal void Copy(SpaceSize source)
		{
			Type = source.Type;
			Size = source.Size;
		}
	}
}
