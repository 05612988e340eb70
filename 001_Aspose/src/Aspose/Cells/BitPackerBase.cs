/*
 * Holds a polynomial as an array of 16-bit coefficients and does the arithmetic on it. That covers
 * cyclic convolution, reduction of coefficients modulo 3, packing mod-3 coefficients five to a
 * byte, and inversion, either by branch-free swap loops (binary and ternary) or by Newton lifting.
 * Sizes, the modulus and its bit width come from the shared BitPackerContext or from
 * Coefficients.Length. All arithmetic on Coefficients wraps at 2^16 through the ushort casts.
 * Subclasses supply the byte encoding and the copy, assign and combine operations. The inversion
 * helpers take caller-owned scratch objects of the same length.
 */
using System;
namespace Aspose.Cells
{
    internal abstract class BitPackerBase
    {
        private protected readonly BitPackerContext context;

        /// <summary>
        /// Sized once from context.CoefficientCount(). The last entry is special:
        /// FoldLastCoefficient and SubtractLastCoefficient remove it from the others, and
        /// FromBytes2 derives it from them.
        /// </summary>
        internal ushort[] Coefficients;

        internal BitPackerBase(BitPackerContext context)
        {
            this.Coefficients = new ushort[context.CoefficientCount()];
            this.context = context;
        }

        /// <summary>
        /// Returns -1 (all bits set) when both arguments are negative and 0 otherwise. The int AND
        /// keeps the sign only if both signs are set, and because the values fit in a short,
        /// shifting by 15 spreads that sign. The inversion loops pass negated values, so the mask
        /// is -1 exactly when delta is positive and g's low coefficient is non-zero.
        /// </summary>
        internal static short ExtractSignBit(short first, short second)
        {
            return (short)((int)(first & second) >> 15);
        }

        /// <summary>
        /// Uses the floor-based Modulo, so the result is 0, 1 or 2; for example 7 gives 7 - 3*2 =
        /// 1.
        /// </summary>
        internal static ushort ReduceMod3(ushort value)
        {
            return BitPackerBase.Modulo((double)value, 3);
        }

        internal static byte ReduceMod3Byte(byte value)
        {
            return (byte)BitPackerBase.Modulo((double)value, 3);
        }

        internal static uint ModUnsigned(uint value, uint modulus)
        {
            return BitPackerBase.Modulo((double)value, (double)modulus);
        }

        /// <summary>
        /// Subtracts the last coefficient from every entry modulo 3 by adding twice it, since 2 is
        /// -1 mod 3, leaving each entry in 0..2. The last index is processed last, so every earlier
        /// entry sees its original value and the last becomes 3*last mod 3 = 0. For example, with
        /// last = 1 an entry of 2 becomes (2 + 2) mod 3 = 1.
        /// </summary>
        internal void FoldLastCoefficient()
        {
            int count = this.context.CoefficientCount();
            for (int i = 0; i < count; i++)
            {
                this.Coefficients[i] = BitPackerBase.ReduceMod3((ushort)((int)this.Coefficients[i] + 2 * (int)this.Coefficients[count - 1]));
            }
        }

        /// <summary>
        /// Removes the last coefficient the same way but without reducing mod 3. Each entry has it
        /// subtracted with 16-bit wraparound, and the last entry ends as 0 because it is handled
        /// after all others.
        /// </summary>
        internal void SubtractLastCoefficient()
        {
            int count = this.context.CoefficientCount();
            for (int i = 0; i < count; i++)
            {
                this.Coefficients[i] = (ushort)(this.Coefficients[i] - this.Coefficients[count - 1]);
            }
        }

        /// <summary>
        /// Floor-based remainder, so for a positive modulus the result is never negative. Every
        /// caller shown passes an unsigned value.
        /// </summary>
        internal static ushort Modulo(double value, double modulus)
        {
            return (ushort)(value - modulus * global::System.Math.Floor(value / modulus));
        }

        public byte[] ToBytes4(int length)
        {
            return this.ToBytes(length);
        }

