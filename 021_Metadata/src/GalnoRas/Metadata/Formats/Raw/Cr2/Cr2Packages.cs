/*
 * Defines four CR2 metadata packages. Each one is a typed view over the key-value storage
 * inherited from RawDictionaryBasePackage. Each getter fetches the entry under a Cr2Constants key,
 * or for FrameCount2 a key looked up in StringTable. It converts that entry through ToStruct or
 * ToArray and then narrows it to the public type. Each internal setter stores under the same key:
 * it widens its argument to long or double, or stores the byte array as is. Three packages
 * override GetPropertyDescriptors to supply their own descriptor collection, and the movie package
 * keeps the inherited one.
 */
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// Represents modified information package.
    /// </summary>
    public sealed class Cr2ModifiedInfoPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Supplies ModifiedInfoDescriptors as this package's descriptor collection in place of the
        /// one inherited from the base class.
        /// </summary>
        internal override IEnumerable<Common.PropertyDescriptor> GetPropertyDescriptors()
        {
            return new ModifiedInfoDescriptors();
        }

        /// <summary>
        /// ToneCurve
        /// </summary>
        public ushort ModifiedToneCurve { get { return (ushort)GetValue(Cr2Constants.ModifiedToneCurve).ToStruct<long>(0L); } }

        /// <summary>
        /// The ushort is widened to long before boxing, so the stored type matches the long that
        /// the getter asks ToStruct for. For example, SetModifiedToneCurve(2) stores a boxed long
        /// 2, and ModifiedToneCurve casts it back to 2.
        /// </summary>
        internal void SetModifiedToneCurve(ushort value) { SetValue(Cr2Constants.ModifiedToneCurve, (object)(long)value); }

        /// <summary>
        /// Sharpness
        /// </summary>
        public ushort ModifiedSharpness { get { return (ushort)GetValue(Cr2Constants.ModifiedSharpness).ToStruct<long>(0L); } }

        /// <summary>
        /// Every ushort property in this package follows the same round trip. A ushort always fits
        /// in a long, so a value stored through these setters reads back unchanged.
        /// </summary>
        internal void SetModifiedSharpness(ushort value) { SetValue(Cr2Constants.ModifiedSharpness, (object)(long)value); }

        /// <summary>
        /// SharpnessFreq
        /// </summary>
        public ushort ModifiedSharpnessFreq { get { return (ushort)GetValue(Cr2Constants.ModifiedSharpnessFreq).ToStruct<long>(0L); } }

        /// <summary>
        /// The getter's cast from long to ushort is unchecked by default. A larger long placed
        /// under this key by other code would keep only its low 16 bits, so 70000 would read as
        /// 4464.
        /// </summary>
        internal void SetModifiedSharpnessFreq(ushort value) { SetValue(Cr2Constants.ModifiedSharpnessFreq, (object)(long)value); }

        /// <summary>
        /// SensorRedLevel
        /// </summary>
        public ushort ModifiedSensorRedLevel { get { return (ushort)GetValue(Cr2Constants.ModifiedSensorRedLevel).ToStruct<long>(0L); } }

        internal void SetModifiedSensorRedLevel(ushort value) { SetValue(Cr2Constants.ModifiedSensorRedLevel, (object)(long)value); }

        /// <summary>
        /// SensorBlueLevel
        /// </summary>
        public ushort ModifiedSensorBlueLevel { get { return (ushort)GetValue(Cr2Constants.ModifiedSensorBlueLevel).ToStruct<long>(0L); } }

        /// <summary>
        /// The red and blue sensor levels use separate keys, so setting one leaves the other as it
        /// was.
        /// </summary>
        internal void SetModifiedSensorBlueLevel(ushort value) { SetValue(Cr2Constants.ModifiedSensorBlueLevel, (object)(long)value); }

        /// <summary>
        /// WhiteBalanceRed
        /// </summary>
        public ushort ModifiedWhiteBalanceRed { get { return (ushort)GetValue(Cr2Constants.ModifiedWhiteBalanceRed).ToStruct<long>(0L); } }

        internal void SetModifiedWhiteBalanceRed(ushort value) { SetValue(Cr2Constants.ModifiedWhiteBalanceRed, (object)(long)value); }

        /// <summary>
        /// WhiteBalanceBlue
        /// </summary>
        public ushort ModifiedWhiteBalanceBlue { get { return (ushort)GetValue(Cr2Constants.ModifiedWhiteBalanceBlue).ToStruct<long>(0L); } }

        internal void SetModifiedWhiteBalanceBlue(ushort value) { SetValue(Cr2Constants.ModifiedWhiteBalanceBlue, (object)(long)value); }

        /// <summary>
        /// WhiteBalance
        /// </summary>
        public ushort ModifiedWhiteBalance { get { return (ushort)GetValue(Cr2Constants.ModifiedWhiteBalance).ToStruct<long>(0L); } }

        /// <summary>
        /// ModifiedWhiteBalance has its own key, apart from the red and blue white-balance entries
        /// above, and writing it does not change them.
        /// </summary>
        internal void SetModifiedWhiteBalance(ushort value) { SetValue(Cr2Constants.ModifiedWhiteBalance, (object)(long)value); }

        /// <summary>
        /// ColorTemp
        /// </summary>
        public ushort ModifiedColorTemp { get { return (ushort)GetValue(Cr2Constants.ModifiedColorTemp).ToStruct<long>(0L); } }

        internal void SetModifiedColorTemp(ushort value) { SetValue(Cr2Constants.ModifiedColorTemp, (object)(long)value); }

        /// <summary>
        /// PictureStyle
        /// </summary>
        public ushort ModifiedPictureStyle { get { return (ushort)GetValue(Cr2Constants.ModifiedPictureStyle).ToStruct<long>(0L); } }

        internal void SetModifiedPictureStyle(ushort value) { SetValue(Cr2Constants.ModifiedPictureStyle, (object)(long)value); }

        /// <summary>
        /// DigitalGain
        /// </summary>
        public ushort ModifiedDigitalGain { get { return (ushort)GetValue(Cr2Constants.ModifiedDigitalGain).ToStruct<long>(0L); } }

        /// <summary>
        /// Like the other setters here, this only writes the entry. It does no range check beyond
        /// what the ushort parameter type allows.
        /// </summary>
        internal void SetModifiedDigitalGain(ushort value) { SetValue(Cr2Constants.ModifiedDigitalGain, (object)(long)value); }
    }

    /// <summary>
    /// Represents movie information package.
    /// </summary>
    public sealed class Cr2MovieInfoPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// FrameRate
        /// </summary>
        public ushort FrameRate { get { return (ushort)GetValue(Cr2Constants.FrameRate).ToStruct<long>(0L); } }

        /// <summary>
        /// Shares the Cr2Constants.FrameRate key with SetFrameRate2. After this call the entry
        /// holds a long, while after SetFrameRate2 it holds a double, so the last writer decides
        /// which boxed type FrameRate and FrameRate2 find.
        /// </summary>
        internal void SetFrameRate(ushort value) { SetValue(Cr2Constants.FrameRate, (object)(long)value); }

        /// <summary>
        /// FrameCount
        /// </summary>
        public ushort FrameCount { get { return (ushort)GetValue(Cr2Constants.FrameCount).ToStruct<long>(0L); } }

        /// <summary>
        /// FrameCount is limited to the ushort range, 0 to 65535. FrameCount2 below gives an int
        /// view through its own key expression.
        /// </summary>
        internal void SetFrameCount(ushort value) { SetValue(Cr2Constants.FrameCount, (object)(long)value); }

        /// <summary>
        /// FrameCount
        /// </summary>
        public int FrameCount2 { get { return (int)GetValue(StringTable.GetTagName(-510305365)).ToStruct<long>(0L); } }

        /// <summary>
        /// Uses the same StringTable.GetTagName lookup as the FrameCount2 getter, so getter and
        /// setter address one entry. The int is widened to long, so a negative count such as -1
        /// reads back as -1.
        /// </summary>
        internal void SetFrameCount2(int value) { SetValue(StringTable.GetTagName(-510305365), (object)(long)value); }

        /// <summary>
        /// FrameRate
        /// </summary>
        public float FrameRate2 { get { return (float)GetValue(Cr2Constants.FrameRate).ToStruct<double>(0d); } }

        /// <summary>
        /// Writes under the same key as SetFrameRate, so either setter replaces the value that both
        /// FrameRate and FrameRate2 read. Unlike the other setters, this widens to double instead of
        /// to long, and FrameRate2 reads it back through ToStruct&lt;double&gt;.
        /// </summary>
        internal void SetFrameRate2(float value) { SetValue(Cr2Constants.FrameRate, (object)(double)value); }

        /// <summary>
        /// Duration
        /// </summary>
        public ushort Duration { get { return (ushort)GetValue(Cr2Constants.Duration).ToStruct<long>(0L); } }

        /// <summary>
        /// Duration is a ushort, so values stored through this setter lie between 0 and 65535.
        /// </summary>
        internal void SetDuration(ushort value) { SetValue(Cr2Constants.Duration, (object)(long)value); }

        /// <summary>
        /// AudioBitrate
        /// </summary>
        public ushort AudioBitrate { get { return (ushort)GetValue(Cr2Constants.AudioBitrate).ToStruct<long>(0L); } }

        internal void SetAudioBitrate(ushort value) { SetValue(Cr2Constants.AudioBitrate, (object)(long)value); }

        /// <summary>
        /// AudioSampleRate
        /// </summary>
        public ushort AudioSampleRate { get { return (ushort)GetValue(Cr2Constants.AudioSampleRate).ToStruct<long>(0L); } }

        internal void SetAudioSampleRate(ushort value) { SetValue(Cr2Constants.AudioSampleRate, (object)(long)value); }

        /// <summary>
        /// AudioChannels
        /// </summary>
        public ushort AudioChannels { get { return (ushort)GetValue(Cr2Constants.AudioChannels).ToStruct<long>(0L); } }

        /// <summary>
        /// The audio bitrate, sample rate and channel count each have their own key. Each is
        /// widened to long on the way in and cast back to ushort on the way out.
        /// </summary>
        internal void SetAudioChannels(ushort value) { SetValue(Cr2Constants.AudioChannels, (object)(long)value); }

        /// <summary>
        /// VideoCodec
        /// </summary>
        public byte[] VideoCodec { get { return GetValue(Cr2Constants.VideoCodec).ToArray<byte>(); } }

        /// <summary>
        /// Stores the caller's array reference itself as the value, with no widening. The
        /// VideoCodec getter obtains its bytes through ToArray&lt;byte&gt;.
        /// </summary>
        internal void SetVideoCodec(byte[] value) { SetValue(Cr2Constants.VideoCodec, (object)value); }
    }

    /// <summary>
    /// Represents multi exposure information package.
    /// </summary>
    public sealed class Cr2MultiExpPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Supplies TagDescriptorSource2 as the descriptor collection for the multi-exposure
        /// package.
        /// </summary>
        internal override IEnumerable<Common.PropertyDescriptor> GetPropertyDescriptors()
        {
            return new TagDescriptorSource2();
        }

        /// <summary>
        /// MultiExposure
        /// </summary>
        public int MultiExposure { get { return (int)GetValue(Cr2Constants.MultiExposure).ToStruct<long>(0L); } }

        /// <summary>
        /// The multi-exposure values are ints widened to long, so the full int range, negatives
        /// included, survives the round trip.
        /// </summary>
        internal void SetMultiExposure(int value) { SetValue(Cr2Constants.MultiExposure, (object)(long)value); }

        /// <summary>
        /// MultiExposureControl
        /// </summary>
        public int MultiExposureControl { get { return (int)GetValue(Cr2Constants.MultiExpControl).ToStruct<long>(0L); } }

        /// <summary>
        /// The property is named MultiExposureControl, but its key is Cr2Constants.MultiExpControl.
        /// Getter and setter both use that key.
        /// </summary>
        internal void SetMultiExposureControl(int value) { SetValue(Cr2Constants.MultiExpControl, (object)(long)value); }

        /// <summary>
        /// MultiExposureShots
        /// </summary>
        public int MultiExposureShots { get { return (int)GetValue(Cr2Constants.MultiExpShots).ToStruct<long>(0L); } }

        /// <summary>
        /// The shot count uses the MultiExpShots key. It is read back through the same long-to-int
        /// cast as the other two properties in this package.
        /// </summary>
        internal void SetMultiExposureShots(int value) { SetValue(Cr2Constants.MultiExpShots, (object)(long)value); }
    }

    /// <summary>
    /// Represents panorama information package.
    /// </summary>
    public sealed class Cr2PanoramaPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Supplies PropertyDescriptorProvider2 as the descriptor collection for the panorama
        /// package.
        /// </summary>
        internal override IEnumerable<Common.PropertyDescriptor> GetPropertyDescriptors()
        {
            return new PropertyDescriptorProvider2();
        }

        /// <summary>
        /// PanoramaFrameNumber
        /// </summary>
        public ushort PanoramaFrameNumber { get { return (ushort)GetValue(Cr2Constants.PanoramaFrameNumber).ToStruct<long>(0L); } }

        internal void SetPanoramaFrameNumber(ushort value) { SetValue(Cr2Constants.PanoramaFrameNumber, (object)(long)value); }

        /// <summary>
        /// PanoramaDirection
        /// </summary>
        public ushort PanoramaDirection { get { return (ushort)GetValue(Cr2Constants.PanoramaDirection).ToStruct<long>(0L); } }

        /// <summary>
        /// The panorama direction and frame number are stored under separate keys as boxed longs
        /// and read back as ushort.
        /// </summary>
        internal void SetPanoramaDirection(ushort value) { SetValue(Cr2Constants.PanoramaDirection, (object)(long)value); }
    }
}
