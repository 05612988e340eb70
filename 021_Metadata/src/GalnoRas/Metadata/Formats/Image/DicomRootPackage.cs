/*
 * DICOM root package whose registered getter loads the image, reads its DicomImageInfo and copies
 * each field into a new DicomPackage. Overrides report the Dicom format, the facade name and an
 * unknown byte order. Any failure in the getter is rethrown with one generic message.
 */
using SelneNo.FileFormats.Dicom;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Root DICOM image metadata package.
    /// </summary>
    public partial class DicomRootPackage : ImageRootPackage
    {
        internal DicomRootPackage(System.IO.Stream stream) : base(stream)
        {
            // Set package getters.
            RegisterProperty(DicomPackageProperty, GetDicompackage, true);
            
        }

        /// <summary>
        /// Gets package of Derived metadata.
        /// </summary>
        public DicomPackage DicomPackage
        {
            get { return GetValue(DicomPackageProperty).ToClass<DicomPackage>(); }
        }

        internal override GalnoRas.Metadata.Common.FileFormat GetFileType()
        {
            return GalnoRas.Metadata.Common.FileFormat.Dicom;
        }

        internal override string GetImplMethodFacade()
        {
            return "BuildBytesImageMetadataPackage";
        }

        internal override GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
        {
            // No fixed byte order is declared for this format.
            return GalnoRas.Metadata.Common.ByteOrder.Unknown;
        }

        private DicomPackage GetDicompackage()
        {
            try
            {
                // The loaded image is cast to DicomImage, and its FileInfo supplies every value
                // copied below.
                DicomImageInfo img = ((DicomImage)GetImageLoader().GetImage()).FileInfo;

                // A missing FileInfo yields a null package rather than an error.
                if (img != null)
                {
                    DicomPackage dicomPackage = new DicomPackage();
                    dicomPackage.SetBitsAllocated(img.BitsAllocated);
                    dicomPackage.SetBlues(img.Blues);
                    dicomPackage.SetGreens(img.Greens);
                    dicomPackage.SetReds(img.Reds);
                    dicomPackage.SetNumberOfFrames(img.NumberOfFrames);
                    // ToArray copies the DicomInfo sequence into a new array because SetDicomInfo
                    // takes a string[].
                    dicomPackage.SetDicomInfo(img.DicomInfo.ToArray());
                    dicomPackage.SetHeaderBytes(img.DicomHeaderInfoByBytes);
                    dicomPackage.SetHeaderOffset(img.Offset);
                    return dicomPackage;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // Every failure in loading, casting or copying becomes the same generic
                // load-failure message; there is no separate ImageLoadException branch here,
                // unlike in the BMP and DNG getters.
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(ImageRootPackage.StringResources.ErrorImageDataLoadFailed);
            }
        }
    }
}
