/*
 * Wraps an IByteStream made by a CryptoFactory2 for one cipher type and exposes it as an
 * IBlockStream2. Writes go straight to the stream. ReadAll returns as many bytes as the stream's
 * current position. Next builds a sibling view whose stream the factory derives from this one's
 * state, keeping the same factory and cipher type.
 */
using Aspose.Cells;


namespace Aspose.Cells
{
    internal sealed class BufferView : IBlockStream2
    {
        private readonly CryptoFactory2 factory;

        private readonly int cipherType;

        private readonly IByteStream stream;

        internal BufferView(CryptoFactory2 factory, int cipherType)
            : this(factory, cipherType, factory.CreateCipher(cipherType))
        {
        }

        private BufferView(CryptoFactory2 factory, int cipherType, IByteStream stream)
        {
            this.factory = factory;
            this.cipherType = cipherType;
            this.stream = stream;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            stream.WriteBytes(buffer, offset, count);
        }

        public byte[] ReadAll()
        {
            // The array is sized by Position(), so it holds the bytes up to the current position;
            // ReadBytes fills it from index 0.
            byte[] array = new byte[stream.Position()];
            stream.ReadBytes(array, 0);
            return array;
        }

        public IBlockStream2 Next()
        {
            IByteStream next = factory.CreateCipherFromState(cipherType, stream);
            return new BufferView(factory, cipherType, next);
        }

        public void Rewind()
        {
            // Calls Flush on the wrapped stream and does nothing else.
            stream.Flush();
        }
    }
}
