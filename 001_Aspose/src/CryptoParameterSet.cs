/// <summary>
/// Holds one of three signing parameter sets, chosen by mode 2, 3 or 5, and runs key generation,
/// signing and verification with it. The constructor sets the base parameters and then derives the
/// packed sizes from them, and every other method reads those sizes through the getters. Key
/// material moves as byte arrays: DeriveSubkeys produces rho, key, tr and the packed s1, s2, t0 and
/// t1. SignMessage and VerifyMessage hash tr and the message through PrepareState, then pass the
/// open digest to ProcessChunkWith or VerifyChunk. Those two unpack the arrays into BlockArray
/// vectors of K or L entries. The random source supplies the key seed in DeriveKeys and the
/// per-signature bytes in ProcessChunk.
/// </summary>
internal sealed class CryptoParameterSet
{
    internal CryptoParameterSet(int mode, RandomSource3 random)
    {
        this.SetRandom(random);
        int num = mode;
        // Each mode sets the same twelve base values. In the shown modes, PolyZPackedBytes follows
        // gamma1 (576 for 131072, 640 for 524288). PolyW1PackedBytes follows gamma2 (192 for
        // 95232, 128 for 261888), and PolyEtaPackedBytes follows eta (96 for 2, 128 for 4).
        switch (num)
        {
            case 2:
                this.SetK(4);
                this.SetL(4);
                this.SetEta(2);
                this.SetTau(39);
                this.SetBeta(78);
                this.SetGamma1(131072);
                this.SetGamma2(95232);
                this.SetOmega(80);
                this.SetPolyZPackedBytes(576);
                this.SetPolyW1PackedBytes(192);
                this.SetPolyEtaPackedBytes(96);
                this.SetCTildeBytes(32);
                break;
            case 3:
                this.SetK(6);
                this.SetL(5);
                this.SetEta(4);
                this.SetTau(49);
                this.SetBeta(196);
                this.SetGamma1(524288);
                this.SetGamma2(261888);
                this.SetOmega(55);
                this.SetPolyZPackedBytes(640);
                this.SetPolyW1PackedBytes(128);
                this.SetPolyEtaPackedBytes(128);
                this.SetCTildeBytes(48);
                break;
            case 5:
                this.SetK(8);
                this.SetL(7);
                this.SetEta(2);
                this.SetTau(60);
                this.SetBeta(120);
                this.SetGamma1(524288);
                this.SetGamma2(261888);
                this.SetOmega(75);
                this.SetPolyZPackedBytes(640);
                this.SetPolyW1PackedBytes(128);
                this.SetPolyEtaPackedBytes(96);
                this.SetCTildeBytes(64);
                break;
            default:
                // Any other mode, for example 4, is rejected before any size is derived.
                throw new global::System.ArgumentException(StringTable.GetString(-301855365) + mode.ToString() + StringTable.GetString(-301855381));
        }
        this.SetBlockWriter(new BlockBufferWriter());
        // Worked sizes for mode 2: hint vector 80 + 4 = 84 bytes, public key 32 + 4 * 320 = 1312
        // bytes, signature 32 + 4 * 576 + 84 = 2420 bytes. Mode 3 gives 61, 1952 and 3309, and
        // mode 5 gives 83, 2592 and 4627. The hint size has to be set before the signature size,
        // because the signature size reads it.
        this.SetPolyVecHPackedBytes(this.GetOmega() + this.GetK());
        this.SetPublicKeyBytes(32 + this.GetK() * 320);
        this.SetSignatureBytes(this.GetCTildeBytes() + this.GetL() * this.GetPolyZPackedBytes() + this.GetPolyVecHPackedBytes());
        // Gamma1Blocks is the packed z size (576 or 640 bytes) divided by the writer's
        // SecondaryBlockSize and rounded up, by adding the block size minus one before the integer
        // division. The block writer is created earlier because this step reads it.
        bool flag = this.GetGamma1() == 131072;
        if (flag)
        {
            this.SetGamma1Blocks((576 + this.GetBlockWriter().SecondaryBlockSize() - 1) / this.GetBlockWriter().SecondaryBlockSize());
        }
        else
        {
            bool flag2 = this.GetGamma1() == 524288;
            if (flag2)
            {
                this.SetGamma1Blocks((640 + this.GetBlockWriter().SecondaryBlockSize() - 1) / this.GetBlockWriter().SecondaryBlockSize());
            }
            else
            {
                throw new global::System.ArgumentException(StringTable.GetString(-301855414));
            }
        }
    }

