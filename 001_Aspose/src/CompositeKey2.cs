internal sealed partial class CompositeKey2 : WritableContent {
    private readonly FunctionWrapper primaryKey;

    private readonly Asn1Integer serial;

    private readonly FunctionWrapper secondaryKey;

    public CompositeKey2(FunctionWrapper algID, Asn1Integer keyBits, FunctionWrapper parameters) {
        // All three values are required, so Open never encodes a null member.
        this.primaryKey = algID ?? throw new System.ArgumentNullException(StringTable.xjd(-301976283));
        this.serial = keyBits ?? throw new System.ArgumentNullException(StringTable.xjd(-301976302));
        this.secondaryKey = parameters ?? throw new System.ArgumentNullException(StringTable.xjd(-301976305));
    }

    public CompositeKey2(FunctionWrapper algID, long keyBits, FunctionWrapper parameters)
        : this(algID, Asn1Integer.axft(keyBits), parameters) {
    }

    /// <summary>
    /// Null maps to null, an existing instance is returned as-is, and anything else is read as a
    /// collection.
    /// </summary>
    public static CompositeKey2 FromObject(object obj) {
        if (obj == null) {
            return null;
        }

        if (obj is CompositeKey2) {
            return (CompositeKey2)obj;
        }

        return new CompositeKey2(Asn1Collection.FromObject(obj));
    }

    public static CompositeKey2 FromObject(CellRangeExpression obj, bool isExplicit) {
        return new CompositeKey2(Asn1Collection.FromStream(obj, isExplicit));
    }

    public static CompositeKey2 FromValue(CellRangeExpression obj, bool isExplicit) {
        // Unlike FromObject with a stream, this uses the optional collection reader.
        return new CompositeKey2(Asn1Collection.FromStreamOptional(obj, isExplicit));
    }

    public FunctionWrapper GetPrimaryKey() {
        return this.primaryKey;
    }

    public Asn1Integer GetSerial() {
        return this.serial;
    }

    public FunctionWrapper GetSecondaryKey() {
        return this.secondaryKey;
    }

    public override BinaryObject Open() {
        // The members are encoded as a DER sequence in the fixed order primary key, serial,
        // secondary key.
        return new DerSequence(new WritableContent[] { this.primaryKey, this.serial, this.secondaryKey });
    }
}
