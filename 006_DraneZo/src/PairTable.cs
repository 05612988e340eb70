/*
 * Holds a list of pairs, each an unsigned 16-bit key with a signed 16-bit value, followed by a run
 * of extra signed values. The public getters call Load first, so data is read on first use. When
 * the table does not own its source, LoadFrom takes the counts from the source and reads pairs and
 * extras from the reader. When it does own it, loading starts empty and Serialize writes the
 * table's own data instead of deferring to the base. CanLoad checks that the loaded counts still
 * match the source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class PairTable : DataBlock7
{
    public static string GetFormatName() { return "Core::Table::TableFontTable"; }

    private PairTable.PairList entries;

    private short[] extraValues;

    private ushort lastKey;

    public PairTable.PairList GetEntries()
    {
        Load();
        return entries;
    }

    public short[] GetExtraValues()
    {
        Load();
        return extraValues;
    }

    public ushort GetLastKey()
    {
        Load();
        return lastKey;
    }

    ///<inheritdoc/>
    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        base.__n4deed728285d7e8fddd012cd(reader);
    }
    ///<inheritdoc/>
    internal override void LoadFrom(BigEndianReader reader)
    {
        base.LoadFrom(reader);

        if (!GetOwnsSource())
        {
            reader.Seek(GetLength());

            // The pair count comes from the source, not from the data being read.
            int numRecords = GetSource().eddf().bhto();
            entries = new PairList(numRecords);
            extraValues = new Int16[0];

            for (int i = 0; i < numRecords; i++)
            {
                UInt16 key = reader.ReadUInt16();
                Int16 value = reader.ReadInt16();

                entries.AddEntry(new PairEntry(key, value));
            }

            // The source's second count covers pairs and extras together, so the extras are the
            // difference: a total of 10 with 7 pairs gives 3 extras. A negative difference leaves
            // the extras empty and lastKey unchanged.
            int numExtraValues = GetSource().edcx().dbwy() - numRecords;

            if (numExtraValues >= 0)
            {
                extraValues = new Int16[numExtraValues];
                if (numExtraValues > 0)
                {
                    // lastKey is set only when there are extras, to the key of the last pair or to
                    // 0 when there are no pairs.
                    lastKey = (numRecords > 0) ? entries.GetEntry(numRecords - 1).GetKey() : (UInt16)0;
                }
                for (Int32 i = 0; i < numExtraValues; i++)
                {
                    extraValues[i] = reader.ReadShort();
                }
            }
        }
        else
        {
            entries = new PairList();
            extraValues = new Int16[0];
        }
    }

    internal override void Serialize(out byte[] data, out UInt32 size, out UInt32 checksum)
    {
        if (GetOwnsSource())
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new FontWriter3(stream, true))
                {
                    // Each pair is written key first, then value, in list order, and the extras
                    // follow.
                    for (var i = 0; i < entries.GetCount(); i++)
                    {
                        var entry = entries.GetEntry(i);
                        writer.WriteUInt16(entry.GetKey());
                        writer.WriteInt16(entry.GetValue());
                    }
                    foreach (var h in extraValues)
                    {
                        writer.WriteFWord(h);
                    }
                    // FinishWrite fills data, size and checksum before the return leaves both
                    // using blocks and disposes the writer and the stream.
                    FinishWrite(writer, stream, out data, out size, out checksum);
                    return;
                }
            }
        }

        base.Serialize(out data, out size, out checksum);
    }

    ///<inheritdoc/>
    internal override bool CanLoad()
    {
        var result = true;

        // Both counts are always checked, and a mismatch in either gives false.
        if (entries.GetCount() != GetSource().eddf().bhto())
        {
            result = false;
        }

        if (extraValues.Length != (GetSource().edcx().dbwy() - GetSource().eddf().bhto()))
        {
            result = false;
        }

        return result;
    }

    ///<inheritdoc/>
    internal override void __n13c259144b9684caed529411(DataBlock7 source)
    {
        // A null source leaves this table unchanged, and a source that is not a PairTable throws
        // the exception built from Error3005 with the format name.
        if (source == null)
        {
            return;
        }

        var sourceTable = source as PairTable ?? throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { GetFormatName() }));

        // GetEntries loads the source first, so the source fields read below are filled.
        var recordCount = sourceTable.GetEntries().GetCount();

        entries = new PairList(recordCount);
        for (var i = 0; i < recordCount; i++)
        {
            var r = sourceTable.entries.GetEntry(i);
            entries.AddEntry(new PairEntry(r.GetKey(), r.GetValue())); // copy by value
        }
        // The clone gives this table its own array, so later changes to either table's extras do
        // not reach the other.
        extraValues = (Int16[])sourceTable.extraValues.Clone();
        lastKey = sourceTable.lastKey;
    }
    /// <summary>
    /// Post-initializes internals from deserialized data.
    /// </summary>
    /// <param name="newRecords"></param>
    /// <param name="newTrailingGlyphs"></param>
    /// <param name="trailingGlyph"></param>
    internal void SetData(PairList newRecords, Int16[] newTrailingGlyphs, UInt16 trailingGlyph)
    {
        // Unlike the copy above, these references are kept as given, so the caller's list and
        // array are shared with the table.
        entries = newRecords;
        extraValues = newTrailingGlyphs;
        lastKey = trailingGlyph;
    }

    /// <summary>
    /// This is a value type, so GetEntry returns a copy and SetKey or SetValue on that copy leaves
    /// the list unchanged; write the entry back with SetEntry.
    /// </summary>
    public struct PairEntry
    {
        private UInt16 key;

        private Int16 value;

        internal PairEntry(UInt16 key, Int16 value)
        {
            this.value = value;
            this.key = key;
        }

        public UInt16 GetKey()
        {
            return key;
        }

        internal void SetKey(UInt16 key)
        {
            this.key = key;
        }

        public Int16 GetValue()
        {
            return value;
        }

        internal void SetValue(Int16 value)
        {
            this.value = value;
        }
    }

    public sealed class PairList
    {
        private List<PairEntry> items;

        internal PairList(Int32 capacity)
        {
            items = new List<PairEntry>(capacity);
        }

        internal PairList()
        {
            items = new List<PairEntry>();
        }

        public Int32 GetCount()
        {
            return items.Count;
        }

        public PairEntry GetEntry(Int32 id)
        {
            return items[id];
        }

        internal void SetEntry(Int32 idx, PairEntry value)
        {
            items[idx] = value;
        }

        internal void AddEntry(PairEntry value)
        {
            items.Add(value);
        }

        /// <summary>
        /// Returns the live list, so changes made through it affect the table directly.
        /// </summary>
        internal List<PairEntry> GetItems()
        {
            return items;
        }
    }
}
