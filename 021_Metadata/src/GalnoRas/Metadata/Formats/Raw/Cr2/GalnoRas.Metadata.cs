using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Archive;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Raw.Cr2;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.DublinCore;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Iptc;
using GalnoRas.Metadata.Standards.Xmp;
using GalnoRas.Metadata.Standards.Xmp.Schemes;
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// PersonalFuncValuesIndex
    /// </summary>
    public enum Cr2PersonalFuncValuesIndex
    {
        /// <summary>
        /// unknown1
        /// </summary>
        Unknown1,
        /// <summary>
        /// Every value in this enum comes from position alone, counted from Unknown1 = 0, so this
        /// is 1. Inserting, removing or reordering a member changes the value of every member after
        /// it.
        /// </summary>
        PF1Value,
        PF2Value,
        PF3Value,
        /// <summary>
        /// Here PF4ExposureTimeMin = 4 and PF4ExposureTimeMax = 5. This enum does not follow the n
        /// + 1 rule of Cr2PersonalFuncsIndex, where PF4ExposureTimeLimits = 5. Members with the
        /// same PF number in the two enums have different values.
        /// </summary>
        PF4ExposureTimeMin,
        PF4ExposureTimeMax,
        /// <summary>
        /// PF5ApertureMin = 6, because PF4 takes two slots, 4 and 5. From this point the number in
        /// a member's name no longer equals its value. PF5ApertureMax = 7.
        /// </summary>
        PF5ApertureMin,
        PF5ApertureMax,
        PF8BracketShots,
        /// <summary>
        /// PF6 and PF7 have no slot, and PF8BracketShots took 8. So PF19ShootingSpeedLow = 9 and
        /// PF19ShootingSpeedHigh = 10.
        /// </summary>
        PF19ShootingSpeedLow,
        PF19ShootingSpeedHigh,
        /// <summary>
        /// PF20MaxContinousShots = 11, one slot only.
        /// </summary>
        PF20MaxContinousShots,
        /// <summary>
        /// PF23 takes three consecutive slots: ShutterButtonTime = 12, FELockTime = 13,
        /// PostReleaseTime = 14.
        /// </summary>
        PF23ShutterButtonTime,
        PF23FELockTime,
        PF23PostReleaseTime,
        /// <summary>
        /// PF25 takes nine consecutive slots, from AEMode = 15 to ColorMatrix = 23. Adding or
        /// removing a PF25 member moves PF27Value.
        /// </summary>
        PF25AEMode,
        PF25MeteringMode,
        PF25DriveMode,
        PF25AFMode,
        PF25AFPointSel,
        PF25ImageSize,
        PF25WBMode,
        PF25Parameters,
        PF25ColorMatrix,
        /// <summary>
        /// PF27Value = 24 is the highest value in this enum.
        /// </summary>
        PF27Value,
    }

    /// <summary>
    /// PersonalFuncsIndex
    /// </summary>
    public enum Cr2PersonalFuncsIndex
    {
        /// <summary>
        ///unknown1
        /// </summary>
        Unknown1 = 0,
        /// <summary>
        /// Unknown1 is fixed at 0, so this is 1. Each member after it adds one until the explicit
        /// 14 below.
        /// </summary>
        PF0CustomFuncRegistration,
        PF1DisableShootingModes,
        PF2DisableMeteringModes,
        PF3ManualExposureMetering,
        PF4ExposureTimeLimits,
        PF5ApertureLimits,
        PF6PresetShootingModes,
        PF7BracketContinuousShoot,
        PF8SetBracketShots,
        PF9ChangeBracketSequence,
        /// <summary>
        /// PF10RetainProgramShift = 11 ends the run that starts at PF0 = 1. The next member jumps
        /// to 14.
        /// </summary>
        PF10RetainProgramShift,
        /// <summary>
        /// The explicit 14 keeps every PFn member at n + 1, the rule that PF0 = 1 through PF10 = 11
        /// already follow. PF11 and PF12 have no member, so without it this would count on to 12
        /// and every later member would drop by two. No member takes 12 or 13.
        /// </summary>
        PF13DrivePriority = 14,
        PF14DisableFocusSearch,
        PF15DisableAFAssistBeam,
        PF16AutoFocusPointShoot,
        PF17DisableAFPointSel,
        PF18EnableAutoAFPointSel,
        /// <summary>
        /// PF19ContinuousShootSpeed = 20 and PF20LimitContinousShots = 21, still n + 1, counting on
        /// from the explicit 14.
        /// </summary>
        PF19ContinuousShootSpeed,
        PF20LimitContinousShots,
        PF21EnableQuietOperation,
        /// <summary>
        /// The explicit 24 brings back the n + 1 rule after PF22 is left out. Counting on from
        /// PF21EnableQuietOperation = 22 would give 23 here and put every later member one too low.
        /// No member takes 23.
        /// </summary>
        PF23SetTimerLengths = 24,
        PF24LightLCDDuringBulb,
        PF25DefaultClearSettings,
        PF26ShortenReleaseLag,
        PF27ReverseDialRotation,
        PF28NoQuickDialExpComp,
        PF29QuickDialSwitchOff,
        PF30EnlargementMode,
        /// <summary>
        /// PF31OriginalDecisionData = 32 is the highest value, eight steps past PF23SetTimerLengths
        /// = 24.
        /// </summary>
        PF31OriginalDecisionData,
    }

    /// <summary>
    /// ProcessingIndex
    /// </summary>
    public enum Cr2ProcessingIndex
    {
        /// <summary>
        /// unknown1
        /// </summary>
        Unknown1,
        /// <summary>
        /// Values come from position: Unknown1 = 0, ToneCurve = 1, and each later member adds one,
        /// ending with WBShiftGM = 13. Reordering members changes their values.
        /// </summary>
        ToneCurve,
        Sharpness,
        SharpnessFrequency,
        SensorRedLevel,
        SensorBlueLevel,
        /// <summary>
        /// WhiteBalanceRed = 6 and WhiteBalanceBlue = 7 come before the single WhiteBalance = 8.
        /// </summary>
        WhiteBalanceRed,
        WhiteBalanceBlue,
        /// <summary>
        /// This WhiteBalance = 8 is a different member from Cr2ShotInfoIndex.WhiteBalance, which is
        /// 7. The same name does not mean the same value across these enums.
        /// </summary>
        WhiteBalance,
        ColorTemperature,
        PictureStyle,
        DigitalGain,
        /// <summary>
        /// WBShiftAB = 12 and WBShiftGM = 13 are the last two values.
        /// </summary>
        WBShiftAB,
        WBShiftGM
    }

    /// <summary>
    /// SensorInfoIndex
    /// </summary>
    public enum Cr2SensorInfoIndex
    {
        /// <summary>
        /// unknown1
        /// </summary>
        Unknown1,
        /// <summary>
        /// SensorWidth = 1 and SensorHeight = 2, after Unknown1 = 0.
        /// </summary>
        SensorWidth,
        SensorHeight,
        /// <summary>
        /// Unknown2 = 3 and Unknown3 = 4 hold their places so that SensorLeftBorder stays at 5.
        /// Removing either one moves all four sensor borders and all four black mask borders down.
        /// </summary>
        Unknown2,
        Unknown3,
        /// <summary>
        /// The sensor borders take 5 to 8 in the order left, top, right, bottom.
        /// </summary>
        SensorLeftBorder,
        SensorTopBorder,
        SensorRightBorder,
        SensorBottomBorder,
        /// <summary>
        /// The black mask borders take 9 to 12 in the same left, top, right, bottom order as the
        /// sensor borders. BlackMaskBottomBorder = 12 is the highest value.
        /// </summary>
        BlackMaskLeftBorder,
        BlackMaskTopBorder,
        BlackMaskRightBorder,
        BlackMaskBottomBorder,
    }

    /// <summary>
    /// ShotInfoIndex
    /// </summary>
    public enum Cr2ShotInfoIndex
    {
        /// <summary>
        /// unknown1
        /// </summary>
        Unknown1,
        /// <summary>
        /// Values come from position, counted from Unknown1 = 0: AutoISO = 1, BaseISO = 2,
        /// MeasuredEV = 3.
        /// </summary>
        AutoISO,
        BaseISO,
        MeasuredEV,
        /// <summary>
        /// TargetAperture = 4 and TargetExposureTime = 5 are separate members from FNumber = 21 and
        /// ExposureTime = 22 further down.
        /// </summary>
        TargetAperture,
        TargetExposureTime,
        ExposureCompensation,
        /// <summary>
        /// This WhiteBalance = 7 is a different member from Cr2ProcessingIndex.WhiteBalance, which
        /// is 8.
        /// </summary>
        WhiteBalance,
        SlowShutter,
        SequenceNumber,
        OpticalZoomCode,
        /// <summary>
        /// Unknown2 = 11 keeps CameraTemperature at 12. Removing it lowers every later member by
        /// one, through to FlashOutput.
        /// </summary>
        Unknown2,
        CameraTemperature,
        FlashGuideNumber,
        AFPointsInFocus,
        FlashExposureComp,
        /// <summary>
        /// AutoExposureBracketing = 16 and AEBBracketValue = 17.
        /// </summary>
        AutoExposureBracketing,
        AEBBracketValue,
        ControlMode,
        /// <summary>
        /// FocusDistanceUpper = 19 comes before FocusDistanceLower = 20. Swapping the two lines
        /// swaps their values.
        /// </summary>
        FocusDistanceUpper,
        FocusDistanceLower,
        FNumber,
        ExposureTime,
        /// <summary>
        /// MeasuredEV2 = 23 is a separate member from MeasuredEV = 3 above.
        /// </summary>
        MeasuredEV2,
        BulbDuration,
        /// <summary>
        /// Unknown3 = 25 sits between BulbDuration = 24 and CameraType = 26 and holds that gap.
        /// </summary>
        Unknown3,
        CameraType,
        AutoRotate,
        NDFilter,
        SelfTimer2,
        /// <summary>
        /// Unknown4, Unknown5 and Unknown6 take 30, 31 and 32, so FlashOutput, the last member, is
        /// 33. Removing any of them lowers FlashOutput.
        /// </summary>
        Unknown4,
        Unknown5,
        Unknown6,
        FlashOutput
    }

    /// <summary>
    /// TimeInfoIndex
    /// </summary>
    public enum Cr2TimeInfoIndex
    {
        /// <summary>
        /// unknown1
        /// </summary>
        Unknown1,
        /// <summary>
        /// TimeZone = 1, TimeZoneCity = 2 and DaylightSavings = 3, counted from Unknown1 = 0.
        /// </summary>
        TimeZone,
        TimeZoneCity,
        DaylightSavings
    }

    /// <summary>
    /// VignettingCorr2Index
    /// </summary>
    public enum Cr2VignettingCorr2Index
    {
        /// <summary>
        /// Every value here is explicit and the lowest is 5, so no member equals 0. A default or
        /// zero-filled value of this enum has no name, and Enum.IsDefined returns false for it.
        /// Values 0 to 4 and 8 have no member.
        /// </summary>
        PeripheralLightingSetting = 5,
        ChromaticAberrationSetting = 6,
        DistortionCorrectionSetting = 7,
        /// <summary>
        /// Value 9 follows 7 with no member at 8. Casting 8 to this enum still succeeds in C# and
        /// gives an unnamed value, not an error.
        /// </summary>
        DigitalLensOptimizerSetting = 9
    }

    /// <summary>
    /// WBInfoIndex
    /// </summary>
    public enum Cr2WBInfoIndex
    {
        /// <summary>
        /// The named white balance levels start at 2 and step by 8: 2, 10, 18, up to 74, that is 2
        /// + 8 × k for k = 0 to 9. Each UnknownN after a level has no value of its own, so it takes
        /// that level plus one. For example, Unknown1 = 3.
        /// </summary>
        WB_GRBGLevelsAuto = 2,
        /// <summary>
        /// unknown1
        /// </summary>
        Unknown1,
        /// <summary>
        /// The explicit 10 restarts the count after Unknown1 = 3. Without it Daylight would become
        /// 4 and Unknown2 would become 5. Cloudy and the members after it would keep their values,
        /// because each level is set explicitly.
        /// </summary>
        WB_GRBGLevelsDaylight = 10,
        /// <summary>
        /// unknown2
        /// </summary>
        Unknown2,
        WB_GRBGLevelsCloudy = 18,
        /// <summary>
        /// unknown3
        /// </summary>
        Unknown3,
        WB_GRBGLevelsTungsten = 26,
        /// <summary>
        /// unknown4
        /// </summary>
        Unknown4,
        WB_GRBGLevelsFluorescent = 34,
        /// <summary>
        /// unknown5
        /// </summary>
        Unknown5,
        WB_GRBGLevelsFluorHigh = 42,
        /// <summary>
        /// unknown6
        /// </summary>
        Unknown6,
        WB_GRBGLevelsFlash = 50,
        /// <summary>
        /// unknown7
        /// </summary>
        Unknown7,
        WB_GRBGLevelsUnderwater = 58,
        /// <summary>
        /// unknown8
        /// </summary>
        Unknown8,
        WB_GRBGLevelsCustom1 = 66,
        /// <summary>
        /// unknown9
        /// </summary>
        Unknown9,
        /// <summary>
        /// Custom2 = 74 = 2 + 8 × 9 is the highest value and has no Unknown after it. No member
        /// takes 0 or 1, so a default value of this enum has no name.
        /// </summary>
        WB_GRBGLevelsCustom2 = 74
    }
}

