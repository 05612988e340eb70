/*
 * Font source backed by one font file, which is loaded as a TrueType program the first time it is
 * needed and then reused. Changing FilePath drops the cached result so the next load reads the new
 * file. If loading throws, the exception is swallowed and an empty array is returned. Nothing is
 * cached in that case, so a later call tries the file again.
 */
using System;

namespace DraneZo.Text
{
    public sealed class FileFontSource : FontSource
    {
        private string filePath;

        private FontInfo[] fontInfos;

        public FileFontSource(string filePath)
        {
            this.filePath = filePath;
        }

        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
                fontInfos = null;
            }
        }

        internal override FontInfo[] LoadPrograms()
        {
            FontInfo[] result;
            try
            {
                if (fontInfos == null)
                {
                    // The array always holds exactly one entry, the program read from FilePath.
                    fontInfos = new FontInfo[1] { FontInfo.FromFile(FilePath, FontProgramType.TTF) };
                }
                result = fontInfos;
            }
            catch (Exception)
            {
                result = new FontInfo[0];
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FileFontSource))
            {
                return base.Equals(obj);
            }
            // Two file sources are equal when their path strings match exactly, compared with
            // ordinal string equality.
            return ((FileFontSource)obj).FilePath == FilePath;
        }
    }
}
