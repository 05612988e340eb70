/*
 * Wraps a non-empty DER sequence of object identifiers and also keeps them in a hash set for
 * membership tests and counts. Both views are built once in the constructors, which reject null
 * and empty input. The static factories turn existing sets, certificate records or ASN.1
 * collections into a set.
 */
using System;
using System.Collections.Generic;

internal sealed partial class PolicySet : WritableContent {
        private readonly DerSequence sequence;
        private readonly HashSet<ObjectIdentifier> identifiers = new HashSet<ObjectIdentifier>();

    public PolicySet(params IPolicyItem[] items) {
            object[] values = items;
            if (ArrayCopier.IsNullOrContainsNull(values)) {
                throw new ArgumentNullException(StringTable.Get(-301730955), StringTable.Get(-301979681));
            }

            // An empty item list is rejected, so the encoded sequence always has at least one
            // element.
            if (items.Length < 1) {
                throw new ArgumentException(StringTable.Get(-301728244),
                    StringTable.Get(-301730974));
            }

            WritableContent[] contents = items;
            sequence = DerSequence.FromArray(contents);
            foreach (IPolicyItem item in items) {
                // Each item must be an ObjectIdentifier at runtime, or the cast throws. Duplicates
                // collapse in the set but remain in the sequence, so GetCount can be lower than
                // the encoded element count.
                identifiers.Add((ObjectIdentifier)item);
            }
        }

    public PolicySet(IEnumerable<ObjectIdentifier> items) {
            if (items == null) {
                throw new ArgumentNullException(StringTable.Get(-301730977));
            }

            Asn1Vector vector = new Asn1Vector();
            foreach (ObjectIdentifier item in items) {
                identifiers.Add(item);
                vector.Add((WritableContent)item);
            }

            // This check runs after enumeration, because an IEnumerable gives no count up front.
            if (vector.Count < 1) {
                throw new ArgumentException(StringTable.Get(-301728244),
                    StringTable.Get(-301730988));
            }

            sequence = DerSequence.FromReadOnlyItems(vector);
        }

    public static PolicySet FromObject(object obj) 
        {
            if (obj == null) {
                return null;
            }

            PolicySet set = obj as PolicySet;
            if (set != null) {
                return set;
            }

            CertificateRecord record = obj as CertificateRecord;
            if (record != null) {
                // A certificate record is reduced to its key and then resolved through the same
                // chain.
                return FromObject(CertificateRecord.KeyOf(record));
            }

            return new PolicySet(Asn1Collection.FromObject(obj));
        }

    public static PolicySet FromSource(CellRangeExpression source, bool explicitly) {
            return new PolicySet(Asn1Collection.FromStream(source, explicitly));
        }

    public static PolicySet FromSourceStrict(CellRangeExpression source, bool explicitly) {
            return new PolicySet(Asn1Collection.FromStreamOptional(source, explicitly));
        }

    public static PolicySet FromHandle(OrderedKeyMap map) {
            return FromObject(OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey21));
        }

    public bool Contains(IPolicyItem item) {
            return identifiers.Contains((ObjectIdentifier)item);
        }

    public IList<ObjectIdentifier> ToList() {
            // The order follows hash-set enumeration, not the order of the encoded sequence.
            return new List<ObjectIdentifier>(identifiers);
        }

    public int GetCount() {
            return identifiers.Count;
        }

    public override BinaryObject Open() {
            return sequence;
        }
}
