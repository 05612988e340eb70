using System.Drawing.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font source that is stored in a font file.
    /// </summary>
    /// <example>This example shows how to add loaded font to character.<code lang="cs">
    /// [C#]
    /// Document pdfDocument = new Document();
    /// Page page = (Page)pdfDocument.Pages.Add();
    /// FontRepository.Sources.Add(new FileFontSource("YourPath\\TestFiles\\arial.ttf"));
    /// TextBuilder textBuilder = new TextBuilder(page);
    /// var fragment = new TextFragment("Some text");
    /// TextSegment segment = new TextSegment();
    /// Style style = segment.TextState;
    /// style.FontSize = 20;
    /// Font fontArialLoaded = FontRepository.FindFont("Arial");
    /// segment.TextState.Font = fontArialLoaded;
    /// segment.Text = "Greetings from Aspose!";
    /// fragment.Segments.Add(segment);
    /// textBuilder.AppendText(fragment);
    /// pdfDocument.Save("YourOutPath\\Output.pdf");
    /// </code></example>
    public sealed class FileFontSource : FontSource
    {
        /// <summary>
        /// Filled once on the first successful load and kept until FilePath is assigned.
        /// </summary>
        private string filePath;
        private FontFile3[] fontSources;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFontSource"/> class.
        /// </summary>
        /// <param name="filePath">Path to the font source file.</param>
        public FileFontSource(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// Path to the font source file.
        /// </summary>
        /// <example>This example shows how to add loaded font to character.<code lang="cs">
        /// [C#]
        /// Document pdfDocument = new Document();
        /// Page page = (Page)pdfDocument.Pages.Add();
        /// FontRepository.Sources.Add(new FileFontSource("YourPath\\TestFiles\\arial.ttf"));
        /// TextBuilder textBuilder = new TextBuilder(page);
        /// var fragment = new TextFragment("Some text");
        /// TextSegment segment = new TextSegment();
        /// Style style = segment.TextState;
        /// style.FontSize = 20;
        /// Font fontArialLoaded = FontRepository.FindFont("Arial");
        /// segment.TextState.Font = fontArialLoaded;
        /// segment.Text = "Greetings from Aspose!";
        /// fragment.Segments.Add(segment);
        /// textBuilder.AppendText(fragment);
        /// pdfDocument.Save("YourOutPath\\Output.pdf");
        /// </code></example>
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
                fontSources = null;
            }
        }

        internal override FontFile3[] GetFontSources()
        {
            try
            {
                // Loads lazily and caches the one-element array. A failed load is not cached: the
                // exception is swallowed and an empty array returned, so the next call tries the
                // file again.
                if (fontSources == null)
                    fontSources = new FontFile3[] { FontFile3.LoadFromPath(FilePath, FontFormat2.TTF) };

                return fontSources;
            }
            catch (System.Exception)
            {
                return new FontFile3[0];             
            }
        }

        /// <summary>
        /// Tests whether the specified object is a <see cref="FileFontSource"/> structure and is equivalent to this <see cref="FileFontSource"/> structure.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns><b>true</b> if the specified object is a <see cref="FileFontSource"/> structure and is equivalent to this <see cref="FileFontSource"/> structure; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            // Equal when the path strings match exactly, using ordinal case-sensitive comparison,
            // so two spellings of the same file count as different sources.
            if (obj is FileFontSource)
            {
                return ((FileFontSource)obj).FilePath == FilePath;
            }
                
            // Any other type falls back to the base comparison.
            return base.Equals(obj);
        }
    }
}
