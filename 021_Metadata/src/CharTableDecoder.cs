/// <summary>
/// Decodes characters with the shared key tables.
/// </summary>
internal sealed class CharTableDecoder : CharDecoderBase
{
    /// <summary>
    /// Both tables are built from the key's ASCII bytes during construction. The key must have at
    /// least as many bytes as each table is long, or indexing keyBytes throws.
    /// </summary>
    internal CharTableDecoder(string key) : base(key)
    {
        var keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
        for (int i = 0; i < this.GetPrimaryTable().Length; i++)
        {
            this.GetPrimaryTable()[i] = (byte)(KeyTables.tables[0, i] ^ (keyBytes[i] - 15));
        }
        for (int i = 0; i < this.GetSecondaryTable().Length; i++)
        {
            // The 0xCC mask keeps only bits 7, 6, 3 and 2 of each sum.
            this.GetSecondaryTable()[i] = (byte)((KeyTables.tables[1, i] + keyBytes[i]) & 0xCC);
        }
    }

    internal override char DecodeXor(string key, int index)
    {
        // The index must be valid for both the primary table and the key string.
        return (char)(this.GetPrimaryTable()[index] ^ key[index]);
    }

    internal override char DecodeOr(string key, int index)
    {
        return (char)(this.GetSecondaryTable()[index] | KeyTables.tables[1, index]);
    }

    internal override char DecodeMixed(string key, int index)
    {
        var ret = '0';
        // Indexes 0, 3, 6 and so on use the XOR branch, and all others subtract and add 61.
        // Because - binds tighter than ^, 50 is subtracted from the key-table entry before the
        // XOR.
        if (index % 3 == 0)
        {
            ret = (char)(this.GetSecondaryTable()[index] ^ KeyTables.tables[1, index] - 50);
        }
        else
        {
            ret = (char)(this.GetSecondaryTable()[index] - KeyTables.tables[1, index] + 61);
        }
        return ret;
    }

    internal override CharDecoderBase Create(string key)
    {
        return new CharTableDecoder(key);
    }
}
