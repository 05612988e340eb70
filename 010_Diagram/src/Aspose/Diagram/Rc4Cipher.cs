namespace Aspose.Diagram
{
    ///<summary>
    /// Implements the RC4 stream cipher.
    ///</summary>
    internal sealed class Rc4Cipher
    {
        private int indexI;
        private int indexJ;
        /// <summary>
        /// A permutation of 0–255 once InitializeKey has run. Transform must only be called after
        /// that.
        /// </summary>
        private readonly byte[] state = new byte[256];

        ///<summary>
        /// Processes a byte array in place.
        ///</summary>
        public void Transform(byte[] input) { Transform(input, 0, input.Length, input, 0); }

        ///<summary>
        /// Processes a byte array into another byte array.
        ///</summary>
        public void Transform(byte[] input, byte[] output) { Transform(input, 0, input.Length, output, 0); }

        ///<summary>
        /// Processes a part of a byte array in place.
        /// You can set index and count.
        ///</summary>
        public void Transform(byte[] input, int index, int count) { Transform(input, index, count, input, index); }

        ///<summary>
        /// Processes a byte array into another byte array.
        /// You can optionally set output index and count.
        ///</summary>
        public void Transform(byte[] input, int index, int count, byte[] output, int outputIndex)
        {

            // The output must have room for count bytes from outputIndex. Working in place is
            // fine, since each byte is read before it is overwritten. The same call encrypts and
            // decrypts.
            int arrayLength = count + index;
            for (int i = index; i < arrayLength; ++i)
            {
                indexI = (indexI + 1) & 255;
                indexJ = (state[indexI] + indexJ) & 255;
                byte t = state[indexI];
                state[indexI] = state[indexJ];
                state[indexJ] = t;
                // The keystream continues across calls, so data split over several Transform calls
                // gives the same result as a single call.
                output[i - index + outputIndex] = (byte)(input[i] ^ state[(state[indexI] + state[indexJ]) & 255]);
            }
        }

        /// <summary>
        /// Initializes the cipher state with the given key.
        /// </summary>
        public void InitializeKey(byte[] key) { InitializeKey(key, 0, key.Length); }

        /// <summary>
        /// Initializes the cipher state with a part of the given key.
        /// </summary>
        public void InitializeKey(byte[] key, int index, int count)
        {
            // Key bytes are reused cyclically through val modulo count. A count of 0 throws
            // DivideByZeroException.
            int val = 0;
            int keyOffset = 0;
            for (int i = 0; i < 256; i++) { state[i] = (byte)i; }
            // Resetting both indices makes a new key restart the keystream.
            indexI = indexJ = 0;
            for (int i = 0; i < 256; i++)
            {
                // + binds tighter than &, so the whole sum is masked to 0–255.
                keyOffset = key[val + index] + state[i] + keyOffset & 255;
                byte t = state[i];
                state[i] = state[keyOffset];
                state[keyOffset] = t;
                val = (val + 1) % count;
            }
        }
    }
}
