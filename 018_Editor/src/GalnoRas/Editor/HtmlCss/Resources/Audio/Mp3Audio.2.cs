/*
 * Wraps a readable stream of MP3 data as a named HTML resource. The constructor and IsValid peek
 * at the first three bytes, restore the stream position, and accept either an MPEG frame sync or
 * an ID3v2 tag start. The position at construction is remembered. ByteContent, TextContent and
 * Save rewind to it before they hand out or read the stream, so each access starts at the audio
 * data wherever earlier readers left it. TextContent caches a Base64 string on first use. Dispose
 * disposes the passed stream, clears that cache and raises Disposed once; afterwards the accessors
 * and Save throw ObjectDisposedException.
 */
using System;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Audio
{
	/// <summary>
	/// Represents a Mpeg v3 or Mpeg v2 audio container.
	/// <para>Also known as MPEG-1 Audio Layer 3.</para>
	/// </summary>
	/// <seealso cref="GalnoRas.Editor.HtmlCss.Resources.IHtmlResource" />
	public sealed class Mp3Audio : IHtmlResource, IEquatable<IHtmlResource>, IEquatable<Mp3Audio>
	{
		private readonly string _name;
		private readonly AudioType _type = AudioType.Mp3;

		/// <summary>
		/// Start of the audio data within the stream; every rewind below returns here.
		/// </summary>
		private long _binaryContentOrigPosition;
		/// <summary>
		/// Lazily built Base64 form of the data, cleared by Dispose.
		/// </summary>
		private string _base64TextContent;
		private Stream _binaryContent;

		public Mp3Audio(string name, Stream binaryContent)
		{
			if (StringHelpers.IsBlank(name))
			{
				throw new ArgumentException("Null or empty string.", "name");
			}

			StreamValidator.ValidateReadable(binaryContent, true);

			// Recorded before peeking so the peek's reads can be undone.
			_binaryContentOrigPosition = binaryContent.Position;

			var reader = new PeekableReader(binaryContent, 3);

			byte[] requiredHeader = reader.PeekPrefix(3);

			// Restored before validating, so the caller's position is unchanged; on failure the
			// stream is not disposed and stays with the caller.
			binaryContent.Position = _binaryContentOrigPosition;

			if (!ValidateHeader(requiredHeader))
			{
				throw new ArgumentException("Invalid mp3 audio header", "binaryContent");
			}

			// Keeps only the bare file name, e.g. "music/intro.mp3" becomes "intro", and
			// FilenameWithExtension rebuilds "intro.mp3".
			this._name = Path.GetFileNameWithoutExtension(name);
			this._binaryContent = binaryContent;
		}

		public static bool IsValid(Stream binaryContent)
		{
			StreamValidator.ValidateReadable(binaryContent, true);

			long origPosition = binaryContent.Position;
			
			var reader = new PeekableReader(binaryContent, 3);

			byte[] requiredHeader = reader.PeekPrefix(3);
			
			binaryContent.Position = origPosition;

			return ValidateHeader(requiredHeader);
		}

		// https://stackoverflow.com/a/17497350/4866394
		// https://id3.org/id3v2.3.0#Layout
		private static bool ValidateHeader(byte[] binaryHeader3Bytes)
		{
			// Accepts a frame sync (0xFF, then a byte whose high four bits are all set) or the
			// start of an ID3v2 tag.
			return (binaryHeader3Bytes[0] == 0xFF && (binaryHeader3Bytes[1] >> 4) == 0xF)
			       || (binaryHeader3Bytes[0] == 0x49 && binaryHeader3Bytes[1] == 0x44 && binaryHeader3Bytes[2] == 0x33);
		}

		public string Name => this._name;

		public string FilenameWithExtension => this._name + '.' + _type.FileExtension;

		IResourceType IHtmlResource.Type => _type;

		public AudioType Type => _type;

		public Stream ByteContent
		{
			get
			{
				if (_isDisposed)
				{
					throw new ObjectDisposedException(null);
				}

				_binaryContent.Position = _binaryContentOrigPosition;
				return _binaryContent;
			}
		}

		public string TextContent
		{
			get
			{
				if (_isDisposed)
				{
					throw new ObjectDisposedException(null);
				}

				if (_base64TextContent != null)
				{
					return _base64TextContent;
				}

				// The stream is rewound before and after encoding, so other readers find it at the
				// data start.
				_binaryContent.Position = _binaryContentOrigPosition;

				_base64TextContent = Base64Images.StreamToBase64(_binaryContent, true);

				_binaryContent.Position = _binaryContentOrigPosition;

				return _base64TextContent;
			}
		}

		public void Save(string fullPathToFile)
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException(null);
			}

			using (var outFile = File.Create(fullPathToFile))
			{
				this._binaryContent.Position = _binaryContentOrigPosition;
				StreamUtilities.CopyStream(this._binaryContent, outFile, true);
			}
		}

		public bool Equals(IHtmlResource other)
		{
			// This is a reference comparison, so two wrappers of the same stream are not equal.
			return this == other;
		}

		public bool Equals(Mp3Audio other)
		{
			return this == other;
		}

		private bool _isDisposed = false;

		public void Dispose()
		{
			// disposed already
			if (_isDisposed)
			{
				return;
			}

			_binaryContent.Dispose();
			_base64TextContent = null;

			_isDisposed = true;
			// Raised after the flag is set, so handlers see IsDisposed as true; a repeated Dispose
			// returns early and never raises it again.
			this.Disposed?.Invoke(this, EventArgs.Empty);
		}

		public bool IsDisposed => this._isDisposed;
		public event EventHandler Disposed;
	}
}