        /// <summary>
        /// After the subclass decodes data, the last coefficient is replaced by the negated sum of
        /// the first PackedCount() coefficients, with 16-bit wraparound. Whatever FromBytes left
        /// there is discarded.
        /// </summary>
        public void FromBytes2(byte[] data)
        {
            int count = this.Coefficients.Length;
            this.FromBytes(data);
            this.Coefficients[count - 1] = 0;
            for (int i = 0; i < this.context.PackedCount(); i++)
            {
                this.Coefficients[count - 1] -= this.Coefficients[i];
            }
        }

        /// <summary>
        /// Writes the first PackedCount() coefficients as base-3 digits, five per byte: c0 + 3c1 +
        /// 9c2 + 27c3 + 81c4. That sum is at most 242, so it fits a byte when every coefficient is
        /// 0, 1 or 2. Output needs room for ceil(PackedCount()/5) bytes from offset.
        /// </summary>
        public void PackTrits(byte[] output, int offset)
        {
            int index = 0;
            int limit = this.context.PackedCount() - 5;
            while (index <= limit)
            {
                uint digit0 = this.Coefficients[index];
                uint digit1 = (uint)this.Coefficients[index + 1] * 3U;
                uint digit2 = (uint)this.Coefficients[index + 2] * 9U;
                uint digit3 = (uint)this.Coefficients[index + 3] * 27U;
                uint digit4 = (uint)this.Coefficients[index + 4] * 81U;
                output[offset++] = (byte)(digit0 + digit1 + digit2 + digit3 + digit4);
                index += 5;
            }
            // A tail of one to four coefficients goes into one more byte by Horner's rule from the
            // highest index down, so the lowest index is still the units digit. With tail [a, b]
            // the byte is 3b + a.
            if (index < this.context.PackedCount())
            {
                int position = this.context.PackedCount() - 1;
                uint packed = (uint)this.Coefficients[position];
                while (--position >= index)
                {
                    packed *= 3U;
                    packed += (uint)this.Coefficients[position];
                }
                output[offset++] = (byte)packed;
            }
        }

        /// <summary>
        /// Reverses PackTrits for each full group. Slot 5i gets the byte itself, and the next slots
        /// get its quotients by 3, 9, 27 and 81, computed by multiply-and-shift. The closing fold
        /// reduces each slot mod 3, turning each quotient into one base-3 digit. For byte 100
        /// (digits 1,0,2,0,1) the slots get 100, 33, 11, 3, 1, which reduce to 1, 0, 2, 0, 1.
        /// </summary>
        public void UnpackTrits(byte[] data)
        {
            int count = this.Coefficients.Length;
            for (int i = 0; i < this.context.PackedCount() / 5; i++)
            {
                byte b = data[i];
                this.Coefficients[5 * i] = (ushort)b;
                this.Coefficients[5 * i + 1] = (ushort)((int)b * 171 >> 9);
                this.Coefficients[5 * i + 2] = (ushort)((int)b * 57 >> 9);
                this.Coefficients[5 * i + 3] = (ushort)((int)b * 19 >> 9);
                this.Coefficients[5 * i + 4] = (ushort)((int)b * 203 >> 14);
            }
            // A partial final group reads byte PackedCount()/5 and repeats the divide-by-3 step
            // once per remaining coefficient.
            if (this.context.PackedCount() > this.context.PackedCount() / 5 * 5)
            {
                int last = this.context.PackedCount() / 5;
                byte b = data[last];
                for (int i = 0; 5 * last + i < this.context.PackedCount(); i++)
                {
                    this.Coefficients[5 * last + i] = (ushort)b;
                    b = (byte)((int)b * 171 >> 9);
                }
            }
            // Clearing the last coefficient first makes the fold add nothing, so here it acts only
            // as a per-entry mod-3 reduction.
            this.Coefficients[count - 1] = 0;
            this.FoldLastCoefficient();
        }

