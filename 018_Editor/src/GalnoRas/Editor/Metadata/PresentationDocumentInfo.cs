/*
 * Immutable value describing a loaded presentation, holding its format, page count, size and
 * encryption state, all fixed at construction and exposed read-only.
 */
namespace GalnoRas.Editor.Metadata
{
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about a presentation document.
	/// </summary>
	public struct PresentationDocumentInfo : IDocumentInfo
	{
		private readonly PresentationFormats format;
		private readonly int pageCount;
		private readonly long size;
		private readonly bool isEncrypted;

		/// <summary>
		/// Nothing is validated here, so any format, count or size passed in is stored as given.
		/// </summary>
		internal PresentationDocumentInfo(PresentationFormats format, int pageCount, long size, bool isEncrypted)
		{
			this.format = format;
			this.pageCount = pageCount;
			this.size = size;
			this.isEncrypted = isEncrypted;
		}

		/// <inheritdoc/>
		public PresentationFormats Format => this.format;
		/// <summary>
		/// Lets callers working through IDocumentInfo read the same format as an IDocumentFormat.
		/// </summary>
		IDocumentFormat IDocumentInfo.Format => this.Format;
		/// <inheritdoc/>
		public int PageCount => this.pageCount;
		/// <inheritdoc/>
		public long Size => size;
		/// <inheritdoc/>
		public bool IsEncrypted => this.isEncrypted;
	}
}
