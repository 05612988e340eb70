using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the package with properties describing a worksheet.
    /// </summary>
    public sealed class SpreadsheetSheet : CustomPackage
    {
        /// <summary>
        /// Gets the name of this worksheet.
        /// </summary>
        public string Name
        {
            get { return GetValue(StringTable.GetTagName(-510291755)).ToClass<string>(); }
        }

        /// <summary>
        /// Internal, so the name is read-only to callers outside the library.
        /// </summary>
        internal void SetName(string value)
        {
            SetValue(StringTable.GetTagName(-510291755), (object)value);
        }

        /// <summary>
        /// Gets the number of this worksheet.
        /// </summary>
        public int Number
        {
            // Reads as 0 when no number has been set.
            get { return GetValue(StringTable.GetTagName(-510291803)).ToStruct<int>(0); }
        }

        internal void SetNumber(int value)
        {
            SetValue(StringTable.GetTagName(-510291803), (object)value);
        }
    }
}