        /// <summary>
        /// Cyclic convolution: entry i becomes the sum over j of first[(i - j) mod n] * second[j],
        /// with 16-bit wraparound. The first inner loop covers the wrapped indices and the second
        /// the direct ones. The target must not be first or second, because each output entry is
        /// cleared and written while later entries still read both inputs.
        /// </summary>
        public void Convolve(BitPackerBase first, BitPackerBase second)
        {
            int count = this.Coefficients.Length;
            for (int i = 0; i < count; i++)
            {
                this.Coefficients[i] = 0;
                for (int j = 1; j < count - i; j++)
                {
                    this.Coefficients[i] += (ushort)((int)first.Coefficients[i + j] * (int)second.Coefficients[count - j]);
                }
                for (int j = 0; j < i + 1; j++)
                {
                    this.Coefficients[i] += (ushort)((int)first.Coefficients[i - j] * (int)second.Coefficients[j]);
                }
            }
        }

        /// <summary>
        /// Product followed by subtracting the last coefficient, with no mod-3 reduction.
        /// </summary>
        public void ConvolveAndSubtract(BitPackerBase first, BitPackerBase second)
        {
            this.Convolve(first, second);
            this.SubtractLastCoefficient();
        }

        /// <summary>
        /// Product followed by the mod-3 fold, so results end in 0..2 with the last coefficient 0.
        /// </summary>
        public void ConvolveAndFold(BitPackerBase first, BitPackerBase second)
        {
            this.Convolve(first, second);
            this.FoldLastCoefficient();
        }

        /// <summary>
        /// Reduces each coefficient of source modulo Modulus(). When bit ModulusBits()-1 of the
        /// result is set, it adds 2 if ModulusBits() is even and 1 if odd, since the shift is 1 -
        /// (bits &amp; 1). The fold then reduces everything mod 3 with the last coefficient
        /// removed.
        /// </summary>
        public void Lift(BitPackerBase source)
        {
            int count = this.Coefficients.Length;
            for (int i = 0; i < count; i++)
            {
                this.Coefficients[i] = (ushort)BitPackerBase.ModUnsigned((uint)source.Coefficients[i], (uint)this.context.Modulus());
                ushort sign = (ushort)((int)this.Coefficients[i] >> this.context.ModulusBits() - 1);
                this.Coefficients[i] += (ushort)((int)sign << 1 - (this.context.ModulusBits() & 1));
            }
            this.FoldLastCoefficient();
        }

        /// <summary>
        /// Binary inversion by a fixed count of 2*(n-1)-1 steps for n coefficients, with every swap
        /// done by XOR masks rather than branches. f starts as all ones, g as the low bits of
        /// source (with its last coefficient XORed in) in reversed order, and b as 1. c and the
        /// rest of b are not cleared here, so they must be zero on entry. The answer is read from
        /// c, reversed, into all but the last coefficient, which is set to 0.
        /// </summary>
        internal void ComputeInverse(BitPackerBase source, BitPackerBase f, BitPackerBase g, BitPackerBase c, BitPackerBase b)
        {
            int count = this.Coefficients.Length;
            b.Coefficients[0] = 1;
            for (int j = 0; j < count; j++)
            {
                f.Coefficients[j] = 1;
            }
            for (int j = 0; j < count - 1; j++)
            {
                g.Coefficients[count - 2 - j] = (ushort)((source.Coefficients[j] ^ source.Coefficients[count - 1]) & 1);
            }
            g.Coefficients[count - 1] = 0;
            // Balance counter between f and g. When the mask swaps them it is negated, and it is
            // incremented on every step.
            short delta = 1;
            for (int j = 0; j < 2 * (count - 1) - 1; j++)
            {
                // Multiplies c by x each step (shifts it up one place), while g is divided by x at
                // the end of the step.
                for (int k = count - 1; k > 0; k--)
                {
                    c.Coefficients[k] = c.Coefficients[k - 1];
                }
                c.Coefficients[0] = 0;
                // Taken before the swap; g[0] & f[0] is the same either way. When it is 1, f is
                // XORed into g, which clears g's low coefficient before g is shifted down.
                short selector = (short)((int)g.Coefficients[0] & (int)f.Coefficients[0]);
                short swap = BitPackerBase.ExtractSignBit((short)(-delta), (short)(-g.Coefficients[0]));
                delta = (short)((int)delta ^ ((int)swap & (int)(delta ^ -delta)));
                delta += 1;
                for (int k = 0; k < count; k++)
                {
                    short temp = (short)((int)swap & ((int)f.Coefficients[k] ^ (int)g.Coefficients[k]));
                    f.Coefficients[k] ^= (ushort)temp;
                    g.Coefficients[k] ^= (ushort)temp;
                    temp = (short)((int)swap & ((int)c.Coefficients[k] ^ (int)b.Coefficients[k]));
                    c.Coefficients[k] ^= (ushort)temp;
                    b.Coefficients[k] ^= (ushort)temp;
                }
                for (int k = 0; k < count; k++)
                {
                    g.Coefficients[k] = (ushort)((int)g.Coefficients[k] ^ (int)selector & (int)f.Coefficients[k]);
                }
                for (int k = 0; k < count; k++)
                {
                    b.Coefficients[k] = (ushort)((int)b.Coefficients[k] ^ (int)selector & (int)c.Coefficients[k]);
                }
                for (int k = 0; k < count - 1; k++)
                {
                    g.Coefficients[k] = g.Coefficients[k + 1];
                }
                g.Coefficients[count - 1] = 0;
            }
            for (int j = 0; j < count - 1; j++)
            {
                this.Coefficients[j] = c.Coefficients[count - 2 - j];
            }
            this.Coefficients[count - 1] = 0;
        }

