namespace GalnoRas.Editor.Metadata
{
	using System;
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about a spreadsheet document.
	/// </summary>
	public struct SpreadsheetDocumentInfo : IDocumentInfo, IEquatable<SpreadsheetDocumentInfo>
	{
		private readonly SpreadsheetFormats format;
		private readonly int pageCount;
		private readonly long size;
		private readonly bool isEncrypted;

		/// <summary>
		/// Values are stored as given, with no checks on page count or size.
		/// </summary>
		internal SpreadsheetDocumentInfo(SpreadsheetFormats format, int pageCount, long size, bool isEncrypted)
		{
			this.format = format;
			this.pageCount = pageCount;
			this.size = size;
			this.isEncrypted = isEncrypted;
		}

		/// <inheritdoc/>
		public SpreadsheetFormats Format => this.format;
		IDocumentFormat IDocumentInfo.Format => this.Format;
		/// <inheritdoc/>
		public int PageCount => this.pageCount;
		/// <inheritdoc/>
		public long Size => size;
		/// <inheritdoc/>
		public bool IsEncrypted => this.isEncrypted;

		/// <summary>
		/// Indicates whether the current Information <see cref="SpreadsheetDocumentInfo"/> is equal to another <see cref="SpreadsheetDocumentInfo"/>.
		/// </summary>
		/// <param name="other">A <b>DocumentInfo</b> to compare with this <see cref="SpreadsheetDocumentInfo"/>.</param>
		/// <returns><c>true</c> if the current <see cref="SpreadsheetDocumentInfo"/> is equal to the other parameter; otherwise, <c>false</c>.</returns>
		public bool Equals(SpreadsheetDocumentInfo other) => this.format == other.format
																												&& this.isEncrypted == other.isEncrypted
																												&& this.pageCount == other.pageCount
																												&& this.size == other.size;
	}
}
