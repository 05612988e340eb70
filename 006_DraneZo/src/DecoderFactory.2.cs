/*
 * Builds 16 by 16 Decoder objects. A mode number picks one of six shared static byte tables, the
 * decoder gets its own copy of that table, and an optional colour is attached.
 */
using System;

internal sealed class DecoderFactory
{
    public static readonly byte[]? DataTable1;
    public static readonly byte[]? DataTable2;
    public static readonly byte[]? DataTable3;
    public static readonly byte[]? DataTable4;
    public static readonly byte[]? DataTable5;
    public static readonly byte[]? DataTable6;

    public static Decoder CreateDecoder(int modeType) => 
        CreateDecoderCore(modeType, (Color2) null);
    
    public static Decoder CreateDecoder(
      int modeType,
      Color2 color)
    {
        return CreateDecoderCore(modeType, color);
    }

    private static Decoder CreateDecoderCore(
      int modeType,
      Color2 color)
    {
        byte[] numArray = (byte[]) null;
        // Mode 1 or below maps to the first table and 6 or above maps to the sixth, so every int
        // selects some table; modes 2 to 5 map one to one.
        if (modeType <= 1)
            numArray = DataTable1;
        else if (modeType == 2)
            numArray = DataTable2;
        else if (modeType == 3)
            numArray = DataTable3;
        else if (modeType == 4)
            numArray = DataTable4;
        else if (modeType == 5)
            numArray = DataTable5;
        else if (modeType >= 6)
            numArray = DataTable6;
        // Because of the copy, later changes to the decoder's data cannot alter the shared static
        // table.
        byte[] array = new byte[numArray.Length];
        Array.Copy((Array) numArray, 0, (Array) array, 0, numArray.Length);
        Decoder decoder = new Decoder(modeType);
        decoder.SetWidth(16);
        decoder.SetHeight(16);
        decoder.SetData(array);
        decoder.SetColor(color);
        return decoder;
    }
}
