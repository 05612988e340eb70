using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a source for loading fonts from the system directories.
    /// </summary>
    public sealed class SystemFontSource : FontSource
    {
        /// <summary>
        /// Collects fonts from each system font folder in order and skips folders that do not
        /// exist.
        /// </summary>
        internal override FontData[] GetFontFiles()
        {
            List<FontData> result = new List<FontData>();

            // Any exception stops the scan, and the fonts gathered from earlier folders are still
            // returned, so the result can be partial but is never an error.
            try
            {
                var fontDirs = DocumentNamer.GetFontFolders();
                foreach (string fontDir in fontDirs)
                {
                    if (!Directory.Exists(fontDir))
                        continue;
                    FolderFontLoader folderSource = new FolderFontLoader(fontDir);
                    result.AddRange(folderSource.GetFontFiles());
                }
                return result.ToArray();
            }
            catch (Exception)
            {
            }
            return result.ToArray();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is a SystemFontSource; otherwise, the result of the base comparison.</returns>
        public override bool Equals(object obj)
        {
            // The class has no fields, so any two instances count as equal.
            if (obj is SystemFontSource)
                return true;
            return base.Equals(obj);
        }
    }
}
