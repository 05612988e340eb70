/// <summary>
/// Classifies characters one at a time and keeps the previous class between calls. Each class from
/// CharInfo3.evpw is first folded. The result then comes either from fixed rules or from the
/// CharInfo3.evpx table for the previous and current class pair. Call Reset before new text, or the
/// old state carries over.
/// </summary>
internal sealed class TextSegmenter
{
    private byte previousClass;
    private bool pendingJoin;

    public TextSegmenter() { Reset(); }

    /// <summary>
    /// 255 marks that no character has been seen yet, so the next call returns 4.
    /// </summary>
    public void Reset() { previousClass = 255;
        pendingJoin = false; }

    public byte Classify(char ch) { byte current = CharInfo3.evpw(ch);
switch (current) {
case 0:
case 1:
case 32:
case 36:
current = 2; break;
case 31:
System.Globalization.UnicodeCategory category = char.GetUnicodeCategory(ch);
current = (category == System.Globalization.UnicodeCategory.NonSpacingMark || category == System.Globalization.UnicodeCategory.SpacingCombiningMark) ? (byte)9 : (byte)2; break;
}
byte previous = previousClass;
if (previous == 6 || previous == 23 || previous == 24 || (previous == 11 && current != 23)) { Reset(); previousClass = current; return 5; }
if (previous == 255) { previousClass = current; if (previousClass == 9) { previousClass = 2; } return 4; }
if (current == 6 || current == 11 || current == 23 || current == 24) { previousClass = current; return 4; }
// Class 33 leaves previousClass unchanged and sets pendingJoin, which the next call that reaches
// the pair table consumes.
if (current == 33) { pendingJoin = true; return 4; }
bool joined = pendingJoin; pendingJoin = false; byte result = CharInfo3.evpx(previousClass, current); switch (result) {
case 0:
case 4:
previousClass = current; return result;
case 1:
previousClass = current; if (joined) { return 1; } return 4;
case 2:
if (joined) { previousClass = current; return 2; } return 4;
case 3:
if (joined) { previousClass = current; } return 3;
} return result; }
}
