/*
 * Generates blocks with a block cipher by running a big-endian counter, seeded from the key bytes,
 * through a chain that also folds in an IV read from the supplied source. Process writes into the
 * caller's array in place, one block-size step per full block plus a partial tail, and counts each
 * call in blockNum. Once that count passes a limit it returns -1 until Reset rereads the IV and
 * restarts the count. Every encrypting call reads a fresh IV; decrypting calls keep the IV left by
 * the previous call.
 */
using System;

sealed class CounterModeCipher2
{
    private readonly BlockCipher2 engine;
    private readonly IBlobReader ivSource;

    private readonly byte[] counter;
    private readonly byte[] keyBlock;
    private readonly byte[] block;

    private byte[] iv;

    private long blockNum = 1;

    /// <summary>
    /// 做一个 cipher 密钥的简单包装。
    /// </summary>
    /// <param name="engine">将以分组大小为单位实现 IBlockCipher 的基础加密器。</param>
    /// <param name="key">密钥信息。</param>
    /// <param name="parameters">IV 信息。</param>
    internal CounterModeCipher2(BlockCipher2 engine, byte[] key, IBlobReader parameters)
    {
        this.engine = engine;
        this.ivSource = parameters;

        this.counter = new byte[engine.Count()];
        // Only the first block-size bytes of key are copied, so key must be at least that long.
        Array.Copy (key, 0, this.counter, 0, this.counter.Length);

        this.keyBlock = new byte[engine.Count()];
        this.block = new byte[engine.Count()];
    }

    internal int Process(byte[] bytIn, int inOff, int length, bool isEncrypt)
    {
        if (this.block.Length == 8)
        {
            // With 8-byte blocks, 32768 calls are allowed before -1 is returned, and one call may
            // cover at most 512 bytes.
            if (this.blockNum > (2 << 14))
            {
                return -1;
            }
            if (length > 512)
            {
                throw new ArgumentException(StringTable.xjd(-301844979) + (512 * 8), StringTable.xjd(-301844494));
            }
        }
        else
        {
            if (this.blockNum > (2 << 22))
            {
                return -1;
            }
            if (length > (2 << 14))
            {
                throw new ArgumentException(StringTable.xjd(-301844979) + (512 * 8 * 64), StringTable.xjd(-301844497));
            }
        }

        if (isEncrypt || iv == null)
        {
            this.iv = this.ivSource.Read();
            if (iv.Length != engine.Count())
            {
                throw new InvalidOperationException(StringTable.xjd(-301844508));
            }
        }

        // Example with 16-byte blocks and length 40: count is 2 and left is 8, the counter
        // advances three times, and 320 is returned.
        int count = length / this.block.Length;

        for (int i = 0; i < count; i++)
        {
            this.engine.ProcessBlock(counter, 0, keyBlock, 0);
            Mix(this.block, keyBlock, iv);
            // Mix overwrites iv here, so each block's chaining value depends on the block before
            // it.
            Mix(iv, block, keyBlock);
            Array.Copy(block, 0, bytIn, inOff + (i * block.Length), block.Length);
            Increment(counter); // 把密钥加 1，下次加密开始
        }

        int left = length - count * block.Length;
        if (left > 0)
        {
            this.engine.ProcessBlock(counter, 0, keyBlock, 0);
            Mix(this.block, keyBlock, iv);
            Mix(iv, block, keyBlock);
            Array.Copy(block, 0, bytIn, inOff + (count * block.Length), left);
            Increment(counter);
        }

        this.blockNum++;
        return (length * 8);
    }

    internal void Reset()
    {
        this.iv = this.ivSource.Read();
        if (iv.Length != engine.Count())
        {
            throw new InvalidOperationException(StringTable.xjd(-301844508));
        }
        this.blockNum = 1;
    }

    internal IBlobReader GetRandomSource()
    {
        return this.ivSource;
    }

    private void Mix(byte[] x, byte[] y, byte[] z)
    {
        for (int i = 0; i != x.Length; i++)
        {
            x[i] = (byte)(y[i] ^ z[i]);
        }
        this.engine.ProcessBlock(x, 0, x, 0);
    }

    private void Increment(byte[] value)
    {
        // Big-endian increment with carry: {0x00, 0xFF} becomes {0x01, 0x00}, and all 0xFF bytes
        // wrap to zeros.
        for (int i = value.Length - 1; i >= 0; --i)
        {
            if ((++value[i]) != 0)
            {
                break;
            }
        }
    }
}
