using System.Collections.Generic;
using System.IO;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a source of fonts, which are searched in the system fonts' folders.
    /// </summary>
    public sealed class SystemFontSource : FontSource
    {
        /// <summary>
        /// Gets the list of fonts, found in the system fonts' folders.
        /// </summary>
        internal override FontDescriptor[] GetFontLoadersInternal()
        {
            var fontLoaders = new List<FontDescriptor>();

            // Any exception stops the scan but keeps the fonts gathered from earlier folders. The
            // result can therefore be partial, and this method does not throw.
            try
            {
                foreach (var systemFontsFolder in DictionaryHelper.GetSystemFonts())
                {
                    // Folders in the system list that are absent on this machine are skipped.
                    if (!Directory.Exists(systemFontsFolder))
                    {
                        continue;
                    }

                    var fontFileFontSource = new DirectoryFontSource(systemFontsFolder);
                    fontLoaders.AddRange(fontFileFontSource.GetFontLoadersInternal());
                }

                return fontLoaders.ToArray();
            }
            catch (System.Exception)
            {
                return fontLoaders.ToArray();
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // Instances carry no state, so any two compare equal.
            if (obj is SystemFontSource)
            {
                return true;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
