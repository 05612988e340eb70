/// <summary>
/// Walks a nested text structure and tallies sections, paragraphs, lines, words, characters and
/// spaces. Container overloads attach this visitor to their children, and text-bearing overloads
/// pass their text to CountText. Counts accumulate across visits until ResetCounts is called.
/// </summary>
internal sealed class TextStatisticsVisitor : IItemAppender {
    private int sectionCount;
    private int paragraphCount;
    private int lineCount;
    private int wordCount;
    private int characterCount;
    private int spaceCount;
    internal void ResetCounts() {
        sectionCount = 0;
        paragraphCount = 0;
        lineCount = 0;
        wordCount = 0;
        characterCount = 0;
        spaceCount = 0;
    }
    internal int GetSectionCount() {
        return sectionCount;
    }
    internal int GetParagraphCount() {
        return paragraphCount;
    }
    internal int GetLineCount() {
        return lineCount;
    }
    internal int GetWordCount() {
        return wordCount;
    }
    internal int GetCharacterCount() {
        return characterCount;
    }
    internal int GetSpaceCount() {
        return spaceCount;
    }
    public void AppendItem(HeadingBase item) {
        CountText(item);
    }
    /// <summary>
    /// A word starts at the first character after a space, a tab, a carriage return or the start of
    /// the text. Any other character, including a line feed, counts as a character. For "ab c\r"
    /// this gives 2 words, 3 characters, 1 space and 1 line. The word state restarts on each call,
    /// so a word split across two items is counted twice.
    /// </summary>
    private void CountText(HeadingBase item) {
        if (string.IsNullOrEmpty(item.dckr())) {
            return;
        }
        bool atWordStart = true;
        string text = item.dckr();
        for (int index = 0; index < text.Length; index++) {
            char current = text[index];
            if (current == ' ') {
                atWordStart = true;
                spaceCount++;
            } else if (current == '\t') {
                atWordStart = true;
            } else if (current == '\r') {
                atWordStart = true;
                lineCount++;
            } else {
                if (atWordStart) {
                    wordCount++;
                    atWordStart = false;
                }
                characterCount++;
            }
        }
    }
    public void AppendItem(uhn item) {
        foreach (zyg group in item.exwq()) {
            foreach (yus row in group.gokm()) {
                foreach (IEventCollector collector in row.gedl()) {
                    collector.Attach(this);
                }
            }
        }
    }
    /// <summary>
    /// Items of this kind, like SectionHeading items, add nothing to the counts.
    /// </summary>
    public void AppendItem(wym item) {
    }
    public void AppendItem(xss item) {
        sectionCount++;
        foreach (IEventCollector collector in item.fxsd()) {
            collector.Attach(this);
        }
    }
    public void AppendItem(cgj item) {
        foreach (xss section in item.arvj()) {
            section.Attach(this);
        }
    }
    /// <summary>
    /// The paragraph is counted before its headings are visited.
    /// </summary>
    public void AppendItem(tne item) {
        paragraphCount++;
        foreach (HeadingBase heading in item.etkn()) {
            ((IEventCollector)heading).Attach(this);
        }
    }
    /// <summary>
    /// One line is added for each paragraph after it is visited, on top of any carriage returns
    /// counted inside its text.
    /// </summary>
    public void AppendItem(bse item) {
        foreach (tne paragraph in item.aozj()) {
            paragraph.Attach(this);
            lineCount++;
        }
    }
    public void AppendItem(SectionHeading item) {
    }
    public void AppendItem(suc item) {
        CountText(item);
    }
}