    internal RandomSource3 GetRandom()
    {
        return this.random;
    }

    private void SetRandom(RandomSource3 value)
    {
        this.random = value;
    }

    internal int GetK()
    {
        return this.k;
    }

    private void SetK(int value)
    {
        this.k = value;
    }

    internal int GetL()
    {
        return this.l;
    }

    private void SetL(int value)
    {
        this.l = value;
    }

    internal int GetEta()
    {
        return this.eta;
    }

    private void SetEta(int value)
    {
        this.eta = value;
    }

    internal int GetTau()
    {
        return this.tau;
    }

    private void SetTau(int value)
    {
        this.tau = value;
    }

    internal int GetBeta()
    {
        return this.beta;
    }

    private void SetBeta(int value)
    {
        this.beta = value;
    }

    internal int GetGamma1()
    {
        return this.gamma1;
    }

    private void SetGamma1(int value)
    {
        this.gamma1 = value;
    }

    internal int GetGamma2()
    {
        return this.gamma2;
    }

    private void SetGamma2(int value)
    {
        this.gamma2 = value;
    }

    internal int GetOmega()
    {
        return this.omega;
    }

    private void SetOmega(int value)
    {
        this.omega = value;
    }

    internal int GetCTildeBytes()
    {
        return this.cTildeBytes;
    }

    private void SetCTildeBytes(int value)
    {
        this.cTildeBytes = value;
    }

    internal int GetPolyVecHPackedBytes()
    {
        return this.polyVecHPackedBytes;
    }

    private void SetPolyVecHPackedBytes(int value)
    {
        this.polyVecHPackedBytes = value;
    }

    internal int GetPolyZPackedBytes()
    {
        return this.polyZPackedBytes;
    }

    private void SetPolyZPackedBytes(int value)
    {
        this.polyZPackedBytes = value;
    }

    internal int GetPolyW1PackedBytes()
    {
        return this.polyW1PackedBytes;
    }

    private void SetPolyW1PackedBytes(int value)
    {
        this.polyW1PackedBytes = value;
    }

    internal int GetPolyEtaPackedBytes()
    {
        return this.polyEtaPackedBytes;
    }

    private void SetPolyEtaPackedBytes(int value)
    {
        this.polyEtaPackedBytes = value;
    }

    internal int GetPublicKeyBytes()
    {
        return this.publicKeyBytes;
    }

    private void SetPublicKeyBytes(int value)
    {
        this.publicKeyBytes = value;
    }

    internal int GetSignatureBytes()
    {
        return this.signatureBytes;
    }

    private void SetSignatureBytes(int value)
    {
        this.signatureBytes = value;
    }

    internal int GetGamma1Blocks()
    {
        return this.gamma1Blocks;
    }

    private void SetGamma1Blocks(int value)
    {
        this.gamma1Blocks = value;
    }

    internal BlockBufferWriter GetBlockWriter()
    {
        return this.blockWriter;
    }

    private void SetBlockWriter(BlockBufferWriter value)
    {
        this.blockWriter = value;
    }

    internal static byte[] HashConcat(byte[] first, byte[] second)
    {
        // Hashes first and then second with a SizedDigest(256) and reads out 64 bytes. Swapping
        // the two arguments gives a different result.
        byte[] array = new byte[64];
        SizedDigest digest = new SizedDigest(256);
        digest.WriteBytes(first, 0, first.Length);
        digest.WriteBytes(second, 0, second.Length);
        digest.ReadBlock(array, 0, 64);
        return array;
    }

