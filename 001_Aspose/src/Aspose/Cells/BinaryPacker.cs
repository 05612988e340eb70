/*
 * Produces fixed-size digests bound to a binary record. The constructor takes key parameters from
 * the record's owner, and Digest fills a buffer of the length they give from the input and the
 * record's data.
 */
using Aspose.Cells;

namespace Aspose.Cells
{
    internal sealed class BinaryPacker : IDigestProvider
    {
        private KeyParameters keyParameters;

        private readonly BinaryRecordBase record;

        public BinaryPacker(BinaryRecordBase source)
        {
            record = source;
            Initialize(record.argf());
        }

        private void Initialize(ByteOwner owner)
        {
            keyParameters = owner.xss();
        }

        public byte[] Digest(byte[] input)
        {
            byte[] array = new byte[keyParameters.vkz()];
            // The record must be a BinaryPayload3, or this cast throws InvalidCastException.
            keyParameters.vkw(array, input, ((BinaryPayload3)record).Data);
            return array;
        }

        public int Size()
        {
            return keyParameters.vky();
        }
    }
}
