/*
 * Takes another entry's aaur buffer and, on construction, compares its first 12 bytes, read as
 * ASCII, with a StringTable entry.
 */
using System;

sealed class EncryptedStreamReader : ArchiveEntryBase
{
    private bool bOtherStorage = true;
    public EncryptedStreamReader(ArchiveEntryBase olefile) : base(olefile.aaur)
    {
        // aaur must hold at least 12 bytes, or Array.Copy throws here.
        byte[] array1 = new byte[12];
        Array.Copy(aaur, 0, array1, 0, 12);
        string text1 = System.Text.Encoding.ASCII.GetString(array1);
        if ((text1 != StringTable.xjd(-301275634)) && bOtherStorage)
        {
            UInt32 num1 = BitConverter.ToUInt32(aaur, 12);
            byte[] array2 = new byte[aaur.Length - 48];
            Array.Copy(aaur, 48, array2, 0, array2.Length);
        }
    }
}
