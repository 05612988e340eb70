namespace GalnoRas.Editor.Metadata
{
	using System.Text;
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about a text document.
	/// </summary>
	public struct TextualDocumentInfo : IDocumentInfo
	{
		private readonly TextualFormats format;
		private readonly long size;
		private readonly Encoding encoding;

		internal TextualDocumentInfo(TextualFormats format, long size, Encoding encoding)
		{
			this.format = format;
			this.size = size;
			this.encoding = encoding;
		}

		/// <inheritdoc/>
		public TextualFormats Format => this.format;
		IDocumentFormat IDocumentInfo.Format => this.Format;
		/// <inheritdoc/>
		public int PageCount => 1;
		/// <inheritdoc/>
		public long Size => this.size;
		/// <inheritdoc/>
		public bool IsEncrypted => false;
		/// <summary>
		/// Character encoding of document containing textual content.
		/// </summary>
		/// <value>Gets <see cref="Encoding"/> of the loaded document.</value>
		public Encoding Encoding => this.encoding;
	}
}
