/*
 * Coded record that can be read from bytes at an offset or built from a code, and reports 8 from
 * GetCode2.
 */
namespace Aspose.Diagram
{
    internal sealed class RecordEntry : CodedRecord
    {
        public RecordEntry(byte[] data, int offset, ShapeSheetLookup lookup) : base(data, offset, lookup)
        {
        }

        public RecordEntry(int code, ShapeSheetLookup lookup) : base(code, lookup)
        {
        }

        protected override int GetCode2()
        {
            return 8;
        }
    }
}
