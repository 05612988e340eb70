/*
 * Record type 369 whose five data bytes hold an int followed by a flag byte of 0 or 1.
 */
using System;

internal sealed class FlagRecord : RecordBase
{
    internal FlagRecord() {
        this.RecordType = 369;
    }
    
    internal void SetFlagData(int value, bool flag) {
        this.Data = new byte[5];
        Array.Copy(BitConverter.GetBytes(value), 0, this.Data, 0, 4);
        if (flag) {
            this.Data[4] = 1;
        }
    }
}
