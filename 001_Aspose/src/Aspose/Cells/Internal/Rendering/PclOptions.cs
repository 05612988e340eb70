/*
 * Holds user-registered mappings from a font name with style suffix to a PCL font name;
 * PclFontUtil.GetPclFontInfo consults them before its own table.
 */
using System.Collections;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclOptions
    {
        private Hashtable mAddedFonts;

        internal PclOptions()
        {
            mAddedFonts = new Hashtable();
        }

        internal Hashtable AddedFonts
        {
            get { return mAddedFonts; }
        }

        /// <summary>
        /// Keys must match the "Family Bold Italic" form GetPclFontInfo builds; Hashtable.Add
        /// throws ArgumentException for a duplicate name.
        /// </summary>
        internal void AddPrinterFont(string fontFullName, string fontPclName)
        {
            mAddedFonts.Add(fontFullName, fontPclName);
        }
    }
}
