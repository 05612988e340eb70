/*
 * Exposes thirteen processing values of a CR2 raw file as read-only ushort properties, backed by
 * the tag dictionary inherited from RawDictionaryBasePackage. Each property has an internal setter
 * that stores the value under one TagName key, and its getter reads that same key back. Internal
 * code fills the package through the setters, and callers read it through the properties.
 * GetProperties announces the same thirteen names, each typed as ushort.
 */
using GalnoRas.Metadata.Common;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    public sealed class Cr2ProcessingPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Yields one descriptor per public property, in declaration order. Each is named with
        /// nameof, so a renamed property keeps its descriptor in step. All thirteen report ushort,
        /// the public type, although the values are held as boxed long. The iterator is lazy:
        /// nothing runs until the caller enumerates it, and each enumeration builds fresh
        /// descriptors.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetProperties()
        {
            yield return new PropertyDescriptor(nameof(ToneCurve), typeof(ushort));
            yield return new PropertyDescriptor(nameof(Sharpness), typeof(ushort));
            yield return new PropertyDescriptor(nameof(SharpnessFrequency), typeof(ushort));
            yield return new PropertyDescriptor(nameof(SensorRedLevel), typeof(ushort));
            yield return new PropertyDescriptor(nameof(SensorBlueLevel), typeof(ushort));
            yield return new PropertyDescriptor(nameof(WhiteBalanceRed), typeof(ushort));
            yield return new PropertyDescriptor(nameof(WhiteBalanceBlue), typeof(ushort));
            yield return new PropertyDescriptor(nameof(WhiteBalance), typeof(ushort));
            yield return new PropertyDescriptor(nameof(ColorTemperature), typeof(ushort));
            yield return new PropertyDescriptor(nameof(PictureStyle), typeof(ushort));
            yield return new PropertyDescriptor(nameof(DigitalGain), typeof(ushort));
            yield return new PropertyDescriptor(nameof(WBShiftAB), typeof(ushort));
            yield return new PropertyDescriptor(nameof(WBShiftGM), typeof(ushort));
        }
#pragma warning disable CS1572, CS1573
        /// <summary>
        /// Gets the tone curve.
        /// </summary>
        public ushort ToneCurve
        {
            // Reads the entry under TagName.ToneCurve, unboxes it as long and narrows it to
            // ushort. Values stored through SetToneCurve round-trip unchanged: 65535 becomes
            // 65535L and back. A stored long outside 0 to 65535 keeps only its low 16 bits in an
            // unchecked context, so 70000 reads as 4464.
            get { return (ushort)GetValue(TagName.ToneCurve).ToStruct<long>(); }
        }

        internal void SetToneCurve(ushort value)
        {
            // Widens to long before boxing because every getter here unboxes with ToStruct<long>.
            // Boxing the ushort directly would store a different runtime type from the one the
            // getters ask for.
            SetValue(TagName.ToneCurve, (object)(long)value);
        }

        /// <summary>
        /// Gets the sharpness.
        /// </summary>
        public ushort Sharpness
        {
            // Follows the same long-backed pattern as ToneCurve. Getter and setter must keep the
            // same TagName member, or the value written by SetSharpness would not be the one read
            // here.
            get { return (ushort)GetValue(TagName.Sharpness).ToStruct<long>(); }
        }

        internal void SetSharpness(ushort value)
        {
            SetValue(TagName.Sharpness, (object)(long)value);
        }

        /// <summary>
        /// Gets the sharpness frequency.
        /// </summary>
        public ushort SharpnessFrequency
        {
            get { return (ushort)GetValue(TagName.SharpnessFrequency).ToStruct<long>(); }
        }

        internal void SetSharpnessFrequency(ushort value)
        {
            SetValue(TagName.SharpnessFrequency, (object)(long)value);
        }

        /// <summary>
        /// Gets the sensor red level.
        /// </summary>
        public ushort SensorRedLevel
        {
            get { return (ushort)GetValue(TagName.SensorRedLevel).ToStruct<long>(); }
        }

        internal void SetSensorRedLevel(ushort value)
        {
            SetValue(TagName.SensorRedLevel, (object)(long)value);
        }

        /// <summary>
        /// Gets the sensor blue level.
        /// </summary>
        public ushort SensorBlueLevel
        {
            get { return (ushort)GetValue(TagName.SensorBlueLevel).ToStruct<long>(); }
        }

        internal void SetSensorBlueLevel(ushort value)
        {
            SetValue(TagName.SensorBlueLevel, (object)(long)value);
        }

        /// <summary>
        /// Gets the white balance red.
        /// </summary>
        public ushort WhiteBalanceRed
        {
            get { return (ushort)GetValue(TagName.WhiteBalanceRed).ToStruct<long>(); }
        }

        internal void SetWhiteBalanceRed(ushort value)
        {
            SetValue(TagName.WhiteBalanceRed, (object)(long)value);
        }

        /// <summary>
        /// Gets the white balance blue.
        /// </summary>
        public ushort WhiteBalanceBlue
        {
            get { return (ushort)GetValue(TagName.WhiteBalanceBlue).ToStruct<long>(); }
        }

        internal void SetWhiteBalanceBlue(ushort value)
        {
            SetValue(TagName.WhiteBalanceBlue, (object)(long)value);
        }

        /// <summary>
        /// Gets the white balance.
        /// </summary>
        public ushort WhiteBalance
        {
            get { return (ushort)GetValue(TagName.WhiteBalance).ToStruct<long>(); }
        }

        internal void SetWhiteBalance(ushort value)
        {
            SetValue(TagName.WhiteBalance, (object)(long)value);
        }

        /// <summary>
        /// Gets the color temperature.
        /// </summary>
        public ushort ColorTemperature
        {
            // The stored number is returned as is, with no scaling or unit conversion in this
            // class.
            get { return (ushort)GetValue(TagName.ColorTemperature).ToStruct<long>(); }
        }

        internal void SetColorTemperature(ushort value)
        {
            SetValue(TagName.ColorTemperature, (object)(long)value);
        }

        /// <summary>
        /// Gets the picture style.
        /// </summary>
        public ushort PictureStyle
        {
            get { return (ushort)GetValue(TagName.PictureStyle).ToStruct<long>(); }
        }

        internal void SetPictureStyle(ushort value)
        {
            SetValue(TagName.PictureStyle, (object)(long)value);
        }

        /// <summary>
        /// Gets the digital gain.
        /// </summary>
        public ushort DigitalGain
        {
            get { return (ushort)GetValue(TagName.DigitalGain).ToStruct<long>(); }
        }

        internal void SetDigitalGain(ushort value)
        {
            SetValue(TagName.DigitalGain, (object)(long)value);
        }

        /// <summary>
        /// Gets the WB shift a b.
        /// </summary>
        public ushort WBShiftAB
        {
            // No sign conversion is applied here, so the value comes back exactly as stored,
            // narrowed to 16 bits.
            get { return (ushort)GetValue(TagName.WBShiftAB).ToStruct<long>(); }
        }

        internal void SetWBShiftAB(ushort value)
        {
            SetValue(TagName.WBShiftAB, (object)(long)value);
        }

        /// <summary>
        /// Gets the WB shift G M.
        /// </summary>
        public ushort WBShiftGM
        {
            get { return (ushort)GetValue(TagName.WBShiftGM).ToStruct<long>(); }
        }

        internal void SetWBShiftGM(ushort value)
        {
            SetValue(TagName.WBShiftGM, (object)(long)value);
        }
    }
}
