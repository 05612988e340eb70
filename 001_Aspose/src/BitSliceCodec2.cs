/*
 * Holds a set of bit planes as byte arrays and decodes a block from them. LoadBytes puts input
 * bits into the second half of each row of the last plane. DecodeBlock then walks the rows from
 * last to first: ReadNextWord builds 16-bit words across the planes, each word becomes one bit,
 * and the results pass through the CipherParams transforms and round keys. The shared cursor
 * bitPosition ties the reads together, and DecodeBlock resets it to 0 when it finishes.
 */
using System;

internal sealed class BitSliceCodec2
{
    internal byte[][] slices;
    internal int bitPosition;
    private int sliceCount;
    private readonly CipherParams cipherParams;

    internal BitSliceCodec2(CipherParams parameters)
    {
        cipherParams = parameters;
        // One plane per ajzv, each 2 * ajzq bytes long; ReadNextWord indexes planes 0 to 15, so at
        // least 16 planes are needed.
        slices = new byte[parameters.ajzv][];
        for (int s = 0; s < parameters.ajzv; s++)
        {
            slices[s] = new byte[2 * parameters.ajzq];
        }
        bitPosition = 0;
        sliceCount = parameters.ajzv;
    }

    internal void LoadBytes(byte[] data)
    {
        int row, col, width, source;
        // Only the last plane is filled. Row r spans bits 2*ajzn*r to 2*ajzn*r + 2*ajzn - 1, and
        // input goes to its second half; for example, with ajzn = 8, row 1 gets bits 24 to 31.
        int last = cipherParams.ajzv - 1;
        source = 0;
        width = cipherParams.ajzn;
        for (row = 0; row < cipherParams.ajzl; row++)
        {
            for (col = 0; col < width; col++)
            {
                BitHelper.WriteBitToBytes(slices[last], width + width * 2 * row + col, BitHelper.ReadBitFromBytes(data, source++));
            }
        }
    }

    internal void DecodeBlock(byte[] bc)
    {
        RoundKey formataInfo;
        int i; uint[] dataValuesVng,  ecoValues,  formatEcoValuesVng, ecoCodeValuesNedVng;
        uint[] ecoCodeValuesInVng = new uint[CipherParams.ajyy];

        ecoCodeValuesNedVng = new uint[CipherParams.ajyy];

        ecoValues = new uint[CipherParams.ajyy];

        formatEcoValuesVng = new uint[CipherParams.ajyy];

        dataValuesVng = new uint[CipherParams.ajyy];
        
        dataValuesVng[cipherParams.ajzp - 1] = 0;

        // This reads from the current bitPosition, which is 0 after construction or after a
        // previous DecodeBlock, so it covers the first half of row 0.
        ReadWords(dataValuesVng, cipherParams.ajzn);

        formataInfo = cipherParams.akad.agmv(this.cipherParams, 0);

        cipherParams.akaf(formatEcoValuesVng, dataValuesVng, formataInfo.aqnh(), formataInfo.azgu());
        
        if (bc != null)
            ByteConverter2.bujl(formatEcoValuesVng, 0, cipherParams.ajzp, bc, 0 );

        // Rows are processed from ajzl down to 1. Each pass sets bitPosition to row i-1 before
        // reading and before handing this codec to akae.
        for (i = cipherParams.ajzl; i > 0; i--)
        {
            formataInfo = cipherParams.akad.agmu(cipherParams, i);

            cipherParams.akaf(ecoCodeValuesInVng, formatEcoValuesVng, formataInfo.aqnh(), formataInfo.azgu());

            BinaryArrayEncoder.avrz(this.cipherParams.ajzp, ecoCodeValuesInVng, ecoValues);

            formataInfo = cipherParams.akad.agmt(cipherParams, i - 1);

            cipherParams.akaf(ecoCodeValuesNedVng, ecoValues, formataInfo.aqnh(), formataInfo.azgu());
            
            if (i == 1)
            {
                // The last pass reuses the words read from row 0 at the start instead of reading
                // them again.
                Array.Copy(dataValuesVng, 0, ecoValues, 0, dataValuesVng.Length);
            }
            else
            {
                // This points at the first half of row i-1, for example 32 when ajzn = 8 and i =
                // 3.
                bitPosition = cipherParams.ajzn * 2 * (i - 1);
                ReadWords(ecoValues, cipherParams.ajzn);
            }
            bitPosition = cipherParams.ajzn * 2 * (i - 1) + cipherParams.ajzn;
            cipherParams.akae(ecoValues, ecoCodeValuesNedVng, this);
        }

        bitPosition = 0;
    }

    private void ReadWords(uint[] matrixs, int dat)
    {
        for (int i = 0; i < dat; i++)
        {
            BitHelper.WriteBit(matrixs, i, BitHelper.ParityOf16(ReadNextWord()));
        }
    }

    /// <summary>
    /// Takes the bit at bitPosition from each of the planes 0 to 15. Planes 0 to 7 fill bits 7 to 0
    /// and planes 8 to 15 fill bits 15 to 8, and the cursor moves forward by one bit.
    /// </summary>
    internal uint ReadNextWord()
    {
        int mixCode = 0;

        int bytes  = bitPosition >> 3;
        // Bits are taken from the most significant end of each byte. For example, bitPosition 10
        // gives byte 1, shift 5 and mask 0x20.
        int lengths = ( bitPosition & 7 ) ^ 7;

        int bind = 1 << lengths;

        int bl =
            mixCode |
             (slices[0][bytes] & bind) << 7 |
            (slices[1][bytes] & bind) << 6 |
            (slices[2][bytes] & bind) << 5 |
            (slices[3][bytes] & bind) << 4 |
            (slices[4][bytes] & bind) << 3 |
            (slices[5][bytes] & bind) << 2 |
            (slices[6][bytes] & bind) << 1 |
            (slices[7][bytes] & bind) |
            (slices[8][bytes] & bind) << 15 |
            (slices[9][bytes] & bind) << 14 |
            (slices[10][bytes] & bind) << 13 |
            (slices[11][bytes] & bind) << 12 |
            (slices[12][bytes] & bind) << 11 |
            (slices[13][bytes] & bind) << 10 |
            (slices[14][bytes] & bind) << 9 |
            (slices[15][bytes] & bind) << 8;

        bitPosition += 1;

        // Shifting back by lengths moves each masked bit down to its final position in the 16-bit
        // word.
        return (uint)((uint)bl >> lengths);
    }
}
