/*
 * DNG root package whose registered getter loads the image, takes its RawData and copies fields
 * from two parameter groups into a new DngPackage. Overrides report the Dng format, the facade
 * name and an unknown byte order. Failures are rethrown as GalnoRasMetadataException. An
 * ImageLoadException keeps its message; every other failure gets a generic message.
 */
namespace GalnoRas.Metadata.Formats.Image.Dng
{
    /// <summary>
    /// Root Dng image metadata package.
    /// </summary>
    public partial class DngRootPackage : ImageRootPackage
    {
        internal DngRootPackage(System.IO.Stream stream) : base(stream)
        {
            // Set package getters.
            RegisterProperty(DngPackageProperty, GetDngPackage, true);
        }

        /// <summary>
        /// Gets package of Derived metadata.
        /// </summary>
        public DngPackage DngPackage
        {
            get { return GetValue(DngPackageProperty).ToClass<DngPackage>(); }

        }

        internal override GalnoRas.Metadata.Common.FileFormat GetFileType()
        {
            return GalnoRas.Metadata.Common.FileFormat.Dng;
        }

        internal override string GetImplMethodFacade()
        {
            return "BuildRawDataImageMetadataPackage";
        }

        internal override GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
        {
            return GalnoRas.Metadata.Common.ByteOrder.Unknown;
        }

        private DngPackage GetDngPackage()
        {
            try
            {
                // The loaded image is cast to DngImage; a different type throws and ends in the
                // general catch.
                SelneNo.FileFormats.Dng.Decoder.RawData raw = ((SelneNo.FileFormats.Dng.DngImage)GetImageLoader().GetImage()).ImgData;

                // Missing raw data yields a null package instead of an error.
                if (raw != null)
                {
                    SelneNo.FileFormats.Dng.Decoder.ImageParameters parameters = raw.ImageDataParameters;
                    // ImageOtherParameters supplies the artist, description and shooting values;
                    // ImageDataParameters supplies the camera, software and format values.
                    SelneNo.FileFormats.Dng.Decoder.ImageOtherParameters imageOther = raw.ImageOtherParameters;

                    DngPackage dngPackage = new DngPackage();
                    // If either parameter group is null, the first access to it throws here and
                    // ends in the general catch with the generic message.
                    dngPackage.SetArtist(imageOther.Artist);
                    dngPackage.SetDescription(imageOther.Description);
                    dngPackage.SetAperture(imageOther.Aperture);
                    dngPackage.SetFocalLength(imageOther.FocalLength);
                    dngPackage.SetGpsData(imageOther.GpsData);
                    dngPackage.SetIsoSpeed(imageOther.IsoSpeed);
                    dngPackage.SetShotOrder(imageOther.ShotOrder);
                    dngPackage.SetShutterSpeed(imageOther.ShutterSpeed);
                    dngPackage.SetTimestamp(imageOther.Timestamp);
                    dngPackage.SetCameraManufacturer(parameters.CameraManufacturer);
                    dngPackage.SetModel(parameters.Model);
                    dngPackage.SetSoftware(parameters.Software);
                    dngPackage.SetColorsCount(parameters.ColorsCount);
                    dngPackage.SetDngVersion(parameters.DngVersion);
                    dngPackage.SetFilters(parameters.Filters);
                    dngPackage.SetIsFoveon(parameters.IsFoveon);
                    dngPackage.SetRawCount(parameters.RawCount);
                    dngPackage.SetTranslationCfaDng(parameters.TranslationCfaDng);
                    return dngPackage;
                }
                else
                {
                    return null;
                }
            }
            catch (SelneNo.CoreExceptions.ImageLoadException ile)
            {
                // The inner exception's message is used when one is present; otherwise the outer
                // message is used.
                if (ile.InnerException != null)
                {
                    throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(ile.InnerException.Message);
                }
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(ile.Message);
            }
            catch
            {
                // Every other failure, including one from the cast or from copying the fields,
                // loses its own message and gets the generic load-failure text.
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(ImageRootPackage.StringResources.ErrorImageDataLoadFailed);
            }
        }
    }
}
