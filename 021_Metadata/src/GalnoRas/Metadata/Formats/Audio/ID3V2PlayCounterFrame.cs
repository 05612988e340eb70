namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents a tag frame containing play counter.
    /// </summary>
    public sealed class ID3V2PlayCounterFrame : ID3V2TagFrame  
    {
        /// <summary>
        /// A ulong is stored as a long. Values above long.MaxValue are stored as negative numbers,
        /// and Value casts them back to the same ulong. For example, ulong.MaxValue is stored as -1
        /// and reads back as 18446744073709551615.
        /// </summary>
        internal ID3V2PlayCounterFrame(ulong value) : base(StringTable.GetTagName(-510283449)) 
        {
            SetValue(StringTable.GetTagName(-510283444), (object)(long)value);
        }

        /// <summary>
        /// Gets a number.
        /// </summary>
        public ulong Value => (ulong)GetValue(StringTable.GetTagName(-510283444)).ToStruct<long>(0);
    }
}
