using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Allows to specify how the PDF file will be saved and what actions must be performed after the file is saved.
    /// </summary>
    public class TeXSaveOptions : UnifiedSaveOptions
    {
        private string outDirectoryPath;
        /// <summary>
        /// Null until the first non-empty AddFontEncs call, so GetFontEncodings can return null.
        /// </summary>
        private IList<string> fontEncodings;
        private int pagesCount;
        private string outputName;

        /// <summary>
        /// Initializes a new instance of the TeXSaveOptions class.
        /// </summary>
        public TeXSaveOptions()
        {
            this.saveFormat = SaveFormat.TeX;
        }

        /// <summary>
        /// Gets or sets path to directory to save tex-document, its fonts and images.
        /// </summary>
        public string OutDirectoryPath
        {
            get { return this.outDirectoryPath; }
            set { this.outDirectoryPath = value; }
        }

        internal IList<string> GetFontEncodings()
        {
            return this.fontEncodings;
        }

        /// <summary>
        /// Adds font encodings that are not yet in the list.
        /// </summary>
        /// <param name="fontEncs">The font encodings.</param>
        public void AddFontEncs(params string[] fontEncs)
        {
            // Null or empty input changes nothing, and a null list stays null.
            if (fontEncs == null || fontEncs.Length == 0)
            {
                return;
            }
            if (this.fontEncodings == null)
            {
                // The first call copies the array as given, so duplicates inside it are kept. Only
                // later calls skip entries already present.
                this.fontEncodings = new List<string>(fontEncs);
            }
            else
            {
                foreach (string str in fontEncs)
                {
                    // Contains compares strings ordinally and case-sensitively, so "T1" and "t1"
                    // are both kept.
                    if (!this.fontEncodings.Contains(str))
                    {
                        this.fontEncodings.Add(str);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the font encodings.
        /// </summary>
        public void ClearFontEncs()
        {
            // The list object is kept, so after clearing GetFontEncodings returns an empty list,
            // not null.
            if (this.fontEncodings != null)
            {
                this.fontEncodings.Clear();
            }
        }

        /// <summary>
        /// Gets the pages count.
        /// </summary>
        public int PagesCount
        {
            // 0 until the library calls SetPagesCount.
            get { return this.pagesCount; }
        }

        internal void SetPagesCount(int value)
        {
            this.pagesCount = value;
        }

        internal string GetOutputName()
        {
            return this.outputName;
        }

        internal void SetOutputName(string value)
        {
            this.outputName = value;
        }
    }
}
