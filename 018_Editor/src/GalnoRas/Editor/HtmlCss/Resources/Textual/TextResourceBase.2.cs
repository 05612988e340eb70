namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
	using System;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Generic Xml/Css text resource.
	/// </summary>
	public abstract class TextResourceBase : IHtmlResource
	{
		private readonly string _name;
		private long textualContentOrigPosition;
		private Stream resourceContentStream;
		private string textualContent;
		private readonly Encoding encoding;
		private bool _isDisposed;

		/// <inheritdoc/>
		public abstract TextType Type { get; }

		/// <summary>
		/// Creates new resource from given <see cref="string"/> content.
		/// </summary>
		/// <param name="name">Name of resource.</param>
		/// <param name="textualContent">String containing textual content.</param>
		/// <param name="originalEncoding">Encoding of document from which is <see cref="string"/> content got.</param>
		/// <exception cref="ArgumentException"><i>name</i> cannot be empty nor null nor white space.<br/>
		/// -or-<br/><i>textualContent</i> cannot be empty nor null nor white space.</exception>
		/// <exception cref="ArgumentNullException"><i>originalEncoding</i> cannot be null.</exception>
		protected internal TextResourceBase(string name, string textualContent, Encoding originalEncoding)
		{
			if (StringHelpers.IsBlank(name))
			{
				throw new ArgumentException(String.Format(LogMessages.ArgumentExMessageTempl, nameof(name)), nameof(name));
			}
			if (StringHelpers.IsBlank(textualContent))
			{
				throw new ArgumentException(String.Format(LogMessages.ArgumentExMessageTempl, nameof(textualContent)), nameof(textualContent));
			}
			if (originalEncoding == null)
			{
				throw new ArgumentNullException(nameof(originalEncoding));
			}

			this._name = Path.GetFileNameWithoutExtension(name);
			this.textualContent = textualContent;
			this.encoding = originalEncoding;
		}

		/// <summary>
		/// Creates new resource from given <see cref="Stream"/> content.
		/// </summary>
		/// <param name="name">Name of resource.</param>
		/// <param name="binaryContent">Stream containing textual content.</param>
		/// <param name="originalEncoding">Encoding of document from which is <see cref="Stream"/> content got.</param>
		/// <exception cref="ArgumentException"><i>name</i> cannot be empty nor null nor white space.<br/>
		/// -or-<br/><i>binaryContent</i> cannot be unreadable nor empty/one char length.<br/>
		/// -or-<br/><i>binaryContent</i> cannot be unseekable.</exception>
		/// <exception cref="ArgumentNullException"><i>originalEncoding</i> cannot be null.<br/>
		/// <i>binaryContent</i> cannot be null.</exception>
		protected internal TextResourceBase(string name, Stream binaryContent, Encoding originalEncoding)
		{
			if (StringHelpers.IsBlank(name))
			{
				throw new ArgumentException(String.Format(LogMessages.ArgumentExMessageTempl, nameof(name)), nameof(name));
			}
			if (originalEncoding == null)
			{
				throw new ArgumentNullException(nameof(originalEncoding));
			}
			if (binaryContent == null)
			{
				throw new ArgumentNullException(nameof(binaryContent));
			}
			if (!binaryContent.CanRead)
			{
				throw new ArgumentException(LogMessages.UnreadableStream, nameof(binaryContent));
			}
			if (!binaryContent.CanSeek)
			{
				throw new ArgumentException(LogMessages.UnseekableStream, nameof(binaryContent));
			}
			// Rejects empty streams and streams positioned at the last byte or beyond, so at least
			// two bytes remain to be read.
			if (binaryContent.Length < 1)
			{
				throw new ArgumentException(LogMessages.EmptyContentStream, nameof(binaryContent));
			}
			if (binaryContent.Position >= binaryContent.Length - 1)
			{
				throw new ArgumentException(LogMessages.EndPositionOfStream, nameof(binaryContent));
			}

			this._name = Path.GetFileNameWithoutExtension(name);
			this.encoding = originalEncoding;
			this.resourceContentStream = binaryContent;
			// ByteContent and TextContent seek back to this position, so content starts here and
			// not at zero.
			this.textualContentOrigPosition = binaryContent.Position;
		}

		/// <inheritdoc/>
		public string Name => this._name;

		/// <inheritdoc/>
		public string FilenameWithExtension => this._name + "." + this.Type.FileExtension.TrimStart('.');

		/// <inheritdoc/>
		public Encoding Encoding
		{
			get
			{
				if (this._isDisposed)
				{
					throw new ObjectDisposedException(nameof(TextResourceBase));
				}

				return this.encoding;
			}
		}

		/// <inheritdoc/>
		public Stream ByteContent
		{
			get
			{
				if (this._isDisposed)
				{
					throw new ObjectDisposedException(nameof(TextResourceBase));
				}

				// For a resource made from a string, the bytes are encoded once with the original
				// encoding and kept. A preamble such as a BOM may be written first.
				if (this.resourceContentStream == null)
				{
					this.resourceContentStream = new MemoryStream();
					// The writer is not disposed, because disposing it would close the memory
					// stream it wraps.
					StreamWriter writer = new StreamWriter(this.resourceContentStream, this.encoding);
					writer.Write(this.textualContent);
					writer.Flush();
					this.resourceContentStream.Position = 0;
					this.textualContentOrigPosition = 0;
				}
				else if (this.resourceContentStream.Position != this.textualContentOrigPosition)
				{
					this.resourceContentStream.Position = this.textualContentOrigPosition;
				}

				return this.resourceContentStream;
			}
		}

		/// <inheritdoc/>
		public string TextContent
		{
			get
			{
				if (this._isDisposed)
				{
					throw new ObjectDisposedException(nameof(TextResourceBase));
				}

				if (this.textualContent == null)
				{
					// No null check is needed here: a resource built from a string already has
					// textualContent, so this branch only runs for streams.
					if (this.resourceContentStream.Position != this.textualContentOrigPosition)
					{
						this.resourceContentStream.Position = this.textualContentOrigPosition;
					}
					// The reader is left undisposed so that the shared stream stays open. Position
					// is restored afterwards for later readers.
					StreamReader reader = new StreamReader(this.resourceContentStream, this.encoding);
					this.textualContent = reader.ReadToEnd();
					this.resourceContentStream.Position = this.textualContentOrigPosition;
				}

				return this.textualContent;
			}
		}

		/// <inheritdoc/>
		public void Save(string fullPathToFile)
		{
			if (this._isDisposed)
			{
				throw new ObjectDisposedException(nameof(TextResourceBase));
			}

			using (FileStream fileStream = File.Create(fullPathToFile))
			{
				StreamUtilities.CopyStream(this.ByteContent, fileStream, true);
			}
		}

		/// <inheritdoc/>
		public bool Equals(IHtmlResource other) => ReferenceEquals(this, other);

		/// <inheritdoc/>
		public void Dispose()
		{
			if (this._isDisposed)
			{
				return;
			}

			if (this.resourceContentStream != null)
			{
				this.resourceContentStream.Dispose();
				this.resourceContentStream = null;
			}
			this.textualContent = null;

			this._isDisposed = true;
			this.Disposed?.Invoke(this, EventArgs.Empty);
		}

		/// <inheritdoc/>
		public bool IsDisposed => this._isDisposed;

		/// <summary>
		/// Occurs when this resource is disposed.
		/// </summary>
		public event EventHandler Disposed;

		IResourceType IHtmlResource.Type => this.Type;
	}
}
