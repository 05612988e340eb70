using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tiff;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Common;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// Cr2 MakerNote <see cref="MetadataPackage"/>.
    /// </summary>
    public sealed class Cr2MakerNotePackage : RawMakerNotePackage
    {
        /// <summary>
        /// Gets all packageable properties of the package.
        /// </summary>
        /// <returns>The property descriptors of the package.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPackageableProperties()
        {
            // Builds a fresh RawPropertyDescriptors on every call rather than caching a shared
            // set. Callers that mutate the result therefore do not affect later calls.
            return new RawPropertyDescriptors();
        }

        #region Sub packages

        /// <summary>
        /// Gets and sets CameraSettings <see cref="Cr2CameraSettingsPackage"/>.
        /// </summary>
        public Cr2CameraSettingsPackage Cr2CameraSettingsPackage { get => GetValue(StringTable.GetTagName(-510300932)).ToClass<Cr2CameraSettingsPackage>(); set => SetValue(StringTable.GetTagName(-510300932), (object)value); }

        /// <summary>
        /// Gets and sets CameraSettings.
        /// </summary>
        public long CameraSettings { get => GetValue(StringTable.GetTagName(-510300963)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510300963), (object)value); }

        /// <summary>
        /// Gets and sets FocalLength <see cref="Cr2FocalLengthPackage"/>.
        /// </summary>
        public Cr2FocalLengthPackage Cr2FocalLengthPackage { get => GetValue(StringTable.GetTagName(-510301008)).ToClass<Cr2FocalLengthPackage>(); set => SetValue(StringTable.GetTagName(-510301008), (object)value); }

        /// <summary>
        /// Gets and sets FocalLength.
        /// </summary>
        public long Cr2FocalLength { get => GetValue(StringTable.GetTagName(-510301039)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510301039), (object)value); }

        /// <summary>
        /// Gets and sets ShotInfo <see cref="Cr2ShotInfoPackage"/>.
        /// </summary>
        public Cr2ShotInfoPackage Cr2ShotInfoPackage { get => GetValue(StringTable.GetTagName(-510301084)).ToClass<Cr2ShotInfoPackage>(); set => SetValue(StringTable.GetTagName(-510301084), (object)value); }

        /// <summary>
        /// Gets and sets ShotInfo.
        /// </summary>
        public long Cr2ShotInfo { get => GetValue(StringTable.GetTagName(-510301120)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510301120), (object)value); }

        /// <summary>
        /// Gets and sets Panorama <see cref="Cr2PanoramaPackage"/>.
        /// </summary>
        public Cr2PanoramaPackage Cr2PanoramaPackage { get => GetValue(StringTable.GetTagName(-510301098)).ToClass<Cr2PanoramaPackage>(); set => SetValue(StringTable.GetTagName(-510301098), (object)value); }

        /// <summary>
        /// Gets and sets Panorama.
        /// </summary>
        public long Cr2Panorama { get => GetValue(StringTable.GetTagName(-510301139)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510301139), (object)value); }

        /// <summary>
        /// Gets and sets MovieInfo <see cref="Cr2MovieInfoPackage"/>.
        /// </summary>
        public Cr2MovieInfoPackage Cr2MovieInfoPackage { get => GetValue(StringTable.GetTagName(-510301181)).ToClass<Cr2MovieInfoPackage>(); set => SetValue(StringTable.GetTagName(-510301181), (object)value); }

        /// <summary>
        /// Gets and sets MovieInfo.
        /// </summary>
        public long Cr2MovieInfo { get => GetValue(StringTable.GetTagName(-510301159)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510301159), (object)value); }

        /// <summary>
        /// Unlike most groups in this class, the AF info package has no public property; only code
        /// inside the assembly can read it. The tag id must match the one in SetAfInfoPackage,
        /// because the pair is the only way to reach this entry.
        /// </summary>
        internal Cr2AFInfoPackage GetAfInfoPackage() => GetValue(StringTable.GetTagName(-510307346)).ToClass<Cr2AFInfoPackage>();

        /// <summary>
        /// Replaces the AF info package under the same tag id that GetAfInfoPackage reads. The
        /// paired offset at -510307385 is a separate entry and is not updated here, so a caller
        /// that changes the package sets the offset itself if needed.
        /// </summary>
        internal void SetAfInfoPackage(Cr2AFInfoPackage value) => SetValue(StringTable.GetTagName(-510307346), (object)value);

        /// <summary>
        /// Reads the AF info offset, returning 0 when the entry is absent, so a caller cannot tell
        /// a zero offset from a missing one. It is kept next to the package accessors, but it uses
        /// its own tag id, -510307385, not the package's -510307346.
        /// </summary>
        internal long GetAfInfoOffset() => GetValue(StringTable.GetTagName(-510307385)).ToStruct<long>(0L);

        /// <summary>
        /// Stores the AF info offset as a boxed long under the same tag id that GetAfInfoOffset
        /// reads. Setting this value does not touch the AF info package stored by SetAfInfoPackage.
        /// </summary>
        internal void SetAfInfoOffset(long value) => SetValue(StringTable.GetTagName(-510307385), (object)value);

        /// <summary>
        /// Gets and sets AFInfo2 <see cref="Cr2AFInfo2Package"/>.
        /// </summary>
        public Cr2AFInfo2Package Cr2AFInfo2Package { get => GetValue(StringTable.GetTagName(-510307369)).ToClass<Cr2AFInfo2Package>(); set => SetValue(StringTable.GetTagName(-510307369), (object)value); }

        /// <summary>
        /// Gets and sets AFInfo2.
        /// </summary>
        public long Cr2AFInfo2 { get => GetValue(StringTable.GetTagName(-510307409)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307409), (object)value); }

        /// <summary>
        /// Gets and sets WBInfo <see cref="Cr2WBInfoPackage"/>.
        /// </summary>
        public Cr2WBInfoPackage Cr2WBInfoPackage { get => GetValue(StringTable.GetTagName(-510307394)).ToClass<Cr2WBInfoPackage>(); set => SetValue(StringTable.GetTagName(-510307394), (object)value); }

        /// <summary>
        /// Gets and sets WBInfo.
        /// </summary>
        public long Cr2WBInfo { get => GetValue(StringTable.GetTagName(-510307433)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307433), (object)value); }

        /// <summary>
        /// Gets and sets TimeInfo <see cref="Cr2TimeInfoPackage"/>.
        /// </summary>
        public Cr2TimeInfoPackage Cr2TimeInfoPackage { get => GetValue(StringTable.GetTagName(-510307481)).ToClass<Cr2TimeInfoPackage>(); set => SetValue(StringTable.GetTagName(-510307481), (object)value); }

        /// <summary>
        /// Gets and sets TimeInfo.
        /// </summary>
        public long Cr2TimeInfo { get => GetValue(StringTable.GetTagName(-510307458)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307458), (object)value); }

        /// <summary>
        /// Gets and sets AFInfo3 <see cref="Cr2AFInfo2Package"/>.
        /// </summary>
        public Cr2AFInfo2Package Cr2AFInfo3Package { get => GetValue(StringTable.GetTagName(-510307508)).ToClass<Cr2AFInfo2Package>(); set => SetValue(StringTable.GetTagName(-510307508), (object)value); }

        /// <summary>
        /// Gets and sets AFInfo3.
        /// </summary>
        public long Cr2AFInfo3 { get => GetValue(StringTable.GetTagName(-510307548)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307548), (object)value); }

        /// <summary>
        /// Gets and sets Functions1D <see cref="Cr2Functions1DPackage"/>.
        /// </summary>
        public Cr2Functions1DPackage Cr2Functions1DPackage { get => GetValue(StringTable.GetTagName(-510307525)).ToClass<Cr2Functions1DPackage>(); set => SetValue(StringTable.GetTagName(-510307525), (object)value); }

        /// <summary>
        /// Gets and sets Functions1D.
        /// </summary>
        public long Cr2Functions1D { get => GetValue(StringTable.GetTagName(-510307561)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307561), (object)value); }

        /// <summary>
        /// Gets and sets PersonalFuncs <see cref="Cr2PersonalFuncsPackage"/>.
        /// </summary>
        public Cr2PersonalFuncsPackage Cr2PersonalFuncsPackage { get => GetValue(StringTable.GetTagName(-510307606)).ToClass<Cr2PersonalFuncsPackage>(); set => SetValue(StringTable.GetTagName(-510307606), (object)value); }

        /// <summary>
        /// Gets and sets PersonalFuncs.
        /// </summary>
        public long Cr2PersonalFuncs { get => GetValue(StringTable.GetTagName(-510307644)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307644), (object)value); }

        /// <summary>
        /// Gets and sets PersonalFuncValues <see cref="Cr2PersonalFuncValuesPackage"/>.
        /// </summary>
        public Cr2PersonalFuncValuesPackage Cr2PersonalFuncValuesPackage { get => GetValue(StringTable.GetTagName(-510307619)).ToClass<Cr2PersonalFuncValuesPackage>(); set => SetValue(StringTable.GetTagName(-510307619), (object)value); }

        /// <summary>
        /// Gets and sets PersonalFuncValues.
        /// </summary>
        public long Cr2PersonalFuncValues { get => GetValue(StringTable.GetTagName(-510307710)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307710), (object)value); }

        /// <summary>
        /// Gets and sets FileInfo <see cref="Cr2FileInfoPackage"/>.
        /// </summary>
        public Cr2FileInfoPackage Cr2FileInfoPackage { get => GetValue(StringTable.GetTagName(-510307682)).ToClass<Cr2FileInfoPackage>(); set => SetValue(StringTable.GetTagName(-510307682), (object)value); }

        /// <summary>
        /// Gets and sets FileInfo.
        /// </summary>
        public long Cr2FileInfo { get => GetValue(StringTable.GetTagName(-510307723)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307723), (object)value); }

        /// <summary>
        /// Gets and sets CropInfo <see cref="Cr2CropInfoPackage"/>.
        /// </summary>
        public Cr2CropInfoPackage Cr2CropInfoPackage { get => GetValue(StringTable.GetTagName(-510307765)).ToClass<Cr2CropInfoPackage>(); set => SetValue(StringTable.GetTagName(-510307765), (object)value); }

        /// <summary>
        /// Gets and sets CropInfo.
        /// </summary>
        public long Cr2CropInfo { get => GetValue(StringTable.GetTagName(-510307806)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307806), (object)value); }

        /// <summary>
        /// Reads the entry as a RawCursorSet, not as one of the Cr2 group packages. The result
        /// takes whatever ToClass yields for this tag, and the method is internal, so code outside
        /// the assembly cannot reach this entry through the package.
        /// </summary>
        internal RawCursorSet GetCr2TagPackage() => GetValue(StringTable.GetTagName(-510307792)).ToClass<RawCursorSet>();

        /// <summary>
        /// Stores the RawCursorSet under the tag id that GetCr2TagPackage reads. Both methods have
        /// to be changed together, otherwise a round trip through this pair loses the value.
        /// </summary>
        internal void SetCr2TagPackage(RawCursorSet value) => SetValue(StringTable.GetTagName(-510307792), (object)value);

        /// <summary>
        /// Reads the aspect-info offset, or 0 when the entry is absent. A stored offset of 0
        /// therefore reads the same as a missing one. The tag id here differs from the ids used by
        /// the public Cr2AspectInfoPackage and Cr2AspectInfo properties, so writing through one
        /// path does not go through the others.
        /// </summary>
        internal long GetAspectOffset() => GetValue(StringTable.GetTagName(-510307827)).ToStruct<long>(0L);

        /// <summary>
        /// Writes the aspect-info offset under the same tag id that GetAspectOffset reads. The two
        /// ids must stay identical or the value set here will not be read back. The long is boxed
        /// before it is stored, and ToStruct&lt;long&gt; later unboxes it.
        /// </summary>
        internal void SetAspectOffset(long value) => SetValue(StringTable.GetTagName(-510307827), (object)value);

        /// <summary>
        /// Gets and sets AspectInfo <see cref="Cr2AspectInfoPackage"/>.
        /// </summary>
        public Cr2AspectInfoPackage Cr2AspectInfoPackage { get => GetValue(StringTable.GetTagName(-510307871)).ToClass<Cr2AspectInfoPackage>(); set => SetValue(StringTable.GetTagName(-510307871), (object)value); }

        /// <summary>
        /// Gets and sets AspectInfo.
        /// </summary>
        public long Cr2AspectInfo { get => GetValue(StringTable.GetTagName(-510307842)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307842), (object)value); }

        /// <summary>
        /// Gets and sets Processing <see cref="Cr2ProcessingPackage"/>.
        /// </summary>
        public Cr2ProcessingPackage Cr2ProcessingPackage { get => GetValue(StringTable.GetTagName(-510307886)).ToClass<Cr2ProcessingPackage>(); set => SetValue(StringTable.GetTagName(-510307886), (object)value); }

        /// <summary>
        /// Gets and sets Processing.
        /// </summary>
        public long Cr2Processing { get => GetValue(StringTable.GetTagName(-510307921)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307921), (object)value); }

        /// <summary>
        /// Gets and sets ColorBalance <see cref="Cr2ColorBalancePackage"/>.
        /// </summary>
        public Cr2ColorBalancePackage Cr2ColorBalancePackage { get => GetValue(StringTable.GetTagName(-510307965)).ToClass<Cr2ColorBalancePackage>(); set => SetValue(StringTable.GetTagName(-510307965), (object)value); }

        /// <summary>
        /// Gets and sets ColorBalance.
        /// </summary>
        public long Cr2ColorBalance { get => GetValue(StringTable.GetTagName(-510307938)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307938), (object)value); }

        /// <summary>
        /// Gets and sets ModifiedInfo <see cref="Cr2ModifiedInfoPackage"/>.
        /// </summary>
        public Cr2ModifiedInfoPackage Cr2ModifiedInfoPackage { get => GetValue(StringTable.GetTagName(-510307984)).ToClass<Cr2ModifiedInfoPackage>(); set => SetValue(StringTable.GetTagName(-510307984), (object)value); }

        /// <summary>
        /// Gets and sets ModifiedInfo.
        /// </summary>
        public long Cr2ModifiedInfo { get => GetValue(StringTable.GetTagName(-510308013)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308013), (object)value); }

        /// <summary>
        /// Gets and sets SensorInfo <see cref="Cr2SensorInfoPackage"/>.
        /// </summary>
        public Cr2SensorInfoPackage Cr2SensorInfoPackage { get => GetValue(StringTable.GetTagName(-510308059)).ToClass<Cr2SensorInfoPackage>(); set => SetValue(StringTable.GetTagName(-510308059), (object)value); }

        /// <summary>
        /// Gets and sets SensorInfo.
        /// </summary>
        public long Cr2SensorInfo { get => GetValue(StringTable.GetTagName(-510308094)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308094), (object)value); }

        /// <summary>
        /// Gets and sets ColorInfo <see cref="Cr2ColorInfoPackage"/>.
        /// </summary>
        public Cr2ColorInfoPackage Cr2ColorInfoPackage { get => GetValue(StringTable.GetTagName(-510308074)).ToClass<Cr2ColorInfoPackage>(); set => SetValue(StringTable.GetTagName(-510308074), (object)value); }

        /// <summary>
        /// Gets and sets ColorInfo.
        /// </summary>
        public long Cr2ColorInfo { get => GetValue(StringTable.GetTagName(-510308116)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308116), (object)value); }

        /// <summary>
        /// Gets and sets AFMicroAdj <see cref="Cr2AFMicroAdjPackage"/>.
        /// </summary>
        public Cr2AFMicroAdjPackage Cr2AFMicroAdjPackage { get => GetValue(StringTable.GetTagName(-510308159)).ToClass<Cr2AFMicroAdjPackage>(); set => SetValue(StringTable.GetTagName(-510308159), (object)value); }

        /// <summary>
        /// Gets and sets AFMicroAdj.
        /// </summary>
        public long Cr2AFMicroAdj { get => GetValue(StringTable.GetTagName(-510308130)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308130), (object)value); }

        /// <summary>
        /// Internal counterpart of the public group properties for the second vignetting-correction
        /// package. Only assembly code can reach it, and the tag id must match the one in
        /// SetVignettingCorr2Package.
        /// </summary>
        internal Cr2VignettingCorr2Package GetVignettingCorr2Package() => GetValue(StringTable.GetTagName(-510308174)).ToClass<Cr2VignettingCorr2Package>();

        /// <summary>
        /// Stores the second vignetting-correction package under the id read by
        /// GetVignettingCorr2Package. The matching offset entry is written separately through
        /// SetVignettingCorr2Offset.
        /// </summary>
        internal void SetVignettingCorr2Package(Cr2VignettingCorr2Package value) => SetValue(StringTable.GetTagName(-510308174), (object)value);

        /// <summary>
        /// Reads the second vignetting-correction offset, or 0 when absent. This offset, the
        /// VignettingCorr2 package, and the public VignettingCorr property each use a different tag
        /// id, so none of them reads what the others write.
        /// </summary>
        internal long GetVignettingCorr2Offset() => GetValue(StringTable.GetTagName(-510308206)).ToStruct<long>(0L);

        /// <summary>
        /// Writes the second vignetting-correction offset as a boxed long under the id that
        /// GetVignettingCorr2Offset reads. The package stored by SetVignettingCorr2Package is left
        /// unchanged.
        /// </summary>
        internal void SetVignettingCorr2Offset(long value) => SetValue(StringTable.GetTagName(-510308206), (object)value);

        /// <summary>
        /// Gets and sets LightingOpt <see cref="Cr2LightingOptPackage"/>.
        /// </summary>
        public Cr2LightingOptPackage Cr2LightingOptPackage { get => GetValue(StringTable.GetTagName(-510308247)).ToClass<Cr2LightingOptPackage>(); set => SetValue(StringTable.GetTagName(-510308247), (object)value); }

        /// <summary>
        /// Gets and sets LightingOpt.
        /// </summary>
        public long Cr2LightingOpt { get => GetValue(StringTable.GetTagName(-510308283)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308283), (object)value); }

        /// <summary>
        /// Gets and sets MultiExp <see cref="Cr2MultiExpPackage"/>.
        /// </summary>
        public Cr2MultiExpPackage Cr2MultiExpPackage { get => GetValue(StringTable.GetTagName(-510308264)).ToClass<Cr2MultiExpPackage>(); set => SetValue(StringTable.GetTagName(-510308264), (object)value); }

        /// <summary>
        /// Gets and sets MultiExp.
        /// </summary>
        public long Cr2MultiExp { get => GetValue(StringTable.GetTagName(-510308297)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308297), (object)value); }

        /// <summary>
        /// Gets and sets LogInfo <see cref="Cr2LogInfoPackage"/>.
        /// </summary>
        public Cr2LogInfoPackage Cr2LogInfoPackage { get => GetValue(StringTable.GetTagName(-510308347)).ToClass<Cr2LogInfoPackage>(); set => SetValue(StringTable.GetTagName(-510308347), (object)value); }

        /// <summary>
        /// Gets and sets LogInfo.
        /// </summary>
        public long Cr2LogInfo { get => GetValue(StringTable.GetTagName(-510308323)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510308323), (object)value); }

        /// <summary>
        /// Gets and sets AFConfig <see cref="Cr2AFConfigPackage"/>.
        /// </summary>
        public Cr2AFConfigPackage Cr2AFConfigPackage { get => GetValue(StringTable.GetTagName(-510306324)).ToClass<Cr2AFConfigPackage>(); set => SetValue(StringTable.GetTagName(-510306324), (object)value); }

        /// <summary>
        /// Gets and sets AFConfig.
        /// </summary>
        public long Cr2AFConfig { get => GetValue(StringTable.GetTagName(-510306357)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306357), (object)value); }

        /// <summary>
        /// Gets or sets ImageType.
        /// </summary>
        public string ImageType { get => GetValue(StringTable.GetTagName(-510306343)).ToString(); set => SetValue(StringTable.GetTagName(-510306343), (object)value); }

        /// <summary>
        /// Gets or sets FirmwareVersion.
        /// </summary>
        public string FirmwareVersion { get => GetValue(StringTable.GetTagName(-510306391)).ToString(); set => SetValue(StringTable.GetTagName(-510306391), (object)value); }

        /// <summary>
        /// Gets or sets FileNumber.
        /// </summary>
        public long FileNumber { get => GetValue(StringTable.GetTagName(-510306429)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306429), (object)value); }

        /// <summary>
        /// Gets or sets OwnerName.
        /// </summary>
        public string OwnerName { get => GetValue(StringTable.GetTagName(-510306414)).ToString(); set => SetValue(StringTable.GetTagName(-510306414), (object)value); }

        /// <summary>
        /// Gets or sets SerialNumber.
        /// </summary>
        public long SerialNumber { get => GetValue(StringTable.GetTagName(-510267763)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510267763), (object)value); }

        /// <summary>
        /// Gets or sets FileLength.
        /// </summary>
        public long FileLength { get => GetValue(StringTable.GetTagName(-510306462)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306462), (object)value); }

        /// <summary>
        /// Gets or sets ModelID.
        /// </summary>
        public long ModelID { get => GetValue(StringTable.GetTagName(-510306447)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306447), (object)value); }

        /// <summary>
        /// Gets or sets ThumbnailImageValidArea.
        /// </summary>
        public ushort[] ThumbnailImageValidArea { get => GetValue(StringTable.GetTagName(-510306493)).ToArray<ushort>(); set => SetValue(StringTable.GetTagName(-510306493), (object)value); }

        /// <summary>
        /// Gets or sets SerialNumberFormat.
        /// </summary>
        public long SerialNumberFormat { get => GetValue(StringTable.GetTagName(-510306467)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306467), (object)value); }

        /// <summary>
        /// Gets or sets SuperMacro.
        /// </summary>
        public ushort SuperMacro { get => (ushort)GetValue(StringTable.GetTagName(-510306508)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306508), (object)(long)value); }

        /// <summary>
        /// Gets or sets DateStampMode.
        /// </summary>
        public ushort DateStampMode { get => (ushort)GetValue(StringTable.GetTagName(-510306549)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306549), (object)(long)value); }

        /// <summary>
        /// Gets or sets MyColors.
        /// </summary>
        public ushort[] MyColors { get => GetValue(StringTable.GetTagName(-510306529)).ToArray<ushort>(); set => SetValue(StringTable.GetTagName(-510306529), (object)value); }

        /// <summary>
        /// Gets or sets ContrastInfo.
        /// </summary>
        public ushort[] ContrastInfo { get => GetValue(StringTable.GetTagName(-510306584)).ToArray<ushort>(); set => SetValue(StringTable.GetTagName(-510306584), (object)value); }

        /// <summary>
        /// Gets or sets Categories.
        /// </summary>
        public long[] Categories { get => GetValue(StringTable.GetTagName(-510295205)).ToArray<long>(); set => SetValue(StringTable.GetTagName(-510295205), (object)value); }

        /// <summary>
        /// Gets or sets ImageUniqueID.
        /// </summary>
        public byte[] ImageUniqueID { get => GetValue(StringTable.GetTagName(-510306563)).ToArray<byte>(); set => SetValue(StringTable.GetTagName(-510306563), (object)value); }

        /// <summary>
        /// Gets or sets OriginalDecisionDataOffset.
        /// </summary>
        public long OriginalDecisionDataOffset { get => GetValue(StringTable.GetTagName(-510306607)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306607), (object)value); }

        /// <summary>
        /// Gets or sets LensModel.
        /// </summary>
        public string LensModel { get => GetValue(StringTable.GetTagName(-510306640)).ToString(); set => SetValue(StringTable.GetTagName(-510306640), (object)value); }

        /// <summary>
        /// Gets or sets InternalSerialNumber.
        /// </summary>
        public string InternalSerialNumber { get => GetValue(StringTable.GetTagName(-510306688)).ToString(); set => SetValue(StringTable.GetTagName(-510306688), (object)value); }

        /// <summary>
        /// Gets or sets ColorTemperature.
        /// </summary>
        public ushort ColorTemperature { get => (ushort)GetValue(StringTable.GetTagName(-510306659)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306659), (object)(long)value); }

        /// <summary>
        /// Gets or sets MeasuredColor.
        /// </summary>
        public ushort[] MeasuredColor { get => GetValue(StringTable.GetTagName(-510306698)).ToArray<ushort>(); set => SetValue(StringTable.GetTagName(-510306698), (object)value); }

        /// <summary>
        /// Gets or sets ColorSpace.
        /// </summary>
        public ushort ColorSpace { get => (ushort)GetValue(StringTable.GetTagName(-510303272)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510303272), (object)(long)value); }

        /// <summary>
        /// Gets or sets CanonFlags.
        /// </summary>
        public ushort CanonFlags { get => (ushort)GetValue(StringTable.GetTagName(-510306742)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306742), (object)(long)value); }

        /// <summary>
        /// Gets or sets VRDOffset.
        /// </summary>
        public long VRDOffset { get => GetValue(StringTable.GetTagName(-510306727)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306727), (object)value); }

        /// <summary>
        /// Gets or sets PictureStyleUserDef.
        /// </summary>
        public ushort[] PictureStyleUserDef { get => GetValue(StringTable.GetTagName(-510306775)).ToArray<ushort>(); set => SetValue(StringTable.GetTagName(-510306775), (object)value); }

        /// <summary>
        /// Gets or sets PictureStylePC.
        /// </summary>
        public ushort[] PictureStylePC { get => GetValue(StringTable.GetTagName(-510306809)).ToArray<ushort>(); set => SetValue(StringTable.GetTagName(-510306809), (object)value); }

        /// <summary>
        /// Gets or sets CustomPictureStyleFileName.
        /// </summary>
        public string CustomPictureStyleFileName { get => GetValue(StringTable.GetTagName(-510306790)).ToString(); set => SetValue(StringTable.GetTagName(-510306790), (object)value); }

        /// <summary>
        /// Gets or sets LensInfo.
        /// </summary>
        public byte[] LensInfo { get => GetValue(StringTable.GetTagName(-510306823)).ToArray<byte>(); set => SetValue(StringTable.GetTagName(-510306823), (object)value); }

        /// <summary>
        /// Gets or sets AmbienceInfo.
        /// </summary>
        public long[] AmbienceInfo { get => GetValue(StringTable.GetTagName(-510306870)).ToArray<long>(); set => SetValue(StringTable.GetTagName(-510306870), (object)value); }

        /// <summary>
        /// Gets or sets CameraInfo.
        /// </summary>
        public long CameraInfo { get => GetValue(StringTable.GetTagName(-510306849)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306849), (object)value); }

        /// <summary>
        /// Gets or sets CustomFunctions.
        /// </summary>
        public long CustomFunctions { get => GetValue(StringTable.GetTagName(-510306898)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306898), (object)value); }

        /// <summary>
        /// Gets or sets FaceDetect1.
        /// </summary>
        public long FaceDetect1 { get => GetValue(StringTable.GetTagName(-510306944)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306944), (object)value); }

        /// <summary>
        /// Gets or sets FaceDetect2.
        /// </summary>
        public long FaceDetect2 { get => GetValue(StringTable.GetTagName(-510306922)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306922), (object)value); }

        /// <summary>
        /// Gets or sets FaceDetect3.
        /// </summary>
        public long FaceDetect3 { get => GetValue(StringTable.GetTagName(-510306972)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306972), (object)value); }

        /// <summary>
        /// Gets or sets PreviewImageInfo.
        /// </summary>
        public long PreviewImageInfo { get => GetValue(StringTable.GetTagName(-510306950)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306950), (object)value); }

        /// <summary>
        /// Gets or sets ColorData1.
        /// </summary>
        public long ColorData1 { get => GetValue(StringTable.GetTagName(-510306989)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510306989), (object)value); }

        /// <summary>
        /// Gets or sets VignettingCorr.
        /// </summary>
        public long VignettingCorr { get => GetValue(StringTable.GetTagName(-510307038)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307038), (object)value); }

        /// <summary>
        /// Gets or sets HDRInfo.
        /// </summary>
        public long HDRInfo { get => GetValue(StringTable.GetTagName(-510307019)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307019), (object)value); }

        /// <summary>
        /// Gets or sets RawBurstModeRoll.
        /// </summary>
        public long RawBurstModeRoll { get => GetValue(StringTable.GetTagName(-510307065)).ToStruct<long>(0L); set => SetValue(StringTable.GetTagName(-510307065), (object)value); }

        #endregion
    }
}
