/*
 * Decodes by adding egvl() to bitCount and moving whole bytes into bitBuffer until bitCount is 8
 * or less. A new chunk is fetched from the ByteSource whenever the current buffer runs out, and
 * the bits at that position are masked with egvn().
 */
using System;
 
 
internal sealed partial class BitReader : DecoderBase
{
    public BitReader(ByteSource input, int initBits)
        : base(initBits, ExtraParams.Default)
    {
        bitCount = 8;
        if (input == null)
        {
            throw new ArgumentNullException("input");
        }
        source = input;
    }
      
    protected override int __neaffa94a572bd7fd6bb6ebc0(int bits)
    {
        int reduced = bits - 1;
 
        return reduced;
    }
    
    protected override DecodedValue __nefd11c6d3dd2bd93e82c6a8f()
    {
        // On a first call where egvl() gives 9, bitCount goes from 8 to 17, two bytes load, it
        // ends at 1, and the result is bitBuffer >> 7.
        bitCount = bitCount + egvl();
        var result = new DecodedValue();
        result.ehoh = true;
        while (bitCount > 8)
        {
            if (bufferPosition < bufferLength)
            {
                bitBuffer = (bitBuffer << 8) | buffer[bufferPosition++];
                bitCount -= 8;
                continue;
            }
 
            var chunk = source.__n53ebcc90206c3ad9f8fdc5d2();
            // A nonzero status stops loading with ehoh false, but ehoi is still filled from the
            // bits already held.
            if ((int)chunk.cbry != 0)
            {
                result.ehoh = false;
                result.ehoj = chunk.cbrz;
                break;
            }
 
            buffer = chunk.cbrw;
            bufferLength = chunk.cbrx;
            bufferPosition = 0;
        }
 
        result.ehoi = (bitBuffer >> (8 - bitCount)) & egvn();
        return result;
    }
}