namespace GalnoRas.Metadata.Formats.Video
{
    using GalnoRas.Metadata.Common;
    using System;

    /// <summary>
    /// ASF Specification, section 4.7. Enumerates the different codec types.
    /// </summary>
    public enum AsfCodecType : ushort
    {
        /// <summary>
        /// Undefined codec type.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Codec type: Video
        /// </summary>
        Video = 1,

        /// <summary>
        /// Codec type: Audio
        /// </summary>
        Audio = 2,

        /// <summary>
        /// Codec type: Unknown
        /// </summary>
        Unknown = 0xffff
    }

    /// <summary>
    /// ASF Specification, section 4.7. Enumerates the value datatypes.
    /// </summary>
    public enum AsfDescriptorType : ushort
    {
        /// <summary>
        /// ASCII/UTF-16LE stream; can be in the Common and Metadata object.
        /// </summary>
        Unicode = 0,

        /// <summary>
        /// Byte Array;
        /// Accepted only in the Metadata object.
        /// </summary>
        ByteArray = 1,

        /// <summary>
        /// BOOL;
        /// Accepted only in the Metadata object.
        /// </summary>
        Bool = 2,

        /// <summary>
        /// DWORD;
        /// Accepted only in the Metadata object.
        /// </summary>
        DWord = 3,

