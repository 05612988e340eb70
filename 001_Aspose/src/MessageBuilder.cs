/*
 * Fills the payload of a tag-47 block in one of three layouts. The first is a 54-byte block
 * holding a salt, a verifier salt and a verifier hash. The second is a 6-byte block with two
 * 16-bit values derived from a string. The third is a variable record with a UTF-16 name and two
 * length-prefixed byte arrays from CustomOptions. Each method sets the size before allocating Data
 * to match it.
 */
using System;
using System.Text;

internal sealed class MessageBuilder : TaggedBlock
{
    public MessageBuilder()
    {
        SetTag(47);
    }

    internal void WriteKeyBlocks(WorkbookEncryption c)
    {
        SetSize(54);
        Data = new byte[54];
        Data[0] = 1;
        Data[2] = 1;
        Data[4] = 1;
        // Three 16-byte copies at offsets 6, 22 and 38 end exactly at byte 54.
        Array.Copy(c.GetSalt(), 0, Data, 6, 16);
        Array.Copy(c.verifierSalt, 0, Data, 22, 16);
        Array.Copy(c.verifierHash, 0, Data, 38, 16);
    }

    internal void WriteHashes(string c)
    {
        SetSize(6);
        Data = new byte[GetSize()];
        // Two bytes of each computed value go to offsets 2 and 4.
        Array.Copy(BitConverter.GetBytes(KeyCodec.ComputeCrc16(c)), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes(KeyCodec.ComputeChecksum(c)), 0, Data, 4, 2);
    }

    [BoolFlag(true)]
    internal void WriteRecord(CustomOptions c)
    {
        // With aoog "AB", 16-byte aook and 20-byte aoom, length is 36+4+2=42 and the size is
        // 18+32+20+42=112, which is where the final copy ends.
        SetSize((short)(18 + c.aook.Length * 2 + c.aoom.Length));
        int length = 36 + c.aoog.Length * 2 + 2;
        SetSize((short)(GetSize() + length));
        Data = new byte[GetSize()];
        Data[0] = 1;
        Data[2] = 2;
        Data[4] = 2;
        Data[6] = 12;
        int num = 10;
        Array.Copy(BitConverter.GetBytes(length - 4), 0, Data, num, 4);
        num += 4;
        Data[num] = 12;
        num += 8;
        Array.Copy(BitConverter.GetBytes(26625), 0, Data, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(32772), 0, Data, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(c.aoof), 0, Data, num, 4);
        num += 4;
        Array.Copy(BitConverter.GetBytes(c.aoob), 0, Data, num, 4);
        num += 12;
        byte[] bytes = Encoding.Unicode.GetBytes(c.aoog);
        Array.Copy(bytes, 0, Data, num, bytes.Length);
        // The extra two bytes stay zero after the UTF-16 name.
        num += bytes.Length + 2;
        Array.Copy(BitConverter.GetBytes(c.aook.Length), 0, Data, num, 4);
        num += 4;
        Array.Copy(c.aook, 0, Data, num, c.aook.Length);
        num += c.aook.Length;
        // Copies aook.Length bytes from aool, so aool must be at least that long.
        Array.Copy(c.aool, 0, Data, num, c.aook.Length);
        num += c.aook.Length;
        Array.Copy(BitConverter.GetBytes(c.aoom.Length), 0, Data, num, 4);
        num += 4;
        Array.Copy(c.aoom, 0, Data, num, c.aoom.Length);
    }
}
