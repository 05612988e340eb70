/*
 * Serializes a WriteProtection into a binary record of type 676. It first computes the exact
 * buffer size, then writes the spin count, a read-only flag, the author name, the hash, the salt
 * and the algorithm name in that order.
 */
using System;

namespace Aspose.Cells;

internal sealed class WriteProtectionRecord2 : RecordBase
{
    internal WriteProtectionRecord2(WriteProtection A_0)
    {
        int num = 676;
        this.recordType = num;
        string text = A_0.AuthorName;
        if (text == null)
        {
            text = StringTable.GetString(-301272129);
        }

        // The 10 bytes are the 4-byte spin count, 2 flag bytes and 4 bytes in front of the author
        // name. The name itself takes two bytes per character, so a 5-character name adds 10 more.
        num = 10 + (text.Length << 1);
        DataBlock passwordData = A_0.GetPasswordData();
        num += 4 + passwordData.HashValue.Length;
        num += 4 + passwordData.SaltValue.Length;
        num += 4 + (passwordData.AlgorithmName.Length << 1);
        this.data = new byte[num];
        int num2 = 0;
        Array.Copy((Array)BitConverter.GetBytes(passwordData.SpinCount), 0, (Array)this.data, num2, 4);
        num2 += 4;
        // Only the first of the two flag bytes is set; the second stays zero.
        if (A_0.RecommendReadOnly)
        {
            this.data[num2] = 1;
        }

        num2 += 2;
        num2 = BinaryRecordCodec.WriteNullableString(this.data, num2, text);
        // The hash and the salt are each written as a 4-byte length followed by their bytes,
        // matching the 4 + Length terms in the size.
        Array.Copy((Array)BitConverter.GetBytes(passwordData.HashValue.Length), 0, (Array)this.data, num2, 4);
        num2 += 4;
        Array.Copy((Array)passwordData.HashValue, 0, (Array)this.data, num2, passwordData.HashValue.Length);
        num2 += passwordData.HashValue.Length;
        Array.Copy((Array)BitConverter.GetBytes(passwordData.SaltValue.Length), 0, (Array)this.data, num2, 4);
        num2 += 4;
        Array.Copy((Array)passwordData.SaltValue, 0, (Array)this.data, num2, passwordData.SaltValue.Length);
        num2 += passwordData.SaltValue.Length;
        num2 = BinaryRecordCodec.WriteNullableString(this.data, num2, passwordData.AlgorithmName);
    }
}