        /// <summary>
        /// QWORD;
        /// Accepted only in the Metadata object.
        /// </summary>
        QWord = 4,

        /// <summary>
        /// WORD;
        /// Accepted only in the Metadata object.
        /// </summary>
        Word = 5,

        /// <summary>
        /// GUID;
        /// Accepted only in the Metadata object.
        /// </summary>
        Guid = 6,
    }

    /// <summary>
    /// Specifies Extended Stream Property Object Flags.
    /// </summary>
    [Flags]
    public enum AsfExtendedStreamPropertyFlags : uint
    {
        /// <summary>
        /// Specifies that data is being delivered in a reliable transport, such as TCP.
        /// A reliable transport is a transport that either delivers all data correctly or not at all. 
        /// This information can help a server in deciding whether or not to use error correction.
        /// If the Reliable flag is set, the reliable error-correction type should be selected; 
        /// otherwise the unreliable type should be selected.
        /// </summary>
        Reliable = 0x0000_0001,

        /// <summary>
        /// Specifies whether data can be seeked on a server. 
        /// This information can help a server further in deciding whether or not to use error correction.
        /// </summary>
        Seekable = 0x0000_0002,

        /// <summary>
        /// Specifies that this stream has no “natural” sample points. 
        /// An example would be a still image or background sound that never changes, and therefore 
        /// requires no random access along the timeline. 
        /// If the NoCleanpoints flag bit is clear, the server will enforce cleanpoints when switching streams.
        /// </summary>
        NoCleanpoints = 0x0000_0004,

        /// <summary>
        /// Specifies that for live streams the server resends header objects to upcoming clients at 
        /// a rate specified in the server’s header interval header.
        /// </summary>
        ResendLiveCleanpoints = 0x0000_0008,
    }

    /// <summary>
    /// Specifies File Properties Object flags.
    /// </summary>
    [Flags]
    public enum AsfFilePropertyFlags : uint
    {
        /// <summary>
        /// File is not flagged as broadcast nor seekable.
        /// </summary>
        Undefined = 0x0000_0000,

        /// <summary>
        /// Specifies whether the file is broadcasted. 
        /// Files that are broadcasted but not seekable shall set only the broadcast flag bit. 
        /// Broadcast files may be seekable if they are also recorded on seekable media.
        /// </summary>
        Broadcast = 0x0000_0001,

