/*
 * Supplies fonts from a folder by passing FolderPath to a FolderFontLoader on every request;
 * unlike the file source, nothing is cached.
 */
using System;

namespace DraneZo.Text
{
    public sealed class FolderFontSource : FontSource
    {
        private string folderPath;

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

        public FolderFontSource(string folderPath)
        {
            this.folderPath = folderPath;
        }

        internal override ConvertedValue[] __n31e8cf7b7ba2adaac7b3271b()
        {
            try
            {
                // A new loader per call means a changed FolderPath takes effect on the next
                // request.
                return new FolderFontLoader(FolderPath).__n31e8cf7b7ba2adaac7b3271b();
            }
            catch (Exception)
            {
                // Any load failure yields an empty array instead of an exception.
                return new ConvertedValue[0];
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is FolderFontSource)
            {
                // Two folder sources are equal when their paths match by ordinal string
                // comparison.
                return ((FolderFontSource)obj).FolderPath == FolderPath;
            }
            return base.Equals(obj);
        }
    }
}
