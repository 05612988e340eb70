/*
 * Builds a record that holds one number written as an 8-byte binary date. Array or shared values
 * get record type 32 and a 14-byte payload; all other values get type 25 and 8 bytes.
 */
using Aspose.Cells;

internal sealed class EncryptionHeader3 : RecordBase {

  internal EncryptionHeader3(FormulaValue3 value, bool date1904) {
    if (value.IsArray || value.IsShared) {
      RecordType = 32;
    }
    else {
      RecordType = 25;
    }
    byte length = 8;
    if (value.IsArray || value.IsShared) {
      length += 6;
    }
    Data = new byte[length];
    short position = 0;
    position += PivotValueConverter.WriteDoubleAsBinaryDate(value.GetNumber(), Data, position, date1904);
    // Byte 8 exists only in the 14-byte layout, which array values always get.
    if (value.IsArray) {
      Data[8] = 2;
    }
    if (value.IsShared) {
      Data[position] |= 1;
    }
  }
}
