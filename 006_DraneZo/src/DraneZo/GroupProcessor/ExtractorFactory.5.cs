namespace DraneZo.GroupProcessor
{
	using DraneZo.GroupProcessor.Creators;

	/// <summary>
	/// Internal class for documents parts extraction.
	/// </summary>
	public static class ExtractorFactory
	{
		/// <summary>
		/// One creator instance, created once and shared by every caller.
		/// </summary>
		public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
	}
}
