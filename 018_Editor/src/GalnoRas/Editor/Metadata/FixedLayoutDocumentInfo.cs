namespace GalnoRas.Editor.Metadata
{
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about a PDF/XPS document.
	/// </summary>
	public struct FixedLayoutDocumentInfo : IDocumentInfo
	{
		private readonly FixedLayoutFormats format;
		private readonly int pageCount;
		private readonly long size;
		private readonly bool isEncrypted;

		/// <summary>
		/// Values are stored as given, with no checks on page count or size.
		/// </summary>
		internal FixedLayoutDocumentInfo(FixedLayoutFormats format, int pageCount, long size, bool isEncrypted)
		{
			this.format = format;
			this.pageCount = pageCount;
			this.size = size;
			this.isEncrypted = isEncrypted;
		}

		/// <inheritdoc/>
		public FixedLayoutFormats Format => this.format;
		/// <inheritdoc/>
		public int PageCount => this.pageCount;
		/// <inheritdoc/>
		public long Size => size;
		/// <inheritdoc/>
		public bool IsEncrypted => this.isEncrypted;
		IDocumentFormat IDocumentInfo.Format => this.Format;

		/// <summary>
		/// Indicates whether the current Information <see cref="FixedLayoutDocumentInfo"/> is equal to another <see cref="FixedLayoutDocumentInfo"/>.
		/// </summary>
		/// <param name="other">A <b>DocumentInfo</b> to compare with this <see cref="FixedLayoutDocumentInfo"/>.</param>
		/// <returns><c>true</c> if the current <see cref="FixedLayoutDocumentInfo"/> is equal to the other parameter; otherwise, <c>false</c>.</returns>
		public bool Equals(FixedLayoutDocumentInfo other) => this.format == other.format
																											&& this.isEncrypted == other.isEncrypted
																											&& this.pageCount == other.pageCount
																											&& this.size == other.size;
	}
}