        /// <summary>
        /// Specifies whether the file is seekable. 
        /// Files that are broadcasted but are not seekable shall set only the broadcast flag bit (0x0000_0001). 
        /// Broadcast files may be seekable if they are also recorded on seekable media.
        /// </summary>
        Seekable = 0x0000_0002
    }

    /// <summary>
    /// ASF Specification, section 4.7. Stream numbers are not unique; they must be used in combination with stream types.
    /// </summary>
    public enum AsfStreamType : ushort
    {
        /// <summary>
        /// The undefined stream.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Stream type: Audio
        /// </summary>
        Audio = 1,

        /// <summary>
        /// Stream type: Video
        /// </summary>
        Video = 2,

        /// <summary>
        /// Stream type: Command
        /// </summary>
        Command = 3,

        /// <summary>
        /// Stream type: Jfif
        /// </summary>
        Jfif = 4,

        /// <summary>
        /// Stream type: DegradableJpeg
        /// </summary>
        DegradableJpeg = 5,

        /// <summary>
        /// Stream type: FileTransfer
        /// </summary>
        FileTransfer = 6,

        /// <summary>
        /// Stream type: Binary
        /// </summary>
        Binary = 7,

        /// <summary>
        /// Stream type: WebStreamSubtype
        /// </summary>
        WebStreamSubtype = 8,

        /// <summary>
        /// Stream type: WebStreamFormat
        /// </summary>
        WebStreamFormat = 9,
    }

    /// <summary>
    /// Main AVI header flags. Specifies miscellaneous flags.
    /// </summary>
    [Flags]
    public enum AviHeaderFlags
    {
        /// <summary>
        /// Specifies that the AVI file has an index.
        /// </summary>
        HasIndex = 0x0000_0010,

        /// <summary>
        /// Specifies that application should use the index, rather than the physical ordering
        /// of chunks in the file, to determine the order of presentation of the data. 
        /// Example of use: you might have one index that defines one order of frames for play forwards, and another for play backwards.
        /// </summary>
        MustUseIndex = 0x0000_0020,

        /// <summary>
        /// Specifies that this is an interleaved file.
        /// </summary>
        IsInterleaved = 0x0000_0100,

        /// <summary>
        /// What this means, and how it is used, is not clear.
        /// </summary>
        TrustCkType = 0x0000_0800,

        /// <summary>
        /// Specifies that the file is a specially allocated file used for capturing real-time video. 
        /// Applications should warn the user before writing over a file with this tag set 
        /// because the user probably defragmented this file.
        /// </summary>
        WasCaptureFile = 0x0001_0000,

        /// <summary>
        /// Specifies that this file (usually: CD-ROM) contains copyrighted data and software
        /// and that the file should not be copied from the CD-ROM, unless the copy operation is
        /// authorized. This tag is used to warn users if they are trying to copy the file without
        /// authorization. 
        /// </summary>
        Copyrighted = 0x0002_0000,
    }

    /// <summary>
    /// TargetTypeValue
    /// </summary>
    public enum MatroskaTargetTypeValue : uint
    {
        /// <summary>
        /// Undefined targetTypeValue.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// targetTypeValue: COLLECTION (70)
        /// </summary>
        Collection = 70,

        /// <summary>
        /// targetTypeValue: EDITION / ISSUE / VOLUME / OPUS / SEASON / SEQUEL (60)
        /// </summary>
        Edition = 60,

        /// <summary>
        /// targetTypeValue: ALBUM / OPERA / CONCERT / MOVIE / EPISODE (50)
        /// </summary>
        Album = 50,

        /// <summary>
        /// targetTypeValue: PART / SESSION (40)
        /// </summary>
        Part = 40,

        /// <summary>
        /// targetTypeValue: TRACK / SONG / CHAPTER (30)
        /// </summary>
        Track = 30,

        /// <summary>
        /// targetTypeValue: SUBTRACT / MOVEMENT / SCENE (20)
        /// </summary>
        Subtrack = 20,

        /// <summary>
        /// targetTypeValue: SHOT (10)
        /// </summary>
        Shot = 10,
    }

    /// <summary>
    /// TrackType
    /// </summary>
    public enum MatroskaTrackType : byte
    {
        /// <summary>
        /// Undefined track type.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Track type: VIDEO (1)
        /// </summary>
        Video = 1,

        /// <summary>
        /// Track type: AUDIO (2)
        /// </summary>
        Audio = 2,

        /// <summary>
        /// Track type: COMPLEX (3)
        /// </summary>
        Complex = 3,

        /// <summary>
        /// Track type: LOGO (0x10)
        /// </summary>
        Logo = 0x10,

        /// <summary>
        /// Track type: SUBTITLE (0x11)
        /// </summary>
        Subtitle = 0x11,

        /// <summary>
        /// Track type: BUTTON (0x12)
        /// </summary>
        Button = 0x12,

        /// <summary>
        /// Track type: CONTROL (0x20)
        /// </summary>
        Control = 0x20,
    }

    /// <summary>
    /// ContentType
    /// </summary>
    public enum MatroskaContentType
    {
        /// <summary>
        /// Undefined content type.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Display aspect ratio type: AUDIO
        /// </summary>
        Audio = 1,

        /// <summary>
        /// Display aspect ratio type: VIDEO
        /// </summary>
        Video = 2,

        /// <summary>
        /// Display aspect ratio type: VIDEO_3D
        /// </summary>
        Video3D = 3,
    }

    /// <summary>
    /// How DisplayWidth is to be interpreted
    /// </summary>
    public enum MatroskaVideoDisplayUnit : byte
    {
        /// <summary>
        /// Display units in terms of pixels.
        /// </summary>
        Pixels = 0,

