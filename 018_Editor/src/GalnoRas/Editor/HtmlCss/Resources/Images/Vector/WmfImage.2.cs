/*
 * Wraps a WMF vector image for the HTML/CSS resource layer, parsing the content once with the
 * SelneNo WMF reader and keeping the parsed image alongside the content stream. Both constructors
 * record the image's dimensions, its aspect ratio, the name without extension and a stream
 * position that ByteContent and TextContent later rewind to. TextContent caches its base64 text
 * after the first call. Saving and PNG or SVG export all go through the parsed image. Dispose
 * releases the parsed image and the stream once, then raises the disposed event; after that the
 * content and save members throw ObjectDisposedException.
 */
namespace GalnoRas.Editor.HtmlCss.Resources.Images.Vector
{
	using System;
	using System.IO;
	using SelneNo.FileFormats.Wmf;
	using SelneNo.ImageOptions;
	using GalnoRas.Editor.HtmlCss.Resources.Textual;

	/// <summary>
	/// Vector WMF image (<i>*.wmf</i>).
	/// </summary>
	public sealed class WmfImage : MetaImageBase
	{
		private static readonly ImageType TYPE = ImageType.Wmf;

		private SelneNo.FileFormats.Wmf.WmfImage wmfImage;

		public WmfImage(string name, string contentInBase64) : base(name, contentInBase64, true)
		{
			// Parses the stream already held in _binaryContent rather than a parameter, so the
			// base constructor must have set that field before this line runs.
			this.wmfImage = VectorImageResourceBase.CreateBitmapFromContent<SelneNo.FileFormats.Wmf.WmfImage>(this._binaryContent);
			this._linearDimensions = new Dimensions((ushort)this.wmfImage.Width, (ushort)this.wmfImage.Height);
			// Derived from the Dimensions just built, so it follows the width and height after
			// their narrowing to ushort.
			this._aspectRatio = this._linearDimensions.AspectRatio;
			this._name = Path.GetFileNameWithoutExtension(name);
			// Recorded after parsing has read the stream; this is the position ByteContent and
			// TextContent seek back to.
			this._streamOrigPosition = this._binaryContent.Position;
		}

		public WmfImage(string name, Stream binaryContent) : base(name, binaryContent, true)
		{
			this.wmfImage = VectorImageResourceBase.CreateBitmapFromContent<SelneNo.FileFormats.Wmf.WmfImage>(binaryContent);
			this._linearDimensions = new Dimensions((ushort)this.wmfImage.Width, (ushort)this.wmfImage.Height);
			this._aspectRatio = this._linearDimensions.AspectRatio;
			this._name = Path.GetFileNameWithoutExtension(name);
			this._streamOrigPosition = binaryContent.Position;
			// The caller's stream itself is kept, so Dispose on this image also disposes that
			// stream.
			this._binaryContent = binaryContent;
		}

		/// <inheritdoc/>
		public override ImageType Type => TYPE;

		/// <inheritdoc/>
		public override Stream ByteContent
		{
			get
			{
				if (this._isDisposed)
				{
					throw new ObjectDisposedException(nameof(WmfImage));
				}
				if (this._binaryContent == null)
				{
					throw new InvalidOperationException();
				}
				// Every caller gets the same stream instance, so it is rewound on each access to
				// give each reader the same starting offset.
				this._binaryContent.Position = this._streamOrigPosition;
				return this._binaryContent;
			}
		}

		/// <inheritdoc/>
		public override string TextContent
		{
			get
			{
				if (this._isDisposed)
				{
					throw new ObjectDisposedException(nameof(WmfImage));
				}
				// Once encoded, the cached text is returned without touching the stream again.
				if (this._textContent != null)
				{
					return this._textContent;
				}
				this._binaryContent.Position = this._streamOrigPosition;
				this._textContent = Base64Images.StreamToBase64(this._binaryContent, true);
				// Restores the recorded position after encoding so the stream is left where a
				// later reader expects it.
				this._binaryContent.Position = this._streamOrigPosition;
				return this._textContent;
			}
		}

