/*
 * Font source that loads every font a folder holds by handing FolderPath to a DirectoryFontSource
 * on each call. No result is cached, so a changed FolderPath takes effect on the next load. Any
 * exception while loading gives an empty array rather than an error. Two folder sources are equal
 * when their path strings match exactly.
 */
using System;

namespace DraneZo.Text
{
    public sealed class FolderFontSource : FontSource
    {
        private string folderPath;

        public FolderFontSource(string folderPath)
        {
            this.folderPath = folderPath;
        }

        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
            }
        }

        internal override FontInfo[] LoadPrograms()
        {
            FontInfo[] result;
            try
            {
                result = new DirectoryFontSource(FolderPath).LoadPrograms();
            }
            catch (Exception)
            {
                result = new FontInfo[0];
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FolderFontSource))
            {
                return base.Equals(obj);
            }
            return ((FolderFontSource)obj).FolderPath == FolderPath;
        }
    }
}
