/*
 * Exposes a GIF image's metadata. The constructor reads the header once from the content stream
 * and keeps it for building the file type. It sets IsXmpSupported from a check on the header
 * label, then registers an XMP reader and a factory-backed "xmp" property. Pages are counted from
 * the frame blocks of the decoded image, and previews are drawn from that same image through the
 * loader inherited from ImageRootPackage.
 */
using System.IO;
using System.Drawing;
using SelneNo.FileFormats.Gif;
using SelneNo.FileFormats.Gif.Blocks;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents GIF package.
	/// Up-to-date standards are supported: XMP.
	/// </summary>
	public partial class GifRootPackage : ImageRootPackage, IXmp
	{
        /// <summary>
        /// Set in the constructor and read later by CreateFileTypePackage for the media type, width
        /// and height.
        /// </summary>
        private readonly FileVersionInfo _header;
        private bool _isXmpSupported;

        internal GifRootPackage(Stream stream) : base(stream)
		{
			GifReader reader = new GifReader(GetContentStream());
			_header = reader.ReadHeader();
			// detect if XMP page is supported
			try
			{
                // Any exception from building the checker or running it on the header label leaves
                // IsXmpSupported false rather than failing construction.
                DateCodeChecker checker = new DateCodeChecker(_header.GetLabel());
                IsXmpSupported = checker.IsModernCode();
            }
			catch 
			{
                IsXmpSupported = false;
			}
			GetLocator().Register((IPackageHandler)new XmpFileReader(GetContentStream()));
			// register additional standards
			RegisterProperty("xmp", new Func<MetadataPackage>(CreateXmpPackage), false);
		}

		/// <summary>
		/// Gets GIF file type.
		/// </summary>
		public new GifImageTypePackage FileType
		{
			get { return GetValue("FileType").ToClass<GifImageTypePackage>(); }
		}

		/// <summary>
		/// Gets metadata in XMP format.
		/// </summary>
		public XmpPacketWrapper XmpPackage
		{
			get { return GetValue("xmp").ToClass<XmpPacketWrapper>(); }
		}

		/// <summary>
        /// Checks if xmp is supported.
		/// </summary>
		/// <value>
		///   <c>true</c> if supported; otherwise, <c>false</c>.
		/// </value>
		public bool IsXmpSupported { get => _isXmpSupported; private set => _isXmpSupported = value; }

		internal override FileTypePackage CreateFileTypePackage()
		{
			string mediaType = _header.GetLabel();
			string extension = GetFileExtension();
			GifImageTypePackage fileType = new GifImageTypePackage(mediaType, extension, new Size(_header.GetWidth(), _header.GetHeight()));
			return fileType;
		}

        internal override ReadOnlyList<PageInfo> CreatePages()
        {
            ReadOnlyList<PageInfo> pages = new ReadOnlyList<PageInfo>();
            int pageNumber = 1;
            // Only GifFrameBlock entries become pages, numbered from 1 in block order. Blocks
            // [extension, frame, extension, frame] give pages 1 and 2, and an image without frames
            // gives an empty list. The cast assumes the loader decoded a GifImage.
            IGifBlock[] blocks = ((GifImage)GetImageLoader().GetImage()).Blocks;
            foreach (var node in blocks)
            {
                var frameBlock = node as GifFrameBlock;
                if (frameBlock != null)
                {
                    pages.AddItem(new PageInfo(frameBlock.Width, frameBlock.Height, pageNumber));
                    pageNumber++;
                }
            }

            return pages;
        }

        internal override PagePreviewer CreatePreview(PreviewOptions options)
        {
            PreviewOptions _options = options;
            return new GifFramePreview(_options, (GifImage)GetImageLoader().GetImage());
        }
    }
}
