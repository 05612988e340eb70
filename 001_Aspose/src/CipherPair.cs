/*
 * Holds two required Asn1Time values and encodes them as a two-element DER sequence. FromObject
 * and the two stream factories obtain instances either directly or by way of an Asn1Collection.
 */
using System;

internal sealed partial class CipherPair : WritableContent {
    private readonly Asn1Time first;
    private readonly Asn1Time second;
    public CipherPair(Asn1Time first, Asn1Time second) {
        if (first == null) {
            throw new ArgumentNullException(StringTable.xjd(-301740723));
        }
        if (second == null) {
            throw new ArgumentNullException(StringTable.xjd(-301743430));
        }
        this.first = first;
        this.second = second;
    }
    /// <summary>
    /// Null gives null, and an existing CipherPair is returned as it is. Anything else goes through
    /// Asn1Collection.FromObject and the constructor that takes a collection.
    /// </summary>
    public static CipherPair FromObject(object obj) {
        if (obj == null) {
            return null;
        }
        if (obj is CipherPair) {
            return (CipherPair)obj;
        }
        return new CipherPair(Asn1Collection.FromObject(obj));
    }
    public static CipherPair CreateFromSource(CellRangeExpression obj, bool isExplicit) {
        return new CipherPair(Asn1Collection.FromStream(obj, isExplicit));
    }
    public static CipherPair CreateFromRawSource(CellRangeExpression obj, bool isExplicit) {
        return new CipherPair(Asn1Collection.FromStreamOptional(obj, isExplicit));
    }
    public Asn1Time GetFirst() {
        return first;
    }
    public Asn1Time GetSecond() {
        return second;
    }
    /// <summary>
    /// Elements are encoded in the order first, then second.
    /// </summary>
    public override BinaryObject Open() {
        return new DerSequence(first, second);
    }
}
