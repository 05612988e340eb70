/*
 * Base for image packages. The constructor wraps the input stream in an ImageLoader, and
 * subclasses reach it through GetImageLoader to decode the image. The default file type,
 * single-page listing and preview are all built from that decoded image. Subclasses supply the
 * format, extension and byte order through overrides. The decoded image is also yielded by
 * GetDisposables.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using SelneNo.CoreExceptions;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Abstract image package.
	/// </summary>
	public abstract partial class ImageRootPackage : RootMetadataPackage
	{
		#region Public Properties

        private ImageLoader imageLoader;

        /// <summary>
        /// Gets image file type.
        /// </summary>
        public new ImageTypePackage FileType
		{
			get { return GetValue("FileType").ToClass<ImageTypePackage>(); }
		}

        #endregion

        internal ImageRootPackage(Stream stream) : base(stream)
        {
            // Set in the base constructor, so the loader already exists before any subclass
            // constructor body runs and calls GetImageLoader.
            SetImageLoader(new ImageLoader(stream));
        }

        internal ImageLoader GetImageLoader()
        {
            return imageLoader;
        }

        private void SetImageLoader(ImageLoader loader)
        {
            imageLoader = loader;
        }

        internal override FileTypePackage CreateFileTypePackage()
		{
			FileFormat fileFormat = this.GetFileFormat();
			string mimeType = this.GetExtensionByFileFormat();
			var fileType = new ImageTypePackage(fileFormat, mimeType, GetFileExtension(),
											   GetImageSize(), GetByteOrder());
			return fileType;
		}

		/// <summary>
		/// Any decode failure surfaces as GalnoRasMetadataException. An ImageLoadException keeps
		/// its message, and any other error gets a generic one.
		/// </summary>
		internal virtual Size GetImageSize()
		{
            Size imageSize;
            try
            {
                imageSize = new Size(GetImageLoader().GetImage().Width, GetImageLoader().GetImage().Height);
            }
            catch (ImageLoadException error)
            {
                throw new GalnoRasMetadataException(error.Message);
            }
            catch
            {
                throw new GalnoRasMetadataException("Could not detect image size");
            }
            return imageSize;
		}

		internal override PagePreviewer CreatePreview(PreviewOptions options)
		{
			PreviewOptions _options = options;
			return new PreviewImageWriter(_options, GetImageLoader().GetImage());
		}

        internal override ReadOnlyList<PageInfo> CreatePages()
        {
            ReadOnlyList<PageInfo> pages = new ReadOnlyList<PageInfo>();
            // By default an image is one page numbered 1 with the decoded size. A decode failure
            // in GetImageSize propagates as GalnoRasMetadataException, and then no list is
            // returned.
            Size imageSize = GetImageSize();
            pages.AddItem(new PageInfo(imageSize.Width, imageSize.Height, 1));

            return pages;
        }

        internal override IEnumerable<IDisposable> GetDisposables() 
        {   
            // Iterator bodies run only on enumeration, so GetImage is not called here until a
            // caller walks the sequence.
            yield return GetImageLoader().GetImage();
        }
    }
}
