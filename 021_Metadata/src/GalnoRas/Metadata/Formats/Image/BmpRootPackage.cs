/*
 * BMP root package whose one registered getter loads the image through the image loader and takes
 * its bitmap info header. BmpHeaderMapper turns that header into a BmpHeaderPackage. Fixed
 * overrides report the Bmp format, the facade name and little-endian byte order. Load failures are
 * rethrown as GalnoRasMetadataException.
 */
using SelneNo.CoreExceptions;
using SelneNo.FileFormats.Bmp;
using GalnoRas.Metadata.Exceptions;
using System.IO;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Root BMP image metadata package.
    /// </summary>
    public partial class BmpRootPackage : ImageRootPackage
    {
        internal BmpRootPackage(Stream stream) : base(stream)
        {
            // Set package getters.
            RegisterProperty(BmpHeaderPackageProperty, GetBmpHeaderPackage, true);
        }

        /// <summary>
        /// Gets package of BMP header metadata.
        /// </summary>
        public BmpHeaderPackage BmpHeader
        {
            get { return GetValue(BmpHeaderPackageProperty).ToClass<BmpHeaderPackage>(); }
        }

        internal override GalnoRas.Metadata.Common.FileFormat GetFileType()
        {
            return GalnoRas.Metadata.Common.FileFormat.Bmp;
        }

        internal override string GetImplMethodFacade()
        {
            return "BuildBmpImageMetadataPackage";
        }

        internal override GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
        {
            return GalnoRas.Metadata.Common.ByteOrder.LittleEndian;
        }

        private BmpHeaderPackage GetBmpHeaderPackage()
        {
            try
            {
                // The loaded image must be a BmpImage; any other type throws in the cast and ends
                // in the general catch below.
                var header = ((BmpImage)GetImageLoader().GetImage()).BitmapInfoHeader;

                return new BmpHeaderMapper().MapBmpHeader(header);
            }
            catch (ImageLoadException ile)
            {
                // The inner exception's message is used when one is present; otherwise the outer
                // message is used.
                if (ile.InnerException != null)
                {
                    throw new GalnoRasMetadataException(ile.InnerException.Message);
                }
                throw new GalnoRasMetadataException(ile.Message);
            }
            catch
            {
                // Any other failure, including one from the cast or the mapper, is replaced by the
                // generic load-failure message, and the original exception is not kept.
                throw new GalnoRasMetadataException(ImageRootPackage.StringResources.ErrorImageDataLoadFailed);
            }
        }
    }
}
