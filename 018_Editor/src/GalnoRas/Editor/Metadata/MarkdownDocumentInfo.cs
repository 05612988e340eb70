namespace GalnoRas.Editor.Metadata
{
	using System;
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about a Markdown document.
	/// </summary>
	public struct MarkdownDocumentInfo : IDocumentInfo, IEquatable<MarkdownDocumentInfo>
	{
		private readonly int pageCount;
		private readonly long size;

		/// <summary>
		/// The format is not stored, because it is always Md.
		/// </summary>
		internal MarkdownDocumentInfo(int pageCount, long size)
		{
			this.pageCount = pageCount;
			this.size = size;
		}

		/// <inheritdoc/>
		public TextualFormats Format => TextualFormats.Md;
		/// <inheritdoc/>
		public int PageCount => this.pageCount;
		/// <inheritdoc/>
		public long Size => this.size;
		/// <inheritdoc/>
		public bool IsEncrypted => false;
		IDocumentFormat IDocumentInfo.Format => this.Format;

		/// <summary>
		/// Indicates whether the current Information <see cref="MarkdownDocumentInfo"/> is equal to another <see cref="MarkdownDocumentInfo"/>.
		/// </summary>
		/// <param name="other">A <b>DocumentInfo</b> to compare with this <see cref="MarkdownDocumentInfo"/>.</param>
		/// <returns><c>true</c> if the current <see cref="MarkdownDocumentInfo"/> is equal to the other parameter; otherwise, <c>false</c>.</returns>
		public bool Equals(MarkdownDocumentInfo other) => this.pageCount == other.pageCount
																										&& this.size == other.size;
	}
}