    internal void DeriveKeys(out byte[] rho, out byte[] key, out byte[] tr, out byte[] s1Bytes, out byte[] s2Bytes, out byte[] t0Bytes, out byte[] t1Bytes, out byte[] seed)
    {
        // Draws a fresh 32-byte seed and returns it too, so the same keys can be rebuilt later by
        // passing it to DeriveSubkeys.
        seed = RandomSource3.CreateBytes(this.GetRandom(), 32);
        this.DeriveSubkeys(seed, out rho, out key, out tr, out s1Bytes, out s2Bytes, out t0Bytes, out t1Bytes);
    }

    internal void DeriveSubkeys(byte[] seed, out byte[] rho, out byte[] key, out byte[] tr, out byte[] s1Bytes, out byte[] s2Bytes, out byte[] t0Bytes, out byte[] t1Bytes)
    {
        // The 128-byte array first carries K and L as two extra input bytes after the seed. It
        // then receives the 128-byte hash output, which is split into rho (bytes 0-31), rhoPrime
        // (32-95) and key (96-127). Only the first 32 bytes of seed are hashed, so seed must be at
        // least that long.
        byte[] array = new byte[128];
        array[0] = (byte)this.GetK();
        array[1] = (byte)this.GetL();
        SizedDigest digest = new SizedDigest(256);
        digest.WriteBytes(seed, 0, 32);
        digest.WriteBytes(array, 0, 2);
        digest.ReadBlock(array, 0, 128);
        byte[] rhoPrime = new byte[64];
        tr = new byte[64];
        rho = new byte[32];
        key = new byte[32];
        // s1 holds L packed polynomials and s2 holds K. For mode 3 that is 5 * 128 = 640 and 6 *
        // 128 = 768 bytes.
        s1Bytes = new byte[this.GetL() * this.GetPolyEtaPackedBytes()];
        s2Bytes = new byte[this.GetK() * this.GetPolyEtaPackedBytes()];
        // t0 is packed at 416 bytes per polynomial, so mode 2 needs 4 * 416 = 1664 bytes.
        t0Bytes = new byte[this.GetK() * 416];
        BlockTransformer2 transformer = new BlockTransformer2(this);
        BlockArray s1 = new BlockArray(this, this.GetL());
        BlockArray s2 = new BlockArray(this, this.GetK());
        BlockArray t1 = new BlockArray(this, this.GetK());
        BlockArray s1Copy;
        BlockArray t0 = new BlockArray(this, this.GetK());
        global::System.Array.Copy(array, 0, rho, 0, 32);
        global::System.Array.Copy(array, 32, rhoPrime, 0, 64);
        global::System.Array.Copy(array, 96, key, 0, 32);
        transformer.ProcessBytes(rho);
        // s1 and s2 both draw from the same rhoPrime but with different starting nonces, 0 and L.
        s1.WriteBlocksSequential(rhoPrime, 0);
        s2.WriteBlocksSequential(rhoPrime, (ushort)this.GetL());
        // FlipBlocks runs only on the separate s1Copy, and s1 itself is what later goes to
        // PackSecretKey.
        s1Copy = new BlockArray(this, this.GetL());
        s1.ProbeBlocks(s1Copy);
        s1Copy.FlipBlocks();
        // From here to the packing of t1, the steps must match ComputeTag one for one. ComputeTag
        // rebuilds the packed t1 from the secret parts, so any difference makes the two outputs
        // disagree.
        transformer.ProcessBlocks(t1, s1Copy);
        t1.MarkBlocks();
        t1.ClearBlocks();
        t1.CopyFromBlocks(s2);
        t1.ResetBlocks();
        t1.OrBlocks(t0);
        t1Bytes = PolyPacker.PackPublicKey(t1, this);
        // tr hashes rho followed by the packed t1, using the same digest object as the seed
        // expansion, and is 64 bytes long.
        digest.WriteBytes(rho, 0, rho.Length);
        digest.WriteBytes(t1Bytes, 0, t1Bytes.Length);
        digest.ReadBlock(tr, 0, 64);
        PolyPacker.PackSecretKey(t0Bytes, s1Bytes, s2Bytes, t0, s1, s2, this);
    }

