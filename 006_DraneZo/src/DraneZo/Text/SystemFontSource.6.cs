/*
 * Gathers font files from each existing directory that AnnotationFactory.guxw yields. It hands
 * each directory to a DirectoryFontSource and joins their results into one array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraneZo.Text
{
    public sealed class SystemFontSource : FontSource
    {
        internal override FontFileInfo[] __n315bf6e12674f21049bfec0a()
        {
            List<FontFileInfo> allFonts = new List<FontFileInfo>();
            try
            {
                foreach (string item2 in AnnotationFactory.guxw())
                {
                    string item = item2;
                    // Paths that don't exist are skipped without error and never reach
                    // DirectoryFontSource.
                    if (Directory.Exists(item))
                    {
                        DirectoryFontSource directoryFontSource = new DirectoryFontSource(item);
                        allFonts.AddRange(directoryFontSource.__n315bf6e12674f21049bfec0a());
                    }
                }
                return allFonts.ToArray();
            }
            catch (Exception)
            {
                // Any exception ends the scan early and returns the fonts already collected from
                // earlier directories instead of propagating.
                return allFonts.ToArray();
            }
        }

        public override bool Equals(object obj)
        {
            // Any two instances compare equal, since the class holds no state of its own.
            if (obj is SystemFontSource)
            {
                return true;
            }
            return base.Equals(obj);
        }
    }
}