        /// <summary>
        /// Display units in terms of centimeters.
        /// </summary>
        Centimeters = 1,

        /// <summary>
        /// Display units in terms of inches.
        /// </summary>
        Inches = 2,

        /// <summary>
        /// Display aspect ratio, DisplayWidth and DisplayHeight should be given in the same units. DisplayWidth represents the amount to multiply PixelWidth by to calculate the DAR. Eg. PixelWidth=600, PixelHeight=300, DisplayWidth=3, DisplayHeight=1. The video has a 2:1 DAR. 
        /// </summary>
        AspectRatio = 3,

        /// <summary>
        /// Should not be used. Represents uninitialized.
        /// </summary>
        Unknown = 4
    }

    /// <summary>
    /// Declare the field ordering of the video.
    /// If the first encountered Interlaced element has a value of 2 then the video is interlaced.
    /// </summary>
    public enum MatroskaVideoFlagInterlaced : byte
    {
        /// <summary>
        /// Undetermined status between the various Interlaced enums.
        /// </summary>
        Undetermined = 0,

        /// <summary>
        /// Interlaced frames.
        /// </summary>
        Interlaced = 1,

        /// <summary>
        /// Progressive frames.
        /// </summary>
        Progressive = 2
    }

    /// <summary>
    /// Declare the field ordering of the video.
    /// If the first encountered Interlaced element has a value of 2 then the video is interlaced.
    /// </summary>
    public enum MatroskaVideoFieldOrder : byte
    {
        /// <summary>
        /// Progressive frames.
        /// </summary>
        Progressive = 0,

        /// <summary>
        /// Interlaced frames, top field first.
        /// </summary>
        Tff = 1,

        /// <summary>
        /// Interlaced frames, field ordering is undetermined
        /// </summary>
        Undetermined = 2,

        /// <summary>
        /// Interlaced frames, bottom field first.
        /// </summary>
        Bff = 6,

        /// <summary>
        /// Interlaced frames, top field first and the top field is repeated, assumed to be progressive
        /// </summary>
        BffSwapped = 9,

        /// <summary>
        /// Interlaced frames, bottom field first, the bottom field is repeated, assumed to be progressive
        /// </summary>
        TffSwapped = 14,
    }

    /// <summary>
    /// StereoMode
    /// </summary>
    public enum MatroskaVideoStereoMode : uint
    {
        /// <summary>
        /// Both eyes see same image.
        /// </summary>
        Mono = 0,

        /// <summary>
        /// Left eye is left, right eye is right.
        /// </summary>
        SideBySideLeft = 1,

        /// <summary>
        /// Left eye is bottom, right eye is top.
        /// </summary>
        TopBottomRight = 2,

        /// <summary>
        /// Left eye is top, right eye is bottom.
        /// </summary>
        TopBottomLeft = 3,

        /// <summary>
        /// Checkboard pattern (right eye starts).
        /// </summary>
        CheckboardRight = 4,

        /// <summary>
        /// Checkboard pattern (left eye starts).
        /// </summary>
        CheckboardLleft = 5,

        /// <summary>
        /// Row interleaved (right eye starts).
        /// </summary>
        RowInterleavedRight = 6,

        /// <summary>
        /// Row interleaved (left eye starts)
        /// </summary>
        RowInterleavedLeft = 7,

        /// <summary>
        /// Column interleaved (right eye starts).
        /// </summary>
        ColumnInterleavedRight = 8,

        /// <summary>
        /// Column interleaved (left eye starts).
        /// </summary>
        ColumnInterleavedLeft = 9,

        /// <summary>
        /// Anaglyph (cyan/red). 
        /// </summary>
        AnaglyphCyanRed = 10,

        /// <summary>
        /// Left eye is right, right eye is left.
        /// </summary>
        SideBySideRight = 11,

        /// <summary>
        /// Anaglyph (green/magenta).
        /// </summary>
        AnaglyphGreenMagenta = 12,

        /// <summary>
        /// Block lacing (left eye starts). 
        /// </summary>
        BothEyesLacedLeft = 13,

        /// <summary>
        /// Block lacing (right eye starts).
        /// </summary>
        BothEyesLacedRight = 14
    }
}

namespace GalnoRas.Metadata.Options
{
    using System.IO;

    /// <summary>
    /// Creates a stream for the page with the specified number.
    /// </summary>
    /// <param name="pageNumber">The number of the page.</param>
    /// <returns>The stream for the page.</returns>
    public delegate Stream CreatePageStream(int pageNumber);

    /// <summary>
    /// Releases the stream that was created for the page with the specified number.
    /// </summary>
    /// <param name="pageNumber">The number of the page.</param>
    /// <param name="pageStream">The stream of the page.</param>
    public delegate void ReleasePageStream(int pageNumber, Stream pageStream);
}

namespace GalnoRas.Metadata.Standards.DublinCore
{
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Interface for an object that contains dublin core metadata.
    /// </summary>
    public interface IDublinCore
    {
        /// <summary>
        /// Gets the dublin core package.
        /// </summary>
        DublinCorePackage DublinCorePackage { get; }
    }
}

namespace GalnoRas.Metadata.Standards.Exif
{
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Indicates whether altitude is above or below sea level. 
    /// Some older Exif files use an AltitudeRef tag that is not referred to in the Exif standard. 
    /// In that format, 0/0/0/1 represents sea level and 1/0/0/1 represents sea level and a value of 0.01 metres.
    /// </summary>
    public enum ExifGpsAltitudeRef
    {
        /// <summary>
        /// Above sea level.
        /// </summary>
        AboveSeaLevel = 0,

        /// <summary>
        /// Below sea level.
        /// </summary>
        BelowSeaLevel = 1
    }

