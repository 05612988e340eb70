/*
 * A BaseRecord that passes both base constructors through unchanged; its only own behaviour is
 * reporting a type name taken from the string table.
 */
using System.Runtime.CompilerServices;
internal sealed class RecordEntry2 : BaseRecord {
    public RecordEntry2(byte[] data, int offset, ShapeTextResolver resolver)
        : base(data, offset, resolver) {
    }
    public RecordEntry2(int recordType, int offset, int length, ShapeTextResolver resolver)
        : base(recordType, offset, length, resolver) {
    }
    [SpecialName]
    protected override string TypeName() {
        return StringTable.GetString2(-231289232);
    }
}
