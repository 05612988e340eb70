/*
 * Takes a random source and field info from a record, then produces a pair of byte buffers filled
 * from them.
 */
namespace Aspose.Cells;

internal sealed class KeyPairLoader : IScopeHolder
{
    private RandomSource3 random;

    private FieldInfoHolder fieldInfo;

    public KeyPairLoader()
    {
    }

    /// <summary>
    /// Must run before Scope. Throws InvalidCastException if record is not a BoundedFieldRecord.
    /// </summary>
    public void SetScope(RecordBase3 record)
    {
        random = record.bymx();
        fieldInfo = ((BoundedFieldRecord)record).GetFieldInfo();
    }

    public OperandPair Scope()
    {
        // keyBytes is sized by akaf and valueBytes by akae, and one akae call fills both from the
        // stored random source.
        CipherParams cipherParams = fieldInfo.bvaa();
        byte[] valueBytes = new byte[cipherParams.akae()];
        byte[] keyBytes = new byte[cipherParams.akaf()];
        cipherParams.akae(keyBytes, valueBytes, random);
        ByteArrayWrapper key = new ByteArrayWrapper(fieldInfo, keyBytes);
        ahq value = new ahq(fieldInfo, valueBytes);
        return new OperandPair(key, value);
    }
}
