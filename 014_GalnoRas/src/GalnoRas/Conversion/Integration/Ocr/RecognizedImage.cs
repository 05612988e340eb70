/*
 * Holds OCR output as lines of text fragments and builds the plain text once, in the constructor,
 * by joining each line's fragment texts in order and ending every line with a newline.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GalnoRas.Conversion.Integration.Ocr
{
    public class RecognizedImage
    {
        public static readonly RecognizedImage Empty = new RecognizedImage(new List<TextLine>());

        private readonly TextLine[] lines;
        private readonly string text;

        public RecognizedImage(IEnumerable<TextLine> lines)
        {
            // The input sequence is enumerated once into this snapshot, so Lines and Text come
            // from the same data.
            var l = new List<TextLine>(lines);

            this.lines = l.ToArray();

            var no = new StringBuilder();

            foreach (var t in this.Lines)
            {
                foreach (var f in t.Fragments)
                {
                    no.Append(f.Text);
                }
                // Example: two lines with fragments "a","b" and "c" give "ab", newline, "c",
                // newline, using Environment.NewLine.
                no.AppendLine();
            }

            this.text = no.ToString();
        }

        public TextLine[] Lines
        {
            get
            {
                return this.lines;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
        }
    }
}
