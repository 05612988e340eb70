/*
 * Sets syh to 0 and builds syg in one of two fixed layouts, packing integers with BitConverter in
 * the machine's byte order. WriteHeader fills 21 bytes from plain values. WriteHeaderFrom fills 25
 * bytes from options resolved out of a node, plus a flag byte.
 */
using System;
using System.Text;


sealed class HeaderPacket2 : RecordBase
{
    /// <summary>
    /// 创建
    /// </summary>
    internal HeaderPacket2()
    {
        this.syh = 0;
    }

    internal void WriteHeader(int seedType, int seed, int blockNum, int decryptedCount)
    {
        this.syg = new byte[21];
        Array.Copy(BitConverter.GetBytes(seedType), 0, this.syg, 0, 4);
        Array.Copy(BitConverter.GetBytes(0x0f), 0, this.syg, 4, 4);
        // Only the two low bytes of seed are copied, into offsets 8 and 9.
        Array.Copy(BitConverter.GetBytes(seed), 0, this.syg, 8, 2);
        Array.Copy(BitConverter.GetBytes(blockNum), 0, this.syg, 13, 4);
        Array.Copy(BitConverter.GetBytes(decryptedCount), 0, this.syg, 4, 4);
    }

    internal void WriteHeaderFrom(TreeNode options, int seed, int blockNum, int decryptedCount)
    {
        this.syg = new byte[25];
        BorderStyles option = options.ResolveKey(new BorderStyles(), 0x1f);
        Array.Copy(BitConverter.GetBytes(option.yyf), 0, this.syg, 0, 4);
        Array.Copy(BitConverter.GetBytes(decryptedCount), 0, this.syg, 4, 4);
        Array.Copy(BitConverter.GetBytes(option.yyj), 0, this.syg, 8, 2);
        // Byte 11 starts from yyo and gains bits 3 to 6 from yyk, yyl, the negation of yym, and
        // yyn. For example, with yyo 0, only yyk true and yym true, the byte is 0x08.
        byte keyBit = (option.yyo());
        if (option.yyk())
        {
            keyBit |= 1 << 3;
        }
        if (option.yyl())
        {
            keyBit |= 1 << 4;
        }
        if (!option.yym())
        {
            keyBit |= 1 << 5;
        }
        if (option.yyn())
        {
            keyBit |= 1 << 6;
        }
        this.syg[11] = keyBit;
        Array.Copy(BitConverter.GetBytes(1), 0, this.syg, 13, 4);
        Array.Copy(BitConverter.GetBytes(seed), 0, this.syg, 17, 4);
        Array.Copy(BitConverter.GetBytes(blockNum), 0, this.syg, 21, 4);
    }
}
