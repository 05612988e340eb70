/*
 * Reads a header and payload from a stream or a file, and writes the payload back out after
 * undoing masking and packing as the header's kind flags require. Read fills Header first. It then
 * fills ReservedData only when both format fields equal 2, and finally fills Data with a length
 * taken from GetTrailingId.
 */
using System;
using System.IO;

internal sealed class PayloadFile
{
    public ModuleHeader Header = null;
    public byte[] ReservedData = null;
    public byte[] Data = null;

    public PayloadFile(Stream input)
    {
        if (input == null) throw new ArgumentNullException("inStream", "Inputted stream cannot be null.");

        Header = new ModuleHeader();
        Read(input);
    }
    
    public PayloadFile(String file)
    {
        if (file == null) throw new ArgumentNullException("path", "Inputted file path cannot be null.");

        using (Stream input = System.IO.File.OpenRead(file))
        {
            Header = new ModuleHeader();
            Read(input);
        }
    }

    public void Save(Stream output)
    {
        if (output == null) throw new ArgumentNullException("outstream", "Outsteam cannot be null.");

        // Works on a copy, so Data keeps its stored form and repeated saves give the same output.
        byte[] buffer = new byte[Data.Length];
        Buffer.BlockCopy(Data, 0, buffer, 0, Data.Length);

        // When both flags are set, the mask is removed before unpacking; the reverse order would
        // unpack masked bytes.
        if ((Header.GetKind() & KindCode.Masked) == KindCode.Masked)
        {
            Unmask(buffer);
        }

        if ((Header.GetKind() & KindCode.Packed) == KindCode.Packed)
        {
            buffer = Unpack(buffer);
        }

        output.Write(buffer, 0, buffer.Length);
    }
    public void Save(String file)
    {
        if (file == null) throw new ArgumentNullException("file", "Output file path cannot be null.");

        using (Stream output = System.IO.File.Create(file))
        {
            Save(output);
        }
    }
    private void Read(Stream input)
    {
        BinaryReader reader = new BinaryReader(input);

        Header.Read(reader);

        if (Header.GetFormat().dhlc == 2 && Header.GetFormat().dhld == 2)
        {
            ReservedData = reader.ReadBytes((int)Header.GetReserved());
        }
        // ReadBytes returns fewer bytes than requested if the stream ends early.
        Data = reader.ReadBytes((int)Header.GetTrailingId());
    }

    private static void Unmask(byte[] buffer)
    {
        for (int i = 0; i < buffer.Length; i++)
        {
            // XOR with 80 undoes itself: 0x55 becomes 0x05 and back again.
            buffer[i] = (byte)(buffer[i] ^ 80);
        }
    }

    private static byte[] Unpack(byte[] input)
    {
        ResourcePacker bufferStream = new ResourcePacker(new SegmentedPayload(input));
        return bufferStream.Pack();
    }
}
