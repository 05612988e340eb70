namespace DraneZo.Plugins
{
	/// <summary>The result of PDF/A validation operation.</summary>
	public sealed class PdfAValidationResult
	{
		/// <summary>The data source of the original PDF file being checked.</summary>
		public readonly IDataSource DataSource;

		/// <summary>The top level PDF/A version that the original PDF file was judged to be compliant with.</summary>
		public readonly PdfAStandardVersion StandardVersion;

		/// <summary>The flag to test if the original PDF file is valid with respect to the version specified.</summary>
		public readonly bool IsValid;

		/// <summary>
		/// Built only inside the library. The fields are readonly, so a result cannot change after
		/// construction.
		/// </summary>
		internal PdfAValidationResult(IDataSource source, PdfAStandardVersion standardVersion, bool isValid)
		{
			DataSource = source;
			StandardVersion = standardVersion;
			IsValid = isValid;
		}
	}
}
