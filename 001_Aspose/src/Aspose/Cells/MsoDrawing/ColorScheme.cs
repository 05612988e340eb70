/*
 * Holds raw color scheme bytes, with the record id 0xF120 in Id; Length is 0 when Data is null.
 */
namespace Aspose.Cells.MsoDrawing
{
    internal class ColorScheme
    {
        internal static ushort Id = 0xF120;
        internal byte[] Data;
        internal int Length
        {
            get
            {
                if (Data != null)
                {
                    return Data.Length;
                }
                return 0;
            }
        }
    }
}
