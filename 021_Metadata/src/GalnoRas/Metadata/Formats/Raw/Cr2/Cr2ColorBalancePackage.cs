namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// Represents color balance information of CR2 file.
    /// </summary>
    public sealed class Cr2ColorBalancePackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Gets white balance RGGB levels auto.
        /// </summary>
        public ushort WB_RGGBLevelsAuto
        {
            // The getter reads a long and narrows it to ushort. The setters store only widened
            // ushort values, so the round trip is exact: 65535 is stored as 65535L and reads back
            // as 65535.
            get { return (ushort)GetValue(StringTable.GetTagName(-510296914)).ToStruct<long>(0L); }
        }

        /// <summary>
        /// This setter is internal so only the library can change the level, which keeps the public
        /// property read-only.
        /// </summary>
        internal void SetWBRGGBLevelsAuto(ushort value)
        {
            // This key must match the one the getter uses, or the written value is never read
            // back. The cast to long keeps the stored type in step with the long the getter
            // requests.
            SetValue(StringTable.GetTagName(-510296914), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels daylight.
        /// </summary>
        public ushort WB_RGGBLevelsDaylight
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510296954)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsDaylight(ushort value)
        {
            SetValue(StringTable.GetTagName(-510296954), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels shade.
        /// </summary>
        public ushort WB_RGGBLevelsShade
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510296990)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsShade(ushort value)
        {
            SetValue(StringTable.GetTagName(-510296990), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels cloudy.
        /// </summary>
        public ushort WB_RGGBLevelsCloudy
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510296967)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsCloudy(ushort value)
        {
            SetValue(StringTable.GetTagName(-510296967), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels tungsten.
        /// </summary>
        public ushort WB_RGGBLevelsTungsten
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510297001)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsTungsten(ushort value)
        {
            SetValue(StringTable.GetTagName(-510297001), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels fluorescent.
        /// </summary>
        public ushort WB_RGGBLevelsFluorescent
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510297037)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsFluorescent(ushort value)
        {
            SetValue(StringTable.GetTagName(-510297037), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels flash.
        /// </summary>
        public ushort WB_RGGBLevelsFlash
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510297076)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsFlash(ushort value)
        {
            SetValue(StringTable.GetTagName(-510297076), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB levels kelvin.
        /// </summary>
        public ushort WB_RGGBLevelsKelvin
        {
            // Each property uses its own tag key. Two properties that share a key would overwrite
            // each other.
            get { return (ushort)GetValue(StringTable.GetTagName(-510303253)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBLevelsKelvin(ushort value)
        {
            SetValue(StringTable.GetTagName(-510303253), (object)(long)value);
        }

        /// <summary>
        /// Gets white balance RGGB black levels.
        /// </summary>
        public ushort WB_RGGBBlackLevels
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510303295)).ToStruct<long>(0L); }
        }

        internal void SetWBRGGBBlackLevels(ushort value)
        {
            SetValue(StringTable.GetTagName(-510303295), (object)(long)value);
        }
    }
}
