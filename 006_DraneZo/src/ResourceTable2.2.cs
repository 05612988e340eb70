/*
 * Holds font-style entries for a TrueType font object whose family name comes from a chosen
 * current entry. The base is built with FontFormat2.TTF and null, and GetFamilyName and the
 * LocaleTable method both read the name of whatever NamedEntry was last passed to SetCurrentEntry.
 * Register files raw entries in two dictionaries, one keyed by id and one keyed by an
 * IndexedEntry's key. The nested classes are data holders with getters and setters. Callers must
 * set a current entry before asking for a name.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;

#pragma warning disable 618

/// <summary>
/// The two dictionaries share entry objects: an IndexedEntry sits in both, and any other RawEntry
/// only in the id map.
/// </summary>
internal sealed class ResourceTable2 : FontFile3
{
    /// <summary>
    /// Stays null until SetCurrentEntry is called, so name lookups before that throw
    /// NullReferenceException.
    /// </summary>
    private ResourceTable2.NamedEntry currentEntry;
    /// <summary>
    /// Filled only with IndexedEntry instances, keyed by GetKey() at the time Register ran.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, ResourceTable2.RawEntry> entriesByIndex = new System.Collections.Generic.Dictionary<int, ResourceTable2.RawEntry>();
    /// <summary>
    /// Keyed by GetId() at the time Register ran, for every registered entry of any RawEntry
    /// subtype.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, ResourceTable2.RawEntry> entriesById = new System.Collections.Generic.Dictionary<int, ResourceTable2.RawEntry>();

    public ResourceTable2()
        : base(FontFormat2.TTF, null)
    {
    }

    /// <summary>
    /// Dereferences currentEntry without a check, so it fails if no entry has been set.
    /// </summary>
    public override string GetFamilyName()
    {
        return this.GetCurrentEntry().GetName();
    }

    /// <summary>
    /// Builds a new LocaleTable from the current entry's name on each call, so a later
    /// SetCurrentEntry changes the result.
    /// </summary>
    public override LocaleTable __n205a628dcded91972798285e()
    {
        return new LocaleTable(this.GetFamilyName());
    }

    public void SetCurrentEntry(ResourceTable2.NamedEntry entry)
    {
        this.currentEntry = entry;
    }

    /// <summary>
    /// Uses indexer assignment, so a second entry with an existing id or key replaces the first
    /// silently rather than throwing. A null entry throws at GetId.
    /// </summary>
    public void Register(ResourceTable2.RawEntry entry)
    {
        this.entriesById[entry.GetId()] = entry;
        ResourceTable2.IndexedEntry indexed;
        // Only IndexedEntry carries a key; ShortRecord and other RawEntry types go into the id map
        // alone.
        if ((indexed = entry as ResourceTable2.IndexedEntry) != null)
        {
            this.entriesByIndex[indexed.GetKey()] = entry;
        }
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so caller changes affect this table.
    /// </summary>
    internal Dictionary<int, ResourceTable2.RawEntry> GetEntriesByIndex()
    {
        return this.entriesByIndex;
    }

    /// <summary>
    /// Returns the live dictionary as well; entries changed through SetId after Register stay under
    /// their old id key.
    /// </summary>
    internal Dictionary<int, ResourceTable2.RawEntry> GetEntriesById()
    {
        return this.entriesById;
    }

    internal ResourceTable2.NamedEntry GetCurrentEntry()
    {
        return this.currentEntry;
    }

    /// <summary>
    /// Raw entry carrying seven independent short values beside the inherited id and data bytes.
    /// </summary>
    public sealed class ShortRecord : ResourceTable2.RawEntry
    {
        private short primary;
        private short secondary;
        private short tertiary;
        private short quaternary;
        private short quinary;
        private short senary;
        private short septenary;

        public ShortRecord(int id, short primary, short secondary, short tertiary, short quaternary, short quinary, short senary, short septenary, byte[] data)
            : base(id, data)
        {
            this.primary = primary;
            this.secondary = secondary;
            this.tertiary = tertiary;
            this.quaternary = quaternary;
            this.quinary = quinary;
            this.senary = senary;
            this.septenary = septenary;
        }

        public short GetPrimary()
        {
            return this.primary;
        }

        public void SetPrimary(short value)
        {
            this.primary = value;
        }

        public short GetSecondary()
        {
            return this.secondary;
        }

        public void SetSecondary(short value)
        {
            this.secondary = value;
        }

        public short GetTertiary()
        {
            return this.tertiary;
        }

        public void SetTertiary(short value)
        {
            this.tertiary = value;
        }

        public short GetQuaternary()
        {
            return this.quaternary;
        }

        public void SetQuaternary(short value)
        {
            this.quaternary = value;
        }

        public short GetQuinary()
        {
            return this.quinary;
        }

        public void SetQuinary(short value)
        {
            this.quinary = value;
        }

        public short GetSenary()
        {
            return this.senary;
        }

        public void SetSenary(short value)
        {
            this.senary = value;
        }

        public short GetSeptenary()
        {
            return this.septenary;
        }

        public void SetSeptenary(short value)
        {
            this.septenary = value;
        }
    }

    /// <summary>
    /// Named entry that adds an on/off flag and a byte payload kept by reference.
    /// </summary>
    public sealed class FlaggedEntry : ResourceTable2.NamedEntry
    {
        private byte[] payload;
        private bool enabled;

        public FlaggedEntry(bool enabled, string name, float firstValue, float secondValue, float thirdValue, float fourthValue, byte[] payload)
            : base(name, firstValue, secondValue, thirdValue, fourthValue)
        {
            this.enabled = enabled;
            this.payload = payload;
        }

        internal byte[] GetPayload()
        {
            return this.payload;
        }

        internal void SetPayload(byte[] value)
        {
            this.payload = value;
        }

        public bool IsEnabled()
        {
            return this.enabled;
        }

        public void SetEnabled(bool value)
        {
            this.enabled = value;
        }
    }

    /// <summary>
    /// Base for the entry kinds usable as the current entry: a name, which becomes the family name,
    /// plus four floats.
    /// </summary>
    public abstract class NamedEntry
    {
        private string name;
        private float firstValue;
        private float secondValue;
        private float thirdValue;
        private float fourthValue;

        public NamedEntry(string name, float firstValue, float secondValue, float thirdValue, float fourthValue)
        {
            this.name = name;
            this.firstValue = firstValue;
            // Assignment order differs from parameter order, but each of the five fields is set
            // exactly once.
            this.thirdValue = thirdValue;
            this.fourthValue = fourthValue;
            this.secondValue = secondValue;
        }

        public string GetName()
        {
            return this.name;
        }

        public void SetName(string value)
        {
            this.name = value;
        }

        public float GetFirstValue()
        {
            return this.firstValue;
        }

        public void SetFirstValue(float value)
        {
            this.firstValue = value;
        }

        public float GetSecondValue()
        {
            return this.secondValue;
        }

        public void SetSecondValue(float value)
        {
            this.secondValue = value;
        }

        public float GetThirdValue()
        {
            return this.thirdValue;
        }

        public void SetThirdValue(float value)
        {
            this.thirdValue = value;
        }

        public float GetFourthValue()
        {
            return this.fourthValue;
        }

        public void SetFourthValue(float value)
        {
            this.fourthValue = value;
        }
    }

    /// <summary>
    /// Raw entry with an extra key and short rank; Register uses the key for the second dictionary.
    /// </summary>
    public sealed class IndexedEntry : ResourceTable2.RawEntry
    {
        private int key;
        private short rank;

        public IndexedEntry(int id, int key, byte[] data, short rank)
            : base(id, data)
        {
            this.key = key;
            this.rank = rank;
        }

        public int GetKey()
        {
            return this.key;
        }

        /// <summary>
        /// Changing the key after Register leaves the entry under its old key in entriesByIndex.
        /// </summary>
        public void SetKey(int value)
        {
            this.key = value;
        }

        public short GetRank()
        {
            return this.rank;
        }

        public void SetRank(short value)
        {
            this.rank = value;
        }
    }

    /// <summary>
    /// Base for id-addressed entries; the data array is stored and returned by reference.
    /// </summary>
    public abstract class RawEntry
    {
        private byte[] data;
        private int id;

        public RawEntry(int id, byte[] data)
        {
            this.data = data;
            this.id = id;
        }

        public byte[] GetData()
        {
            return this.data;
        }

        public void SetData(byte[] value)
        {
            this.data = value;
        }

        public int GetId()
        {
            return this.id;
        }

        /// <summary>
        /// Changing the id after Register does not move the entry in entriesById.
        /// </summary>
        public void SetId(int value)
        {
            this.id = value;
        }
    }

    /// <summary>
    /// Named entry with two indices that arrive as shorts and are widened to int fields.
    /// </summary>
    public sealed class PairedEntry : ResourceTable2.NamedEntry
    {
        private int firstIndex;
        private int secondIndex;

        /// <summary>
        /// The constructor accepts shorts, so initial indices lie in -32768..32767. The int setters
        /// below can go outside that range.
        /// </summary>
        public PairedEntry(string name, float firstValue, float secondValue, float thirdValue, float fourthValue, short firstIndex, short secondIndex)
            : base(name, firstValue, secondValue, thirdValue, fourthValue)
        {
            this.firstIndex = firstIndex;
            this.secondIndex = secondIndex;
        }

        public int GetFirstIndex()
        {
            return this.firstIndex;
        }

        public void SetFirstIndex(int value)
        {
            this.firstIndex = value;
        }

        public int GetSecondIndex()
        {
            return this.secondIndex;
        }

        public void SetSecondIndex(int value)
        {
            this.secondIndex = value;
        }
    }
}
