/*
 * Maps algorithm identifiers to key sizes in bytes through a dictionary that the static
 * constructor fills once, and GetSizeOf reads it, throwing KeyNotFoundException for an identifier
 * not listed. CollectBindings walks the entries of a binding source, builds a BindingInfo from
 * each item, keeps those whose descriptor passes the check and turns any failure into a
 * BindingException. ToKeyList copies a map's keys into a new list.
 */
using System.Collections.Generic;


/// <summary>
/// Holds the key sizes, in bytes, of known algorithm identifiers.
/// </summary>
internal sealed class KeySizeTable {
    
    private static readonly Dictionary<ObjectIdentifier, int> keySizes;
    
    /// <summary>
    /// Runs once before first use; Dictionary.Add throws on a repeated key, so if any two of these
    /// identifiers compare equal the type fails to initialize.
    /// </summary>
    static KeySizeTable() {
        keySizes = new Dictionary<ObjectIdentifier, int>();
        KeySizeTable.keySizes.Add(ChartRecordKeys.mix, 16);
        KeySizeTable.keySizes.Add(CoreMembers.bzrx, 20);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmmw, 28);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmmt, 32);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmmu, 48);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmmv, 64);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmmz, 28);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmna, 32);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmnb, 48);
        KeySizeTable.keySizes.Add(BinaryKeyProvider.bmnc, 64);
        KeySizeTable.keySizes.Add(ShapeKeyTree.SecondGroupSecondKey, 16);
        KeySizeTable.keySizes.Add(ShapeKeyTree.SecondGroupFirstKey, 20);
        KeySizeTable.keySizes.Add(ShapeKeyTree.SecondGroupThirdKey, 32);
        KeySizeTable.keySizes.Add(PropertyKeys.bysa, 32);
        KeySizeTable.keySizes.Add(FontFormat.bybv, 32);
        KeySizeTable.keySizes.Add(FontFormat.bybw, 64);
        KeySizeTable.keySizes.Add(WellKnownNames.Name53, 32);
    }
    
    public KeySizeTable() {
    }
    
    /// <summary>Collects the verified bindings of the given source.</summary>
    /// <param name="source">The binding source.</param>
    public static IList<BindingInfo> CollectBindings(BindingSource source) {
        List<BindingInfo> _out = new List<BindingInfo>();
        // A null result means no entries, and an empty list is returned.
        KeyedEntries entries = source.lix();
        if ((entries != null)) {
            foreach (WritableContent entry in entries.GetValues(ChartRecordKeys.ChartKey119)) {
                // The cast sits outside the try, so an entry that is not a ConnectorPair throws
                // InvalidCastException directly instead of a BindingException.
                foreach (WritableContent item in ((ConnectorPair)(entry)).GetSecond()) {
                    try {
                        BindingInfo binding = new BindingInfo(SequenceWrapper3.Wrap(item.Open()));
                        BindingDescriptor descriptor = binding.abxy();
                        // The binding is kept only when acrq returns true for kyx of the
                        // descriptor's bwdr value and the source's liy value, compared with the
                        // descriptor's bwdt value.
                        if (!ArrayCopier.acrq(BinaryHelper.kyx(descriptor.bwdr(), source.liy()), descriptor.bwdt())) {
                            // Thrown inside the try, so one of the catch clauses below catches it
                            // and throws a new BindingException in its place.
                            throw new BindingException(StringTable.xjd(-301655648));
                        }
                        _out.Add(binding);
                    }
                    catch (EncodeException) {
                        throw new BindingException(StringTable.xjd(-301655554));
                    }
                    catch (System.Exception) {
                        // The first failing item aborts the whole call; no partial list is
                        // returned.
                        throw new BindingException(StringTable.xjd(-301655614));
                    }
                }
            }
        }
        return _out;
    }
    
    /// <summary>
    /// Looks for the algorithm id's key size in bytes in the above dictionary of algorithms and key sizes.
    /// </summary>
    internal static int GetSizeOf(ObjectIdentifier oid) {
        int siz;
        // TryGetValue avoids a second lookup, and a miss is reported as KeyNotFoundException with
        // a message from the string table.
        if ((KeySizeTable.keySizes.TryGetValue(oid, out siz) == false)) {
            throw new KeyNotFoundException(StringTable.xjd(-301654468));
        }
        return siz;
    }
    
    /// <summary>
    /// Copies the keys of the given map into a list.
    /// </summary>
    internal static IList<ObjectIdentifier> ToKeyList(OrderedKeyMap keys) {
        // A null map yields an empty list, and the list is always a new copy, so changing it
        // leaves the map untouched.
        if ((keys != null)) {
            return new List<ObjectIdentifier>(keys.GetKeys());
        }
        return new List<ObjectIdentifier>();
    }
}
