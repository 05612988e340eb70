/*
 * Maps a contiguous run of character codes to 16-bit values and builds a keyed registry from them.
 * Read must run first, because GetAdvance and BuildRegistry depend on the first code, count and
 * array it fills.
 */
using System;
using System.Collections.Generic;

internal sealed class GlyphTable : CharacterCodeEntry
{
    private ushort[] _glyphIds;

    private uint _firstCode;

    private uint _codeCount;

    internal override void Read(BinaryStreamReader reader)
    {
        // Two 32-bit values are read and discarded, then the first code, the count and that many
        // 16-bit entries; the base reads what follows.
        _ = reader.ReadUInt32();
        _ = reader.ReadUInt32();
        _firstCode = reader.ReadUInt32();
        _codeCount = reader.ReadUInt32();
        List<ushort> glyphIds = new List<ushort>();
        for (uint i = 0; i < _codeCount; i++)
        {
            glyphIds.Add(reader.ReadUInt16());
        }

        _glyphIds = glyphIds.ToArray();

        base.Read(reader);
    }

    /// <summary>
    /// With first code 32 and count 3, codes 32 to 34 return entries 0 to 2, and 31 or 35 returns
    /// 0.
    /// </summary>
    public override int GetAdvance(char cidCode)
    {
        if ((cidCode < _firstCode) | (cidCode >= _firstCode + _codeCount))
        {
            return 0;
        }

        return _glyphIds[cidCode - _firstCode];
    }

    internal override KeyedRegistry BuildRegistry(SlotTable3 slots)
    {
        KeyedRegistry registry = new KeyedRegistry(((EntryTable7)GetOwner()).HasEntries());
        // The bound is inclusive and capped at char.MaxValue; the code one past the range gets 0
        // and is skipped like any zero entry.
        for (long code = _firstCode; code <= (long)_firstCode + _codeCount && code <= char.MaxValue; code++)
        {
            char c = (char)code;
            int num = GetAdvance(c);
            if (num == 0)
            {
                continue;
            }

            CoordinatePair4 slot = slots.GetEntry(num);
            Margins2 entry = new Margins2(c, num, slot.Index, slot.Bounds);
            registry.Register(entry);
            if (entry.GetCode() == 0)
            {
                registry.SetFallback(entry);
            }
        }

        return registry;
    }
}
