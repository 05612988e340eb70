/*
 * Record with a fixed label and type code 0x40BA. It is built either from a buffer and a length or
 * empty, and it reports record flags 0x7b.
 */
namespace Aspose.Diagram
{
    using System.Runtime.CompilerServices;

    internal sealed class TaggedRecord : LabeledRecord
    {
        public TaggedRecord(byte[] concatedBuffer, int length) : base(concatedBuffer, length, StringTable.GetString2(-231434136), 0x000040BA)
        {
        }

        public TaggedRecord() : 
                base(StringTable.GetString2(-231434136), 0x000040BA)
        {
        }

        [SpecialName]
        protected override byte GetRecordFlags() =>
            0x7b;
    }
}