    /// <summary>
    /// ExifOrientation
    /// </summary>
    public enum ExifOrientation
    {
        /// <summary> ExifOrientation = TopLeft (1) </summary>
        TopLeft = 1,
        /// <summary> ExifOrientation = TopRight (2) </summary>
        TopRight = 2,
        /// <summary> ExifOrientation = BottomRight (3) </summary>
        BottomRight = 3,
        /// <summary> ExifOrientation = BottomLeft (4) </summary>
        BottomLeft = 4,
        /// <summary> ExifOrientation = LeftTop (5) </summary>
        LeftTop = 5,
        /// <summary> ExifOrientation = RightTop (6) </summary>
        RightTop = 6,
        /// <summary> ExifOrientation = RightBottom (7) </summary>
        RightBottom = 7,
        /// <summary> ExifOrientation = LeftBottom (8) </summary>
        LeftBottom = 8,
    }

    /// <summary>
    /// Interface for an object that contains exif metadata.
    /// </summary>
    public interface IExif
    {
        /// <summary>
        /// Gets metadata.
        /// </summary>
        ExifPackage ExifPackage { get; set; }
    }
}

namespace GalnoRas.Metadata.Standards.Iptc
{
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Standards.Iptc;

    /// <summary>
    /// IptcApplicationRecordDataSet
    /// </summary>
    public enum IptcApplicationRecordDataSet
    {
        /// <summary>
        /// ApplicationRecordVersion (dataSet = 0)
        /// </summary>
        RecordVersion = 0,

        /// <summary>
        /// ObjectTypeReference (dataSet = 3)
        /// </summary>
        ObjectTypeReference = 3,

        /// <summary>
        /// ObjectAttributeReference (dataSet = 4)
        /// </summary>
        ObjectAttributeReference = 4,

        /// <summary>
        /// ObjectName (dataSet = 5)
        /// </summary>
        ObjectName = 5,

        /// <summary>
        /// EditStatus (dataSet = 7)
        /// </summary>
        EditStatus = 7,

        /// <summary>
        /// EditorialUpdate (dataSet = 8)
        /// </summary>
        EditorialUpdate = 8,

        /// <summary>
        /// Urgency (dataSet = 10)
        /// </summary>
        Urgency = 10,

        /// <summary>
        /// SubjectReference (dataSet = 12)
        /// </summary>
        SubjectReference = 12,

        /// <summary>
        /// Category (dataSet = 15)
        /// </summary>
        Category = 15,

        /// <summary>
        /// SupplementalCategories (dataSet = 20)
        /// </summary>
        SupplementalCategory = 20,

        /// <summary>
        /// FixtureIdentifier (dataSet = 22)
        /// </summary>
        FixtureIdentifier = 22,

        /// <summary>
        /// Keywords (dataSet = 25)
        /// </summary>
        Keywords = 25,

        /// <summary>
        /// ContentLocationCode (dataSet = 26)
        /// </summary>
        ContentLocationCode = 26,

        /// <summary>
        /// ContentLocationName (dataSet = 27)
        /// </summary>
        ContentLocationName = 27,

        /// <summary>
        /// ReleaseDate (dataSet = 30)
        /// </summary>
        ReleaseDate = 30,

        /// <summary>
        /// ReleaseTime (dataSet = 35)
        /// </summary>
        ReleaseTime = 35,

        /// <summary>
        /// ExpirationDate (dataSet = 37)
        /// </summary>
        ExpirationDate = 37,

        /// <summary>
        /// SpecialInstruction (dataSet = 40)
        /// </summary>
        SpecialInstructions = 40,

        /// <summary>
        /// ActionAdvised (dataSet = 42)
        /// </summary>
        ActionAdvised = 42,

        /// <summary>
        /// ReferenceService (dataSet = 45)
        /// </summary>
        ReferenceService = 45,

        /// <summary>
        /// ReferenceDate (dataSet = 47)
        /// </summary>
        ReferenceDate = 47,

        /// <summary>
        /// ReferenceNumber (dataSet = 50)
        /// </summary>
        ReferenceNumber = 50,

        /// <summary>
        /// DateCreated (dataSet = 55)
        /// </summary>
        DateCreated = 55,

        /// <summary>
        /// TimeCreated (dataSet = 60)
        /// </summary>
        TimeCreated = 60,

        /// <summary>
        /// DigitalCreationDate (dataSet = 62)
        /// </summary>
        DigitalCreationDate = 62,

        /// <summary>
        /// DigitalCreationTime (dataSet = 63)
        /// </summary>
        DigitalCreationTime = 63,

        /// <summary>
        /// OriginatingProgram (dataSet = 65)
        /// </summary>
        OriginatingProgram = 65,

        /// <summary>
        /// ProgramVersion (dataSet = 70)
        /// </summary>
        ProgramVersion = 70,

        /// <summary>
        /// ObjectCycle (dataSet = 75)
        /// </summary>
        ObjectCycle = 75,

        /// <summary>
        /// Byline (dataSet = 80)
        /// </summary>
        Byline = 80,

        /// <summary>
        /// BylineTitle (dataSet = 85)
        /// </summary>
        BylineTitle = 85,

        /// <summary>
        /// City (dataSet = 90)
        /// </summary>
        City = 90,

        /// <summary>
        /// SubLocation (dataSet = 92)
        /// </summary>
        SubLocation = 92,

        /// <summary>
        /// ProvinceState (dataSet = 95)
        /// </summary>
        ProvinceState = 95,

        /// <summary>
        /// PrimaryLocationCode (dataSet = 100)
        /// </summary>
        PrimaryLocationCode = 100,

        /// <summary>
        /// PrimaryLocationName (dataSet = 101)
        /// </summary>
        PrimaryLocationName = 101,

        /// <summary>
        /// OriginalTransmissionReference (dataSet = 103)
        /// </summary>
        OriginalTransmissionReference = 103,

