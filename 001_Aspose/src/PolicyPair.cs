/*
 * Pairs one FirstPolicy with one ValueWrapper2 and encodes them as a two-element DER sequence;
 * neither part may be null. The factories either return an existing pair or build one from an
 * ASN.1 collection read from an object or a source.
 */
using System;

internal sealed partial class PolicyPair : WritableContent {
        private readonly FirstPolicy first;
        private readonly ValueWrapper2 second;

        public PolicyPair(FirstPolicy firstValue, ValueWrapper2 secondValue) {
            first = firstValue ?? throw new ArgumentNullException(StringTable.Get(-301966902));
            second = secondValue ?? throw new ArgumentNullException(StringTable.Get(-301966905));
        }

        public static PolicyPair FromObject(object obj) {
            if (obj == null) {
            return null;
            }

            // An existing instance is returned as is, not copied.
            if (obj is PolicyPair pair) {
            return pair;
            }

        return new PolicyPair(Asn1Collection.FromObject(obj));
        }

    public static PolicyPair FromSource(CellRangeExpression source, bool explicitly)
    {
        return new PolicyPair(Asn1Collection.FromStream(source, explicitly));
        }

    public static PolicyPair FromSourceStrict(CellRangeExpression source, bool explicitly)
    {
        return new PolicyPair(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public FirstPolicy GetFirst()
    {
        return first;
    }

    public ValueWrapper2 GetSecond()
    {
        return second;
    }

    public override BinaryObject Open() {
            // Encodes first before second, so the element order in the output follows the field
            // order.
            return new DerSequence(first, second);
        }

}
