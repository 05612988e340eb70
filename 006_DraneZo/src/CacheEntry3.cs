/*
 * Stores one 16-bit record for BinaryRecord10, with an integer value in the low 14 bits and two
 * flags in bits 14 and 15. ReadContent splits the word that BinaryHelper reads into these three
 * fields, and WriteContent joins them back with OR. The owner reference is held in memory but is
 * not written.
 */
using System.IO;

internal sealed partial class CacheEntry3 : BinaryRecord10
{
    private int entryValue = 0;
    private BinaryRecord10 owner = null;
    private bool flagA = false;
    private bool flagB = false;
    public int GetValue()
    {
        return entryValue;
    }
    public void SetValue(int value)
    {
        entryValue = value;
    }
    public bool GetFlagA()
    {
        return flagA;
    }
    public void SetFlagA(bool value)
    {
        flagA = value;
    }
    public bool GetFlagB()
    {
        return flagB;
    }
    public void SetFlagB(bool value)
    {
        flagB = value;
    }
    public EntryKind GetKind()
    {
        // The mask keeps the low 16 bits. After ReadContent the value fits in 14 bits, so the kind
        // equals the value; for example, 4660 gives kind 4660.
        int kind = GetValue() & 65535;
        return (EntryKind)kind;
    }
    public BinaryRecord10 GetOwner()
    {
        return owner;
    }
    public void SetOwner(BinaryRecord10 value)
    {
        owner = value;
    }
    protected override void ReadContent(BinaryReader reader)
    {
        // Example: the word 49157 gives the value 5 (49157 & 16383), and both shifted bits are 1,
        // so both flags are true. Writing 5 with only flagA set produces 5 | 16384 = 16389.
        int bits = BinaryHelper.ReadUInt16(reader);
        SetValue(bits & 16383);
        SetFlagA((bits >> 14 & 1) == 1);
        SetFlagB((bits >> 15 & 1) == 1);
    }
    protected override void WriteContent(BinaryWriter writer)
    {
        int bits = GetValue() | (GetFlagA() ? 16384 : 0) | (GetFlagB() ? 32768 : 0);
        BinaryHelper.WriteInt16(writer, bits);
    }
}
