using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal sealed class RecordBase2 : NamedStringRecord
	{
        /// 
        /// Read FilePropsRec from data stream
        /// 
        /// byte array for file props rec
        /// offset in byte buffer for thge record start
        public RecordBase2(byte[] data, int recOffset) : base(data, recOffset, StringTable.GetString2(-231465939), 1073742063)
		{


		}

        /// 
        /// Constructor to create FilePropsRec with data stream
        /// 
        public RecordBase2() : base(StringTable.GetString2(-231465939), 1073742063)
		{
		}
	}
}
