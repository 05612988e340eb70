/*
 * Supplies fonts from a single file read as TrueType, loading it on the first request and keeping
 * the result until FilePath is assigned again.
 */
using System;

namespace DraneZo.Text
{
    public sealed class FileFontSource : FontSource
    {
        private string filePath;

        private ConvertedValue[] fonts;

        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
                // Dropping the cached fonts makes the next request read the new path.
                fonts = null;
            }
        }

        public FileFontSource(string filePath)
        {
            this.filePath = filePath;
        }

        internal override ConvertedValue[] __n31e8cf7b7ba2adaac7b3271b()
        {
            try
            {
                // Loaded on the first call and reused until FilePath changes.
                if (fonts == null)
                {
                    fonts = new ConvertedValue[] { ConvertedValue.agpj(FilePath, FontFormat.TTF) };
                }
                return fonts;
            }
            catch (Exception)
            {
                // Any load failure yields an empty array instead of an exception; nothing is
                // cached, so the next request tries again.
                return new ConvertedValue[0];
            }
        }

        public override bool Equals(object obj)
        {
            // Two file sources are equal when their paths match by ordinal string comparison.
            if (obj is FileFontSource)
            {
                return ((FileFontSource)obj).FilePath == FilePath;
            }
            return base.Equals(obj);
        }
    }
}
