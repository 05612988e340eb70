namespace DraneZo.Plugins
{
	/// <summary>
	/// Represists result of PDF/A validation.
	/// </summary>
	public sealed class PdfAValidationResult
	{
		/// <summary>
		/// Input data source.
		/// </summary>
		public readonly IDataSource DataSource;

		/// <summary>
		/// PDF/A standard version.
		/// </summary>
		public readonly PdfAStandardVersion StandardVersion;

		/// <summary>
		/// Validation result.
		/// </summary>
		public readonly bool IsValid;

		/// <summary>
		/// Internal constructor; instances are created only by the converter, one for each
		/// validated input.
		/// </summary>
		internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion standardVersion, bool isValid)
		{
			DataSource = dataSource;
			StandardVersion = standardVersion;
			IsValid = isValid;
		}
	}
}
