using GalnoRas.Metadata.Common;
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Metadata.Formats.Raw.Cr2;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents EXIF tags dictionary of raw image metadata package.
    /// </summary>
    public abstract class RawExifTagPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Key of the maker note entry in the tag store. RawMakerNotePackage and
        /// SetMakerNotePackage both go through it, unlike the fixed string keys used by every other
        /// tag here.
        /// </summary>
        internal string StorageKey;

        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Builds a new descriptor set on every call rather than returning a shared one.
            return new ExifPropertyDescriptors();
        }

        #region Public Members

        /// <summary>
        /// Gets the image manufacturer's proprietary tags.
        /// </summary>
        public virtual RawMakerNotePackage RawMakerNotePackage
        {
            // The base getter always reads the entry as a Cr2MakerNotePackage. A subclass whose
            // maker note is stored as another type has to override this virtual property.
            get { return GetValue(StorageKey).ToClass<Cr2MakerNotePackage>(); }
        }

        internal virtual void SetMakerNotePackage(RawMakerNotePackage value)
        {
            // Writes under StorageKey, the same key the getter reads, so StorageKey has to hold
            // the same value at write time and at read time for the package to be found again.
            SetValue(StorageKey, (object)value);
        }

        /// <summary>
        /// Gets the interoperability IFD pointer package.
        /// </summary>
        public InteroperabilityIFDPointerPackage InteroperabilityIFDPointerPackage
        {
            // Reads the same "InteroperabilityIFDPointer" key that InteroperabilityIFDPointer
            // reads as a long, so only one of the two forms can be stored at a time.
            get { return GetValue("InteroperabilityIFDPointer").ToClass<InteroperabilityIFDPointerPackage>(); }
        }

        internal void SetInteroperabilityIFDPointerPackage(InteroperabilityIFDPointerPackage value)
        {
            // Writing the package replaces any value stored by SetInteroperabilityIFDPointer under
            // the same key, and SetInteroperabilityIFDPointer likewise replaces the package.
            SetValue("InteroperabilityIFDPointer", (object)value);
        }

        /// <summary>
        /// Gets the interoperability data pointer within the raw image.
        /// </summary>
        public long InteroperabilityIFDPointer
        {
            // Each getter and its setter must use the identical key string. A mismatch makes the
            // setter write an entry that the getter never reads. 0L is the default value handed to
            // ToStruct.
            get { return GetValue("InteroperabilityIFDPointer").ToStruct<long>(0L); }
        }

        internal void SetInteroperabilityIFDPointer(long value)
        {
            SetValue("InteroperabilityIFDPointer", (object)value);
        }

        /// <summary>
        /// Gets the exposure time in seconds.
        /// </summary>
        public float ExposureTime
        {
            // Floating-point tags are read as double and narrowed to float, so a stored 1/3 comes
            // back as 0.33333334. 0d is the default value handed to ToStruct.
            get { return (float)GetValue("ExposureTime").ToStruct<double>(0d); }
        }

        internal void SetExposureTime(float value)
        {
            SetValue("ExposureTime", (object)(double)value);
        }

        /// <summary>
        /// Gets the F number.
        /// </summary>
        public float FNumber
        {
            get { return (float)GetValue("FNumber").ToStruct<double>(0d); }
        }

        internal void SetFNumber(float value)
        {
            SetValue("FNumber", (object)(double)value);
        }

        /// <summary>
        /// Gets the exposure program.
        /// </summary>
        public ushort ExposureProgram
        {
            // Integer tags of this kind are read as long and narrowed to ushort. A stored value
            // above 65535 wraps, so 70000 reads as 4464.
            get { return (ushort)GetValue("ExposureProgram").ToStruct<long>(0L); }
        }

        internal void SetExposureProgram(ushort value)
        {
            // Widened to long before boxing so the stored object has the type the getter asks
            // ToStruct for. A boxed ushort and a boxed long are different types once boxed.
            SetValue("ExposureProgram", (object)(long)value);
        }

        /// <summary>
        /// Gets the spectral sensitivity.
        /// </summary>
        public string SpectralSensitivity
        {
            get { return GetValue("SpectralSensitivity").ToString(); }
        }

        internal void SetSpectralSensitivity(string value)
        {
            SetValue("SpectralSensitivity", (object)value);
        }

        /// <summary>
        /// Gets the photographic sensitivity.
        /// </summary>
        public ushort PhotographicSensitivity
        {
            get { return (ushort)GetValue("PhotographicSensitivity").ToStruct<long>(0L); }
        }

        internal void SetPhotographicSensitivity(ushort value)
        {
            SetValue("PhotographicSensitivity", (object)(long)value);
        }

        /// <summary>
        /// Gets the OECF.
        /// </summary>
        public byte[] OECF
        {
            // Byte-array tags are returned as stored, with no decoding. How the bytes are laid out
            // depends on the tag.
            get { return GetValue("OECF").ToArray<byte>(); }
        }

        internal void SetOECF(byte[] value)
        {
            SetValue("OECF", (object)value);
        }

        /// <summary>
        /// Gets the sensitivity type.
        /// </summary>
        public ushort SensitivityType
        {
            get { return (ushort)GetValue("SensitivityType").ToStruct<long>(0L); }
        }

        internal void SetSensitivityType(ushort value)
        {
            SetValue("SensitivityType", (object)(long)value);
        }

        /// <summary>
        /// Gets the standard output sensitivity.
        /// </summary>
        public long StandardOutputSensitivity
        {
            // This tag is stored and read as long with no narrowing in this class, unlike the
            // ushort tags, so a value above 65535 such as 70000 reads back unchanged.
            get { return GetValue("StandardOutputSensitivity").ToStruct<long>(0L); }
        }

        internal void SetStandardOutputSensitivity(long value)
        {
            SetValue("StandardOutputSensitivity", (object)value);
        }

        /// <summary>
        /// Gets the recommended exposure index.
        /// </summary>
        public long RecommendedExposureIndex
        {
            get { return GetValue("RecommendedExposureIndex").ToStruct<long>(0L); }
        }

        internal void SetRecommendedExposureIndex(long value)
        {
            SetValue("RecommendedExposureIndex", (object)value);
        }

        /// <summary>
        /// Gets the ISO speed.
        /// </summary>
        public long ISOSpeed
        {
            get { return GetValue("ISOSpeed").ToStruct<long>(0L); }
        }

        internal void SetISOSpeed(long value)
        {
            SetValue("ISOSpeed", (object)value);
        }

        /// <summary>
        /// Gets the ISO speed latitude yyy.
        /// </summary>
        public long ISOSpeedLatitudeyyy
        {
            get { return GetValue("ISOSpeedLatitudeyyy").ToStruct<long>(0L); }
        }

        internal void SetISOSpeedLatitudeyyy(long value)
        {
            SetValue("ISOSpeedLatitudeyyy", (object)value);
        }

        /// <summary>
        /// Gets the ISO speed latitude zzz.
        /// </summary>
        public long ISOSpeedLatitudezzz
        {
            get { return GetValue("ISOSpeedLatitudezzz").ToStruct<long>(0L); }
        }

        internal void SetISOSpeedLatitudezzz(long value)
        {
            SetValue("ISOSpeedLatitudezzz", (object)value);
        }

        /// <summary>
        /// Gets the Exif version.
        /// </summary>
        public byte[] ExifVersion
        {
            // Returned as the raw bytes stored for the tag, not as a parsed version number.
            get { return GetValue("ExifVersion").ToArray<byte>(); }
        }

        internal void SetExifVersion(byte[] value)
        {
            SetValue("ExifVersion", (object)value);
        }

        /// <summary>
        /// Gets the date/time of the original image data generation.
        /// </summary>
        public string DateTimeOriginal
        {
            get { return GetValue("DateTimeOriginal").ToString(); }
        }

        internal void SetDateTimeOriginal(string value)
        {
            SetValue("DateTimeOriginal", (object)value);
        }

        /// <summary>
        /// Gets the date/time when the image was stored as digital data.
        /// </summary>
        public string DateTimeDigitized
        {
            get { return GetValue("DateTimeDigitized").ToString(); }
        }

        internal void SetDateTimeDigitized(string value)
        {
            SetValue("DateTimeDigitized", (object)value);
        }

        /// <summary>
        /// Gets the offset time.
        /// </summary>
        public string OffsetTime
        {
            get { return GetValue("OffsetTime").ToString(); }
        }

        internal void SetOffsetTime(string value)
        {
            SetValue("OffsetTime", (object)value);
        }

        /// <summary>
        /// Gets the offset time of original image.
        /// </summary>
        public string OffsetTimeOriginal
        {
            get { return GetValue("OffsetTimeOriginal").ToString(); }
        }

        internal void SetOffsetTimeOriginal(string value)
        {
            SetValue("OffsetTimeOriginal", (object)value);
        }

        /// <summary>
        /// Gets the offset time of digitized image.
        /// </summary>
        public string OffsetTimeDigitized
        {
            get { return GetValue("OffsetTimeDigitized").ToString(); }
        }

        internal void SetOffsetTimeDigitized(string value)
        {
            SetValue("OffsetTimeDigitized", (object)value);
        }

        /// <summary>
        /// Gets the components configuration data.
        /// </summary>
        public byte[] ComponentsConfiguration
        {
            get { return GetValue("ComponentsConfiguration").ToArray<byte>(); }
        }

        internal void SetComponentsConfiguration(byte[] value)
        {
            SetValue("ComponentsConfiguration", (object)value);
        }

        /// <summary>
        /// Gets the shutter speed value.
        /// </summary>
        public float ShutterSpeedValue
        {
            get { return (float)GetValue("ShutterSpeedValue").ToStruct<double>(0d); }
        }

        internal void SetShutterSpeedValue(float value)
        {
            SetValue("ShutterSpeedValue", (object)(double)value);
        }

        /// <summary>
        /// Gets the aperture value.
        /// </summary>
        public float ApertureValue
        {
            get { return (float)GetValue("ApertureValue").ToStruct<double>(0d); }
        }

        internal void SetApertureValue(float value)
        {
            SetValue("ApertureValue", (object)(double)value);
        }

        /// <summary>
        /// Gets the brightness value.
        /// </summary>
        public float BrightnessValue
        {
            get { return (float)GetValue("BrightnessValue").ToStruct<double>(0d); }
        }

        internal void SetBrightnessValue(float value)
        {
            SetValue("BrightnessValue", (object)(double)value);
        }

        /// <summary>
        /// Gets the exposure bias value.
        /// </summary>
        public float ExposureBiasValue
        {
            get { return (float)GetValue("ExposureBiasValue").ToStruct<double>(0d); }
        }

        internal void SetExposureBiasValue(float value)
        {
            SetValue("ExposureBiasValue", (object)(double)value);
        }

        /// <summary>
        /// Gets the max aperture value.
        /// </summary>
        public float MaxApertureValue
        {
            get { return (float)GetValue("MaxApertureValue").ToStruct<double>(0d); }
        }

        internal void SetMaxApertureValue(float value)
        {
            SetValue("MaxApertureValue", (object)(double)value);
        }

        /// <summary>
        /// Gets the subject distance.
        /// </summary>
        public float SubjectDistance
        {
            get { return (float)GetValue("SubjectDistance").ToStruct<double>(0d); }
        }

        internal void SetSubjectDistance(float value)
        {
            SetValue("SubjectDistance", (object)(double)value);
        }

        /// <summary>
        /// Gets the metering mode.
        /// </summary>
        public ushort MeteringMode
        {
            get { return (ushort)GetValue("MeteringMode").ToStruct<long>(0L); }
        }

        internal void SetMeteringMode(ushort value)
        {
            SetValue("MeteringMode", (object)(long)value);
        }

        /// <summary>
        /// Gets the light source.
        /// </summary>
        public ushort LightSource
        {
            get { return (ushort)GetValue("LightSource").ToStruct<long>(0L); }
        }

        internal void SetLightSource(ushort value)
        {
            SetValue("LightSource", (object)(long)value);
        }

        /// <summary>
        /// Gets the flash.
        /// </summary>
        public ushort Flash
        {
            get { return (ushort)GetValue("Flash").ToStruct<long>(0L); }
        }

        internal void SetFlash(ushort value)
        {
            SetValue("Flash", (object)(long)value);
        }

        /// <summary>
        /// Gets the focal length.
        /// </summary>
        public float FocalLength
        {
            get { return (float)GetValue("FocalLength").ToStruct<double>(0d); }
        }

        internal void SetFocalLength(float value)
        {
            SetValue("FocalLength", (object)(double)value);
        }

        /// <summary>
        /// Gets the subject area.
        /// </summary>
        public ushort SubjectArea
        {
            get { return (ushort)GetValue("SubjectArea").ToStruct<long>(0L); }
        }

        internal void SetSubjectArea(ushort value)
        {
            SetValue("SubjectArea", (object)(long)value);
        }

        /// <summary>
        /// Gets the user comment.
        /// </summary>
        public byte[] UserComment
        {
            get { return GetValue("UserComment").ToArray<byte>(); }
        }

        internal void SetUserComment(byte[] value)
        {
            SetValue("UserComment", (object)value);
        }

        /// <summary>
        /// Gets the sub sec time.
        /// </summary>
        public string SubSecTime
        {
            get { return GetValue("SubSecTime").ToString(); }
        }

        internal void SetSubSecTime(string value)
        {
            SetValue("SubSecTime", (object)value);
        }

        /// <summary>
        /// Gets the sub sec time of the original image.
        /// </summary>
        public string SubSecTimeOriginal
        {
            get { return GetValue("SubSecTimeOriginal").ToString(); }
        }

        internal void SetSubSecTimeOriginal(string value)
        {
            SetValue("SubSecTimeOriginal", (object)value);
        }

        /// <summary>
        /// Gets the sub sec time of the digitized image.
        /// </summary>
        public string SubSecTimeDigitized
        {
            get { return GetValue("SubSecTimeDigitized").ToString(); }
        }

        internal void SetSubSecTimeDigitized(string value)
        {
            SetValue("SubSecTimeDigitized", (object)value);
        }

        /// <summary>
        /// Gets the temperature.
        /// </summary>
        public float Temperature
        {
            get { return (float)GetValue("Temperature").ToStruct<double>(0d); }
        }

        internal void SetTemperature(float value)
        {
            SetValue("Temperature", (object)(double)value);
        }

        /// <summary>
        /// Gets the humidity.
        /// </summary>
        public float Humidity
        {
            get { return (float)GetValue("Humidity").ToStruct<double>(0d); }
        }

        internal void SetHumidity(float value)
        {
            SetValue("Humidity", (object)(double)value);
        }

        /// <summary>
        /// Gets the pressure.
        /// </summary>
        public float Pressure
        {
            get { return (float)GetValue("Pressure").ToStruct<double>(0d); }
        }

        internal void SetPressure(float value)
        {
            SetValue("Pressure", (object)(double)value);
        }

        /// <summary>
        /// Gets the depth of the water.
        /// </summary>
        public float WaterDepth
        {
            get { return (float)GetValue("WaterDepth").ToStruct<double>(0d); }
        }

        internal void SetWaterDepth(float value)
        {
            SetValue("WaterDepth", (object)(double)value);
        }

        /// <summary>
        /// Gets the acceleration.
        /// </summary>
        public float Acceleration
        {
            get { return (float)GetValue("Acceleration").ToStruct<double>(0d); }
        }

        internal void SetAcceleration(float value)
        {
            SetValue("Acceleration", (object)(double)value);
        }

        /// <summary>
        /// Gets the camera elevation angle.
        /// </summary>
        public float CameraElevationAngle
        {
            get { return (float)GetValue("CameraElevationAngle").ToStruct<double>(0d); }
        }

        internal void SetCameraElevationAngle(float value)
        {
            SetValue("CameraElevationAngle", (object)(double)value);
        }

        /// <summary>
        /// Gets the Flashpix format version supported by a FPXR file.
        /// </summary>
        public byte[] FlashpixVersion
        {
            // Like ExifVersion, this is the raw byte array with no parsing into a number.
            get { return GetValue("FlashpixVersion").ToArray<byte>(); }
        }

        internal void SetFlashpixVersion(byte[] value)
        {
            SetValue("FlashpixVersion", (object)value);
        }

        /// <summary>
        /// Gets the color space value.
        /// </summary>
        public ushort ColorSpace
        {
            // In EXIF, ColorSpace 1 is sRGB and 65535 is uncalibrated. Both fit a ushort, so
            // neither is altered by the narrowing cast.
            get { return (ushort)GetValue("ColorSpace").ToStruct<long>(0L); }
        }

        internal void SetColorSpace(ushort value)
        {
            SetValue("ColorSpace", (object)(long)value);
        }

        /// <summary>
        /// Gets the valid image width.
        /// </summary>
        public long PixelXDimension
        {
            get { return GetValue("PixelXDimension").ToStruct<long>(0L); }
        }

        internal void SetPixelXDimension(long value)
        {
            SetValue("PixelXDimension", (object)value);
        }

        /// <summary>
        /// Gets the valid image height.
        /// </summary>
        public long PixelYDimension
        {
            get { return GetValue("PixelYDimension").ToStruct<long>(0L); }
        }

        internal void SetPixelYDimension(long value)
        {
            SetValue("PixelYDimension", (object)value);
        }

        /// <summary>
        /// Gets the related audio file.
        /// </summary>
        public string RelatedSoundFile
        {
            get { return GetValue("RelatedSoundFile").ToString(); }
        }

        internal void SetRelatedSoundFile(string value)
        {
            SetValue("RelatedSoundFile", (object)value);
        }

        /// <summary>
        /// Gets the strobe energy when the image was taken.
        /// </summary>
        public float FlashEnergy
        {
            get { return (float)GetValue("FlashEnergy").ToStruct<double>(0d); }
        }

        internal void SetFlashEnergy(float value)
        {
            SetValue("FlashEnergy", (object)(double)value);
        }

        /// <summary>
        /// Gets the spatial frequency response.
        /// </summary>
        public byte[] SpatialFrequencyResponse
        {
            get { return GetValue("SpatialFrequencyResponse").ToArray<byte>(); }
        }

        internal void SetSpatialFrequencyResponse(byte[] value)
        {
            SetValue("SpatialFrequencyResponse", (object)value);
        }

        /// <summary>
        /// Gets the X-resolution of the focal plane of the lens.
        /// </summary>
        public float FocalPlaneXResolution
        {
            get { return (float)GetValue("FocalPlaneXResolution").ToStruct<double>(0d); }
        }

        internal void SetFocalPlaneXResolution(float value)
        {
            SetValue("FocalPlaneXResolution", (object)(double)value);
        }

        /// <summary>
        /// Gets the Y-resolution of the focal plane of the lens.
        /// </summary>
        public float FocalPlaneYResolution
        {
            get { return (float)GetValue("FocalPlaneYResolution").ToStruct<double>(0d); }
        }

        internal void SetFocalPlaneYResolution(float value)
        {
            SetValue("FocalPlaneYResolution", (object)(double)value);
        }

        /// <summary>
        /// Gets the unit for measuring of the focal plane of the lens.
        /// </summary>
        public ushort FocalPlaneResolutionUnit
        {
            get { return (ushort)GetValue("FocalPlaneResolutionUnit").ToStruct<long>(0L); }
        }

        internal void SetFocalPlaneResolutionUnit(ushort value)
        {
            SetValue("FocalPlaneResolutionUnit", (object)(long)value);
        }

        /// <summary>
        /// Gets the location of the main subject.
        /// </summary>
        public ushort SubjectLocation
        {
            get { return (ushort)GetValue("SubjectLocation").ToStruct<long>(0L); }
        }

        internal void SetSubjectLocation(ushort value)
        {
            SetValue("SubjectLocation", (object)(long)value);
        }

        /// <summary>
        /// Gets the exposure index selected on the camera.
        /// </summary>
        public float ExposureIndex
        {
            get { return (float)GetValue("ExposureIndex").ToStruct<double>(0d); }
        }

        internal void SetExposureIndex(float value)
        {
            SetValue("ExposureIndex", (object)(double)value);
        }

        /// <summary>
        /// Gets the image sensor method.
        /// </summary>
        public ushort SensingMethod
        {
            get { return (ushort)GetValue("SensingMethod").ToStruct<long>(0L); }
        }

        internal void SetSensingMethod(ushort value)
        {
            SetValue("SensingMethod", (object)(long)value);
        }

        /// <summary>
        /// Gets the file source.
        /// </summary>
        public byte[] FileSource
        {
            get { return GetValue("FileSource").ToArray<byte>(); }
        }

        internal void SetFileSource(byte[] value)
        {
            SetValue("FileSource", (object)value);
        }

        /// <summary>
        /// Gets the scene type.
        /// </summary>
        public byte[] SceneType
        {
            get { return GetValue("SceneType").ToArray<byte>(); }
        }

        internal void SetSceneType(byte[] value)
        {
            SetValue("SceneType", (object)value);
        }

        /// <summary>
        /// Gets the color registration.
        /// </summary>
        public byte[] CFAPattern
        {
            get { return GetValue("CFAPattern").ToArray<byte>(); }
        }

        internal void SetCFAPattern(byte[] value)
        {
            SetValue("CFAPattern", (object)value);
        }

        /// <summary>
        /// Gets the use of special processing.
        /// </summary>
        public ushort CustomRendered
        {
            get { return (ushort)GetValue("CustomRendered").ToStruct<long>(0L); }
        }

        internal void SetCustomRendered(ushort value)
        {
            SetValue("CustomRendered", (object)(long)value);
        }

        /// <summary>
        /// Gets the exposure mode settings.
        /// </summary>
        public ushort ExposureMode
        {
            get { return (ushort)GetValue("ExposureMode").ToStruct<long>(0L); }
        }

        internal void SetExposureMode(ushort value)
        {
            SetValue("ExposureMode", (object)(long)value);
        }

        /// <summary>
        /// Gets the white balance mode.
        /// </summary>
        public ushort WhiteBalance
        {
            get { return (ushort)GetValue("WhiteBalance").ToStruct<long>(0L); }
        }

        internal void SetWhiteBalance(ushort value)
        {
            SetValue("WhiteBalance", (object)(long)value);
        }

        /// <summary>
        /// Gets the digital zoom ratio.
        /// </summary>
        public float DigitalZoomRatio
        {
            get { return (float)GetValue("DigitalZoomRatio").ToStruct<double>(0d); }
        }

        internal void SetDigitalZoomRatio(float value)
        {
            SetValue("DigitalZoomRatio", (object)(double)value);
        }

        /// <summary>
        /// Gets the focal length in 35mm film.
        /// </summary>
        public ushort FocalLengthIn35mmFilm
        {
            // In EXIF, 0 here means the 35 mm equivalent is unknown. 0 is also the default handed
            // to ToStruct, so an absent tag and an unknown value read the same.
            get { return (ushort)GetValue("FocalLengthIn35mmFilm").ToStruct<long>(0L); }
        }

        internal void SetFocalLengthIn35mmFilm(ushort value)
        {
            SetValue("FocalLengthIn35mmFilm", (object)(long)value);
        }

        /// <summary>
        /// Gets the scene capture type.
        /// </summary>
        public ushort SceneCaptureType
        {
            get { return (ushort)GetValue("SceneCaptureType").ToStruct<long>(0L); }
        }

        internal void SetSceneCaptureType(ushort value)
        {
            SetValue("SceneCaptureType", (object)(long)value);
        }

        /// <summary>
        /// Gets the degree of overall image gain adjustment.
        /// </summary>
        public float GainControl
        {
            get { return (float)GetValue("GainControl").ToStruct<double>(0d); }
        }

        internal void SetGainControl(float value)
        {
            SetValue("GainControl", (object)(double)value);
        }

        /// <summary>
        /// Gets the direction of contrast processing applied by the camera.
        /// </summary>
        public ushort Contrast
        {
            get { return (ushort)GetValue("Contrast").ToStruct<long>(0L); }
        }

        internal void SetContrast(ushort value)
        {
            SetValue("Contrast", (object)(long)value);
        }

        /// <summary>
        /// Gets the direction of saturation processing applied by the camera.
        /// </summary>
        public ushort Saturation
        {
            get { return (ushort)GetValue("Saturation").ToStruct<long>(0L); }
        }

        internal void SetSaturation(ushort value)
        {
            SetValue("Saturation", (object)(long)value);
        }

        /// <summary>
        /// Gets the direction of sharpness processing applied by the camera.
        /// </summary>
        public ushort Sharpness
        {
            get { return (ushort)GetValue("Sharpness").ToStruct<long>(0L); }
        }

        internal void SetSharpness(ushort value)
        {
            SetValue("Sharpness", (object)(long)value);
        }

        /// <summary>
        /// Gets the information on the picture-taking conditions of a particular camera model.
        /// </summary>
        public byte[] DeviceSettingDescription
        {
            get { return GetValue("DeviceSettingDescription").ToArray<byte>(); }
        }

        internal void SetDeviceSettingDescription(byte[] value)
        {
            SetValue("DeviceSettingDescription", (object)value);
        }

        /// <summary>
        /// Gets the distance to the subject.
        /// </summary>
        public ushort SubjectDistanceRange
        {
            get { return (ushort)GetValue("SubjectDistanceRange").ToStruct<long>(0L); }
        }

        internal void SetSubjectDistanceRange(ushort value)
        {
            SetValue("SubjectDistanceRange", (object)(long)value);
        }

        /// <summary>
        /// Gets the image unique identifier.
        /// </summary>
        public string ImageUniqueID
        {
            get { return GetValue("ImageUniqueID").ToString(); }
        }

        internal void SetImageUniqueID(string value)
        {
            SetValue("ImageUniqueID", (object)value);
        }

        /// <summary>
        /// Gets the camera owner's name.
        /// </summary>
        public string CameraOwnerName
        {
            get { return GetValue("CameraOwnerName").ToString(); }
        }

        internal void SetCameraOwnerName(string value)
        {
            SetValue("CameraOwnerName", (object)value);
        }

        /// <summary>
        /// Gets the camera body serial number.
        /// </summary>
        public string BodySerialNumber
        {
            get { return GetValue("BodySerialNumber").ToString(); }
        }

        internal void SetBodySerialNumber(string value)
        {
            SetValue("BodySerialNumber", (object)value);
        }

        /// <summary>
        /// Gets the lens specification.
        /// </summary>
        public double[] LensSpecification
        {
            // Returned as a double array, whereas the single rational tags in this class are
            // narrowed to float.
            get { return GetValue("LensSpecification").ToArray<double>(); }
        }

        internal void SetLensSpecification(double[] value)
        {
            SetValue("LensSpecification", (object)value);
        }

        /// <summary>
        /// Gets the lens's model name.
        /// </summary>
        public string LensModel
        {
            get { return GetValue("LensModel").ToString(); }
        }

        internal void SetLensModel(string value)
        {
            SetValue("LensModel", (object)value);
        }

        /// <summary>
        /// Gets the lens's manufacturer name.
        /// </summary>
        public string LensMake
        {
            get { return GetValue("LensMake").ToString(); }
        }

        internal void SetLensMake(string value)
        {
            SetValue("LensMake", (object)value);
        }

        /// <summary>
        /// Gets the lens's serial number.
        /// </summary>
        public string LensSerialNumber
        {
            get { return GetValue("LensSerialNumber").ToString(); }
        }

        internal void SetLensSerialNumber(string value)
        {
            SetValue("LensSerialNumber", (object)value);
        }

        /// <summary>
        /// Gets the picture type of the output image.
        /// </summary>
        public ushort CompositeImage
        {
            get { return (ushort)GetValue("CompositeImage").ToStruct<long>(0L); }
        }

        internal void SetCompositeImage(ushort value)
        {
            SetValue("CompositeImage", (object)(long)value);
        }

        /// <summary>
        /// Gets the number of source images used for composing an image.
        /// </summary>
        public ushort SourceImageNumberOfCompositeImage
        {
            get { return (ushort)GetValue("SourceImageNumberOfCompositeImage").ToStruct<long>(0L); }
        }

        internal void SetSourceImageNumberOfCompositeImage(ushort value)
        {
            SetValue("SourceImageNumberOfCompositeImage", (object)(long)value);
        }

        /// <summary>
        /// Gets the source exposure times of composite image.
        /// </summary>
        public byte[] SourceExposureTimesOfCompositeImage
        {
            get { return GetValue("SourceExposureTimesOfCompositeImage").ToArray<byte>(); }
        }

        internal void SetSourceExposureTimesOfCompositeImage(byte[] value)
        {
            SetValue("SourceExposureTimesOfCompositeImage", (object)value);
        }

        /// <summary>
        /// Gets the gamma value.
        /// </summary>
        public float Gamma
        {
            get { return (float)GetValue("Gamma").ToStruct<double>(0d); }
        }

        internal void SetGamma(float value)
        {
            SetValue("Gamma", (object)(double)value);
        }

        /// <summary>
        /// Reads a number stored under the fixed key "MakerNote". RawMakerNotePackage reads the
        /// entry found under StorageKey instead.
        /// </summary>
        public long MakerNote
        {
            get { return GetValue("MakerNote").ToStruct<long>(0L); }
        }

        /// <summary>
        /// Writes only the numeric "MakerNote" entry. The package read by RawMakerNotePackage is
        /// written by SetMakerNotePackage.
        /// </summary>
        internal void SetMakerNote(long value)
        {
            SetValue("MakerNote", (object)value);
        }

        #endregion
    }
}
