/*
 * Encodes or decodes byte ranges of a stream with MSCodec_Std97_2, which is re-keyed at every
 * boundary of mBlockSize bytes (1024 by default). InitAndCheck must succeed first: it sets the key
 * from the password and document id and verifies it against the salt and its hash. Until then,
 * Encrypt only copies bytes. Each Encrypt call wraps the input in rStrm at an absolute position.
 * Update moves the codec to that position by re-keying and skipping, and OnRead processes the
 * bytes in chunks that never cross a block boundary.
 */
using System;
using System.Text;

namespace Aspose.Cells.Encryption
{
    internal class Encrypter
    {
        private bool bIsValid;

        private ulong mnOldPos;

        private ushort mnRecSize;

        private MSCodec_Std97_2 maCodec;

        private byte[] mpnPassw;

        private byte[] mpnDocId;

        private ushort mBlockSize;

        private SvStream rStrm;

        internal byte[] Salt;

        internal byte[] SaltHash;

        internal string Password;

        /// <summary>
        /// Uses a built-in password with fresh 16-byte arrays; the constructor throws
        /// CellsException if the codec rejects them.
        /// </summary>
        internal static Encrypter CreateDefaultEncrypter()
        {
            byte[] docId = new byte[16];
            byte[] salt = new byte[16];
            byte[] saltHash = new byte[16];
            return new Encrypter("VelvetSweatshop", docId, salt, saltHash, 1024);
        }

        public Encrypter(string psd, byte[] docId, byte[] salt, byte[] saltHash, ushort blockSize) : this(blockSize)
        {
            if (!this.InitAndCheck(psd, docId, salt, saltHash))
            {
                throw new CellsException(ExceptionType.IncorrectPassword, "Invalid pass word.");
            }
        }

        public Encrypter() : this(1024)
        {
        }

        public Encrypter(ushort blockSize)
        {
            this.mnRecSize = 0;
            this.bIsValid = false;
            // Starts at the largest 32-bit unsigned value, so the first Encrypt call sees a
            // changed position and positions the codec.
            this.mnOldPos = 4294967295uL;
            this.rStrm = new SvStream();
            this.mpnDocId = new byte[16];
            this.maCodec = new MSCodec_Std97_2();
            this.mBlockSize = blockSize;
        }

        private void Update(SvStream rStrm, ushort nRecSize)
        {
            if (this.bIsValid)
            {
                uint num = rStrm.Tell();
                if (this.mnOldPos != (ulong)num || this.mnRecSize != nRecSize)
                {
                    this.OnUpdate(this.mnOldPos, (ulong)num, nRecSize);
                    this.mnOldPos = (ulong)num;
                    this.mnRecSize = nRecSize;
                }
            }
        }

        /// <summary>
        /// absPosition goes to rStrm with the buffer, and rStrm.Tell() then drives the codec. When
        /// a call starts where the previous one ended, mnOldPos matches and the codec simply
        /// continues.
        /// </summary>
        internal byte[] Encrypt(byte[] inBuffer, ushort offset, ushort nBytes, uint absPosition)
        {
            if (inBuffer == null || nBytes <= 0 || (int)(offset + nBytes) > inBuffer.Length)
            {
                throw new ArgumentException();
            }
            byte[] array = new byte[(int)nBytes];
            this.rStrm.setDataSource(inBuffer, (int)offset, absPosition);
            if (this.bIsValid)
            {
                // Passing the stored record size means only a position change triggers OnUpdate.
                this.Update(this.rStrm, this.mnRecSize);
                this.OnRead(this.rStrm, array, nBytes);
                this.mnOldPos = (ulong)this.rStrm.Tell();
            }
            else
            {
                this.rStrm.Read(array, 0, (int)nBytes);
            }
            return array;
        }

        /// <summary>
        /// With 1024-byte blocks, moving from 100 to 300 skips 200 keystream bytes. Moving from
        /// 1000 to 1030 enters block 1, so the codec is re-keyed and skips 6. Moving back from 100
        /// to 50 re-keys block 0 and skips 50.
        /// </summary>
        private void OnUpdate(ulong nOldStrmPos, ulong nNewStrmPos, ushort nRecSize)
        {
            if (nNewStrmPos != nOldStrmPos)
            {
                uint block = this.GetBlock(nOldStrmPos);
                ushort offset = this.GetOffset(nOldStrmPos);
                uint block2 = this.GetBlock(nNewStrmPos);
                ushort offset2 = this.GetOffset(nNewStrmPos);
                if (block2 != block || offset2 < offset)
                {
                    this.maCodec.InitCipher(block2);
                    offset = 0;
                }
                if (offset2 > offset)
                {
                    this.maCodec.Skip((uint)offset2 - (uint)offset);
                }
            }
        }

        private ushort OnRead(SvStream rStrm, byte[] pnData, ushort nBytes)
        {
            ushort num = 0;
            ushort num2 = 0;
            ushort num3 = nBytes;
            while (num3 > 0)
            {
                // Each chunk stops at the next block boundary. From position 1000 with 50 bytes,
                // 24 bytes finish block 0, the codec is re-keyed for block 1, and the remaining 26
                // bytes follow.
                ushort val = (ushort)(this.mBlockSize - this.GetOffset(rStrm.Tell()));
                ushort val2 = Math.Min(num3, val);
                num += (ushort)rStrm.Read(pnData, (int)num2, (int)val2);
                this.maCodec.Decode(pnData, num2, val2, pnData, num2, val2);
                if (this.GetOffset(rStrm.Tell()) == 0)
                {
                    this.maCodec.InitCipher(this.GetBlock(rStrm.Tell()));
                }
                num2 += val2;
                num3 -= val2;
            }
            return num;
        }

        internal bool InitAndCheck(string rPass, byte[] pnDocId, byte[] pnSaltData, byte[] pnSaltHash)
        {
            // All three arrays must be exactly 16 bytes and the password must be non-empty;
            // otherwise ArgumentException is thrown.
            if (pnDocId.Length != 16 || pnSaltData.Length != 16 || pnSaltHash.Length != 16)
            {
                throw new ArgumentException();
            }
            if (rPass == null || rPass.Length == 0)
            {
                throw new ArgumentException("The password could not be null or empty.");
            }
            this.mpnPassw = Encoding.Unicode.GetBytes(rPass);
            Array.Copy(pnDocId, this.mpnDocId, pnDocId.Length);
            this.maCodec.InitKey(this.mpnPassw, this.mpnDocId);
            // On failure this returns false and leaves bIsValid, the salt fields and Password
            // unchanged.
            if (!this.maCodec.VerifyKey(pnSaltData, pnSaltHash))
            {
                return false;
            }
            this.bIsValid = true;
            // The salt arrays are kept by reference, not copied.
            this.Salt = pnSaltData;
            this.SaltHash = pnSaltHash;
            this.Password = rPass;
            return true;
        }

        private uint GetBlock(ulong nStrmPos)
        {
            // With 1024-byte blocks, position 2500 is block 2, offset 452.
            return (uint)(nStrmPos / (ulong)this.mBlockSize);
        }

        private ushort GetOffset(ulong nStrmPos)
        {
            return (ushort)(nStrmPos % (ulong)this.mBlockSize);
        }

        /// <summary>
        /// Returns the internal array itself, so a caller's changes affect this instance.
        /// </summary>
        internal byte[] DocId
        {
            get
            {
                return this.mpnDocId;
            }
        }
    }
}
