/*
 * Lays the segments out into blocks once at construction and extracts the text inside the given
 * rectangle. The extracted text is stored and returned as the key. ParseContent ignores its inputs
 * and returns empty results. FindNext locates a pattern in the stored text from a start index,
 * either as a plain substring or as a regular expression.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Text;

internal sealed class PageTextExtractor : PageRegion {
    private string text;

    public PageTextExtractor(List<TextSegment3> segments, Rectangle rect)
        : base(segments, rect) {
        TextBlockBuilder builder = new TextBlockBuilder();
        builder.Layout(segments);
        TextExtractor2 extractor = new TextExtractor2(builder.Blocks(), rect);
        // Text is computed only here, so later changes to the segment list are not reflected in
        // the key.
        text = extractor.ExtractText();
    }

    public PageTextExtractor(List<TextSegment3> segments, Rectangle rect, TextExtractionOptions options)
        : base(segments, rect) {
        TextBlockBuilder builder = new TextBlockBuilder();
        builder.Layout(segments);
        TextExtractor2 extractor = new TextExtractor2(builder.Blocks(), rect, options);
        text = extractor.ExtractText();
    }

    public override string GetKey() {
        return text;
    }

    /// <summary>
    /// Leaves position unchanged and reports an empty state text, zero count, null queries and an
    /// empty array whatever pattern is given.
    /// </summary>
    public override TextSegment3[] ParseContent(ref int position, string pattern, bool isRegex, out TextEditState state, out int count, out QueryState[] queries) {
        state = new TextEditState();
        state.SetText(string.Empty);
        count = 0;
        queries = null;
        return new TextSegment3[0];
    }

    private void FindNext(string pattern, int start, bool isRegex, out int index, out int length, out string value) {
        if (!isRegex) {
            // In plain mode, length and value are set to the pattern even when IndexOf returns -1,
            // so callers must test the index; "abcabc" searched for "bc" from 2 gives index 4.
            index = text.IndexOf(pattern, start);
            length = pattern.Length;
            value = pattern;
            return;
        }
        // In regex mode a failed match yields index -1, length 0 and an empty value; a success
        // reports the match's actual span, which can differ from the pattern's length.
        Match match = RegexManager.CreateRegex(pattern).Match(text, start);
        if (match.Success) {
            index = match.Index;
            length = match.Length;
            value = match.Value;
        } else {
            index = -1;
            length = 0;
            value = string.Empty;
        }
    }
}
