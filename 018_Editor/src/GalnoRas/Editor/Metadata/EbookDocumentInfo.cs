namespace GalnoRas.Editor.Metadata
{
	using System;
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about an eBook document.
	/// </summary>
	public struct EbookDocumentInfo : IDocumentInfo, IEquatable<EbookDocumentInfo>
	{
		private readonly EBookFormats format;
		private readonly int pageCount;
		private readonly long size;

		internal EbookDocumentInfo(EBookFormats format, int pageCount, long size)
		{
			// Only Mobi, Azw3 and Epub are accepted; any other value throws
			// ArgumentOutOfRangeException.
			if (format != EBookFormats.Mobi
				&& format != EBookFormats.Azw3
				&& format != EBookFormats.Epub)
			{
				throw new ArgumentOutOfRangeException(nameof(format), format, LogMessages.InvalidEbookFormat);
			}
			this.format = format;
			this.pageCount = pageCount;
			this.size = size;
		}

		/// <inheritdoc/>
		public EBookFormats Format => format;
		/// <inheritdoc/>
		public int PageCount => pageCount;
		/// <inheritdoc/>
		public long Size => size;
		/// <inheritdoc/>
		public bool IsEncrypted => false;
		/// <summary>
		/// Explicit interface member, so callers see the EBookFormats type while IDocumentInfo sees
		/// the general format.
		/// </summary>
		IDocumentFormat IDocumentInfo.Format => this.Format;

		/// <summary>
		/// Indicates whether the current Information <see cref="EbookDocumentInfo"/> is equal to another <see cref="EbookDocumentInfo"/>.
		/// </summary>
		/// <param name="other">A <b>DocumentInfo</b> to compare with this <see cref="EbookDocumentInfo"/>.</param>
		/// <returns><c>true</c> if the current <see cref="EbookDocumentInfo"/> is equal to the other parameter; otherwise, <c>false</c>.</returns>
		public bool Equals(EbookDocumentInfo other) => this.format == other.format
																								&& this.pageCount == other.pageCount
																								&& this.size == other.size;
	}
}