    internal byte[] ComputeTag(byte[] rho, byte[] s1Bytes, byte[] s2Bytes, byte[] t0Bytes)
    {
        // Recomputes the packed public t1 from rho and the packed secret parts, with the same
        // steps as DeriveSubkeys. This lets a stored secret key yield its matching t1Bytes.
        BlockTransformer2 transformer = new BlockTransformer2(this);
        BlockArray s1 = new BlockArray(this, this.GetL());
        BlockArray s2 = new BlockArray(this, this.GetK());
        BlockArray t1 = new BlockArray(this, this.GetK());
        BlockArray t0 = new BlockArray(this, this.GetK());
        PolyPacker.UnpackSecretKey(t0, s1, s2, t0Bytes, s1Bytes, s2Bytes, this);
        transformer.ProcessBytes(rho);
        BlockArray s1Copy = new BlockArray(this, this.GetL());
        s1.ProbeBlocks(s1Copy);
        s1Copy.FlipBlocks();
        transformer.ProcessBlocks(t1, s1Copy);
        t1.MarkBlocks();
        t1.ClearBlocks();
        t1.CopyFromBlocks(s2);
        t1.ResetBlocks();
        t1.OrBlocks(t0);
        return PolyPacker.PackPublicKey(t1, this);
    }

    internal void Absorb(SizedDigest digest, byte[] tr)
    {
        // tr must hold at least 64 bytes, and only the first 64 are hashed.
        digest.WriteBytes(tr, 0, 64);
    }

    internal static SizedDigest NewHash()
    {
        return new SizedDigest(256);
    }

    internal void ProcessChunk(SizedDigest digest, byte[] signature, int length, byte[] rho, byte[] key, byte[] t0Bytes, byte[] s1Bytes, byte[] s2Bytes)
    {
        // The 32 bytes are filled from the random source only when one is set. SignMessageWith
        // instead lets the caller supply them, which makes the signature repeatable for a fixed
        // input.
        byte[] array = new byte[32];
        RandomSource3 random = this.GetRandom();
        bool flag = random != null;
        if (flag)
        {
            random.NextBytes(array);
        }
        this.ProcessChunkWith(digest, signature, length, rho, key, t0Bytes, s1Bytes, s2Bytes, array);
    }