        /// <summary>
        /// Fills copy from source through the subclass Assign and uses it as the starting
        /// approximation for LiftInverse; source itself is only read.
        /// </summary>
        internal void InvertFrom(BitPackerBase source, BitPackerBase copy, BitPackerBase negated, BitPackerBase product, BitPackerBase temp)
        {
            copy.Assign(source);
            this.LiftInverse(copy, source, negated, product, temp);
        }

        /// <summary>
        /// Runs four Newton steps r &lt;- r*(2 - a*r) with a = source. negated holds -a, so adding
        /// 2 to coefficient 0 of r*(-a) forms 2 - a*r. temp and this alternate as r, so no
        /// convolution writes into its own input. Each step squares 1 - a*r: if it starts as a
        /// multiple of 2, four steps make it a multiple of 2^16, which is all the ushort entries
        /// hold. The result ends in this.
        /// </summary>
        private void LiftInverse(BitPackerBase start, BitPackerBase source, BitPackerBase negated, BitPackerBase product, BitPackerBase temp)
        {
            int count = this.Coefficients.Length;
            for (int j = 0; j < count; j++)
            {
                negated.Coefficients[j] = (ushort)(-(int)source.Coefficients[j]);
            }
            for (int j = 0; j < count; j++)
            {
                this.Coefficients[j] = start.Coefficients[j];
            }
            product.Convolve(this, negated);
            product.Coefficients[0] += 2;
            temp.Convolve(product, this);
            product.Convolve(temp, negated);
            product.Coefficients[0] += 2;
            this.Convolve(product, temp);
            product.Convolve(this, negated);
            product.Coefficients[0] += 2;
            temp.Convolve(product, this);
            product.Convolve(temp, negated);
            product.Coefficients[0] += 2;
            this.Convolve(product, temp);
        }