		/// <inheritdoc/>
		public override void Save(string fullPathToFile)
		{
			// The path is checked before the disposed state, so a bad path throws
			// ArgumentException even on a disposed image.
			if (!PathChecks.IsValidPath(fullPathToFile))
			{
				throw new ArgumentException(LogMessages.InvalidOutputPath, nameof(fullPathToFile));
			}

			if (this._isDisposed)
			{
				throw new ObjectDisposedException(nameof(WmfImage));
			}
			this.wmfImage.Save(fullPathToFile, true);
		}

		/// <inheritdoc/>
		public override void SaveToPng(Stream outputPngContent)
		{
			if (this._isDisposed)
			{
				throw new ObjectDisposedException(nameof(WmfImage));
			}

			if (outputPngContent == null)
			{
				throw new ArgumentNullException(nameof(outputPngContent));
			}
			if (!outputPngContent.CanWrite)
			{
				throw new ArgumentException(LogMessages.UnwritableStream, nameof(outputPngContent));
			}

			// The page is sized to the image's own width and height, with a WhiteSmoke background,
			// borders of 5 horizontally and 10 vertically, and automatic render mode.
			WmfRasterizationOptions wmfRasterOpts = new WmfRasterizationOptions();
			wmfRasterOpts.BackgroundColor = SelneNo.Color.WhiteSmoke;
			wmfRasterOpts.PageWidth = this.wmfImage.Width;
			wmfRasterOpts.PageHeight = this.wmfImage.Height;
			wmfRasterOpts.BorderX = 5f;
			wmfRasterOpts.BorderY = 10f;
			wmfRasterOpts.RenderMode = WmfRenderMode.Auto;
			PngOptions rasterOptions = new PngOptions();
			rasterOptions.VectorRasterizationOptions = wmfRasterOpts;
			this.wmfImage.Save(outputPngContent, rasterOptions);
		}

		/// <inheritdoc/>
		public override void SaveToSvg(Stream outputSvgContent)
		{
			if (this._isDisposed)
			{
				throw new ObjectDisposedException(nameof(WmfImage));
			}

			if (outputSvgContent == null)
			{
				throw new ArgumentNullException(nameof(outputSvgContent));
			}
			if (!outputSvgContent.CanWrite)
			{
				throw new ArgumentException(LogMessages.UnwritableStream, nameof(outputSvgContent));
			}

			// Unlike the PNG export, only the page size is set here, with no background colour or
			// borders.
			WmfRasterizationOptions wmfRasterOpts = new WmfRasterizationOptions();
			wmfRasterOpts.PageWidth = this.wmfImage.Width;
			wmfRasterOpts.PageHeight = this.wmfImage.Height;
			SvgOptions svgOpts = new SvgOptions();
			svgOpts.VectorRasterizationOptions = wmfRasterOpts;
			this.wmfImage.Save(outputSvgContent, svgOpts);
		}

		/// <inheritdoc/>
		public override void Dispose()
		{
			// Returning early keeps a second Dispose from releasing again or raising the event
			// twice.
			if (this._isDisposed)
			{
				return;
			}

			// Drops the cached base64 text so it is not kept after disposal.
			this._textContent = null;
			if (this.wmfImage != null)
			{
				this.wmfImage.Dispose();
				this.wmfImage = null;
			}
			if (this._binaryContent != null)
			{
				this._binaryContent.Dispose();
				this._binaryContent = null;
			}

			// The flag is set only after both resources are released, and the event is raised
			// last.
			this._isDisposed = true;
			this.FireDisposedEvent();
		}

		/// <summary>
		/// Checks whether the given stream contains correctly formatted WMF image. Position of stream is moved by 8 bytes.
		/// </summary>
		/// <param name="binaryContent">The stream to be checked.</param>
		/// <returns>State of stream's content.</returns>
		public static bool IsValid(Stream binaryContent) => IsValidWmf(binaryContent);

		/// <summary>
		/// Checks whether the given BASE64 string contains correctly formatted WMF image.
		/// </summary>
		/// <param name="contentInBase64">The stream in BASE64 to be checked.</param>
		/// <returns>State of content.</returns>
		public static bool IsValid(string contentInBase64) => IsValidWmf(contentInBase64);
	}
}
