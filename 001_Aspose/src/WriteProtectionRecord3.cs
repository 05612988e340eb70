/*
 * Builds a record of type 548 that holds the read-only recommendation flag, the password hash and
 * the author name.
 */
using System;

internal sealed class WriteProtectionRecord3 : RecordBase
{
    internal WriteProtectionRecord3(Aspose.Cells.WriteProtection protection)
    {
        RecordType = 548;
        string author = protection.AuthorName;
        if (author == null)
        {
            author = StringTable.GetString(-301272129);
        }
        // Eight fixed bytes plus two per author character, so a five-character name gives 18
        // bytes.
        int size = 8 + (author.Length << 1);
        Data = new byte[size];
        if (protection.RecommendReadOnly)
        {
            Data[0] = 1;
        }
        Array.Copy(BitConverter.GetBytes(protection.GetPasswordHash()), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes(author.Length), 0, Data, 4, 2);
        BinaryRecordCodec.WriteNullableString(Data, 4, author);
    }
}
