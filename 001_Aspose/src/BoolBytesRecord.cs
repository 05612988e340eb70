/*
 * Wraps an EncodedBlock of record type 4 whose payload is a BinaryCodec-encoded bool; the two-flag
 * constructor always passes false as the second flag.
 */
using System.Runtime.CompilerServices;
internal sealed class BoolBytesRecord : EncodedBlock
{
    public BoolBytesRecord(bool firstFlag, bool secondFlag, byte[] payload) : base((RecordType)4, firstFlag, secondFlag, payload)
    {
    }
    public BoolBytesRecord(bool firstFlag, bool value) : base((RecordType)4, firstFlag, false, BinaryCodec.EncodeBool(value))
    {
    }
    public bool ReadFlag()
    {
        return BinaryCodec.DecodeBool(this.GetPayload());
    }
}
