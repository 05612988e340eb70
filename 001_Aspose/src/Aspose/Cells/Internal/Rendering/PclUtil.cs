/*
 * Converts a string to one byte per char, keeping the low eight bits of each UTF-16 code unit, so
 * "X1" gives two bytes.
 */
namespace Aspose.Cells.Internal.Rendering
{
    internal class PclUtil
    {
        private PclUtil() { }

        internal static byte[] StringToBytes(string str)
        {
            byte[] bytes = new byte[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                bytes[i] = (byte)str[i];
            }
            return bytes;
        }
    }
}
