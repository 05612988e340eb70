using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents additional MKV Ebml Header metadata.
    /// </summary>
    public class MatroskaEbmlHeader : MatroskaBasePackage
    {
        /// <summary>
        /// Gets the EBMLVersion element
        /// </summary>
        public byte Version => (byte) GetValue(StringTable.GetTagName(-510349514)).ToStruct(1L);

        /// <summary>
        /// Gets the EBMLReadVersion element
        /// </summary>
        public byte ReadVersion => (byte) GetValue(StringTable.GetTagName(-510349564)).ToStruct(1L);

        /// <summary>
        /// Gets the DocType element
        /// </summary>
        public string DocType => GetValue(StringTable.GetTagName(-510349624)).ToClass<string>() ?? StringTable.GetTagName(-510349606);

        /// <summary>
        /// Gets the DocTypeVersion element
        /// </summary>
        public byte DocTypeVersion => (byte) GetValue(StringTable.GetTagName(-510349653)).ToStruct(1L);

        /// <summary>
        /// Gets the DocTypeReadVersion element
        /// </summary>
        public byte DocTypeReadVersion => (byte) GetValue(StringTable.GetTagName(-510349634)).ToStruct(1L);
    }
}