    internal void ProcessChunkWith(SizedDigest digest, byte[] signature, int length, byte[] rho, byte[] key, byte[] t0Bytes, byte[] s1Bytes, byte[] s2Bytes, byte[] randomBytes)
    {
        byte[] mu = new byte[64];
        // mu is the first 64 bytes read from the digest that PrepareState filled with tr and the
        // message. The same digest then takes in key, the random bytes and mu to yield the 64-byte
        // rhoPrime.
        digest.ReadBlock(mu, 0, 64);
        byte[] rhoPrime = new byte[64];
        BlockTransformer2 transformer = new BlockTransformer2(this);
        BlockArray s1 = new BlockArray(this, this.GetL());
        BlockArray y = new BlockArray(this, this.GetL());
        BlockArray z = new BlockArray(this, this.GetL());
        BlockArray t0 = new BlockArray(this, this.GetK());
        BlockArray s2 = new BlockArray(this, this.GetK());
        BlockArray w1 = new BlockArray(this, this.GetK());
        BlockArray w0 = new BlockArray(this, this.GetK());
        BlockArray h = new BlockArray(this, this.GetK());
        ChallengeSampler challenge = new ChallengeSampler(this);
        PolyPacker.UnpackSecretKey(t0, s1, s2, t0Bytes, s1Bytes, s2Bytes, this);
        digest.WriteBytes(key, 0, 32);
        digest.WriteBytes(randomBytes, 0, 32);
        digest.WriteBytes(mu, 0, 64);
        digest.ReadBlock(rhoPrime, 0, 64);
        transformer.ProcessBytes(rho);
        // The secret vectors are flipped once before the loop, because every attempt reuses them.
        s1.FlipBlocks();
        s2.FlipBlocks();
        t0.FlipBlocks();
        // Each attempt samples y with a new nonce. num2 is incremented before the test, so values
        // 1 to 1000 enter the loop and 1001 ends it, which allows at most 1000 attempts.
        ushort num = 0;
        int num2 = 0;
        while ((num2 += 1) <= 1000)
        {
            y.WriteBlocksStrided(rhoPrime, num);
            num += 1;
            y.ProbeBlocks(z);
            z.FlipBlocks();
            transformer.ProcessBlocks(w1, z);
            w1.MarkBlocks();
            w1.ClearBlocks();
            w1.ResetBlocks();
            w1.AndWithBlocks(w0);
            // The packed w1 is written to the start of signature as scratch space. K *
            // PolyW1PackedBytes of it are hashed after mu, and the first CTildeBytes of the hash
            // then overwrite it. That hash seeds the challenge, and VerifyChunk compares it
            // against the signature's first CTildeBytes.
            w1.WriteBlocks(this, signature, 0);
            digest.WriteBytes(mu, 0, 64);
            digest.WriteBytes(signature, 0, this.GetK() * this.GetPolyW1PackedBytes());
            digest.ReadBlock(signature, 0, this.GetCTildeBytes());
            challenge.Load(signature, 0, this.GetCTildeBytes());
            challenge.Expand();
            z.ProbeBlockPair(challenge, s1);
            z.ClearBlocks();
            z.CopyFromBlocks(y);
            z.MarkBlocks();
            // An attempt is rejected in four ways. z fails when AnyBlockHas reports the gamma1 -
            // beta limit (mode 2: 131072 - 78 = 130994). w0 fails on the gamma2 - beta limit
            // (95232 - 78 = 95154), and h fails on the gamma2 limit. The hint count from SumBlocks
            // must also not exceed omega. Any failure moves on to the next nonce.
            bool flag = z.AnyBlockHas(this.GetGamma1() - this.GetBeta());
            if (!flag)
            {
                h.ProbeBlockPair(challenge, s2);
                h.ClearBlocks();
                w0.XorBlocks(h);
                w0.MarkBlocks();
                bool flag2 = w0.AnyBlockHas(this.GetGamma2() - this.GetBeta());
                if (!flag2)
                {
                    h.ProbeBlockPair(challenge, t0);
                    h.ClearBlocks();
                    h.MarkBlocks();
                    bool flag3 = h.AnyBlockHas(this.GetGamma2());
                    if (!flag3)
                    {
                        w0.CopyFromBlocks(h);
                        w0.ResetBlocks();
                        bool flag4 = h.SumBlocks(w0, w1) <= this.GetOmega();
                        if (flag4)
                        {
                            // Only an attempt that passes every test packs z and h into signature
                            // and returns.
                            PolyPacker.PackSignature(signature, z, h, this);
                            return;
                        }
                    }
                }
            }
        }
        // Reached only after all 1000 attempts are rejected. signature then holds scratch bytes
        // from the last attempt.
        throw new global::System.InvalidOperationException();
    }

