/*
 * Does arithmetic on 224-bit field elements stored as seven 32-bit words, least significant first,
 * with 14-word intermediates for products. MulMod, SquareAndReduce and SquareRepeated form full
 * products in a Bits.CreateExt buffer and pass them to Reduce. Several routines end with the same
 * correction, which adds 0x1a93 across seven words after a carry or when the result reaches the
 * modulus.
 */
using Org.BouncyCastle.Math;

internal sealed class PrimeFieldMath {
        public PrimeFieldMath() {
        }

    internal static readonly uint[] modulus = {
            0xffffe56du,
            0xfffffffeu,
            4294967295u, 4294967295u, 4294967295u, 4294967295u,
            4294967295u
        };

        private static readonly uint[] extModulus = {
            0x02c23069u,
            0x00003526u,
            0x00000001u,
            0x00000000u, 0x00000000u, 0x00000000u, 0x00000000u,
            0xffffcadau,
            0xfffffffdu,
            4294967295u, 4294967295u, 4294967295u, 4294967295u,
            4294967295u
        };

    private static readonly uint[] extModulusInverse = {
            0xfd3dcf97u,
            0xffffcad9u,
            4294967294u, 4294967295u, 4294967295u, 4294967295u,
            4294967295u, 0x00003525u,
            0x00000002u
        };

    public static void AddMod(uint[] x, uint[] y, uint[] z) {
            // Gte runs only when the top word is all ones, because any smaller top word already
            // places z below the modulus.
            if (Bits.Add(x, y, z) != 0u || z[6] == uint.MaxValue && Bits.Gte(z, modulus)) {
            BinaryArrayEncoder.AddWordTo(7, 0x1a93u, z);
            }
        }

    public static void SubMod(uint[] xx, uint[] yy, uint[] zz) {

            // Has the same shape on 14-word values against extModulus. The correction adds
            // extModulusInverse to the low words, and IncAt carries any overflow upward.
            if (BinaryArrayEncoder.Add(14, xx, yy, zz) != 0u ||
                zz[13] == uint.MaxValue && BinaryArrayEncoder.Gte(14, zz, extModulus)) {
                if (BinaryArrayEncoder.AddTo(extModulusInverse.Length, extModulusInverse, zz) != 0u) {
            BinaryArrayEncoder.IncAt(14, zz, extModulusInverse.Length);
                }
            }
        }

    public static void SquareMod(uint[] x, uint[] z) {
            if (BinaryArrayEncoder.Inc(7, x, z) != 0u || z[6] == uint.MaxValue && Bits.Gte(z, modulus)) {
            BinaryArrayEncoder.AddWordTo(7, 0x1a93u, z);
            }
        }

        public static uint[] FromBigInteger(BigInteger x) {
        var z = BinaryArrayEncoder.FromBigInteger(224, x);
            if (z[modulus.Length-1] == uint.MaxValue && Bits.Gte(z, modulus)) {
                Bits.SubFrom(modulus, z);
            }

            return z;
        }

        public static void HalfMod(uint[] x, uint[] z) {
            // An even value is halved with a plain shift. An odd value first has the odd modulus
            // added, making it even, and the carry from that addition becomes the shifted-in top
            // bit.
            if ((x[0] & 1u) == 0u) {
            BinaryArrayEncoder.ShiftDownBit(7, x, 0u, z);
                return;
            }

            var carry = Bits.Add(x, modulus, z);
        BinaryArrayEncoder.ShiftDownBitInPlace(7, z, carry);
        }

        public static void NegateMod(uint[] x, uint[] z)
        {
            FieldSubtractor.Invert(modulus, x, z);
        }

        public static int Sign(uint[] x) {
        // Callers treat a nonzero result as meaning x is zero: NegateReduced then writes zero, and
        // RandomNonZero draws again.
        return (int)BinaryArrayEncoder.IsZero(modulus.Length, x);
        }

        public static void MulMod(uint[] x, uint[] y, uint[] z) {
            var tt = Bits.CreateExt();
            Bits.Mul(x, y, tt);
            Reduce(tt, z);
        }

