/*
 * Wraps and unwraps key material with a block cipher in two passes. Init picks the direction and
 * the key. Wrap appends an 8-byte digest checksum, encrypts with the key and an IV, puts the IV in
 * front, reverses all bytes and encrypts again with the key and a fixed IV. TransformBlock undoes
 * these steps in reverse order and checks the checksum. Init must come before either method, and
 * each method throws if Init chose the other direction.
 */
using System;
namespace Aspose.Cells
{
    internal sealed class TokenCipher : IBinaryCodec
    {
        private readonly IByteStream digest = new CipherThree();

        /// <summary>
        /// Receives the full digest output; only its first 8 bytes form the checksum.
        /// </summary>
        private readonly byte[] digestBuffer = new byte[20];

        private BlockCipher5 engine;

        private ByteBuffer9 key;

        private CipherKeyParameters keyWithIv;

        private byte[] iv;

        private bool forWrapping;

        /// <summary>
        /// Fixed IV for the outer encryption pass, used by both Wrap and TransformBlock.
        /// </summary>
        private static readonly byte[] wrapIv = new byte[]
        {
            74,
            221,
            162,
            44,
            121,
            232,
            33,
            5
        };

        /// <summary>
        /// A plain key is stored as is, and for wrapping a fresh random 8-byte IV is drawn from the
        /// random source taken out of parameters. Key-with-IV parameters are accepted only for
        /// wrapping, and the IV must be 8 bytes. For unwrapping with a plain key no IV is set,
        /// because TransformBlock reads it from the ciphertext. Parameters of any other type leave
        /// the key as it was.
        /// </summary>
        public void Init(bool forWrapping, CipherParameters parameters)
        {
            this.forWrapping = forWrapping;
            this.engine = new BlockCipher5(new CipherEngine4());
            RandomSource3 random;
            parameters = KeyConverter2.ExtractRandom(parameters, out random);
            ByteBuffer9 plainKey = parameters as ByteBuffer9;
            if (plainKey != null)
            {
                this.key = plainKey;
                if (this.forWrapping)
                {
                    this.iv = new byte[8];
                    QueryFactory.Create(random).NextBytes(this.iv);
                    this.keyWithIv = new CipherKeyParameters(this.key, this.iv);
                    return;
                }
            }
            else
            {
                CipherKeyParameters withIv = parameters as CipherKeyParameters;
                if (withIv != null)
                {
                    if (!forWrapping)
                    {
                        throw new ArgumentException("Need random, can only be used for decryption");
                    }
                    this.keyWithIv = withIv;
                    this.iv = withIv.GetIV();
                    this.key = (ByteBuffer9)withIv.GetParameters();
                    if (this.iv.Length != 8)
                    {
                        throw new ArgumentException("Need an 8 byte IV.", "parameters");
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string AlgorithmName()
        {
            return "RC2WRAP";
        }

        public byte[] Wrap(byte[] input, int offset, int length)
        {
            if (!this.forWrapping)
            {
                throw new InvalidOperationException("Not set up for wrapping.");
            }
            byte[] keyData = new byte[length];
            global::System.Array.Copy(input, offset, keyData, 0, length);
            // The checksum covers only the input slice and is taken before any encryption.
            byte[] checksum = this.CalculateChecksum(keyData);
            byte[] withChecksum = new byte[keyData.Length + checksum.Length];
            global::System.Array.Copy(keyData, 0, withChecksum, 0, keyData.Length);
            global::System.Array.Copy(checksum, 0, withChecksum, keyData.Length, checksum.Length);
            int blocksize = this.engine.GetBlockSize();
            // Input plus checksum must fill whole blocks. If GetBlockSize() is 8, a 16-byte key
            // gives 24 bytes here and a 32-byte result once the IV is prepended.
            if (withChecksum.Length % blocksize != 0)
            {
                throw new InvalidOperationException("Not multiple of block length");
            }
            this.engine.Init(true, this.keyWithIv);
            byte[] firstPass = new byte[withChecksum.Length];
            for (int i = 0; i != withChecksum.Length; i += blocksize)
            {
                this.engine.ProcessBlock(withChecksum, i, firstPass, i);
            }
            byte[] result = new byte[this.iv.Length + firstPass.Length];
            global::System.Array.Copy(this.iv, 0, result, 0, this.iv.Length);
            global::System.Array.Copy(firstPass, 0, result, this.iv.Length, firstPass.Length);
            // Reversing the whole buffer before the second pass moves the IV to the end, so
            // unwrapping must undo both passes in reverse order.
            global::System.Array.Reverse(result);
            CipherKeyParameters parameters = new CipherKeyParameters(this.key, Aspose.Cells.TokenCipher.wrapIv);
            this.engine.Init(true, parameters);
            for (int j = 0; j != result.Length; j += blocksize)
            {
                this.engine.ProcessBlock(result, j, result, j);
            }
            return result;
        }

        /// <summary>
        /// Needs a whole number of blocks and at least two of them. Decrypts with the fixed IV,
        /// reverses, takes the first 8 bytes as the IV and decrypts the rest with it, then splits
        /// off the trailing 8 bytes as the checksum. iv and keyWithIv are replaced by the recovered
        /// IV as a side effect.
        /// </summary>
        public byte[] TransformBlock(byte[] input, int offset, int length)
        {
            if (this.forWrapping)
            {
                throw new InvalidOperationException("Not set up for unwrapping.");
            }
            if (input == null)
            {
                throw new PaddingException("Null pointer as ciphertext");
            }
            int blocksize = this.engine.GetBlockSize();
            if (length % blocksize != 0)
            {
                throw new PaddingException("Ciphertext not multiple of " + blocksize.ToString());
            }
            if (length < 2 * blocksize)
            {
                throw new PaddingException("Ciphertext to short");
            }
            CipherKeyParameters parameters = new CipherKeyParameters(this.key, Aspose.Cells.TokenCipher.wrapIv);
            this.engine.Init(false, parameters);
            byte[] firstPass = new byte[length];
            for (int i = 0; i != firstPass.Length; i += blocksize)
            {
                this.engine.ProcessBlock(input, offset + i, firstPass, i);
            }
            global::System.Array.Reverse(firstPass);
            this.iv = new byte[8];
            byte[] encrypted = new byte[firstPass.Length - 8];
            global::System.Array.Copy(firstPass, 0, this.iv, 0, 8);
            global::System.Array.Copy(firstPass, 8, encrypted, 0, firstPass.Length - 8);
            this.keyWithIv = new CipherKeyParameters(this.key, this.iv);
            this.engine.Init(false, this.keyWithIv);
            byte[] decrypted = new byte[encrypted.Length];
            for (int j = 0; j != decrypted.Length; j += blocksize)
            {
                this.engine.ProcessBlock(encrypted, j, decrypted, j);
            }
            byte[] keyData = new byte[decrypted.Length - 8];
            byte[] checksum = new byte[8];
            global::System.Array.Copy(decrypted, 0, keyData, 0, decrypted.Length - 8);
            global::System.Array.Copy(decrypted, decrypted.Length - 8, checksum, 0, 8);
            // A mismatch throws instead of returning the key data.
            if (!this.VerifyChecksum(keyData, checksum))
            {
                throw new PaddingException("Checksum inside ciphertext is corrupted");
            }
            return keyData;
        }

        /// <summary>
        /// Feeds data to the digest and reads its output into the shared 20-byte buffer, which each
        /// call overwrites.
        /// </summary>
        private byte[] CalculateChecksum(byte[] data)
        {
            this.digest.WriteBytes(data, 0, data.Length);
            this.digest.ReadBytes(this.digestBuffer, 0);
            byte[] checksum = new byte[8];
            global::System.Array.Copy(this.digestBuffer, 0, checksum, 0, 8);
            return checksum;
        }

        private bool VerifyChecksum(byte[] data, byte[] checksum)
        {
            return ArrayCopier.AreEqual(this.CalculateChecksum(data), checksum);
        }
    }
}
