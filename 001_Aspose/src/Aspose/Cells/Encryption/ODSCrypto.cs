/*
 * Decrypts and encrypts OpenDocument-style encrypted package data from the parameters stored in a
 * manifest entry. The constructor maps the algorithm name to a cipher transformation and refuses
 * any key derivation other than PBKDF2. Decrypt and Encrypt both get their key from MakeKey: the
 * UTF-8 password is hashed with SHA-256 or SHA-1, and that hash goes through PBKDF2 with the
 * stored salt, iteration count and key size. Decrypt can check the plaintext against the stored
 * checksum of its first 1024 bytes. Encrypt overwrites the checksum, IV and salt with fresh
 * values, so callers read them back through the properties after encrypting.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Linq;
using System.Text;

namespace Aspose.Cells.Encryption
{
    internal class ODSCrypto
    {
        /// <summary>
        /// Transformation strings handed to CellsCipher; AES decryption tries the padded form first
        /// and falls back to the unpadded one.
        /// </summary>
        private const string AesCbcPadding = "AES/CBC/ISO10126Padding";
        private const string AesCbcNopadding = "AES/CBC/NoPadding";
        private const string BlowfishCfbNopadding = "Blowfish/CFB/NoPadding";

        private string mChecksumType;
        private byte[] mChecksum;

        private string mAlgorithmName;
        private string mAlgorithmID;
        private byte[] mInitVector;

        private string mKeyDerivationAlgorithmName;
        private int mKeyDerivationSize;
        private int mkeyDerivationIterationCount;
        private byte[] mSalt;

        private string mStartKeyGenerationName;
        private int mStartKeySize;

        internal ODSCrypto(string checksumType, byte[] checksum, string algorithmName, byte[] initVector
            , string keyDerivationAlgorithmName, int keyDerivationSize, int keyDerivationIterationCount, byte[] salt
            , string startKeyGenerationName, int startKeySize)
        {
            mChecksumType = checksumType;
            mChecksum = checksum;

            // All three AES key sizes share one transformation, so the actual key length comes
            // only from keyDerivationSize.
            if (algorithmName == "http://www.w3.org/2001/04/xmlenc#aes256-cbc"
                || algorithmName == "http://www.w3.org/2001/04/xmlenc#aes192-cbc"
                || algorithmName == "http://www.w3.org/2001/04/xmlenc#aes128-cbc")
            {
                mAlgorithmID = AesCbcPadding;
            }
            else if (algorithmName == "Blowfish CFB" || algorithmName == "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0#blowfish")
            {
                mAlgorithmID = BlowfishCfbNopadding;
            }
            else
            {
                // An unknown name throws before any field other than the checksum is stored.
                throw new CellsException(ExceptionType.UnsupportedFeature, "Not supported algorithm name: " + algorithmName);
            }

            mAlgorithmName = algorithmName;
            mInitVector = initVector;

            // The comparison is exact and case-sensitive, so a null name or one in any other case
            // also throws.
            if (keyDerivationAlgorithmName != "PBKDF2")
            {
                //java, net is PBKDF2WithHmacSHA1
                throw new CellsException(ExceptionType.UnsupportedFeature, "Only supports key generation algorithm: PBKDF2(PBKDF2WithHmacSHA1)");
            }
            mKeyDerivationAlgorithmName = keyDerivationAlgorithmName;
            mKeyDerivationSize = keyDerivationSize;
            mkeyDerivationIterationCount = keyDerivationIterationCount;
            mSalt = salt;

            mStartKeyGenerationName = startKeyGenerationName;
            mStartKeySize = startKeySize;
        }

        internal string ChecksumType
        {
            get { return mChecksumType; }
        }
        internal byte[] Checksum
        {
            get { return mChecksum; }
        }
        internal string AlgorithmName
        {
            get { return mAlgorithmName; }
        }
        internal byte[] InitVector
        {
            get { return mInitVector; }
        }
        internal string KeyDerivationAlgorithmName
        {
            get { return mKeyDerivationAlgorithmName; }
        }
        internal int KeyDerivationSize
        {
            get { return mKeyDerivationSize; }
        }
        internal int keyDerivationIterationCount
        {
            get { return mkeyDerivationIterationCount; }
        }
        internal byte[] Salt
        {
            get { return mSalt; }
        }
        internal string StartKeyGenerationName
        {
            get { return mStartKeyGenerationName; }
        }
        internal int StartKeySize
        {
            get { return mStartKeySize; }
        }

        internal byte[] Decrypt(byte[] cipherText, string password, bool verify)
        {
            // The key depends on mSalt, the iteration count and the size, so these must be set
            // before decrypting.
            byte[] key = MakeKey(password);

            CellsCipher aes = new CellsCipher(mAlgorithmID);
            aes.Init(false, key, mInitVector);

            byte[] result;
            try
            {
                // If this fails for AES, the catch retries the same key and IV without padding;
                // any padding bytes then stay at the end of the result.
                result = aes.DoFinal(cipherText);
            }
            catch (Exception e)
            {
                PalDebugUtil.Debug(e);
                if (mAlgorithmID == AesCbcPadding)
                {
                    aes = new CellsCipher(AesCbcNopadding);
                    aes.Init(false, key, mInitVector);

                    result = aes.DoFinal(cipherText);
                }
                else
                {
                    // Blowfish has no fallback, so its failure is passed on to the caller.
                    throw e;
                }
            }

            if (verify)
            {
                // Inputs of 1012 to 1015 bytes skip the checksum even when verify is true; for any
                // other length a mismatch throws IncorrectPassword.
                if (cipherText.Length >= 1012 && cipherText.Length <= 1015)
                {
                    // Ms xls workbookstream. not known PBKDF2WithHmacSHA1
                }
                else
                {
                    if (!Verify(result))
                    {
                        throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
                    }
                }
            }
            return result;
        }

        //
        // Encrypt means that the file is read-protected and write-protected.
        // Therefore, modifying checksum is unnecessary and unreasonable.
        // Support two checksum types temporarily
        // - SHA1/1K
        // - urn:oasis:names:tc:opendocument:xmlns:manifest:1.0#sha256-1k
        //
        internal byte[] Encrypt(byte[] plaintext, string password)
        {
            // A null password leaves the data unencrypted and leaves the checksum, IV and salt
            // unchanged.
            if (password == null)
            {
                return plaintext;
            }

            String hashAlgorithm = GetChecksumHashAlgorithm(mChecksumType);
            if (hashAlgorithm == null)
            {
                throw new CellsException(ExceptionType.InvalidData, "Please provider a valid checksum type!");
            }

            PalHash hash = new PalHash(hashAlgorithm);
            // Only the first min(1024, length) bytes are hashed: a 500-byte input hashes all 500,
            // a 5000-byte input hashes bytes 0 to 1023.
            mChecksum = hash.ComputeHash(plaintext, 0, Math.Min(1024, plaintext.Length));

            PalRandom random = new PalRandom();

            // The IV matches the cipher block size: 8 bytes for Blowfish and 16 for AES.
            if (mAlgorithmID == BlowfishCfbNopadding)
            {
                mInitVector = new byte[8];
            }
            else
            {
                mInitVector = new byte[16];
            }
            mSalt = new byte[16];

            // The IV and salt are filled before MakeKey, which reads mSalt.
            random.NextBytes(mInitVector);
            random.NextBytes(mSalt);

            byte[] key = MakeKey(password);

            CellsCipher aes = new CellsCipher(mAlgorithmID);
            aes.Init(true, key, mInitVector);

            return aes.DoFinal(plaintext);
        }

        /// <summary>
        /// SHA-256 is used only for the exact xmldsig sha256 identifier; any other value, null
        /// included, gives SHA-1. The hash of the UTF-8 password then becomes the PBKDF2 password.
        /// Encrypt returns before this on a null password, but Decrypt passes its password straight
        /// through.
        /// </summary>
        [JavaThrows(true)]
        private byte[] MakeKey(string password)
        {
            string startKeyAlgorithmName = null;
            if (mStartKeyGenerationName == "http://www.w3.org/2000/09/xmldsig#sha256")
            {
                startKeyAlgorithmName = "SHA256";
            }
            else
            {
                startKeyAlgorithmName = "SHA1";
            }

            PalHash hash = new PalHash(startKeyAlgorithmName);
            byte[] startKey = hash.ComputeHash(Encoding.UTF8.GetBytes(password));

            return PBKDF2.DeriveKey(startKey, mSalt, mkeyDerivationIterationCount, mKeyDerivationSize);
        }

        /// <summary>
        /// Returns true, so the check passes, when the checksum or its type is missing or the type
        /// is not recognised. Otherwise it hashes the first 1024 bytes of the plaintext the way
        /// Encrypt does and compares the result byte by byte, length first.
        /// </summary>
        [JavaThrows(true)]
        private bool Verify(byte[] result)
        {
            if (mChecksum == null || mChecksumType == null)
            {
                return true;
            }
            String hashAlgorithm = GetChecksumHashAlgorithm(mChecksumType);
            if (hashAlgorithm == null)
            {
                return true;
            }

            PalHash hash = new PalHash(hashAlgorithm);
            var localChecksum = hash.ComputeHash(result, 0, Math.Min(1024, result.Length));
            if (localChecksum.Length != mChecksum.Length)
            {
                return false;
            }
            for (int i = 0; i < mChecksum.Length; i++)
            {
                if (localChecksum[i] != mChecksum[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only these two exact strings map to a hash; for anything else it returns null, which
        /// Encrypt treats as an error and Verify treats as a pass.
        /// </summary>
        private static String GetChecksumHashAlgorithm(string checksumType)
        {
            String hashAlgorithm = null;

            // twoChecksumTypes
            if (checksumType == "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0#sha256-1k")
            {
                hashAlgorithm = "SHA256";
            }
            else if (checksumType == "SHA1/1K")
            {
                hashAlgorithm = "SHA1";
            }
            return hashAlgorithm;
        }

        /// <summary>
        /// Leaves the checksum, IV and salt null, so Encrypt must run before these properties or
        /// Decrypt give usable values.
        /// </summary>
        internal static ODSCrypto From(string checksumType, string algorithmName
            , string keyDerivationAlgorithmName, int keyDerivationSize, int keyDerivationIterationCount
            , string startKeyGenerationName, int startKeySize)
        {
            return new ODSCrypto(checksumType, null, algorithmName, null, keyDerivationAlgorithmName, keyDerivationSize
                , keyDerivationIterationCount, null, startKeyGenerationName, startKeySize);
        }
    }
}
