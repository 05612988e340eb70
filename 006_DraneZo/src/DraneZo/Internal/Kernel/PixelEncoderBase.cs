/*
 * Holds nested writers that turn runs of packed ARGB integers (alpha in the top byte, then red,
 * green, blue) into bytes in the buffer egpj, each with its own layout. The layouts include raw
 * channel bytes, two-byte channel slots, table indices packed at 1, 4, 8 or 16 bits,
 * table-transformed color, and several delta forms that store the change from the previous pixel.
 * Every EncodeRows copies the write position egpk and any running state into locals, loops over
 * count pixels starting at offset, then stores them back. Consecutive calls therefore continue
 * where the last one stopped, so the delta and bit-packing writers need their pixels in order.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Linq;

namespace DraneZo.Internal.Kernel
{
    abstract partial class PixelEncoderBase : PixelEncoderRoot
    {

        private sealed partial class ArgbDeltaPacker : PixelEncoderBase.DeltaEncoderBase
        {
            /// <summary>
            /// pixelStride sets how far the position advances per pixel; only the first four bytes
            /// of each step are written, so any extra bytes keep their earlier contents.
            /// </summary>
            public ArgbDeltaPacker(ImageSource source, int width, int height, int samplesPerPixel, int pixelStride) : base(source, width, height, samplesPerPixel)
            {
                dbfp = pixelStride;
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                byte[] buffer = egpj;
                int position = egpk;
                // The previous channel values are carried between calls in dbgn, dbgo, dbgp and
                // dbgq, so a call's first pixel is differenced against the prior call's last
                // pixel.
                byte prevRed = dbgn;
                byte prevGreen = dbgo;
                byte prevBlue = dbgp;
                byte prevAlpha = dbgq;
                
                for (int index = 0; index < count; index++)
                {
                        int pixel = pixels[offset++];
                        byte alpha = (byte)(pixel >> 24), red = (byte)(pixel >> 0x10 & 0xff), green = (byte)(pixel >> 8 & 0xff), blue = (byte)(pixel & 0xff);
                        // Differences wrap modulo 256 through the byte cast: red 10 after 250
                        // stores (byte)(-240) = 16, and 250 + 16 modulo 256 gives back 10.
                        buffer[position] = (byte)(red - prevRed);
                        buffer[position + 1] = (byte)(green - prevGreen);
                        buffer[position + 2] = (byte)(blue - prevBlue);
                        buffer[position + 3] = (byte)(alpha - prevAlpha);
                        position += dbfp;
                        prevAlpha = alpha;
                        prevRed = red;
                        prevGreen = green;
                        prevBlue = blue;
                }
                egpk = position;
                
                dbgn = prevRed;
                dbgo = prevGreen;
                dbgp = prevBlue;
                dbgq = prevAlpha;
                dbgr(count);
            }
        }
        private sealed partial class TableShortEncoder : ImageDecoderBase
        {
            
            /// <summary>
            /// Requires a DeltaTable and wraps it in a LookupTable that maps each ARGB pixel to an
            /// integer; a null table throws ArgumentNullException before any field is set.
            /// </summary>
            public TableShortEncoder(ImageSource source, int width, int height, int samplesPerPixel, DeltaTable table) : base(source, width, height, samplesPerPixel, 16)
            {
                if (table == null)
                {
                    throw new ArgumentNullException(StringTable.xmn(-75452106));
                }
                dbfq = table;
                
                dbfr = new LookupTable(table);
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position, previous;
                long remaining;
                int index;
                
                LookupTable lookup = dbfr;
                byte[] buffer = egpj;
                
                position = egpk;
                previous = dbfs;
                int value, delta;
                // bits comes from egpp applied to lookup.bxqs(), and shift = 16 - bits moves each
                // difference to the top of a 16-bit word. With bits 12 and shift 4, value 0x123
                // after 0x100 gives 0x23 << 4 = 0x230, stored as the bytes 0x02 then 0x30.
                int bits = egpp(lookup.bxqs());
                int shift = 16 - bits;
                remaining = egph;
                
                for (index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    value = lookup.bxqw(pixel);
                    // The mask keeps only the low 16 bits, so a negative difference wraps as two's
                    // complement within the word.
                    delta = (value - previous << shift) & 0xffff;
                    buffer[position++] = (byte)(delta >> 8 & 0xff);
                    buffer[position++] = (byte)(delta & 0xff);
                    remaining--;
                    // remaining counts down from egph within this call. Whenever it reaches a
                    // multiple of egpe, the predecessor resets to 0, so the next pixel is stored
                    // as its own value rather than a difference.
                    if (remaining % egpe == 0)
                    {
                        previous = 0;
                    }else{
                        
                        previous = value;
                    }
                }
                egpk = position;
                dbfs = previous;
            }
        }
        private sealed partial class BitPacker : ImageDecoderBase
        {
            /// <summary>
            /// Writes one bit per sample, chosen from the lookup result; a null table throws
            /// ArgumentNullException.
            /// </summary>
            public BitPacker(ImageSource source, int width, int height, int samplesPerPixel, DeltaTable table) : base(source, width, height, samplesPerPixel, 1)
            {

                if (table == null)
                {
                    throw new ArgumentNullException(StringTable.xmn(-75452115));
                    
                }
                dbft = table;
                dbfu = new LookupTable(table);
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int bit, position;
                byte current;
                int index, run;
                byte[] buffer;
                
                LookupTable lookup = dbfu;
                buffer = egpj;
                position = egpk;
                // egpl holds the next bit to fill in the current byte, counting down from 7, the
                // most significant bit, to 0.
                bit = egpl;
                while (count > 0)
                {
                    // A run fills at most the rest of the current byte. With bit 7 and count 3,
                    // bits 7, 6 and 5 are written, bit ends at 4, and the next call continues the
                    // same byte. With bit 2 and count 10, the first run covers bits 2, 1 and 0 and
                    // then moves to the next byte.
                    run = Math.Min(bit + 1, count);
                    // The existing byte is read first so that bits outside this run keep their
                    // values.
                    current = buffer[position];
                    for (index = 0; index < run; index++)
                    {
                        int value = lookup.bxqw(pixels[offset++]);
                        int mask = 1 << bit;
                        // Only a lookup result of exactly 1 sets the bit; every other value,
                        // including 2 or more, clears it.
                        if (value == 1)
                        {
                            current = (byte)(current | mask);
                        }else{

                            current = (byte)(current & (~mask & 0xff));
                        }
                        bit--;
                    }
                    buffer[position] = current;
                    count -= run;
                    // position advances only when a byte is complete, so a partial byte at the end
                    // of a call stays in place, with egpl marking where to resume.
                    if (bit < 0)
                    {
                        bit = 7;
                        position++;
                    }
                }


                egpk = position;
                egpl = bit;
                
            }
        }
        private sealed partial class ArgbByteSwapWriter : ImageDecoderBase
        {
            /// <summary>
            /// Writes each pixel's bytes in red, green, blue, alpha order and advances by
            /// pixelStride, held in dbfv; any bytes past the fourth in each step are left
            /// untouched.
            /// </summary>
            public ArgbByteSwapWriter(ImageSource source, int width, int height, int samplesPerPixel, int pixelStride, int bitsPerSample) : base(source, width, height, samplesPerPixel, bitsPerSample)
            {
                
                dbfv = pixelStride;
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position; 

                byte[] buffer = egpj;
                position = egpk;

                for (int index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    // alpha needs no mask: the byte cast keeps only the low eight bits of the
                    // shifted value, even though the shift is arithmetic.
                    byte alpha = (byte)(pixel >> 24), red = (byte)(pixel >> 0x10 & 0xff), green = (byte)(pixel >> 8 & 0xff), blue = (byte)(pixel & 0xff);
                    buffer[position] = red;
                    buffer[position + 1] = green;
                    buffer[position + 2] = blue;
                    buffer[position + 3] = alpha;
                    position += dbfv;
                }
                egpk = position;
                
            }
        }
        private sealed partial class RgbOffsetWriter : ImageDecoderBase
        {
            /// <summary>
            /// Stores red, green and blue as differences from the previous pixel, six bytes per
            /// pixel, and writes no alpha. Each difference fills the first byte of a two-byte slot,
            /// and the second byte is zero.
            /// </summary>
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position;
                
                byte[] buffer = egpj;
                position = egpk;
                int delta; 

                int prevRed = dbfw;
                int prevGreen = dbfx;
                int prevBlue = dbfy;

                long remaining = egph;
                
                
                for (int index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    int red = pixel >> 0x10 & 0xff, green = pixel >> 8 & 0xff, blue = pixel & 0xff;
                    delta = red - prevRed;
                    // The int difference is cut to its low byte, so green 5 after 9 stores
                    // (byte)(-4) = 252.
                    buffer[position] = (byte)delta;
                    
                    buffer[position + 1] = 0;
                    delta = green - prevGreen;
                    buffer[position + 2] = (byte)delta;
                    buffer[position + 3] = 0;
                    delta = blue - prevBlue;
                    buffer[position + 4] = (byte)delta;
                    buffer[position + 5] = 0;
                    position += 6;
                    remaining--;
                    // When remaining, counted down from egph, reaches a multiple of egpe, all
                    // three predecessors reset to 0 and the next pixel is written as absolute
                    // values.
                    if (remaining % egpe == 0)
                    {
                        prevRed = 0;
                        prevGreen = 0;
                        prevBlue = 0;
                    }else{

                        prevRed = red;
                        prevGreen = green;
                        prevBlue = blue;
                    }

                }
                
                egpk = position;
                
                dbfw = prevRed;
                dbfx = prevGreen;
                dbfy = prevBlue;
            }
        }
        private sealed partial class ByteDeltaEncoder : ImageDecoderBase
        {
            
            /// <summary>
            /// Handles one eight-bit sample per pixel: each pixel is looked up in the table and
            /// stored as the byte difference from the previous lookup result.
            /// </summary>
            public ByteDeltaEncoder(ImageSource source, int width, int height, DeltaTable table) : base(source, width, height, 1, 8)
            {
                
                if (table == null)
                {
                    throw new ArgumentNullException(StringTable.xmn(-75452094));
                    
                }
                dbfz = table;
                dbgb = new LookupTable(table);
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position;
                byte previous;
                int index;
                byte value;

                LookupTable lookup = dbgb;
                byte[] buffer = egpj;
                position = egpk;
                previous = dbga;
                
                for (index = 0; index < count; index++)
                {
                    value = (byte)lookup.bxqw(pixels[offset++]);
                    // Differences wrap: value 3 after 200 stores (byte)(-197) = 59.
                    buffer[position++] = (byte)(value - previous);
                    previous = value;
                }
                egpk = position;
                
                // If this call covered exactly egph pixels, the carried predecessor resets to 0 so
                // the following call starts from zero; otherwise the last value carries over. With
                // egph 100, a call of 100 pixels resets it and a call of 40 keeps it.
                if (egph - count == 0L)
                {
                    
                    dbga = 0;
                    
                }else{
                    
                    dbga = previous;
                    
                }
                
            }
        }
        /// <summary>
        /// Writes three bytes per pixel, each color channel scaled by alpha; alpha itself is not
        /// stored.
        /// </summary>
        private sealed class PremultiplyWriter : ImageDecoderBase
        {
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position;
                byte[] buffer = egpj;
                
                position = egpk;
                for (int index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    
                    
                    // alpha becomes a fraction from 0 to 1, and the byte casts truncate the
                    // products. Red 200 at alpha 128 gives 200 × 0.50196 ≈ 100.39, stored as 100,
                    // while alpha 255 leaves the channels unchanged.
                    float alpha = ((pixel >> 24) & 0xff) / 255f;
                    byte red = (byte)((pixel >> 16 & 0xff) * alpha), green = (byte)((pixel >> 8 & 0xff) * alpha), blue = (byte)((pixel & 0xff) * alpha);
                    buffer[position++] = red;
                    buffer[position++] = green;
                    buffer[position++] = blue;
                }
                
                egpk = position;
                
            }
        }
        /// <summary>
        /// Stores three bytes per pixel, holding the wrapped red, green and blue differences from
        /// the previous pixel. Unlike the writers that check egph or egpe, it never resets the
        /// predecessor, so differences run on across calls; count is passed to dbgr after the state
        /// is saved.
        /// </summary>
        private sealed class RgbDeltaEncoder : PixelEncoderBase.DeltaEncoderBase
        {
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                
                byte[] buffer = egpj;
                int position = egpk;
                
                byte prevRed = dbgn;
                
                byte prevGreen = dbgo;
                
                byte prevBlue = dbgp;
                
                
                
                for (int index = 0; index < count; index++)
                {

                        int pixel = pixels[offset++];
                        byte red = (byte)(pixel >> 0x10 & 0xff), green = (byte)(pixel >> 8 & 0xff), blue = (byte)(pixel & 0xff);
                        buffer[position] = (byte)(red - prevRed);
                        buffer[position + 1] = (byte)(green - prevGreen);
                        buffer[position + 2] = (byte)(blue - prevBlue);
                        position += 3;
                        prevRed = red;
                        prevGreen = green;
                        prevBlue = blue;

                }
                
                egpk = position;
                
                dbgn = prevRed;
                dbgo = prevGreen;
                dbgp = prevBlue;
                dbgr(count);
                
            }
        }
        private sealed partial class ByteTableEncoder : ImageDecoderBase
        {
            /// <summary>
            /// Stores one byte per pixel, the index from the lookup; a null table is rejected with
            /// ArgumentNullException.
            /// </summary>
            public ByteTableEncoder(ImageSource source, int width, int height, int samplesPerPixel, DeltaTable table) : base(source, width, height, samplesPerPixel, 8)
            {
        

                if (table == null)
                {
                    throw new ArgumentNullException(StringTable.xmn(-75452073));
                }

                dbgc = table;
                dbgd = new LookupTable(table);
                
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position, index;
                LookupTable lookup = dbgd;
                byte[] buffer = egpj;
                position = egpk;
                byte value;
                
                
                for (index = 0; index < count; index++)
                {
                    // The byte cast keeps only the low eight bits, so an index of 300 would be
                    // stored as 44.
                    value = (byte)lookup.bxqw(pixels[offset++]);
                    buffer[position++] = value;
                }
                egpk = position;
                
            }
        }
        private sealed partial class NibblePacker : ImageDecoderBase
        {
            /// <summary>
            /// Packs two lookup results per byte, four bits each and high nibble first, and
            /// continues a partial byte across calls through egpl.
            /// </summary>
            public NibblePacker(ImageSource source, int width, int height, int samplesPerPixel, DeltaTable table) : base(source, width, height, samplesPerPixel, 4)
            {
                

                if (table == null)
                {
                    throw new ArgumentNullException(StringTable.xmn(-75452072));
                    
                }
                dbgl = table;
                dbgm = new LookupTable(table);
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int bit, position;
                byte current;
                int index, run, shift;
                
                LookupTable lookup = dbgm;
                byte[] buffer = egpj;
                position = egpk;
                bit = egpl;
                while (count > 0)
                {
                    // Because + binds before >>, this is (bit + 1) >> 2, so bit 7 allows two
                    // nibbles and bit 3 allows one. With bit 7 and count 1, the high nibble is
                    // written, bit drops to 3, and the next call fills the low nibble of the same
                    // byte.
                    run = Math.Min(bit + 1 >> 2, count);
                    // The existing byte is read back so that the nibble not being written is kept.
                    current = egpj[position];
                    for (index = 0; index < run; index++)
                    {
                        int value = lookup.bxqw(pixels[offset++]);
                        shift = bit - 3;
                        // The four target bits are cleared before the new value is ORed in, so
                        // earlier contents of that nibble do not mix with it.
                        current = (byte)(current & (~(15 << shift) & 0xff));
                        current = (byte)(current | value << shift);
                        bit -= 4;
                    }
                    buffer[position] = current;
                    count -= run;
                    // bit goes 7, then 3, then -1, so after the low nibble it resets to 7 and the
                    // position moves to the next byte.
                    if (bit < 0)
                    {
                        bit = 7;
                        position++;
                    }
                }
                
                egpk = position;
                egpl = bit;
                
            }
        }
        /// <summary>
        /// Transforms each pixel's red, green and blue through the integer table dbgh and writes
        /// three clamped bytes. The table is read as nine 256-entry blocks, so it needs at least
        /// 2304 entries.
        /// </summary>
        private sealed class LookupRgbConverter : PixelEncoderBase.TableEncoderBase
        {
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int[] table;
                
                int position, first, second, third;
                byte[] buffer;
                
                table = dbgh;
                
                buffer = egpj;
                
                position = egpk;
                
                
                for (int index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    int red = (byte)(pixel >> 0x10 & 0xff), green = (byte)(pixel >> 8 & 0xff), blue = (byte)(pixel & 0xff);

                    // Each output sums one entry per channel from three blocks and shifts the sum
                    // right 16 bits, so entries act as values scaled by 65536; entries summing to
                    // 3276800 give 50.
                    first = (((((table[red] + table[green + 256]) + table[blue + 512]) >> 16)));


                    // The second byte written draws on blocks 6 to 8 and the third on blocks 3 to
                    // 5, so the output order does not follow the block order.
                    second = (((((table[red + 1536] + table[green + 1792]) + table[blue + 2048]) >> 16)));


                    third = (((((table[red + 768] + table[green + 1024]) + table[blue + 1280]) >> 16)));


                    // The arithmetic shift keeps negative sums negative, so results below 0 or
                    // above 255 are clamped before the byte cast instead of wrapping.
                    if (first < 0)
                    {
                        first = 0;
                    }else if (first > 255)
                    {
                        first = 0xff;
                    }


                    if (second < 0)
                    {
                        second = 0;
                    }else if (second>255)
                    {
                        second = 0xff;
                    }


                    if (third < 0)
                    {
                        third = 0;
                    }else if (third>255)
                    {
                        third = 0xff;
                    }


                    buffer[position++] = (byte)first;
                    buffer[position++] = (byte)second;
                    buffer[position++] = (byte)third;
                }
                
                
                egpk = position;
                
                
            }
        }
        /// <summary>
        /// Writes red, green and blue into two-byte slots, six bytes per pixel, each channel in the
        /// first byte of its slot with a zero second byte; alpha is dropped.
        /// </summary>
        private sealed class RgbPaddedWriter : ImageDecoderBase
        {
            
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position;
                byte[] buffer = egpj;
                
                
                position = egpk;
                for (int index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    int red = pixel >> 0x10 & 0xff, green = pixel >> 8 & 0xff, blue = pixel & 0xff;
                    buffer[position] = (byte)red;
                    buffer[position + 1] = 0;
                    buffer[position + 2] = (byte)green;
                    buffer[position + 3] = 0;
                    buffer[position + 4] = (byte)blue;
                    buffer[position + 5] = 0;
                    position += 6;
                }
                
                egpk = position;
                
            }
        }
        private sealed partial class RgbTableDeltaEncoder : PixelEncoderBase.TableEncoderBase
        {
            /// <summary>
            /// Passes one sample per pixel to the base and sets egph to width, which the
            /// end-of-call check compares against count.
            /// </summary>
            public RgbTableDeltaEncoder(int width, int height, int bitsPerSample, ImageSource source) : base(width, height, 1, bitsPerSample, source)
            {
                
                egph = width;
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int[] table;
                
                int position, first, second, third;
                byte[] buffer;
                
                table = dbgh;
                
                buffer = egpj;
                
                position = egpk;
                
                
                byte prevFirst = dbgs;
                
                byte prevSecond = dbgt;
                
                byte prevThird = dbgu;
                
                
                
                
                for (int index = 0; index < count; index++)
                {
                        int pixel = pixels[offset++];
                        byte red = (byte)(pixel >> 0x10 &0xff), green = (byte)(pixel >> 8 & 0xff), blue = (byte)(pixel & 0xff);
                        // The three outputs are computed and clamped as in LookupRgbConverter,
                        // then stored as wrapped differences from the previous pixel's clamped
                        // outputs.
                        first = (((((table[red] + table[green + 256]) + table[blue + 512]) >> 16)));
                        second = (((((table[red + 1536] + table[green + 1792]) + table[blue + 2048]) >> 16)));
                        third = (((((table[red + 768] + table[green + 1024]) + table[blue + 1280]) >> 16)));
                        if (first < 0)
                        {
                            first = 0;
                        }else if (first>255)
                            {
                            first = 0xff;
                        }


                        if (second < 0)
                        {
                            second = 0;
                        }else if (second>255)
                            {
                            second = 0xff;
                        }


                        if (third < 0)
                        {
                            third = 0;
                        }else if (third>255)
                            {
                            third = 0xff;
                        }


                        // Clamping happens before differencing, so each predecessor is a byte from
                        // 0 to 255; a first output of 10 after 250 stores 16.
                        buffer[position++] = (byte)((byte)first - prevFirst);


                        buffer[position++] = (byte)((byte)second - prevSecond);


                        buffer[position++] = (byte)((byte)third - prevThird);
                        
                        
                        prevFirst = (byte)first;
                        prevSecond = (byte)second;
                        prevThird = (byte)third;
                        

                }
                
                egpk = position;
                
                
                
                // egph equals width here, so a call covering exactly width pixels resets all three
                // predecessors to 0 for the next call, while a shorter call carries them on. With
                // width 64, a call of 64 resets and a call of 32 does not.
                if (egph - count == 0)
                {
                    
                    dbgs = 0;
                    dbgt = 0;
                    dbgu = 0;
                    
                }else{
                    
                    dbgs = prevFirst;
                    dbgt = prevSecond;
                    dbgu = prevThird;
                    
                }
                
                
            }
        }
        /// <summary>
        /// Blends each pixel over a background color and transforms the result through dbgh as
        /// LookupRgbConverter does. The three clamped outputs go into two-byte slots, six bytes per
        /// pixel.
        /// </summary>
        private sealed class AlphaBlendRgbWriter : PixelEncoderBase.TableEncoderBase
        {
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int[] table;
                
                int position, alpha, red, green, blue, first, second, third, index;
                byte[] buffer;
                
                table = dbgh;
                
                buffer = egpj;
                
                position = egpk;
                
                // The background components are read from egpm.ealf() once per call, before the
                // loop.
                int backRed = (egpm.ealf()).fiae(), backGreen = (egpm.ealf()).fiaf(), backBlue = (egpm.ealf()).fiag();
                for (index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    alpha = pixel >> 24 & 0xff;
                    red = pixel >> 0x10 & 0xff;
                    green = pixel >> 8 & 0xff;
                    blue = pixel & 0xff;
                    // Integer blending keeps each result within 0 to 255, so the table index stays
                    // inside its block. Alpha 255 keeps the pixel channel, alpha 0 gives the
                    // background, and red 200 at alpha 128 over a background of 0 gives 25600 /
                    // 255 = 100.
                    red = (red * alpha + backRed * (255 - alpha)) / 255;
                    green = (green * alpha + backGreen * (255 - alpha)) / 255;
                    blue = (blue * alpha + backBlue * (255 - alpha)) / 255;
                    first = (((((table[red] + table[green + 256]) + table[blue + 512]) >> 16)));
                    second = (((((table[red + 1536] + table[green + 1792]) + table[blue + 2048]) >> 16)));
                    third = (((((table[red + 768] + table[green + 1024]) + table[blue + 1280]) >> 16)));
                    if (first < 0)
                    {
                        first = 0;
                    }else if (first>255)
                        {
                        first = 0xff;
                    }


                    if (second < 0)
                    {
                        second = 0;
                    }else if (second>255)
                        {
                        second = 0xff;
                    }


                    if (third < 0)
                    {
                        third = 0;
                    }else if (third>255)
                        {
                        third = 0xff;
                    }


                    buffer[position] = (byte)first;
                    buffer[position + 1] = 0;
                    buffer[position + 2] = (byte)second;
                    buffer[position + 3] = 0;
                    buffer[position + 4] = (byte)third;
                    buffer[position + 5] = 0;
                    position += 6;
                }

                egpk = position;
                
                
            }
        }
        private sealed partial class ShortWriter : ImageDecoderBase
        {
            /// <summary>
            /// Writes sixteen bits per sample: each lookup result becomes two bytes, high byte
            /// first, and the masks drop any bits above the low 16.
            /// </summary>
            public ShortWriter(ImageSource source, int width, int height, int samplesPerPixel, DeltaTable table) : base(source, width, height, samplesPerPixel, 16)
            {
                

                if (table == null)
                {
                    throw new ArgumentNullException(StringTable.xmn(-75452101));
                }
                dbgv = table;
                dbgw = new LookupTable(table);
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position, index;
                byte[] buffer;
                int value;
                LookupTable lookup = dbgw;
                buffer = egpj;
                position = egpk;
                
                for (index = 0; index < count; index++)
                {
                    value = lookup.bxqw(pixels[offset++]);
                    buffer[position++] = (byte)(value >> 8 & 0xff);
                    buffer[position++] = (byte)(value & 0xff);
                }
                
                egpk = position;
                
            }
        }
        private sealed partial class Rgba64Writer : ImageDecoderBase
        {
            /// <summary>
            /// sampleCount, held in dbgx, sets a step of two bytes per sample. dbgy records whether
            /// egpm reports AlphaMode.Premultiplied, which decides whether color channels are
            /// scaled by alpha.
            /// </summary>
            public Rgba64Writer(ImageSource source, int width, int height, int samplesPerPixel, int sampleCount, int bitsPerSample) : base(source, width, height, samplesPerPixel, bitsPerSample)
            {
                dbgx = sampleCount;
                dbgy = egpm.eami() == AlphaMode.Premultiplied;
            }

            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                int position;
                
                byte[] buffer = egpj;
                position = egpk;
                
                int alpha, index, red, green, blue;
                // With four samples the step is 8, exactly the eight bytes written per pixel; a
                // larger count leaves the extra bytes of each step untouched.
                int step = dbgx << 1;
                
                for (index = 0; index < count; index++)
                {
                    int pixel = pixels[offset++];
                    alpha = pixel >> 24 & 0xff;
                    red = pixel >> 0x10 & 0xff;
                    green = pixel >> 8 & 0xff;
                    blue = pixel & 0xff;
                    if (dbgy)
                    {
                        // Integer premultiplication truncates: green 255 at alpha 64 gives 16320 /
                        // 255 = 64.
                        red = (red * alpha) / 255;
                        green = (green * alpha) / 255;
                        blue = (blue * alpha) / 255;
                    }
                    // Each channel goes into the first byte of a two-byte slot with a zero second
                    // byte, in red, green, blue, alpha order.
                    buffer[position] = (byte)red;
                    buffer[position + 1] = 0;
                    buffer[position + 2] = (byte)green;
                    buffer[position + 3] = 0;
                    buffer[position + 4] = (byte)blue;
                    buffer[position + 5] = 0;
                    buffer[position + 6] = (byte)alpha;
                    buffer[position + 7] = 0;
                    position += step;
                    
                }
                
                egpk = position;
                
            }
        }
        private sealed partial class CompressedBlockWriter : ImageDecoderBase
        {
            
            /// <summary>
            /// Keeps the result of source.eals() in dbgz. When it is null, dxey compresses the
            /// pixels alone; otherwise dxfd also receives the settings from
            /// CompressionSettings.awad().bkoo() and dbgz.
            /// </summary>
            public CompressedBlockWriter(ImageSource source, int width, int height, int samplesPerPixel) : base(source, width, height, samplesPerPixel, 32)
            {
                dbgz = source.eals();
            }
            protected override void EncodeRows(int[] pixels, int offset, int count)
            {
                byte[] data;
                if (dbgz == null)
                {
                    data = BlockCompressor.dxey(pixels, offset, count);
                }else {
                    data = BlockCompressor.dxfd(pixels, offset, count, CompressionSettings.awad().bkoo(), dbgz);
                }
                // The compressed bytes are copied at the current position, which then moves by
                // their length, so the output size depends on the data rather than on count.
                // Array.Copy throws ArgumentException if egpj has too little room.
                Array.Copy(data, 0, egpj, egpk, data.Length);
                egpk += data.Length;
            }
        }
        private sealed partial class Rgba64DeltaWriter : ImageDecoderBase {
            /// <summary>
            /// The parameter order puts bitsPerSample before sampleCount, unlike Rgba64Writer. dbha
            /// sets the step, and dbhf records whether egpm reports premultiplied alpha.
            /// </summary>
            public Rgba64DeltaWriter(ImageSource source, int width, int height, int samplesPerPixel, int bitsPerSample, int sampleCount) : base(source, width, height, samplesPerPixel, bitsPerSample) {
                dbha = sampleCount;
                dbhf = egpm.eami() == AlphaMode.Premultiplied;
            }

            protected override void EncodeRows(int[] pixels, int offset, int count) {
                int position;
                byte[] buffer = egpj;
                position = egpk;
                
                int alpha;
                byte prevRed, prevGreen, prevBlue, prevAlpha;
                int red, green, blue;
                
                long remaining;
                int index;
                
                int step = dbha << 1;
                prevRed = dbhc;
                prevGreen = dbhd;
                prevBlue = dbhe;
                prevAlpha = dbhb;
                remaining = egph;
                
                for (index = 0; index < count; index++) {
                    int pixel = pixels[offset++];
                    alpha = pixel >> 24 & 0xff;
                    red = pixel >> 0x10 & 0xff;
                    green = pixel >> 8 & 0xff;
                    blue = pixel & 0xff;
                    
                    // Premultiplication happens before differencing, so the stored predecessors
                    // are the premultiplied channels.
                    if (dbhf) {
                        red = red * alpha / 255;
                        green = green * alpha / 255;
                        blue = blue * alpha / 255;
                    }
                    // Each wrapped difference fills the first byte of a two-byte slot; red 5 after
                    // 10 stores 251.
                    buffer[position] = (byte)(red - prevRed);
                    buffer[position + 1] = 0;

                    
                    buffer[position + 2] = (byte)(green - prevGreen);
                    buffer[position + 3] = 0;

                    
                    buffer[position + 4] = (byte)(blue - prevBlue);
                    buffer[position + 5] = 0;

                    
                    buffer[position + 6] = (byte)(alpha - prevAlpha);
                    buffer[position + 7] = 0;
                    position += step;
                    remaining--;
                    // remaining counts down from egph. At each multiple of egpe, all four
                    // predecessors reset to 0, so the next pixel is written as absolute values.
                    if (remaining % egpe == 0) {


                        prevAlpha = prevRed = prevGreen = prevBlue = 0;
                    } else {
                        prevAlpha = (byte)alpha;
                        prevRed = (byte)red;
                        prevGreen = (byte)green;
                        prevBlue = (byte)blue;
                    }
                }
                
                egpk = position;
                
                dbhc = prevRed;
                dbhd = prevGreen;
                dbhe = prevBlue;
                dbhb = prevAlpha;
            }
        }
        private sealed partial class ShortPackWriter : ImageDecoderBase {
            /// <summary>
            /// Rejects a null table as the other table writers do. Each lookup result is
            /// left-aligned in a 16-bit word and written high byte first, without differencing.
            /// </summary>
            public ShortPackWriter(ImageSource source, int width, int height, int samplesPerPixel, DeltaTable table) : base(source, width, height, samplesPerPixel, 16) {

                if (table == null) {
                    throw new ArgumentNullException(StringTable.xmn(-75452148));
                }

                dbhg = table;
                dbhh = new LookupTable(table);
            }
            
            protected override void EncodeRows(int[] pixels, int offset, int count) {
                int position, index;
                LookupTable lookup = dbhh;
                byte[] buffer = egpj;
                position = egpk;
                
                int value;
                
                int bits = egpp(lookup.bxqs());
                
                int shift = 16 - bits;
                for (index = 0; index < count; index++) {
                    int pixel = pixels[offset++];
                    // With bits 4, shift is 12, so value 0xA becomes 0xA000, written as 0xA0 then
                    // 0x00; the mask drops anything pushed above bit 15.
                    value = (lookup.bxqw(pixel) << shift) & 0xffff;
                    buffer[position++] = (byte)(value >> 8 & 0xff);
                    buffer[position++] = (byte)(value & 0xff);
                }
                
                egpk = position;
            }
        }
    }
    
}
