using System;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Contains settings about TeX saving.
    /// </summary>
    public class TeXSaveOptions : UnifiedSaveOptions
    {
        private string outDirectoryPath;
        /// <summary>
        /// Null until the first call to AddFontEncs with at least one value, so GetFontEncodings
        /// can return null.
        /// </summary>
        private IList<string> fontEncs;
        private int pagesCount;
        private string jobName;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TeXSaveOptions()
        {
            _saveFormat = SaveFormat.TeX;
        }

        /// <summary>
        /// Path to directory where TeX resources are saved.
        /// </summary>
        public string OutDirectoryPath
        {
            get { return outDirectoryPath; }
            set { outDirectoryPath = value; }
        }

        internal IList<string> GetFontEncodings()
        {
            return fontEncs;
        }

        /// <summary>
        /// Sets additional fonts encodings. Used when Tex file is generated from Form object.
        /// </summary>
        /// <param name="fontEncs">Order array of encodings: src, dest, use. </param>
        public void AddFontEncs(params string[] fontEncs)
        {
            // A null or empty call leaves the list as it was, including staying null.
            if (fontEncs == null || fontEncs.Length == 0)
            {
                return;
            }
            if (this.fontEncs == null)
            {
                // The first call copies every value, duplicates included. Later calls append only
                // values not yet present. For example, ("a","a") then ("a","b") gives [a, a, b].
                this.fontEncs = new List<string>(fontEncs);
            }
            else
            {
                foreach (string fontEnc in fontEncs)
                {
                    if (!this.fontEncs.Contains(fontEnc))
                        this.fontEncs.Add(fontEnc);
                }
            }
        }

        /// <summary>
        /// Clears any additional fonts encodings.
        /// </summary>
        public void ClearFontEncs()
        {
            // The list instance is kept, so after a first add GetFontEncodings returns an empty
            // list here, not null.
            if (fontEncs != null)
                fontEncs.Clear();
        }

        /// <summary>
        /// Gets the pages count in the previous generation.
        /// </summary>
        public int PagesCount
        {
            // Zero until SetPagesCount is called.
            get { return pagesCount; }
        }

        internal void SetPagesCount(int value)
        {
            pagesCount = value;
        }

        /// <summary>
        /// This name is stored apart from TeXLoadOptions.JobName; the two are not linked.
        /// </summary>
        internal string GetOutputName()
        {
            return jobName;
        }

        internal void SetOutputName(string value)
        {
            jobName = value;
        }
    }
}