        public static void AddModAlt(uint[] x, uint[] y, uint[] zz) {
            if (Bits.MulAddTo(x, y, zz) != 0u || zz[13] == uint.MaxValue && BinaryArrayEncoder.Gte(14, zz, extModulus)) {
                if (BinaryArrayEncoder.AddTo(extModulusInverse.Length, extModulusInverse, zz) != 0u) {
            BinaryArrayEncoder.IncAt(14, zz, extModulusInverse.Length);
                }
            }
        }

        public static void NegateReduced(uint[] x, uint[] z) {
            if (Sign(x) != 0) {
                Bits.Sub(modulus, modulus, z);
            } else {
                Bits.Sub(modulus, x, z);
            }
        }

    public static void RandomElement(RandomSource3 random, uint[] z) {
            var bytes = new byte[7 << 2];
            do {
            random.NextBytes(bytes);
                // Uses rejection sampling: 28 random bytes fill seven words and are redrawn until
                // LessThan reports the value below the modulus, so no reduction step skews the
                // result.
                ByteConverter2.LittleEndianToUInt32(bytes, 0, z, 0, 7);
            } while (BinaryArrayEncoder.LessThan(modulus.Length, z, modulus) == 0);
        }

        public static void RandomNonZero(RandomSource3 random, uint[] z)
        {
            do
            {
                RandomElement(random,z);
            }while (Sign(z) != 0);         
           
        }

    public static void Reduce(uint[] xx, uint[] z) {
            // Mul33Add folds the upper seven words of xx into the lower seven. The leftover carry
            // is folded in once more before the final correction.
            var carry = Bits.Mul33Add(0x1a93u, xx, 7, xx, 0, z, 0);
            if (Bits.Mul33DWordAdd(0x1a93u, carry, z, 0) != 0u || z[6] == uint.MaxValue && Bits.Gte(z, modulus)) {
            BinaryArrayEncoder.AddWordTo(7, 0x1a93u, z);
            }
        }

    public static void SetSmall(uint x, uint[] z) {
            // By operator precedence this reads (x != 0 && Mul33WordAdd carried) || top-word
            // check, so x == 0 skips the fold but still runs the range check.
            if (x != 0u && Bits.Mul33WordAdd(0x1a93u, x, z, 0) != 0u || z[6] == uint.MaxValue && Bits.Gte(z, modulus))
            {
            BinaryArrayEncoder.AddWordTo(7, 0x1a93u, z);
            }
        }

        public static void SquareAndReduce(uint[] x, uint[] z) {
            var tt = Bits.CreateExt();
            Bits.Square(x, tt);
            Reduce(tt, z);
        }

        /// <summary>
        /// Performs n squarings, and always at least one even when n is below 1. For n = 3, z
        /// becomes x to the eighth power, reduced.
        /// </summary>
        public static void SquareRepeated(uint[] x, int n, uint[] z) {
            var tt = Bits.CreateExt();
            Bits.Square(x, tt);
            Reduce(tt, z);
            while (--n > 0) {
                Bits.Square(z, tt);
                Reduce(tt, z);
            }
        }

        public static void SubtractRaw(uint[] x, uint[] y, uint[] z) {
            if (Bits.Sub(x, y, z) != 0) {
            BinaryArrayEncoder.SubWordFrom(7, 0x1a93u, z);
            }
        }

        public static void SubMulMod(uint[] xx, uint[] yy, uint[] zz) {

            // The correction runs only when the 14-word subtraction borrows. It then subtracts
            // extModulusInverse from the low words, and DecAt carries any further borrow upward.
            if (BinaryArrayEncoder.Sub(14, xx, yy, zz) != 0 && BinaryArrayEncoder.SubFrom(extModulusInverse.Length, extModulusInverse, zz) != 0) {
            BinaryArrayEncoder.DecAt(14, zz, extModulusInverse.Length);
            }
        }

    public static void HalveMod(uint[] x, uint[] z) {
            // Shifts x up one bit, which doubles it, then applies the usual correction for a
            // shifted-out bit or an out-of-range result.
            if (BinaryArrayEncoder.ShiftUpBit(7, x, 0u, z) != 0u || z[6] == uint.MaxValue && Bits.Gte(z, modulus)) {
            BinaryArrayEncoder.AddWordTo(7, 0x1a93u, z);
            }

        }
}
