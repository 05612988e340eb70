/// <summary>
/// Reads a reader stream into an array of key/value pairs. Until the reader reports its end, each
/// pass creates a text reader to read a NameToken key, then another to read a ValueToken value.
/// Entries gather in a List that is copied into the array once.
/// </summary>
internal sealed class PairCollection : Pair6 {
    private PairCollection.PairEntry[] pairs;
    public PairCollection.PairEntry[] GetPairs() {
        return pairs;
    }
    public void SetPairs(PairCollection.PairEntry[] value) {
        pairs = value;
    }
    public static PairCollection ReadPairs(ReaderStream reader) {
        PairCollection collection = new PairCollection();
        System.Collections.Generic.List<PairCollection.PairEntry> entries = new System.Collections.Generic.List<PairCollection.PairEntry>();
        while (!reader.IsAtEnd()) {
            PairCollection.PairEntry entry;
            entry = default(PairCollection.PairEntry);
            // Keys and values are read in strict alternation, and an object of another type makes
            // the cast throw InvalidCastException.
            entry.SetKey((NameToken)reader.CreateTextReader().ReadObject());
            entry.SetValue((ValueToken)reader.CreateTextReader().ReadObject());
            entries.Add(entry);
        }
        collection.SetPairs(entries.ToArray());
        return collection;
    }
    /// <summary>
    /// PairEntry is a struct, so calling SetKey or SetValue on a local copy does not change the
    /// stored array. Call them on the array element itself.
    /// </summary>
    public struct PairEntry {
        private NameToken key;
        private ValueToken value;
        public NameToken GetKey() {
            return key;
        }
        public void SetKey(NameToken newKey) {
            key = newKey;
        }
        public ValueToken GetValue() {
            return value;
        }
        public void SetValue(ValueToken newValue) {
            value = newValue;
        }
    }
}
