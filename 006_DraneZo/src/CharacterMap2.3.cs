/*
 * Maps character codes to integer values. The constructor registers ReadSequence and ReadGroups
 * with the base class, and both hand each code and value to gbjx. The query methods read the gbjp
 * map or the base members gbjq and gbjy.
 */
using System.Collections.Generic;

internal sealed class CharacterMap2 : CodeMapBase {
    internal CharacterMap2(long offset, long length)
        : base(offset, length, StringTable2.GetString2(-1499496619)) {
        gbka(new CodeMapBase.xey(ReadSequence));
        gbkc(new CodeMapBase.xew(ReadGroups));
    }

    public int GetLength() {
        return gbjq;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string TableName() {
        return StringTable2.GetString2(-1499496619);
    }

    public bool HasKey(CharCode key) {
        return gbjp.ContainsKey(key);
    }

    public bool HasValue(ushort value) {
        return gbjp.ContainsValue(value);
    }

    /// <summary>
    /// A -1 from gbjy becomes 0, so a missing key and a key at index 0 return the same result.
    /// </summary>
    public int IndexOf(CharCode key) {
        int index = gbjy(key);
        if (index != -1) {
            return index;
        }

        return 0;
    }

    public IEnumerable<CharCode> Keys() {
        return gbjp.Keys;
    }

    public IEnumerable<int> Values() {
        return gbjp.Values;
    }

    /// <summary>
    /// Start 0x41 with count 3 assigns the next three values read to codes 0x41, 0x42 and 0x43.
    /// </summary>
    private void ReadSequence(Reader reader) {
        ushort start = reader.eqxj();
        for (int count = reader.eqxj(), i = 0; i < count; i++) {
            ushort code = (ushort)(start + i);
            int value = reader.eqxj();
            gbjx(new CodePoint(code), value);
        }
    }

    /// <summary>
    /// Ranges are inclusive: start 0x41, end 0x43 and value 7 map three codes to 7, and an end
    /// below the start maps none.
    /// </summary>
    private void ReadGroups(Reader reader) {
        int groupCount = reader.eqxj();

        for (int i = 0; i < groupCount; i++) {
            uint startCode = reader.eqxj();
            uint endCode = reader.eqxj();
            uint value = reader.eqxj();
            for (uint code = startCode; code < endCode + 1; code++) {
                gbjx(new CodePoint(code), (int)value);
            }
        }
    }
}