        /// <summary>
        /// Same step structure as ComputeInverse but mod 3. g starts as source minus its last
        /// coefficient mod 3, reversed. Each step g gains factor*f with factor = 2*g[0]*f[0] mod 3,
        /// which cancels g's low coefficient when f[0] is non-zero. At the end c is scaled by f[0]
        /// and written back reversed, last coefficient 0. c and b other than b[0] must start at
        /// zero.
        /// </summary>
        internal void InverseMod3(BitPackerBase source, BitPackerBase f, BitPackerBase g, BitPackerBase c, BitPackerBase b)
        {
            int count = this.Coefficients.Length;
            b.Coefficients[0] = 1;
            for (int j = 0; j < count; j++)
            {
                f.Coefficients[j] = 1;
            }
            for (int j = 0; j < count - 1; j++)
            {
                g.Coefficients[count - 2 - j] = BitPackerBase.ReduceMod3((ushort)((source.Coefficients[j] & 3) + 2 * (source.Coefficients[count - 1] & 3)));
            }
            g.Coefficients[count - 1] = 0;
            short delta = 1;
            for (int j = 0; j < 2 * (count - 1) - 1; j++)
            {
                for (int k = count - 1; k > 0; k--)
                {
                    c.Coefficients[k] = c.Coefficients[k - 1];
                }
                c.Coefficients[0] = 0;
                short factor = BitPackerBase.ReduceMod3Byte((byte)(2 * (int)g.Coefficients[0] * (int)f.Coefficients[0]));
                short swap = BitPackerBase.ExtractSignBit((short)(-delta), (short)(-g.Coefficients[0]));
                delta = (short)((int)delta ^ ((int)swap & (int)(delta ^ -delta)));
                delta += 1;
                for (int k = 0; k < count; k++)
                {
                    short temp = (short)((int)swap & ((int)f.Coefficients[k] ^ (int)g.Coefficients[k]));
                    f.Coefficients[k] ^= (ushort)temp;
                    g.Coefficients[k] ^= (ushort)temp;
                    temp = (short)((int)swap & ((int)c.Coefficients[k] ^ (int)b.Coefficients[k]));
                    c.Coefficients[k] ^= (ushort)temp;
                    b.Coefficients[k] ^= (ushort)temp;
                }
                for (int k = 0; k < count; k++)
                {
                    g.Coefficients[k] = BitPackerBase.ReduceMod3Byte((byte)((int)g.Coefficients[k] + (int)factor * (int)f.Coefficients[k]));
                }
                for (int k = 0; k < count; k++)
                {
                    b.Coefficients[k] = BitPackerBase.ReduceMod3Byte((byte)((int)b.Coefficients[k] + (int)factor * (int)c.Coefficients[k]));
                }
                for (int k = 0; k < count - 1; k++)
                {
                    g.Coefficients[k] = g.Coefficients[k + 1];
                }
                g.Coefficients[count - 1] = 0;
            }
            // Since 1*1 and 2*2 are both 1 mod 3, a non-zero f[0] is its own inverse, so
            // multiplying by it normalises the result.
            short leading = (short)f.Coefficients[0];
            for (int j = 0; j < count - 1; j++)
            {
                this.Coefficients[j] = BitPackerBase.ReduceMod3Byte((byte)((int)((byte)leading) * (int)c.Coefficients[count - 2 - j]));
            }
            this.Coefficients[count - 1] = 0;
        }

        /// <summary>
        /// For entries 0, 1 and 2: 0 and 1 stay as they are, and 2 becomes 2 | (Modulus() - 1).
        /// That happens because 2 &gt;&gt; 1 is 1, its negation has all bits set, and the mask
        /// keeps Modulus() - 1.
        /// </summary>
        public void RestoreSign()
        {
            int count = this.Coefficients.Length;
            for (int i = 0; i < count; i++)
            {
                this.Coefficients[i] = (ushort)((int)this.Coefficients[i] | -((int)this.Coefficients[i] >> 1) & this.context.Modulus() - 1);
            }
        }

        /// <summary>
        /// Reduces each entry modulo Modulus() and keeps two bits. If the reduced value is below
        /// 2^(ModulusBits()-1), the shift gives 0 and the result is its low two bits. Otherwise the
        /// shifted high bits are XORed into those low two bits first.
        /// </summary>
        public void ReduceCentered()
        {
            int count = this.Coefficients.Length;
            for (int i = 0; i < count; i++)
            {
                this.Coefficients[i] = (ushort)BitPackerBase.ModUnsigned((uint)((int)this.Coefficients[i] & 65535), (uint)this.context.Modulus());
                this.Coefficients[i] = (ushort)(3 & ((int)this.Coefficients[i] ^ (int)this.Coefficients[i] >> this.context.ModulusBits() - 1));
            }
        }

        public abstract byte[] ToBytes(int length);

        /// <summary>
        /// FromBytes2 calls this first and then overwrites the last coefficient.
        /// </summary>
        public abstract void FromBytes(byte[] data);

        public abstract void CopyFrom(BitPackerBase other);

        /// <summary>
        /// InvertFrom relies on this to fill its copy from source before lifting.
        /// </summary>
        public abstract void Assign(BitPackerBase other);

        public abstract void Combine(BitPackerBase other);

        public abstract void Reduce(BitPackerBase other);
    }
}
