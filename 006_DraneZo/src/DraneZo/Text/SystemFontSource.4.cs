/*
 * Collects font programs from each existing folder listed by FontFileEncoder.chta, scanning each
 * with FolderFontScanner. Any exception ends the scan early, and the fonts gathered so far are
 * returned.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Contains system fonts in the user's platform.
    /// </summary>
    public sealed class SystemFontSource : FontSource
    {
        internal override FontProgram[] GetFontFiles()
        {
            List<FontProgram> list = new List<FontProgram>();
            try
            {
                foreach (string str in FontFileEncoder.chta())
                {
                    // Absent folders are skipped rather than handed to the scanner.
                    if (!Directory.Exists(str))
                    {
                        continue;
                    }
                    list.AddRange(new FolderFontScanner(str).GetFontFiles());
                }
                return list.ToArray();
            }
            catch (Exception)
            {
                return list.ToArray();
            }
        }

        /// <summary>
        /// Any two SystemFontSource instances count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SystemFontSource)
            {
                return true;
            }
            return base.Equals(obj);
        }
    }
}
