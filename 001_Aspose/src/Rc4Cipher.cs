/*
 * Derives an RC4 key from a password and salt by hashing, rekeys for each block number, checks a
 * password verifier, and runs data through the running keystream. DeriveKey must run before
 * ProcessCounter, which sets the key used by VerifyMac, ClearBuffer and TransformBlocks.
 */
using System;

internal sealed class Rc4Cipher {
    private CipherState state;
    private TransformFactory hasher;
    private byte[] baseKey;

    internal Rc4Cipher() {
        this.state = Rc4Cipher2.CreateKeyIfEnabled(CipherStatus.Enabled, KeyKind.Rc4);
        this.hasher = new TransformFactory(StringTable.GetString(-301380335));
    }

    internal void DeriveKey(byte[] password, byte[] salt) {
        byte[] passwordHash = this.hasher.ProcessBytes(password);
        // Five bytes of the password hash plus the salt fill 21 bytes, so the salt is expected to
        // be 16 bytes; a longer salt makes Array.Copy throw.
        byte[] block = new byte[21];
        Array.Copy(passwordHash, 0, block, 0, 5);
        Array.Copy(salt, 0, block, 5, salt.Length);
        // Sixteen copies of the 21-byte block give 336 bytes, which are hashed once into the base
        // key.
        byte[] buffer = new byte[336];
        for (int i = 0; i < 16; i++) {
            Array.Copy(block, 0, buffer, i * block.Length, block.Length);
        }
        this.baseKey = this.hasher.ProcessBytes(buffer);
    }

    internal bool VerifyMac(byte[] verifier, byte[] verifierHash) {
        ProcessCounter(0u);
        byte[] decryptedVerifier = new byte[16];
        byte[] decryptedHash = new byte[16];
        // The verifier and then its hash are decrypted from one continuing keystream, so swapping
        // these two calls changes both results.
        _ = Rc4Cipher2.EncryptBlock(this.state, verifier, 0u, 16u, decryptedVerifier, 0u, (uint)decryptedVerifier.Length);
        decryptedVerifier = this.hasher.ProcessBytes(decryptedVerifier);
        _ = Rc4Cipher2.EncryptBlock(this.state, verifierHash, 0u, 16u, decryptedHash, 0u, (uint)decryptedHash.Length);
        return ByteArrayHelper.PrefixEquals(decryptedVerifier, decryptedHash, (uint)decryptedHash.Length);
    }

    internal bool ProcessCounter(uint blockNumber) {
        // The block number is appended little-endian; for example, 258 gives bytes 2, 1, 0, 0. The
        // first 16 bytes of the hash of these 9 bytes become the RC4 key.
        byte[] keyInput = new byte[9];
        Array.Copy(this.baseKey, keyInput, 5);
        keyInput[5] = (byte)blockNumber;
        keyInput[6] = (byte)(blockNumber >> 8);
        keyInput[7] = (byte)(blockNumber >> 16);
        keyInput[8] = (byte)(blockNumber >> 24);
        keyInput = this.hasher.ProcessBytes(keyInput);
        return Rc4Cipher2.Encrypt(this.state, CryptoStep.SetKey, keyInput, 16u, (byte[])null, 0u) == CryptoResult.Success;
    }

    internal bool ClearBuffer(uint count) {
        byte[] buffer = new byte[1024];
        uint remaining = count;
        bool ok = true;
        while (ok && remaining != 0) {
            // Advances the keystream by count bytes, in chunks of up to 1024 whose output is
            // discarded. For example, 2500 runs as 1024, 1024 and 452, stopping at the first
            // failed chunk.
            uint chunk = (uint)Math.Min((long)remaining, (long)buffer.Length);
            ok = TransformBlocks(buffer, 0u, chunk, buffer, 0u, chunk);
            remaining -= chunk;
        }
        return ok;
    }

    internal bool TransformBlocks(byte[] input, uint inputOffset, uint inputCount, byte[] output, uint outputOffset, uint outputCount) {
        return Rc4Cipher2.EncryptBlock(this.state, input, inputOffset, inputCount, output, outputOffset, outputCount) == CryptoResult.Success;
    }
}
