/*
 * Carries one PDF bookmark: the internal SetTitle stores the title under a tag name, and the
 * public Title getter reads that same entry back.
 */
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    public class PdfBookmark : CustomPackage
    {
        /// <summary>
        /// Gets the bookmark name.
        /// </summary>
        public string Title
        {
            get { return GetValue(StringTable.GetTagName(-510286543)).ToClass<string>(); }
        }

        internal void SetTitle(string title)
        {
            SetValue(StringTable.GetTagName(-510286543), (object)title);
        }
    }
}
