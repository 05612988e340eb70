/*
 * Implements XTEA block encryption with block chaining over raw memory. encipher and decipher
 * transform one 64-bit block, held as two uints, under a key of four uints. XteaCbcEncr and
 * XteaCbcDecr walk a buffer eight bytes at a time and link each block to the previous ciphertext.
 * The chaining value starts at zero in both methods, so XteaCbcDecr reverses XteaCbcEncr under the
 * same key. No state is kept between calls.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing
{
    class Crypt
    {
        /// <summary>
        /// Runs 32 cycles that each update both halves. Before the delta step the key word is
        /// chosen by the low two bits of sum, and after it by bits 11 and 12; k must reach four
        /// uints.
        /// </summary>
        unsafe private static void encipher(uint* v, /* data to be encrypted */
                         uint* w, /* resulting encrypted data */
                         uint* k  /* key to be used for encryption */
                         )
        {
            uint y = v[0], z = v[1];
            uint sum = 0, delta = 0x9E3779B9;
            uint n = 32;

            while (n-- > 0)
            {

                y += ((z << 4 ^ z >> 5) + z) ^ (sum + k[sum & 3]);


                sum += delta;

                z += ((y << 4 ^ y >> 5) + y) ^ (sum + k[sum >> 11 & 3]);



            }

            w[0] = y; w[1] = z;



        } /* encipher() */


        unsafe private static void decipher(uint* v, /* data to be decrypted */
                         uint* w, /* resulting decrypted data */
                         uint* k  /* key to be used for decryption */
                         )
        {
            uint y = v[0], z = v[1];
            // Starts at 32 times delta modulo 2^32, the sum encipher ends with, and steps back
            // down so each cycle undoes its encipher counterpart in reverse order, z first.
            uint sum = 0xC6EF3720, delta = 0x9E3779B9;
            uint n = 32;

            while (n-- > 0)
            {

                z -= (((y << 4) ^ (y >> 5)) + y) ^ (sum + k[(sum >> 11) & 3]);

                sum -= delta;

                y -= (((z << 4) ^ (z >> 5)) + z) ^ (sum + k[sum & 3]);
            }

            w[0] = y; w[1] = z;

        } /* decipher() */


        unsafe internal void XteaCbcEncr(void* pin,    /* Encryption input      */
                   void* pout,   /* Encryption output     */
                   int len,      /* Input length in bytes */
                   void* pkey    /* Key                   */
                   )
        {
            // Only whole 8-byte blocks are processed: with len 20, cnt is 2 and the last 4 bytes
            // are neither read nor written.
            int cnt = len / 8;
            uint* v = (uint*)pin;
            uint* w = (uint*)pout;
            uint[] var = new uint[2];
            uint[] tmp = new uint[2];
            fixed (uint* pvar = &var[0], ptmp = &tmp[0])
            {

                while (cnt-- > 0)
                {
                    // Each plaintext block is XORed with the previous ciphertext held in tmp; tmp
                    // is zero for the first block, so that block is enciphered as is.
                    var[0] = *v++ ^ tmp[0];
                    var[1] = *v++ ^ tmp[1];
                    encipher(pvar, ptmp, (uint*)(pkey));
                    *w++ = tmp[0];
                    *w++ = tmp[1];

                }
            }

        }



        unsafe internal void XteaCbcDecr(void* pin,    /* Decryption input      */
                   void* pout,   /* Decryption output     */
                   int len,      /* Input length in bytes */
                   void* pkey    /* Key                   */
                   )
        {
            int cnt = len / 8;
            uint* v = (uint*)pin;
            uint* w = (uint* )pout;
            uint[] var = new uint[2];
            uint[] tmp = new uint[2];
            uint[] saved = new uint[2];

            fixed (uint* pvar = &var[0], ptmp = &tmp[0])
            {
                while (cnt-- > 0)
                {
                    tmp[0] = *v++;
                    tmp[1] = *v++;
                    decipher(ptmp, pvar, (uint*)(pkey));
                    *w++ = var[0] ^ saved[0];
                    *w++ = var[1] ^ saved[1];
                    // saved is updated only after the XOR, because this block's output needs the
                    // previous ciphertext, not the current one.
                    saved[0] = tmp[0];
                    saved[1] = tmp[1];

                }

            }


        }

        

    }
}
