// Stand-in for the PDF library "DraneZo": text (fonts, fragments, extraction). Text extraction is
// handed on to poppler's pdftotext; fonts are found with fontconfig for PDFsharp.
using System;
using System.IO;
using System.Text;
using PdfSharp.Drawing;

namespace DraneZo.Text
{
    public sealed class Font
    {
        internal Font(string name, string file) { FontName = name; File = file; }
        public string FontName { get; }
        internal string File { get; }
        public bool IsEmbedded { get; set; }
        public bool IsSubset { get; set; }
    }

    public static class FontRepository
    {
        public static void LoadFonts() { Engine.EnsureFonts(); }

        public static Font FindFont(string fontName)
        {
            Engine.EnsureFonts();
            string file = Engine.FindFontFile(fontName, false, false);
            if (file == null) throw new PdfException("Font " + fontName + " was not found");
            return new Font(fontName, file);
        }

        public static Font FindFont(string fontName, bool ignoreCase) => FindFont(fontName);

        public static Font OpenFont(string fontFilePath)
        {
            Engine.EnsureFonts();
            if (!System.IO.File.Exists(fontFilePath)) throw new FileNotFoundException(fontFilePath);
            return new Font(Path.GetFileNameWithoutExtension(fontFilePath), fontFilePath);
        }
    }

    public enum FontStyles { Regular = 0, Bold = 1, Italic = 2 }

    public sealed class TextState
    {
        public Font Font { get; set; }
        public float FontSize { get; set; } = 12;
        public FontStyles FontStyle { get; set; }
        public Color ForegroundColor { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; }
        public bool Underline { get; set; }

        internal XFont ToXFont()
        {
            Engine.EnsureFonts();
            // The family name is what fc-match resolves; a font opened from a file is used as it is.
            string family = Font?.File ?? Font?.FontName ?? "DejaVu Sans";
            var style = XFontStyleEx.Regular;
            if ((FontStyle & FontStyles.Bold) != 0) style |= XFontStyleEx.Bold;
            if ((FontStyle & FontStyles.Italic) != 0) style |= XFontStyleEx.Italic;
            return new XFont(Font?.File != null ? FileFamily(Font.File) : family, FontSize > 0 ? FontSize : 12, style);
        }

        static string FileFamily(string file) => file;
    }

    public sealed class TextFragment : BaseParagraph
    {
        public TextFragment() : this("") { }
        public TextFragment(string text) { Text = text; }
        public string Text { get; set; }
        public TextState TextState { get; } = new TextState();
    }

    /// <summary>Collects the text of the pages it visits (through pdftotext).</summary>
    public class TextAbsorber
    {
        readonly StringBuilder text = new StringBuilder();

        public string Text => text.ToString();

        internal void Visit(Page page)
        {
            var texts = page.Owner.PageTexts();
            int n = page.Number;
            if (text.Length > 0) text.Append("\r\n");
            if (n >= 1 && n <= texts.Length) text.Append(texts[n - 1].TrimEnd('\n').Replace("\n", "\r\n"));
        }

        public void Visit(Document doc) => doc.Pages.Accept(this);
    }
}
