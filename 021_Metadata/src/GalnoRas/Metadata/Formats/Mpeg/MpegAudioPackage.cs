/*
 * Exposes fields of an MPEG audio frame header as typed read-only properties backed by the
 * package's key-value store. Each internal setter writes one field under its MpegConstants key,
 * and the matching getter reads it back through ToStruct, passing a default that differs per
 * field. Enumerations are stored as Int32 and cast back on read, so a setter and its getter must
 * use the same conversion.
 */
using System;
using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Core;

namespace GalnoRas.Metadata.Formats.Mpeg
{
    /// <summary>
    /// Represents a package that stores information about an MPEG audio stream.
    /// </summary>
    public sealed class MpegAudioPackage : CustomPackage
    {
        /// <exclude/>
        public MpegAudioVersion MpegAudioVersion
        {
            // Reads the Int32 stored by SetMpegAudioVersion and casts it to the enum; the default
            // here is 0, unlike the -1 used by most numeric fields.
            get { return (MpegAudioVersion) GetValue(MpegConstants.MpegAudioVersion).ToStruct<Int32>(0); }
        }

        internal void SetMpegAudioVersion(MpegAudioVersion value)
        {
            // Stored as Int32, the type the getter reads back.
            SetValue(MpegConstants.MpegAudioVersion, (Int32) value);
        }

        /// <exclude/>
        public Int32 Layer
        {
            get { return GetValue(MpegConstants.Layer).ToStruct<Int32>(-1); }
        }

        internal void SetLayer(Int32 value)
        {
            SetValue(MpegConstants.Layer, value);
        }

        /// <exclude/>
        public Boolean IsProtected
        {
            get { return GetValue(MpegConstants.IsProtected).ToStruct<Boolean>(false); }
        }

        internal void SetIsProtected(Boolean value)
        {
            SetValue(MpegConstants.IsProtected, value);
        }

        /// <exclude/>
        public Int64 HeaderPosition
        {
            // The default is -1L, which cannot be a stream offset, so an unset position is not
            // confused with offset 0.
            get { return GetValue(MpegConstants.HeaderPosition).ToStruct<Int64>(-1L); }
        }

        internal void SetHeaderPosition(Int64 value)
        {
            SetValue(MpegConstants.HeaderPosition, value);
        }

        /// <exclude/>
        public Int32 Bitrate
        {
            get { return GetValue(MpegConstants.Bitrate).ToStruct<Int32>(-1); }
        }

        internal void SetBitrate(Int32 value)
        {
            SetValue(MpegConstants.Bitrate, value);
        }

        /// <exclude/>
        public Int32 Frequency
        {
            get { return GetValue(MpegConstants.Frequency).ToStruct<Int32>(-1); }
        }

        internal void SetFrequency(Int32 value)
        {
            SetValue(MpegConstants.Frequency, value);
        }

        /// <exclude/>
        public Int32 PaddingBit
        {
            get { return GetValue(MpegConstants.PaddingBit).ToStruct<Int32>(-1); }
        }

        internal void SetPaddingBit(Int32 value)
        {
            SetValue(MpegConstants.PaddingBit, value);
        }

        /// <exclude/>
        public Boolean PrivateBit
        {
            // Boolean fields default to false, so a missing flag reads the same as a flag stored
            // as false.
            get { return GetValue(MpegConstants.PrivateBit).ToStruct<Boolean>(false); }
        }

        internal void SetPrivateBit(Boolean value)
        {
            SetValue(MpegConstants.PrivateBit, value);
        }

        /// <exclude/>
        public MpegChannelMode ChannelMode
        {
            // ChannelMode falls back to -1 cast to the enum, while Emphasis falls back to 0. Code
            // checking for an unset mode must compare against (MpegChannelMode)(-1).
            get { return (MpegChannelMode) GetValue(MpegConstants.ChannelMode).ToStruct<Int32>(-1); }
        }

        internal void SetChannelMode(MpegChannelMode value)
        {
            SetValue(MpegConstants.ChannelMode, (Int32) value);
        }

        /// <exclude/>
        public Boolean Copyright
        {
            get { return GetValue(MpegConstants.Copyright).ToStruct<Boolean>(false); }
        }

        internal void SetCopyright(Boolean value)
        {
            SetValue(MpegConstants.Copyright, value);
        }

        /// <exclude/>
        public Boolean IsOriginal
        {
            get { return GetValue(MpegConstants.IsOriginal).ToStruct<Boolean>(false); }
        }

        internal void SetIsOriginal(Boolean value)
        {
            SetValue(MpegConstants.IsOriginal, value);
        }

        /// <exclude/>
        public MpegEmphasis Emphasis
        {
            // With a fallback of 0, an unset Emphasis reads as whatever enum member has value 0.
            get { return (MpegEmphasis) GetValue(MpegConstants.Emphasis).ToStruct<Int32>(0); }
        }

        internal void SetEmphasis(MpegEmphasis value)
        {
            SetValue(MpegConstants.Emphasis, (Int32) value);
        }

        /// <exclude/>
        public Int32 ModeExtensionBits
        {
            // Kept as a raw Int32 rather than an enum, with -1 as its fallback.
            get { return GetValue(MpegConstants.ModeExtensionBits).ToStruct<Int32>(-1); }
        }

        internal void SetModeExtensionBits(Int32 value)
        {
            SetValue(MpegConstants.ModeExtensionBits, value);
        }
    }
}
