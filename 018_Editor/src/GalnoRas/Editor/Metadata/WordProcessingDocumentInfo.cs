namespace GalnoRas.Editor.Metadata
{
	using System;
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about a word processing document.
	/// </summary>
	public struct WordProcessingDocumentInfo : IDocumentInfo, IEquatable<WordProcessingDocumentInfo>
	{
		private readonly WordProcessingFormats format;
		private readonly int pageCount;
		private readonly long size;
		private readonly bool isEncrypted;

		/// <summary>
		/// Values are stored as given, with no checks on page count or size.
		/// </summary>
		internal WordProcessingDocumentInfo(WordProcessingFormats format, int pageCount, long size, bool isEncrypted)
		{
			this.format = format;
			this.pageCount = pageCount;
			this.size = size;
			this.isEncrypted = isEncrypted;
		}


		/// <inheritdoc/>
		public WordProcessingFormats Format => this.format;
		/// <inheritdoc/>
		public int PageCount => this.pageCount;
		/// <inheritdoc/>
		public long Size => this.size;
		/// <inheritdoc/>
		public bool IsEncrypted => this.isEncrypted;
		IDocumentFormat IDocumentInfo.Format => this.Format;

		/// <summary>
		/// Indicates whether the current Information <see cref="WordProcessingDocumentInfo"/> is equal to another <see cref="WordProcessingDocumentInfo"/>.
		/// </summary>
		/// <param name="other">A <b>DocumentInfo</b> to compare with this <see cref="WordProcessingDocumentInfo"/>.</param>
		/// <returns><c>true</c> if the current <see cref="WordProcessingDocumentInfo"/> is equal to the other parameter; otherwise, <c>false</c>.</returns>
		public bool Equals(WordProcessingDocumentInfo other) => this.format == other.format
																												&& this.isEncrypted == other.isEncrypted
																												&& this.pageCount == other.pageCount
																												&& this.size == other.size;
	}
}
