/*
 * Wraps a codec through three calls that share state. GetBlob creates a writer pair and serializes
 * its left part, SetBlob loads a key, and Encoder combines the pair's right part with that key.
 */
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    internal sealed class KeyExchange4 : Content
    {
        protected readonly PackageContentCodec codec;
        protected OperandPair pair;
        protected NamedReference Key;
        public KeyExchange4(PackageContentCodec codec)
        {
            this.codec = codec;
        }
        public byte[] GetBlob()
        {
            pair = codec.CreateWriter();
            return codec.SerializeBlock((NamedReference)pair.GetLeft());
        }
        public void SetBlob(byte[] data)
        {
            Key = codec.Load(data);
        }
        /// <summary>
        /// GetBlob must run before this call, or pair is still null and GetRight throws.
        /// </summary>
        public Decoder Encoder()
        {
            return codec.Serialize((EcDomain)pair.GetRight(), Key);
        }
    }
}
