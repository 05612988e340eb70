namespace Aspose.Cells.Internal.Rendering.TrueType
{
    /// <summary>
    /// Helpers for 16.16 fixed-point values and 26.6 pixel values.
    /// </summary>
    class FontCalc
    {
        // multiply a 16.16 fixed float by a 16.16 fixed float and return a
        // 16.16 fixed float
        internal static int FT_MulFix(int a, int b) {
            // Check sign of a and b and convert to positive int first.
            int sign = 1;
            if (a < 0) {
                a = -a;
                sign = -1;
            }
            if (b < 0) {
                b = -b;
                sign = -sign;
            }
            // Adding 0x8000 (half of 1.0) rounds. For example, 1.5 × 2.0 is 0x18000 × 0x20000,
            // which gives 0x30000 (3.0).
            int result = (int)((a * (long)b + 0x8000L) >> 16);
            return sign > 0 ? (int)result : -(int)result;
        }

        // divide a 16.16 fixed float by another 16.16 fixed float and return a 16.16 
        // fixed float.
        internal static int FT_DivFix(int a, int b) {
            // Check sign of a and b.
            int sign = 1;
            if (a < 0) {
                a = -a;
                sign = -1;;
            }
            if (b < 0) {
                b = -b;
                sign = -sign;
            }

            uint result;
            // A zero divisor gives 0x7FFFFFFF, negated when the signs differ. For example, 3.0 /
            // 2.0 gives 0x18000 (1.5).
            if (b == 0)
                result = 0x7FFFFFFF;
            else
                // Compute result_abs = (a<<16 + (b >> 1))/b.
                result = (uint)((((long)a << 16) + (b >> 1))/ b);

            return (int)(sign < 0 ? -result : result);
        }

        /// <summary>
        /// Clears the six fraction bits of a 26.6 value. For example, 100 becomes 64 and -1 becomes
        /// -64.
        /// </summary>
        internal static int FT_PIX_FLOOR (int x) 
        {
            return x & ~ (64-1);
        }

        /// <summary>
        /// Adds half a pixel first, so 95 becomes 64 and 96 becomes 128.
        /// </summary>
        internal static int FT_PIX_ROUND (int x)
        {
            return FT_PIX_FLOOR(x+32);
        }

        /// <summary>
        /// Any fraction rounds up: 65 becomes 128, while 64 stays 64.
        /// </summary>
        internal static int FT_PIX_CEIL (int x)
        {
            return FT_PIX_FLOOR(x+63);
        }
    }
}
