/*
 * Extends EcKeyBase with three bytes: flags, a hash kind and a cipher algorithm. The stream
 * constructor reads them after a length byte that must be 3. WriteEncoded writes the same length
 * byte and fields after the base data, so parsing and writing mirror each other. The other
 * constructors set flags to 1. Every constructor rejects hash kinds other than Sha256, Sha384 or
 * Sha512, and ciphers other than Aes128, Aes192 or Aes256.
 */
using System;

using Org.BouncyCastle.Math;

namespace Aspose.Cells
{
    internal sealed class KeyedHashRecord : EcKeyBase
    {
        private byte flags;
        private HashKind hashKind;
        private CipherAlgorithm2 cipher;

        public KeyedHashRecord(BlockSource input)
            : base(input)
        {
            // The leading byte gives the field count; any value but 3 stops parsing with
            // InvalidFileFormatException before the three bytes are read.
            if (input.bxqx() != 3)
            {
                throw new InvalidFileFormatException(StringTable.xjd(-301777414)/*"cofactorExponent must be 3 bytes."*/);
            }
            byte[] array = new byte[3];
            input.bxqw(array);
            this.flags = array[0];
            // Casts the raw byte without a range check; ValidateHash and ValidateCipher below
            // reject unsupported values.
            this.hashKind = (HashKind)array[1];
            this.cipher = (CipherAlgorithm2)array[2];
            this.ValidateHash();
            this.ValidateCipher();
        }

        public KeyedHashRecord(ObjectIdentifier tinyEC, IPoint bigX, HashKind orderExponentK, CipherAlgorithm2 t) : base(tinyEC, bigX)
        {
            this.flags = 1;
            this.hashKind = orderExponentK;
            this.cipher = t;
            this.ValidateHash();
            this.ValidateCipher();
        }

        public KeyedHashRecord(ObjectIdentifier tinyEC, BigInteger bigX, HashKind orderExponentK, CipherAlgorithm2 t)
            : base(tinyEC, bigX)
        {
            this.flags = 1;
            this.hashKind = orderExponentK;
            this.cipher = t;
            this.ValidateHash();
            this.ValidateCipher();
        }

        public byte GetFlags()
        {
            return this.flags;
        }

        public HashKind GetHash()
        {
            return this.hashKind;
        }

        public CipherAlgorithm2 GetMode()
        {
            return this.cipher;
        }

        public override void WriteEncoded(EncodingWriter output)
        {
            base.WriteEncoded(output);
            // The fixed length 3 written here is the value the stream constructor checks when
            // reading.
            output.WriteByte(3);
            output.WriteByte(this.flags);
            output.WriteByte((byte)this.hashKind);
            output.WriteByte((byte)this.cipher);
        }

        private void ValidateHash()
        {
            HashKind orderExponentK = this.hashKind;
            switch (orderExponentK)
            {
                case HashKind.Sha256:
                    {
                        return;
                    }
                case HashKind.Sha384:
                    {
                        return;
                    }
                case HashKind.Sha512:
                    {
                        return;
                    }
            }
            // Any other value, including an out-of-range byte cast from input, throws
            // InvalidOperationException.
            throw new InvalidOperationException(StringTable.xjd(-301777455));
        }

        private void ValidateCipher()
        {
            CipherAlgorithm2 t = this.cipher;
            switch (t)
            {
                case CipherAlgorithm2.Aes128:
                    {
                        return;
                    }
                case CipherAlgorithm2.Aes192:
                    {
                        return;
                    }
                case CipherAlgorithm2.Aes256:
                    {
                        return;
                    }
            }
            // The same rule holds for the cipher: only the three AES sizes pass.
            throw new InvalidOperationException(StringTable.xjd(-301777625));
        }
    }
}
