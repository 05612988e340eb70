/// <summary>
/// Builds a record of type 542 with an eight-byte body: field.bhsa as an int, then field.bhrz, each
/// in BitConverter's machine byte order.
/// </summary>
internal sealed class RecordHeader2 : RecordBase
{
    internal RecordHeader2(PivotField2 field) {
        syh = 542;
        syg = new byte[8];
        int offset = 0;
        System.Array.Copy((System.Array)System.BitConverter.GetBytes((int)field.bhsa), 0, (System.Array)syg, offset, 4);
        offset += 4;
        System.Array.Copy((System.Array)System.BitConverter.GetBytes(field.bhrz), 0, (System.Array)syg, offset, 4);
    }
}
