namespace Aspose.Cells {
	/// <summary>
	/// Represents the header/footer type.
	/// </summary>
	internal enum HeaderFooterType {
		/// <summary>
		/// The header/footer is in the even pages.
		/// </summary>
		Even,
		/// <summary>
		/// The header/footer is in the odd pages.
		/// </summary>
		Odd,
		/// <summary>
		/// The header/footer is in the first page.
		/// </summary>
		FirstPage
	}
}
