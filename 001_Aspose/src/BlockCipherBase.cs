/*
 * Implements ChaCha keystream encryption with the 32-bit block counter in State word 12, the key
 * in words 4 to 11 and a three-word nonce in words 13 to 15, as in the RFC 8439 layout.
 * EncryptPayload splits input into 128-byte pairs, one 64-byte block and a partial tail, each
 * taking fresh keystream from ChaChaCore and advancing the counter, then sets the counter back to
 * zero.
 */
using System;

internal class BlockCipherBase : BlockCipherBase2 {
    public BlockCipherBase() {
    }

    public override string Name {
        get {
            return StringTable.Get(-301820301);
        }
    }

    protected override int CounterIndex {
        get {
            return 12;
        }
    }

    /// <summary>
    /// The counter is a single 32-bit word; wrapping to zero throws rather than reusing keystream.
    /// </summary>
    protected override void IncrementCounter() {
        if (++State[12] == 0) {
            throw new InvalidOperationException(StringTable.Get(-301820318));
        }
    }

    protected override void ResetCounter() {
        State[12] = 0U;
    }

    /// <summary>
    /// A null key keeps the key and constants already in State and replaces only the nonce.
    /// </summary>
    protected override void SetKeyAndNonce(byte[] key, byte[] nonce) {
        if (key != null) {
            if (key.Length != 32) {
                throw new ArgumentException(Name + StringTable.Get(-301819971));
            }

            SetConstants(32, State);
            ByteConverter2.ToUInt32LittleEndian(key, 0, State, 4, 8);
        }

        ByteConverter2.ToUInt32LittleEndian(nonce, 0, State, 13, 3);
    }

    protected override void ApplyKeyStream(byte[] output) {
        ChaChaCipher.ChaChaCore(Rounds, State, output);
    }

    internal void EncryptPayload(byte[] input, int inputOffset, int length, byte[] output, int outputOffset) {
        if (!Initialized) {
            throw new InvalidOperationException(Name + StringTable.Get(-301820386));
        }
        // EncryptPayload requires that no partial keystream is buffered, since it always starts on
        // a fresh block.
        if (KeyStreamIndex != 0) {
            throw new InvalidOperationException(Name + StringTable.Get(-301820007));
        }

        ArgumentChecks.CheckDataLength(input, inputOffset, length, StringTable.Get(-301825750));
        ArgumentChecks.CheckOutputLength(output, outputOffset, length, StringTable.Get(-301823028));
        for (; length >= 128; outputOffset += 128) {
            EncryptDoubleBlock(input, inputOffset, output, outputOffset);
            inputOffset += 128;
            length -= 128;
        }
        if (length >= 64) {
            EncryptBlock(input, inputOffset, output, outputOffset);
            inputOffset += 64;
            length -= 64;
            outputOffset += 64;
        }

        // Example: length 200 runs one 128-byte pair, one 64-byte block, then this 8-byte tail,
        // which uses a whole fourth keystream block and XORs only 8 bytes of it.
        if (length > 0) {
            ApplyKeyStream(KeyStream);
            IncrementCounter();
            BlockCrypto.XorBlock(length, input, inputOffset, KeyStream, 0, output, outputOffset);
        }

        // Resetting the counter here makes the next call start again at block zero for the same
        // key and nonce.
        State[12] = 0U;
    }

    internal void EncryptHalfBlock(byte[] input, int inputOffset, byte[] output, int outputOffset) {
        if (!Initialized) {
            throw new InvalidOperationException(Name + StringTable.Get(-301820386));
        }
        // LimitExceeded is asked about the 64 bytes this call will use; a true result throws
        // CacheException before any keystream is produced.
        if (this.LimitExceeded(64U)) {
            throw new CacheException(StringTable.Get(-301819905));
        }

        EncryptBlock(input, inputOffset, output, outputOffset);
    }

    internal void EncryptDoubleBlock(byte[] input, int inputOffset, byte[] output, int outputOffset) {
        if (!Initialized) {
            throw new InvalidOperationException(Name + StringTable.Get(-301820386));
        }
        if (this.LimitExceeded(128U)) {
            throw new CacheException(StringTable.Get(-301819905));
        }

        EncryptBlock(input, inputOffset, output, outputOffset);
        EncryptBlock(input, inputOffset + 64, output, outputOffset + 64);
    }

    internal void EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset) {
        ChaChaCipher.ChaChaCore(Rounds, State, KeyStream);
        IncrementCounter();
        BlockCrypto.XorBlock(64, input, inputOffset, KeyStream, 0, output, outputOffset);
    }
}
