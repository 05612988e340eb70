/*
 * Serialises a parameter set into one byte buffer made of three tables. Ordinary parameters are
 * written as integers. The six keys in excludedDctTables are skipped in that loop and written
 * afterwards by dedicated steps: the AdobeTransform header, the IccProfile opcode bytes, a null
 * HuffmanValues entry, and the HuffmanTable and ColorTransform entries when they are present.
 * writeSoflTablesFromat then packs the stream writer's bytes together with the encoder's value and
 * literal bytes behind a ten-byte header.
 */
using System.Collections.Generic;
using System;

internal sealed class PayloadBuilder
{
    /// <summary>
    /// Built once for the type. Keys in this list bypass the generic integer loop, so each of them
    /// is written only by its dedicated step further down.
    /// </summary>
    private static List<int> excludedDctTables = maketables();
    private static List<int> maketables()
    {
        List<int> _excludedDctTables = new List<int>();
        _excludedDctTables.Add(PdfConsts.QTable);
        _excludedDctTables.Add(PdfConsts.IccProfile);
        _excludedDctTables.Add(PdfConsts.HuffmanTable);
        _excludedDctTables.Add(PdfConsts.HuffmanValues);
        _excludedDctTables.Add(PdfConsts.ColorTransform);
        _excludedDctTables.Add(PdfConsts.AdobeTransform);
        return _excludedDctTables;
    }
    public byte[] ToBytes(CharsetCodes parameters)
    {
        ParameterStreamWriter streamWriter = new ParameterStreamWriter();
        foreach (KeyValuePair<int, ElementBase6> entry in parameters.getParamValueMap())
        {
            KeyValuePair<int, ElementBase6> param = entry;
            int key = param.Key;
            if (excludedDctTables.Contains(key))
            {
                continue;
            }
            streamWriter.writeInteger(key, param.Value.getData());
        }
        HeaderRecord3 header = (HeaderRecord3)parameters.getParameter(PdfConsts.AdobeTransform);
        streamWriter.getHeaderWriter().write(header);
        BinaryStreamEncoder iccStreamWriter = new BinaryStreamEncoder();
        // The same encoder supplies the second and third tables at the end, so WriteFeatures must
        // run before GetValueBytes and GetLiteralBytes are read.
        iccStreamWriter.WriteFeatures(parameters);
        streamWriter.writeBytes(PdfConsts.IccProfile, iccStreamWriter.GetOpcodeBytes());
        streamWriter.writeInteger(PdfConsts.HuffmanValues, null);
        StreamParameters huffmanTable = (StreamParameters)parameters.getParameter(PdfConsts.HuffmanTable);
        if (huffmanTable != null)
        {
            LZWDecodeParametersWriter lzwWriter = new LZWDecodeParametersWriter();
            lzwWriter.writeParameters(huffmanTable);
            streamWriter.writeBytes(PdfConsts.HuffmanTable, lzwWriter.getBytes());
        }
        ElementRef colorTransform = (ElementRef)parameters.getParameter(PdfConsts.ColorTransform);
        if (colorTransform != null)
        {
            streamWriter.writeInteger(PdfConsts.ColorTransform, new ImageEncoder2().EncodeImage(parameters));
        }
        byte[] data = streamWriter.getBytes();
        byte[] values = iccStreamWriter.GetValueBytes();
        byte[] literals = iccStreamWriter.GetLiteralBytes();
        return writeSoflTablesFromat(data, values, literals);
    }
    private static void writeThreeBytes(byte[] buffer, int value, int offset)
    {
        // Stores the low 24 bits in big-endian order and drops any higher bits. For example,
        // 0x012345 gives the bytes 01, 23, 45.
        buffer[offset] = (byte)(value >> 16);
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)value;
    }
    private static byte[] writeSoflTablesFromat(byte[] hf, byte[] hc, byte[] hv)
    {
        // The length field is the largest raw table length plus the format padding, not the size
        // of the packed result.
        int totalLength = System.Math.Max(hf.Length, System.Math.Max(hc.Length, hv.Length)) + TableFormat.getPadding();
        byte[] hft = TableFormat.soflTableFormat(hf);
        byte[] hct = TableFormat.soflTableFormat(hc);
        byte[] hvt = TableFormat.soflTableFormat(hv);
        // Header layout: byte 0 holds 3, bytes 1-3 hold the length field, and bytes 4-6 and 7-9
        // hold the offsets of the second and third tables. The first table starts at offset 10.
        // For example, formatted lengths of 20 and 30 give offsets 30 and 60.
        int length = 10 + hft.Length + hct.Length + hvt.Length;
        byte[] result = new byte[length];
        result[0] = 3;
        writeThreeBytes(result, totalLength, 1);
        int hctStart = 10 + hft.Length;
        int hvtStart = hctStart + hct.Length;
        writeThreeBytes(result, hctStart, 4);
        writeThreeBytes(result, hvtStart, 7);
        System.Array.Copy(hft, 0, result, 10, hft.Length);
        System.Array.Copy(hct, 0, result, hctStart, hct.Length);
        System.Array.Copy(hvt, 0, result, hvtStart, hvt.Length);
        return result;
    }
}
