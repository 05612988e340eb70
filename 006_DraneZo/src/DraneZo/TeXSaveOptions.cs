using System;
using System.IO;
using System.Collections.Generic;
using DraneZo.Text;


namespace DraneZo
{
    /// <summary>
    /// Represents TeX save options
    /// </summary>
    public class TeXSaveOptions : UnifiedSaveOptions
    {
        private string outDirectoryPath;


        /// <summary>
        /// Null until the first non-empty AddFontEncs call; GetFontEncs may therefore return null.
        /// </summary>
        private IList<string> fontEncs;


        private int pagesCount;


        private string outputFileName;


        /// <summary>
        /// Constructor
        /// </summary>
        public TeXSaveOptions()
        {
            saveFormat = DraneZo.SaveFormat.TeX;
        }


        /// <summary>
        /// Directory path for saving the document TeX and all other data.
        /// </summary>
        public string OutDirectoryPath
        {
            get { return outDirectoryPath; }
            set { outDirectoryPath = value; }
        }


        internal IList<string> GetFontEncs()
        {
            return fontEncs;
        }


        /// <summary>
        /// Add node for switching fonts.
        /// </summary>
        public void AddFontEncs(params string[] fontEncs)
        {
            // A null or empty argument changes nothing and leaves the list null if it was never
            // created.
            if (fontEncs == null)
                return;
            if (fontEncs.Length == 0)
                return;
            // The first batch is copied as given, duplicates included; only later batches are
            // checked against entries already in the list.
            if (this.fontEncs == null)
                this.fontEncs = new List<string>(fontEncs);
            else
            {
                foreach (var enc in fontEncs)
                {
                        if (!this.fontEncs.Contains(enc))
                        {
                            this.fontEncs.Add(enc);
                        }                        
                }
            }
        }


        /// <summary>
        /// Clears all nodes for switching fonts.
        /// </summary>
        public void ClearFontEncs()
        {
            // Clearing keeps the list object, so GetFontEncs gives an empty list afterwards, not
            // null.
            if (fontEncs != null)
                fontEncs.Clear();
        }   


        /// <summary>
        /// Gets pages count in this document.
        /// </summary>
        public int PagesCount
        {
            // Read-only here; the value is 0 until SetPagesCount has been called.
            get { return pagesCount; }
        }


        internal void SetPagesCount(int pagesCount)
        {
            this.pagesCount = pagesCount;
        }

        internal string GetOutputFileName()
        {
            return outputFileName;
        }

        internal void SetOutputFileName(string entryText)
        {
            outputFileName = entryText;
        }
    }
}
