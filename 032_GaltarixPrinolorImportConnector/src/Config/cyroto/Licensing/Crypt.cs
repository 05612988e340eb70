/*
 * Encrypts and decrypts buffers with the XTEA block cipher in cipher-block-chaining mode, working
 * on raw pointers to 32-bit words. encipher and decipher each transform one 64-bit block over 32
 * rounds with a key of four uints. The CBC methods walk the buffer eight bytes at a time, chaining
 * each block with the previous ciphertext block.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing
{
    unsafe internal class Crypt
    {
        private static void encipher(uint* v, uint* w, uint* k)
        {
            uint y = *v;
            uint z = v[1];
            uint sum = 0;
            uint delta = 0x9e3779b9;
            uint n = 32;

            while (n-- > 0)
            {
                y += (((z << 4) ^ (z >> 5)) + z) ^ (sum + *(k + (sum & 3)));
                sum += delta;
                z += (((y << 4) ^ (y >> 5)) + y) ^ (sum + *(k + ((sum >> 11) & 3)));
            }
            *w = y; w[1] = z;
        }

        private static void decipher(uint* v, uint* w, uint* k)
        {
            uint y = *v;
            uint z = v[1];
            // Equals 32 × delta modulo 2^32 (0x9E3779B9 × 32 = 0x13C6EF3720, kept as 0xC6EF3720),
            // the sum encipher ends with, so the rounds run in exact reverse.
            uint sum = 3337565984;
            uint delta = 0x9e3779b9;
            uint n = 32;

            while (n-- > 0)
            {
                z -= (((y << 4) ^ (y >> 5)) + y) ^ (sum + *(k + ((sum >> 11) & 3)));
                sum -= delta;
                y -= (((z << 4) ^ (z >> 5)) + z) ^ (sum + *(k + (sum & 3)));
            }
            *w = y; w[1] = z;
        }

        internal void XteaCbcEncr(void* pin, void* pout, int len, void* pkey)
        {
            // Only whole 8-byte blocks are processed: for len 20, n is 2 and the last 4 bytes are
            // neither read nor written.
            int n = len / 8;
            uint* vector = (uint*)pin;
            uint* muster = (uint*)pout;
            uint[] outtx = new uint[2];
            // outcy holds the previous ciphertext block and starts at zero, so the first block is
            // enciphered unchanged.
            uint[] outcy = new uint[2];

            fixed (uint* ptx = &outtx[0])
            {
                fixed (uint* pcy = &outcy[0])
                {
                    while (n-- > 0)
                    {
                        outtx[0] = *vector++ ^ outcy[0];
                        outtx[1] = *vector++ ^ outcy[1];
                        encipher(ptx, pcy, (uint*)pkey);
                        *muster++ = outcy[0];
                        *muster++ = outcy[1];
                    }
                }
            }
        }

        internal void XteaCbcDecr(void* pin, void* pout, int len, void* pkey)
        {
            int n = len / 8;
            uint* vector = (uint*)pin;
            uint* muster = (uint*)pout;
            uint[] outtx = new uint[2];
            uint[] outcy = new uint[2];
            // Holds the previous ciphertext block, starting at zero to match the encryptor's first
            // block.
            uint[] ivxtea = new uint[2];

            fixed (uint* ptx = &outtx[0])
            {
                fixed (uint* pcy = &outcy[0])
                {
                    while (n-- > 0)
                    {
                        outcy[0] = *vector++;
                        outcy[1] = *vector++;
                        decipher(pcy, ptx, (uint*)pkey);
                        *muster++ = (outtx[0] ^ ivxtea[0]);
                        *muster++ = (outtx[1] ^ ivxtea[1]);
                        ivxtea[0] = outcy[0];
                        ivxtea[1] = outcy[1];
                    }
                }
            }
        }
    }
}