    internal bool VerifyChunk(SizedDigest digest, byte[] signature, int length, byte[] rho, byte[] t1Bytes)
    {
        // A signature of any length other than SignatureBytes is rejected at once, for example
        // 2419 or 2421 bytes for mode 2.
        bool flag = length != this.GetSignatureBytes();
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            BlockArray h = new BlockArray(this, this.GetK());
            BlockArray z = new BlockArray(this, this.GetL());
            // Unpacking can itself reject a malformed encoding. z is then checked against the same
            // gamma1 - beta limit as in signing, before any hashing is done.
            bool flag2 = !PolyPacker.UnpackSignature(z, h, signature, this);
            if (flag2)
            {
                result = false;
            }
            else
            {
                bool flag3 = z.AnyBlockHas(this.GetGamma1() - this.GetBeta());
                if (flag3)
                {
                    result = false;
                }
                else
                {
                    // The buffer holds 64 bytes from the digest followed by the packed w1, or
                    // CTildeBytes if that is larger. For mode 2 that is max(64 + 4 * 192, 32) =
                    // 832 bytes. Its first 64 bytes are hashed where signing hashed mu.
                    byte[] array = new byte[global::System.Math.Max(64 + this.GetK() * this.GetPolyW1PackedBytes(), this.GetCTildeBytes())];
                    digest.ReadBytes(array, 0);
                    ChallengeSampler challenge = new ChallengeSampler(this);
                    BlockTransformer2 transformer = new BlockTransformer2(this);
                    BlockArray t1 = new BlockArray(this, this.GetK());
                    BlockArray w1 = new BlockArray(this, this.GetK());
                    PolyPacker.UnpackPublicKey(t1, t1Bytes, this);
                    challenge.Load(signature, 0, this.GetCTildeBytes());
                    transformer.ProcessBytes(rho);
                    z.FlipBlocks();
                    transformer.ProcessBlocks(w1, z);
                    challenge.Expand();
                    t1.UnmarkBlocks();
                    t1.FlipBlocks();
                    t1.ProbeBlockPair(challenge, t1);
                    w1.XorBlocks(t1);
                    w1.MarkBlocks();
                    w1.ClearBlocks();
                    w1.ResetBlocks();
                    w1.IntersectBlocks(w1, h);
                    w1.WriteBlocks(this, array, 64);
                    // The rebuilt w1 sits at offset 64, the same layout that signing hashed. The
                    // signature is accepted only if the first CTildeBytes of the new hash equal
                    // the first CTildeBytes of signature.
                    digest.WriteBytes(array, 0, 64 + this.GetK() * this.GetPolyW1PackedBytes());
                    digest.ReadBlock(array, 0, this.GetCTildeBytes());
                    result = ArrayCopier.AreEqual(this.GetCTildeBytes(), signature, 0, array, 0);
                }
            }
        }
        return result;
    }

    internal SizedDigest PrepareState(byte[] tr, byte[] message, int offset, int count)
    {
        // Starts a fresh digest with the 64-byte tr, then adds count message bytes starting at
        // offset. Signing and verifying both begin from this state, so tr and the message slice
        // must match on both sides.
        SizedDigest digest = CryptoParameterSet.NewHash();
        this.Absorb(digest, tr);
        digest.WriteBytes(message, offset, count);
        return digest;
    }

    internal void SignMessage(byte[] signature, int length, byte[] message, int offset, int count, byte[] rho, byte[] key, byte[] tr, byte[] t0Bytes, byte[] s1Bytes, byte[] s2Bytes)
    {
        SizedDigest digest = this.PrepareState(tr, message, offset, count);
        this.ProcessChunk(digest, signature, length, rho, key, t0Bytes, s1Bytes, s2Bytes);
    }

    internal void SignMessageWith(byte[] signature, int length, byte[] message, int offset, int count, byte[] rho, byte[] key, byte[] tr, byte[] t0Bytes, byte[] s1Bytes, byte[] s2Bytes, byte[] randomBytes)
    {
        // Works like SignMessage but takes the random bytes from the caller; the first 32 of them
        // are hashed.
        SizedDigest digest = this.PrepareState(tr, message, offset, count);
        this.ProcessChunkWith(digest, signature, length, rho, key, t0Bytes, s1Bytes, s2Bytes, randomBytes);
    }

    internal bool VerifyMessage(byte[] signature, int length, byte[] message, int offset, int count, byte[] rho, byte[] t1Bytes, byte[] tr)
    {
        SizedDigest digest = this.PrepareState(tr, message, offset, count);
        return this.VerifyChunk(digest, signature, length, rho, t1Bytes);
    }

    private RandomSource3 random;

    private int k;

    private int l;

    private int eta;

    private int tau;

    private int beta;

    private int gamma1;

    private int gamma2;

    private int omega;

    private int cTildeBytes;

    private int polyVecHPackedBytes;

    private int polyZPackedBytes;

    private int polyW1PackedBytes;

    private int polyEtaPackedBytes;

    private int publicKeyBytes;

    private int signatureBytes;

    private int gamma1Blocks;

    private BlockBufferWriter blockWriter;
}