        /// <summary>
        /// Headline (dataSet = 105)
        /// </summary>
        Headline = 105,

        /// <summary>
        /// Credit (dataSet = 110)
        /// </summary>
        Credit = 110,

        /// <summary>
        /// Source (dataSet = 115)
        /// </summary>
        Source = 115,

        /// <summary>
        /// CopyrightNotice (dataSet = 116)
        /// </summary>
        CopyrightNotice = 116,

        /// <summary>
        /// Contact (dataSet = 118)
        /// </summary>
        Contact = 118,

        /// <summary>
        /// CaptionAbstract (dataSet = 120)
        /// </summary>
        CaptionAbstract = 120,

        /// <summary>
        /// WriterEditor (dataSet = 122)
        /// </summary>
        WriterEditor = 122,

        /// <summary>
        /// RasterizedCaption (dataSet = 125)
        /// </summary>
        RasterizedCaption = 125,

        /// <summary>
        /// ImageType (dataSet = 130)
        /// </summary>
        ImageType = 130,

        /// <summary>
        /// ImageOrientation (dataSet = 131)
        /// </summary>
        ImageOrientation = 131,

        /// <summary>
        /// LanguageIdentifier (dataSet = 135)
        /// </summary>
        LanguageIdentifier = 135,

        /// <summary>
        /// AudioType (dataSet = 150)
        /// </summary>
        AudioType = 150,

        /// <summary>
        /// AudioSamplingRate (dataSet = 151)
        /// </summary>
        AudioSamplingRate = 151,

        /// <summary>
        /// AudioSamplingResolution (dataSet = 152)
        /// </summary>
        AudioSamplingResolution = 152,

        /// <summary>
        /// AudioDuration (dataSet = 153)
        /// </summary>
        AudioDuration = 153,

        /// <summary>
        /// AudioOutcue (dataSet = 154)
        /// </summary>
        AudioOutcue = 154,

        /// <summary>
        /// ObjectDataPreviewFileFormat(dataSet=200)
        /// </summary>
        ObjDataPreviewFileFormat = 200,

        /// <summary>
        /// ObjectDataPreviewFileFormatVersion(dataSet=201)
        /// </summary>
            ObjDataPreviewFileFormatVer = 201,

        /// <summary>
        /// ObjectDataPreviewData(dataSet=202)
        /// </summary>
            ObjDataPreviewData = 202,
    }

    /// <summary>
    /// IptcEnvelopeRecordDataSet
    /// </summary>
    public enum IptcEnvelopeRecordDataSet
    {
        /// <summary>
        /// ModelVersion (dataSet = 0)
        /// </summary>
        ModelVersion = 0,

        /// <summary>
        /// Destination (dataSet = 5)
        /// </summary>
        Destination = 5,

        /// <summary>
        /// FileFormat (dataSet = 20)
        /// </summary>
        FileFormat = 20,

        /// <summary>
        /// FileFormatVersion (dataSet = 22)
        /// </summary>
        FileFormatVersion = 22,

        /// <summary>
        ///     yet another service identifier (dataset = 30)
        /// </summary>
        ServiceIdentifier = 30,

        /// <summary>
        ///     envelope number (dataset = 40)
        /// </summary>
        EnvelopeNumber = 40,

        /// <summary>
        ///     product ID (dataset = 50)
        /// </summary>
        ProductID = 50,

        /// <summary>
        ///     envelope priority (dataset = 60)
        /// </summary>
        EnvelopePriority = 60,

        /// <summary>
        ///     date sent (dataset = 70)
        /// </summary>
        DateSent = 70,

        /// <summary>
        ///     time sent (dataset = 80)
        /// </summary>
        TimeSent = 80,

        /// <summary>
        ///     coded character set (dataset = 90)
        /// </summary>
        CodedCharacterSet = 90,

        /// <summary>
        ///     unique name of object (UNO) (dataset = 100)
        /// </summary>
        Uno = 100,

        /// <summary>
        ///     ARM identifier (dataset = 120)
        /// </summary>
        ArmIdentifier = 120,

        /// <summary>
        ///     ARM version (dataset = 122)
        /// </summary>
        ArmVersion = 122
    }

    /// <summary>
    /// Enumerator of the possible IPTC record types.
    /// </summary>
    public enum IptcRecordType
    {
        /// <summary>
        /// Envelope Record (RecordNumber = 1)
        /// </summary>
        EnvelopeRecord = 1,

        /// <summary>
        /// Application Record (RecordNumber = 2)
        /// </summary>
        ApplicationRecord = 2
    }

    /// <summary>
    /// Interface for an object that contains IPTC metadata.
    /// </summary>
    public interface IIptc
    {
        /// <summary>
        /// Gets the iptc package.
        /// </summary>
        IptcRecordSet IptcPackage { get; set; }
    }
}

namespace GalnoRas.Metadata.Standards.Xmp
{
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Interface for an object that contains xmp metadata.
    /// </summary>
    public interface IXmp
    {
        /// <summary>
        /// Gets the xmp package.
        /// </summary>
        XmpPacketWrapper XmpPackage { get; set; }
    }

    /// <summary>
    /// Interface for a structure with a serialization to xmp text.
    /// </summary>
    public interface IXmpType
    {
        /// <summary>
        /// Gets the xmp representation of the structure.
        /// </summary>
        string GetXmpRepresentation();
    }

    /// <summary>
    /// Array type
    /// </summary>
    public enum XmpArrayType
    {
        /// <summary>
        /// 0: Unordered
        /// </summary>
        Unordered,

        /// <summary>
        /// 1: Ordered
        /// </summary>
        Ordered,

        /// <summary>
        /// 2: Alternative
        /// </summary>
        Alternative
    }

