namespace GalnoRas.Editor.Metadata
{
	using System;
	using GalnoRas.Editor.Formats;

	/// <summary>
	/// Information about an email document.
	/// </summary>
	public struct EmailDocumentInfo : IDocumentInfo, IEquatable<EmailDocumentInfo>
	{
		private readonly EmailFormats format;
		private readonly long size;

		internal EmailDocumentInfo(EmailFormats format, long size)
		{
			// Not validated: any EmailFormats value and any size are kept as given.
			this.format = format;
			this.size = size;
		}

		/// <inheritdoc/>
		public EmailFormats Format => this.format;
		/// <inheritdoc/>
		public int PageCount => 1;
		/// <inheritdoc/>
		public long Size => this.size;
		/// <inheritdoc/>
		public bool IsEncrypted => false;
		IDocumentFormat IDocumentInfo.Format => this.Format;

		/// <summary>
		/// Indicates whether the current Information <see cref="EmailDocumentInfo"/> is equal to another <see cref="EmailDocumentInfo"/>.
		/// </summary>
		/// <param name="other">A <b>DocumentInfo</b> to compare with this <see cref="EmailDocumentInfo"/>.</param>
		/// <returns><c>true</c> if the current <see cref="EmailDocumentInfo"/> is equal to the other parameter; otherwise, <c>false</c>.</returns>
		public bool Equals(EmailDocumentInfo other) => this.format == other.format
																							&& this.size == other.size;
	}
}
