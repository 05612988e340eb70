/*
 * Adapts a Palette to the indexed-color interface, offsetting indexes into the palette.
 */
using System.Drawing;

namespace Aspose.Cells.Format
{
    internal class IndexedColorProviderPalette : IIndexedColorProvider
    {
        private Palette m_Palette;
        internal IndexedColorProviderPalette(Palette palette)
        {
            this.m_Palette = palette;
        }

        public Color GetColor(int index)
        {
            // Only indexes 1 through 56 map, shifted by 7, so 1 reads palette entry 8. Anything
            // else gives Color.Empty.
            if (index > 0 && index < 57)
            {
                return this.m_Palette.GetColor(index + 7);
            }
            return Color.Empty;
        }
    }
}
