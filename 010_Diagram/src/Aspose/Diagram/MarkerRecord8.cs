using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal sealed class MarkerRecord8 : LabeledRecord
    {

        ///
        /// Read ProtectionRec from data stream
        /// 
        /// byte array for Protection rec
        /// inside record start
        public MarkerRecord8(byte[] data, int recOffset)
            : base(data, recOffset, StringTable.GetString2(-231465194), 16575)
        {
        }


        /// 
        /// Constructor to create ProtectionRec with data stream
        /// 
        public MarkerRecord8()
            : base(StringTable.GetString2(-231465194), 16575)
        {
        }

        protected override byte GetRecordFlags()
        {
            return 123;
        }
    }
}
