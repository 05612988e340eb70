/*
 * A NamedStringRecord with a fixed string-table name and constant code, built from bytes at an
 * offset or empty; its record type is 123.
 */
using System.Runtime.CompilerServices;
internal sealed class ShapeHeader : NamedStringRecord {
    public ShapeHeader(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231421317), 1073742059) {
    }
    public ShapeHeader()
        : base(StringTable.GetString2(-231421317), 1073742059) {
    }
    [SpecialName]
    protected override byte GetRecordType() {
        return 123;
    }
}
