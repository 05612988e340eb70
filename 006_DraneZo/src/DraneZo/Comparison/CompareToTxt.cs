/*
 * Turns comparison results into usable output. ImagesDifference pairs a source bitmap with a
 * signed per-byte difference array, and can rebuild the compared image from them or draw a
 * two-colour mask of the changed pixels. The three generators render lists of DiffOperation for
 * one page, or lists of such lists for many pages, as JSON, Markdown or PDF strings and files. The
 * Markdown generator wraps inserted and deleted text in ins and del tags and tracks the previous
 * fragment to decide on spacing. The PDF generator has its HtmlDiffOutputGenerator write HTML,
 * loads that HTML into a Document with single-page rendering and saves the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Out = System.IO;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Represents a comparison result between two images.
    /// </summary>
    public sealed class ImagesDifference : IDisposable
    {
        /// <summary>
        /// Represents a boolean variable indicating whether the object has been destroyed.
        /// </summary>
        private bool _isDestroyed;
        /// <summary>
        /// Represents the source image.
        /// </summary>
        private readonly Bitmap _sourceImage;

        /// <summary>
        /// Represents a reference to an array of color differences between two images.
        /// </summary>
        private readonly int[] _colorDifference;
        /// <summary>
        /// Exposed only through Stride; GetDestinationImage and DifferenceToImage take the stride
        /// from LockBits and never read this field.
        /// </summary>
        private readonly int _level;
        /// <summary>
        /// Represents the height of the Bitmap.
        /// </summary>
        private readonly int _height;

        /// <summary>
        /// The array is kept by reference, not copied, and Dispose later disposes sourceImage, so
        /// this object takes over that bitmap's lifetime.
        /// </summary>
        internal ImagesDifference(Bitmap sourceImage, int[] colorDifference, int level, int height)
        {
            _sourceImage = sourceImage;
            _colorDifference = colorDifference;
            _level = level;
            _height = height;
        }

        public Bitmap SourceImage
        {
            get { return _sourceImage; }
        }

        /// <summary>
        /// Returns the stored array itself, so writes by a caller change what both image methods
        /// produce.
        /// </summary>
        public int[] Difference
        {
            get { return _colorDifference; }
        }

        public int Stride
        {
            get { return _level; }
        }

        public int Height
        {
            get { return _height; }
        }

        /// <summary>
        /// Builds a new 24bpp bitmap whose bytes are source plus difference, clamped to 0..255; for
        /// example a source byte of 250 with difference 10 gives 255, and 5 with -20 gives 0. The
        /// difference array is read at the same offsets as the locked source buffer, so it must
        /// cover at least stride times height entries. The caller owns the returned bitmap;
        /// disposing this object does not dispose it.
        /// </summary>
        public Bitmap GetDestinationImage()
        {
            var originalImage = SourceImage;
            var destImage = new Bitmap(originalImage.Width, originalImage.Height, PixelFormat.Format24bppRgb);

            // Lock BitMap bits
            var destData = destImage.LockBits(new Rectangle(0, 0, destImage.Width, destImage.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            // The output is indexed with the source stride; this only works because both bitmaps
            // share width and pixel format and so have the same stride.
            int destLength = destData.Stride * destData.Height;
            byte[] outputCharArr = new byte[destLength];

            // Lock source image pixels
            var data = originalImage.LockBits(new Rectangle(0, 0, originalImage.Width, originalImage.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            // Get total lengt ho image pixels
            int byteCount = data.Stride * data.Height;
            // Create char array and fill it with pixels values
            var charArr = new byte[byteCount];
            // Copying out of unmanaged memory lets the loop below read plain managed bytes.
            Marshal.Copy(data.Scan0, charArr, 0, byteCount);

            int width = data.Width;
            int height = data.Height;
            int stride = data.Stride;

            var colorDifference = Difference;

            // Set pixel value as a sum of source pixel and difference
            for (int i = 0; i < height; i++)
            {
                // Rows are addressed by stride, not width times 3, because each GDI+ row is padded
                // to a multiple of 4 bytes; a 3-pixel row uses 9 bytes but has a stride of 12. The
                // padding bytes in the output stay zero.
                int baseIndex = i * stride;
                for (int j = 0; j < width; j++)
                {
                    // Each 24bpp pixel takes 3 consecutive bytes, stored in memory as blue, green,
                    // red.
                    int currentIndex = baseIndex + j * 3;
                    outputCharArr[currentIndex] = (byte)Clamp(charArr[currentIndex] + colorDifference[currentIndex], 0, 255);
                    outputCharArr[currentIndex + 1] = (byte)Clamp(charArr[currentIndex + 1] + colorDifference[currentIndex + 1], 0, 255);
                    outputCharArr[currentIndex + 2] = (byte)Clamp(charArr[currentIndex + 2] + colorDifference[currentIndex + 2], 0, 255);

                }
            }

            // Copy modified data to bitmap
            Marshal.Copy(outputCharArr, 0, destData.Scan0, outputCharArr.Length);
            // Both locks must be released before the bitmaps are used again; the output bytes were
            // already copied into destData above.
            originalImage.UnlockBits(data);
            destImage.UnlockBits(destData);

            return destImage;
        }

        /// <summary>
        /// Draws a mask of the same size as the source: any pixel with a nonzero difference in at
        /// least one channel gets color, and all others get backgroundColor. The source pixels
        /// themselves are never read, only the source size.
        /// </summary>
        public Bitmap DifferenceToImage(DraneZo.Color color, DraneZo.Color backgroundColor)
        {
            var sourceImage = SourceImage;
            Bitmap results = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);
            BitmapData resultsImageData = results.LockBits(new Rectangle(0, 0, results.Width, results.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int byteCount = resultsImageData.Stride * resultsImageData.Height;
            byte[] resultImageBytes = new byte[byteCount];

            int width = resultsImageData.Width;
            int height = resultsImageData.Height;
            int stride = resultsImageData.Stride;

            var colorDifference = Difference;

            var drawColor = color.ToRgb();
            var backgroundRGB = backgroundColor.ToRgb();

            for (int i = 0; i < height; i++)
            {
                int baseIndex = i*stride;
                for(int j = 0; j < width; j++)
                {
                    int currentIndex = baseIndex + j*3;
                    // A difference of (0, 0, -1) still marks the pixel, because any single nonzero
                    // channel counts as a change.
                    if (colorDifference[currentIndex] != 0 || colorDifference[currentIndex + 1] != 0 ||
                        colorDifference[currentIndex + 2] != 0)
                    {
                        // Bytes go in as B, G, R to match the 24bpp memory order, so the drawn
                        // colour comes out with the intended red and blue.
                        resultImageBytes[currentIndex] = drawColor.B;
                        resultImageBytes[currentIndex + 1] = drawColor.G;
                        resultImageBytes[currentIndex + 2] = drawColor.R;
                    }
                    else
                    {
                        resultImageBytes[currentIndex] = backgroundRGB.B;
                        resultImageBytes[currentIndex + 1] = backgroundRGB.G;
                        resultImageBytes[currentIndex + 2] = backgroundRGB.R;
                    }
                }
            }

            Marshal.Copy(resultImageBytes, 0, resultsImageData.Scan0, resultImageBytes.Length);

            results.UnlockBits(resultsImageData);
            return results;
        }

        /// <summary>
        /// Returns min below the range, max above it, and x unchanged inside it; used to keep sums
        /// within a byte.
        /// </summary>
        private static int Clamp(int x, int min, int max)
        {
            var value = x;
            return value < min ? min : (value > max ? max : x);
        }

        /// <summary>
        /// With no finalizer, disposal always runs through the disposing path here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless, so the source bitmap is disposed at
            // most once.
            if (_isDestroyed)
            {
                return;
            }
            if (disposing)
            {
                if (SourceImage != null)
                {
                    SourceImage.Dispose();
                }
            }
            _isDestroyed = true;
        }
    }

    /// <summary>
    /// Provides methods to generate JSON output for PDF differences.
    /// </summary>
    public class JsonDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// Shared by all overloads: indented output, with enum values written as their names rather
        /// than numbers.
        /// </summary>
        private readonly System.Text.Json.JsonSerializerOptions jsonOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonDiffOutputGenerator"/> class.
        /// </summary>
        public JsonDiffOutputGenerator()
        {
            jsonOptions = new System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = true
            };
            jsonOptions.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
        }

        /// <summary>
        /// Generates JSON output for a single page's differences.
        /// </summary>
        /// <param name="diffrences">A list of differences on a page.</param>
        /// <returns>A JSON representation of the differences.</returns>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            return System.Text.Json.JsonSerializer.Serialize(diffrences, jsonOptions);
        }

        /// <summary>
        /// Generates JSON output for multiple pages' differences.
        /// </summary>
        /// <param name="diffrences">A collection of differences across multiple pages.</param>
        /// <returns>A JSON representation of the differences across pages.</returns>
        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            return System.Text.Json.JsonSerializer.Serialize(diffrences, jsonOptions);
        }

        /// <summary>
        /// Generates JSON output for a single page's differences and writes it to a file.
        /// </summary>
        /// <param name="diffrences">A list of differences on a page.</param>
        /// <param name="targetFilePath">The target file path to save the JSON output.</param>
        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            var output = GenerateOutput(diffrences);
            // WriteAllText creates the file or overwrites an existing one.
            System.IO.File.WriteAllText(targetFilePath, output);
        }

        /// <summary>
        /// Generates JSON output for multiple pages' differences and writes it to a file.
        /// </summary>
        /// <param name="diffrences">A collection of differences across multiple pages.</param>
        /// <param name="targetFilePath">The target file path to save the JSON output.</param>
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            var output = GenerateOutput(diffrences);
            System.IO.File.WriteAllText(targetFilePath, output);
        }
    }

    /// <summary>
    /// Renders diffs as Markdown text with inline HTML ins and del tags, joining each page's
    /// fragments into one string.
    /// </summary>
    public class MarkdownDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// Characters from PdfUtility.WordSeparators; MarkdownDifferenceByString checks fragment
        /// edges against them to decide whether a space is needed between fragments.
        /// </summary>
        private readonly System.Collections.Generic.List<char> SPLIT_STRING;
        private readonly string INSERT_TEXT_START;
        private readonly string INSERT_TEXT_END;
        private readonly string DELETE_TEXT_START;
        private readonly string DELETE_TEXT_END;

        private readonly System.Text.RegularExpressions.Regex IMAGE_COUNTER_REGEX;
        private readonly System.Text.RegularExpressions.Regex IMAGE_REGEX;
        
        public MarkdownDiffOutputGenerator()
        {
            INSERT_TEXT_START = "<ins>";
            INSERT_TEXT_END = "</ins>";
            DELETE_TEXT_START = "<del>";
            DELETE_TEXT_END = "</del>";
            SPLIT_STRING = new System.Collections.Generic.List<char>(PdfUtility.WordSeparators);

            // IMAGE_COUNTER_REGEX finds a del tag followed, after optional whitespace, by the
            // opening of a Markdown image; IMAGE_REGEX matches an image with empty alt text
            // together with its bracketed target.
            IMAGE_COUNTER_REGEX = DraneZo.Text.RegexManager.CreateRegex(@"(<del>)\s*!\[.*\]\(", System.Text.RegularExpressions.RegexOptions.Compiled);
            IMAGE_REGEX = DraneZo.Text.RegexManager.CreateRegex(@"!\[\]\(.*\)", System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        /// <summary>
        /// Wraps one fragment in the tags for its operation and leaves leading and trailing
        /// whitespace outside them. For a delete of "  foo " the start tag goes in at index 2,
        /// giving "  &lt;del&gt;foo ", and the end tag goes one place before the end, giving "
        /// &lt;del&gt;foo&lt;/del&gt; ". Equal fragments get empty tags, so their text is
        /// unchanged.
        /// </summary>
        private string MarkdownDifferenceByString(string _lastString, DiffOperation difference)
        {
            string diffStart;
            string diffEnd;

            switch (difference.Operation)
            {
                case Operation.Delete:
                    diffStart = DELETE_TEXT_START;
                    diffEnd = DELETE_TEXT_END;
                    break;
                case Operation.Insert:
                    diffStart = INSERT_TEXT_START;
                    diffEnd = INSERT_TEXT_END;
                    break;
                default:
                    diffStart = String.Empty;
                    diffEnd = String.Empty;
                    break;
            }

            var text = difference.Text;

            // For deleted text that matches this pattern, no tags are added; the text is returned
            // with every IMAGE_REGEX match replaced by the bare image opening.
            if (difference.Operation == Operation.Delete && IMAGE_COUNTER_REGEX.IsMatch(text))
            {
                return IMAGE_REGEX.Replace(text, "![](");
            }
            
            // A whitespace-only fragment skips tagging: deleted whitespace is dropped, and
            // inserted or equal whitespace is passed on as it is.
            if (String.IsNullOrWhiteSpace(text))
            {
                return (difference.Operation == Operation.Delete) ? String.Empty : text;
            }
            
            var spacesStartCount = GetTextStartSpacesCount(text);
            var spacesEndCount = GetTextEndSpacesCount(text);

            var stringBuilder = new System.Text.StringBuilder(text);

            // Both branches insert before the first non-whitespace character, since
            // spacesStartCount is 0 in the else case.
            if (spacesStartCount != 0)
            {
                stringBuilder.Insert(spacesStartCount, diffStart);
            }
            else
            {
                stringBuilder.Insert(0, diffStart);
            }

            if (spacesEndCount != 0)
            {
                // Counting from the end keeps the position correct even though the start tag has
                // already made the text longer.
                stringBuilder.Insert(stringBuilder.Length - spacesEndCount, diffEnd);
            }
            else
            {
                stringBuilder.Append(diffEnd);
            }

            // Compatibility with last lexem
            if (_lastString != null)
            {
                // Add space before current lexem is that's required
                var isLastLexemSpecialSymbol = _lastString != String.Empty && SPLIT_STRING.Contains(_lastString[_lastString.Length - 1]);
                // Compares the last character of the previous output with the first character of
                // this one after tagging, which can be leading whitespace, a tag's '<', or the
                // text itself for equal fragments.
                var isLexemSpecialSymbol = SPLIT_STRING.Contains(stringBuilder[0]);
                // The previous output is null only for the first fragment, which never gets a
                // space; an empty previous output, such as dropped whitespace, counts as not
                // ending in a separator.
                if (isLastLexemSpecialSymbol == false && isLexemSpecialSymbol == false)
                {
                    // For example, after a previous "foo", an equal fragment "bar" becomes " bar",
                    // provided neither 'o' nor 'b' is in the separator list.
                    stringBuilder.Insert(0, ' ');
                }
            }
            
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Each fragment is formatted with the previous fragment's final output as context, so the
        /// order of the list matters. The empty and single-item shortcuts return the same text that
        /// Join would.
        /// </summary>
        public string GenerateOutput(System.Collections.Generic.List<DiffOperation> diffrences)
        {
            string lastLexem = null;
            var diffStrings = new System.Collections.Generic.List<string>();
            
            for (int i = 0; i < diffrences.Count; i++)
            {
                var newString = MarkdownDifferenceByString(lastLexem, diffrences[i]);
                lastLexem = newString;
                diffStrings.Add(newString);
            }

            if (diffStrings.Count == 0)
            {
                return String.Empty;
            }
            
            if (diffStrings.Count == 1)
            {
                return diffStrings[0];
            }
            
            return String.Join(String.Empty, diffStrings);
        }

        public void GenerateOutput(System.Collections.Generic.List<DiffOperation> diffrences, string targetFilePath)
        {
            var output = GenerateOutput(diffrences);
            System.IO.File.WriteAllText(targetFilePath, output);
        }

        /// <summary>
        /// Each page's text is followed by two newlines, the last page included; an empty outer
        /// list yields an empty string.
        /// </summary>
        public string GenerateOutput(System.Collections.Generic.List<System.Collections.Generic.List<DiffOperation>> diffrences)
        {
            System.Collections.Generic.List<DiffOperation> _mistakes;
            var outputBuilder = new System.Text.StringBuilder();
            
            foreach (System.Collections.Generic.List<DiffOperation> mistakes in diffrences)
            {
                _mistakes = mistakes;
                outputBuilder.Append(GenerateOutput(_mistakes)).Append('\n').Append('\n');
            }
            
            return outputBuilder.ToString();
        }

        public void GenerateOutput(System.Collections.Generic.List<System.Collections.Generic.List<DiffOperation>> diffrences, string targetFilePath)
        {
            var output = GenerateOutput(diffrences);
            System.IO.File.WriteAllText(targetFilePath, output);
        }

        /// <summary>
        /// Counts whitespace characters from the start up to the first non-whitespace one; "  a"
        /// gives 2.
        /// </summary>
        private int GetTextStartSpacesCount(string text)
        {
            int count = 0;
            
            foreach (char t in text)
            {
                if (!char.IsWhiteSpace(t))
                {
                    break;
                }

                count++;
            }

            return count;
        }

        /// <summary>
        /// Counts from the end in the same way; "a \t" gives 2, and an empty string gives 0.
        /// </summary>
        private int GetTextEndSpacesCount(string text)
        {
            int count = 0;
            int index = text.Length - 1;
            
            while (index >= 0)
            {
                if (!char.IsWhiteSpace(text[index]))
                {
                    break;
                }

                count++;
                index--;
            }

            return count;
        }

    }

    /// <summary>
    /// A mutable holder of optional styles; PdfOutputGenerator applies only the styles that are not
    /// null and leaves the HTML generator's own value for the rest.
    /// </summary>
    public class OutputTextStyle
    {
        private TextStyle _insertedStyle;
        private TextStyle _deletedStyle;
        private TextStyle _equalStyle;
        private bool _strikethroughDeleted;

        public TextStyle InsertedStyle
        {
            get { return _insertedStyle; }
            set { _insertedStyle = value; }
        }

        public TextStyle DeletedStyle
        {
            get { return _deletedStyle; }
            set { _deletedStyle = value; }
        }

        public TextStyle EqualStyle
        {
            get { return _equalStyle; }
            set { _equalStyle = value; }
        }

        public bool StrikethroughDeleted
        {
            get { return _strikethroughDeleted; }
            set { _strikethroughDeleted = value; }
        }
    }

    public class PdfOutputGenerator : IFileOutputGenerator
    {
        /// <summary>
        /// Stays null unless a constructor sets it, and then the load options keep their own page
        /// settings.
        /// </summary>
        private readonly PageInfo _pageInfo;
        private readonly HtmlDiffOutputGenerator _htmlGeneratorPart;

        public PdfOutputGenerator()
        {
            _htmlGeneratorPart = new HtmlDiffOutputGenerator();
        }

        public PdfOutputGenerator(PageInfo pageInfo)
        {
            _htmlGeneratorPart = new HtmlDiffOutputGenerator();
            _pageInfo = pageInfo;
        }

        /// <summary>
        /// textStyle is dereferenced directly, so it must not be null; pageInfo may be.
        /// </summary>
        public PdfOutputGenerator(OutputTextStyle textStyle, PageInfo pageInfo)
        {
            _pageInfo = pageInfo;

            _htmlGeneratorPart = new HtmlDiffOutputGenerator
            {
                StrikethroughDeleted = textStyle.StrikethroughDeleted
            };

            if (textStyle.DeletedStyle != null)
            {
                _htmlGeneratorPart.DeleteStyle = textStyle.DeletedStyle.ToStyleString();
            }
            if (textStyle.InsertedStyle != null)
            {
                _htmlGeneratorPart.InsertStyle = textStyle.InsertedStyle.ToStyleString();
            }
            if (textStyle.EqualStyle != null)
            {
                _htmlGeneratorPart.EqualStyle = textStyle.EqualStyle.ToStyleString();
            }
        }

        /// <summary>
        /// Writes the page's HTML into memory, loads it as a document with everything rendered onto
        /// one page, and saves that document to targetFilePath.
        /// </summary>
        public void GenerateOutput(System.Collections.Generic.List<DiffOperation> diffrences, string targetFilePath)
        {
            var htmlOutput = _htmlGeneratorPart.GenerateOutput(diffrences);

            var loadOptions = new HtmlLoadOptions();
            loadOptions.IsRenderToSinglePage = true;

            if (_pageInfo != null)
            {
                loadOptions.PageInfo = _pageInfo;
            }

            using (var htmlOutputStream = new Out.MemoryStream())
            using (var streamWriter = new Out.StreamWriter(htmlOutputStream))
            {
                streamWriter.Write(htmlOutput);
                // Flushing pushes the buffered text into the stream, and rewinding lets the
                // Document read it from the start; without these steps the loader would see
                // incomplete or no input.
                streamWriter.Flush();
                htmlOutputStream.Position = 0;

                using (var htmlDocument = new Document(htmlOutputStream, loadOptions))
                {
                    htmlDocument.Save(targetFilePath);
                }
            }
        }

        /// <summary>
        /// Renders each inner list the same way as the single-page overload, saves it to a
        /// temporary file, reopens it and appends its page to one combined document, so the output
        /// has one page per inner list, in list order.
        /// </summary>
        public void GenerateOutput(System.Collections.Generic.List<System.Collections.Generic.List<DiffOperation>> diffrences, string targetFilePath)
        {
            var loadOptions = new HtmlLoadOptions();
            loadOptions.IsRenderToSinglePage = true;

            if (_pageInfo != null)
            {
                loadOptions.PageInfo = _pageInfo;
            }

            using (var outputDocument = new Document())
            {
                foreach (var mistakes in diffrences)
                {
                    var htmlOutput = _htmlGeneratorPart.GenerateOutput(mistakes);
                    using (var htmlOutputStream = new Out.MemoryStream())
                    using (var streamWriter = new Out.StreamWriter(htmlOutputStream))
                    {
                        streamWriter.Write(htmlOutput);
                        streamWriter.Flush();
                        htmlOutputStream.Position = 0;

                        // A random name under the temp folder keeps the per-page files apart; each
                        // one is deleted once its page has been copied.
                        var tempPdfPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

                        using (var tempHtmlDocument = new Document(htmlOutputStream, loadOptions))
                        {
                            tempHtmlDocument.Save(tempPdfPath);
                        }

                        using (var pdfDocument = new Document(tempPdfPath))
                        {
                            // Only the page at index 1 of each temporary document is copied, which
                            // relies on single-page rendering putting the whole inner list on that
                            // page; the page is added while pdfDocument is still open.
                            outputDocument.Pages.Add(pdfDocument.Pages[1]);
                        }

                        System.IO.File.Delete(tempPdfPath);
                    }
                }

                // Saved only after every page has been appended; an empty outer list saves a
                // document with no added pages.
                outputDocument.Save(targetFilePath);
            }
        }
    }
}
