/*
 * Collects the characters a FontFace must supply and answers per-character queries. AddChars
 * registers characters with a CharMapper, and SortedChars builds and caches an ascending array of
 * the mapped characters while storing the mapper's entry table. The width, ascent and descent
 * getters scale font metrics through ScaleWidth.
 */
using System.Collections;

internal sealed class GlyphMetrics {
    private Hashtable entries;
    private char[] sortedChars;
    private CharMapper mapper;
    private FontFace font;
    public GlyphMetrics(FontFace emf) {
        this.font = emf;
        this.mapper = new CharMapper(emf, false);
    }
    public void AddChars(string s) {
        for (int i = 0; i < s.Length; ++i)
            this.mapper.wef(s[i]);
    }
    /// <summary>
    /// Linear search of the sorted array; a character that is not found yields the last index, not
    /// -1.
    /// </summary>
    public int IndexOfChar(char ch) {
        int result = this.SortedChars().Length - 1;
        for (int i = 0; i < this.SortedChars().Length; ++i) {
            if (this.SortedChars()[i] == ch) {
                result = i;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// entries is only assigned inside SortedChars, so SortedChars or IndexOfChar must have run
    /// first.
    /// </summary>
    public PathBuilder3 GetEntry(char ch) {
        PathBuilder3 result = (PathBuilder3)this.entries[this.mapper.wef(ch)];
        return result;
    }
    public short GetWidth(char ch) {
        return (short)this.ScaleWidth(this.font.seh().ryk(ch).zwk(), 1024.0f);
    }
    public short GetScaledWidth(char ch, float value) {
        return (short)this.ScaleWidth(this.font.seh().ryk(ch).zwk(), value);
    }
    /// <summary>
    /// Multiplies the raw metric by fw, divides by font.sej() and converts the result with
    /// PointsToTwentieths; the other getters pass 1024 as fw.
    /// </summary>
    private short ScaleWidth(int width, float fw) {
        return (short)UnitConverter2.PointsToTwentieths((double)(width * fw / this.font.sej()));
    }
    /// <summary>
    /// In-place exchange sort: each pass swaps any smaller later element into slot i, leaving the
    /// array ascending.
    /// </summary>
    private static void SortChars(char[] arr) {
        for (int i = 0; i < arr.Length; ++i) {
            for (int j = i; j < arr.Length; ++j) {
                if (arr[j] < arr[i]) {
                    char ch = (char)arr[i];
                    arr[i] = (char)arr[j];
                    arr[j] = ch;
                }
            }
        }
    }
    public char[] SortedChars() {
        // Built only once, so characters that AddChars registers afterwards change neither the
        // cached array nor entries.
        if (this.sortedChars == null) {
            this.entries = this.mapper.wef();
            this.sortedChars = new char[this.entries.Count];
            for (int i = 0; i < this.entries.Count; ++i) {
                this.sortedChars[i] = (char)this.mapper.weg().acbi(this.mapper.weg().acbg((object)i));
            }
            SortChars(this.sortedChars);
        }
        return this.sortedChars;
    }
    public short GetAscent() {
        return (short)this.ScaleWidth(this.font.sek(), 1024.0f);
    }
    public short GetDescent() {
        return (short)this.ScaleWidth(this.font.sel(), 1024.0f);
    }
    public short GetDefaultWidth() {
        return (short)this.GetDescent();
    }
}