    /// <summary>
    /// Color type
    /// </summary>
    public enum XmpColorType
    {
        /// <summary>
        /// Process: 1
        /// </summary>
        Process = 1,

        /// <summary>
        /// Spot: 2
        /// </summary>
        Spot = 2
    }

    /// <summary>
    /// Colorant mode
    /// </summary>
    public enum XmpColorantColorMode
    {
        /// <summary>
        /// Undefined: 0
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Cmyk: 1
        /// </summary>
        Cmyk,

        /// <summary>
        /// Rgb: 2
        /// </summary>
        Rgb,

        /// <summary>
        /// Lab: 3
        /// </summary>
        Lab
    }

    /// <summary>
    /// XmpNamespaces
    /// </summary>
    public static class XmpNamespaces
    {
        /// <summary>
        /// http://www.w3.org/XML/1998/namespace
        /// </summary>
        public const string Xml = "http://www.w3.org/XML/1998/namespace";

        /// <summary>
        /// http://www.w3.org/1999/02/22-rdf-syntax-ns#
        /// </summary>
        public const string Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/bj/
        /// </summary>
        public const string BasicJob = "http://ns.adobe.com/xap/1.0/bj/";

        /// <summary>
        /// http://ns.adobe.com/camera-raw-settings/1.0/
        /// </summary>
        public const string CameraRaw = "http://ns.adobe.com/camera-raw-settings/1.0/";

        /// <summary>
        /// http://purl.org/dc/elements/1.1/
        /// </summary>
        public const string DublinCore = "http://purl.org/dc/elements/1.1/";

        /// <summary>
        /// http://iptc.org/std/Iptc4xmpIIM/1.0/xmlns/
        /// </summary>
        public const string Iptc4XmpIim = "http://iptc.org/std/Iptc4xmpIIM/1.0/xmlns/";

        /// <summary>
        /// http://iptc.org/std/Iptc4xmpCore/1.0/xmlns/
        /// </summary>
        public const string Iptc4XmpCore = "http://iptc.org/std/Iptc4xmpCore/1.0/xmlns/";

        /// <summary>
        /// http://iptc.org/std/Iptc4xmpExt/2008-02-29/
        /// </summary>
        public const string Iptc4XmpExt = "http://iptc.org/std/Iptc4xmpExt/2008-02-29/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/
        /// </summary>
        public const string XmpBasic = "http://ns.adobe.com/xap/1.0/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/rights/
        /// </summary>
        public const string XmpRights = "http://ns.adobe.com/xap/1.0/rights/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/mm/
        /// </summary>
        public const string XmpMM = "http://ns.adobe.com/xap/1.0/mm/";

        /// <summary>
        /// http://ns.adobe.com/xmp/1.0/DynamicMedia/
        /// </summary>
        public const string XmpDM = "http://ns.adobe.com/xmp/1.0/DynamicMedia/";

        /// <summary>
        /// http://ns.adobe.com/pdf/1.3/
        /// </summary>
        public const string Pdf = "http://ns.adobe.com/pdf/1.3/";

        /// <summary>
        /// http://ns.adobe.com/photoshop/1.0/
        /// </summary>
        public const string Photoshop = "http://ns.adobe.com/photoshop/1.0/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/t/pg/
        /// </summary>
        public const string PagedText = "http://ns.adobe.com/xap/1.0/t/pg/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/g/
        /// </summary>
        public const string XmpGraphics = "http://ns.adobe.com/xap/1.0/g/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/g/img/
        /// </summary>
        public const string XmpGraphicsThumbnail = "http://ns.adobe.com/xap/1.0/g/img/";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/sType/Font#
        /// </summary>
        public const string XmpTypeFont = "http://ns.adobe.com/xap/1.0/sType/Font#";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/sType/Dimensions#
        /// </summary>
        public const string XmpTypeDimensions = "http://ns.adobe.com/xap/1.0/sType/Dimensions#";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/sType/ResourceRef#
        /// </summary>
        public const string XmpTypeResourceRef = "http://ns.adobe.com/xap/1.0/sType/ResourceRef#";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/sType/ResourceEvent#
        /// </summary>
        public const string XmpTypeResourceEvent = "http://ns.adobe.com/xap/1.0/sType/ResourceEvent#";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/sType/Version#
        /// </summary>
        public const string XmpTypeVersion = "http://ns.adobe.com/xap/1.0/sType/Version#";

        /// <summary>
        /// http://ns.adobe.com/xap/1.0/sType/Job#
        /// </summary>
        public const string XmpTypeJob = "http://ns.adobe.com/xap/1.0/sType/Job#";
    }
}

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Standards.Xmp;
    using System;
    using System.Linq;

    /// <summary>
    /// Units of measure for the crop rectangle.
    /// </summary>
    public enum XmpCropUnit
    {
        /// <summary>
        /// Pixels
        /// </summary>
        Pixels,

        /// <summary>
        /// Inches
        /// </summary>
        Inches,

        /// <summary>
        /// Cm
        /// </summary>
        Cm
    }

    /// <summary>
    /// The color mode of the image.
    /// </summary>
    public enum XmpPhotoshopColorMode
    {
        /// <summary>
        /// Bitmap
        /// </summary>
        Bitmap,

        /// <summary>
        /// GrayScale
        /// </summary>
        GrayScale,

        /// <summary>
        /// IndexedColor
        /// </summary>
        IndexedColor,

        /// <summary>
        /// Rgb
        /// </summary>
        Rgb,

        /// <summary>
        /// CMYK
        /// </summary>
        Cmyk,

        /// <summary>
        /// MultiChannel
        /// </summary>
        MultiChannel = 7,

        /// <summary>
        /// Duotone
        /// </summary>
        Duotone,

        /// <summary>
        /// Lab
        /// </summary>
        LabColor
    }
}
