/*
 * Converts angles between degrees and radians with fixed multipliers π/180 and 180/π; the private
 * constructor prevents instantiation.
 */
namespace Aspose.Cells.Internal.Rendering
{
    internal class MathUtil
    {
        private MathUtil()
        {
        }

        public static double DegreesToRadians(double degrees)
        {
            return 0.017453292519943295 * degrees;
        }

        public static double RadiansToDegrees(double radians)
        {
            return 57.29577951308232 * radians;
        }
    }
}
