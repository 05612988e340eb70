using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Save options that used for the TeX and LaTeX document processing.
    /// </summary>
    public class TeXSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// This field and outputDirectoryPath behind OutDirectoryPath are independent. Setting one
        /// never changes the other.
        /// </summary>
        private string filesOutputDirectory;
        /// <summary>
        /// This list stays null until the first non-empty AddFontEncs call, so GetFontEncodings may
        /// return null. After ClearFontEncs it returns an empty list.
        /// </summary>
        private IList<string> fontEncodings;
        private int pagesCount;
        private string outputDirectoryPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TeXSaveOptions"/> class.
        /// </summary>
        public TeXSaveOptions()
        {
            this.OutputFormat = SaveFormat.TeX;
        }

        /// <summary>
        /// Determines whether the TeX output will be produced to the
        /// directory specified. It can be useful in case if TeX document produce files and required the could not be
        /// grouped in the single TeX document.
        /// </summary>
        public string OutDirectoryPath
        {
            get
            {
                return this.outputDirectoryPath;
            }
            set
            {
                this.outputDirectoryPath = value;
            }
        }


        internal IList<string> GetFontEncodings()
        {
            return this.fontEncodings;
        }

        /// <summary>
        /// Set the font encodings in the same way as <code>--font-encoding</code> command argument does.
        /// </summary>
        /// <param name="fontEncs"> Specify supported characters of the document fonts, values: {cp1250, cp1251, cp1252, latin1, latin2, latin3, latin4, latin5}. </param>
        public void AddFontEncs(params string[] fontEncs)
        {
            // Null or empty input is ignored, so it neither creates nor clears the list.
            if (fontEncs == null || fontEncs.Length == 0)
            {
                return;
            }
            
            if (this.fontEncodings == null)
            {
                // The first call copies the array as given, duplicates included. Only later calls
                // skip values already present.
                this.fontEncodings = new List<string>(fontEncs);
            }
            else
            {
                foreach (string encodings in fontEncs)
                {
                    // Contains uses ordinal comparison, so "cp1250" and "CP1250" count as
                    // different entries.
                    if (!this.fontEncodings.Contains(encodings))
                    {
                        this.fontEncodings.Add(encodings);
                    }
                }
            }
        }

        /// <summary>
        /// Clears internal collection of the font encodings.
        /// </summary>
        public void ClearFontEncs()
        {
            if (this.fontEncodings != null)
            {
                this.fontEncodings.Clear();
            }
        }

        /// <summary>
        /// Gets the number of processed pages. Used for internal purposes.
        /// </summary>
        public int PagesCount
        {
            get
            {
                return this.pagesCount;
            }
        }

        internal void SetPageCount(int pagesCount)
        {
            // PagesCount reports this value and stays 0 until this is called.
            this.pagesCount = pagesCount;
        }

        internal string GetOutputName()
        {
            return this.filesOutputDirectory;
        }

        internal void SetOutputName(string savePath)
        {
            this.filesOutputDirectory = savePath;
        }
    }
}
