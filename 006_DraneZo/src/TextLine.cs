/*
 * Turns one text block into positioned fragments and then moves and re-clips those fragments as
 * words. The constructor reads the block's position and scaled width, then BuildNodes cuts the
 * text into tokens and creates one TimingNode per token, each placed at a running x. Arrange
 * groups the nodes, merges or splits them into FontEntry words and hands each word to PlaceWord.
 * PlaceWord either moves the block, splitting it when only part of the text is placed, or adjusts
 * its clipping, and then inserts rectangle operators into the content. textBlock is shared state:
 * SplitBlock replaces it word by word, and previousBlock keeps the block that was replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Text;
using DraneZo.Operators;
internal sealed partial class TextLine : IComparable<TextLine>
{
/// <summary>
/// Block that was current before the latest split. It stays null until PlaceWord first splits, and
/// in that case UpdateClippingPath returns without doing anything.
/// </summary>
private TextSegment3 previousBlock;
/// <summary>
/// Copy of the block's cached bounds, or null when the block has none. OverlapsVertically falls
/// back to comparing tops when either line's bounds are null.
/// </summary>
private readonly Rectangle bounds;
private readonly double lineHeight;
/// <summary>
/// One node per token, in match order, filled once by BuildNodes and later grouped by Arrange.
/// </summary>
private readonly List<TimingNode> segments;
/// <summary>
/// Current block. SetBlock replaces it with the piece left after a word is split off, so later
/// words are placed against that piece.
/// </summary>
private TextSegment3 textBlock;
private readonly TextFitLayout layout;
private readonly double originX;
private int lineIndex;
private readonly double originY;
private readonly double top;
/// <summary>
/// Scaled width of the whole block; GetEnd adds it to originX to give the right end of the line.
/// </summary>
private double offset;
/// <summary>
/// When true, an empty text still gets one placeholder node, every node is locked, a hidden block
/// is always repositioned and ShrinkHeight is allowed to run.
/// </summary>
private readonly bool allowEmpty;
private readonly double width;
private readonly double scalingCoefficient;
/// <summary>
/// The assignment order matters: scalingCoefficient and the block must be set before BuildNodes,
/// because BuildNodes reads both of them.
/// </summary>
internal TextLine(TextFitLayout parent, TextSegment3 pdfTextState, bool flag, double scalingCoef)
{
scalingCoefficient = scalingCoef;
layout = parent;
SetBlock(pdfTextState);
var rect = pdfTextState.GetCachedBounds();
// A new rectangle is built from the cached corners, so later changes to the cached object do not
// affect overlap tests.
bounds = rect == null ? null : new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
lineHeight = pdfTextState.GetLineHeight();
segments = new List<TimingNode>();
var fontPointX = pdfTextState.GetOffsetX(0);
var fontPointY = pdfTextState.GetOffsetY(0, CoordinateOrigin.BaseLine);
originX = parent.ScaleX(fontPointX, fontPointY);
originY = parent.ScaleY(fontPointX, fontPointY);
width = pdfTextState.GetDescenderOffset() * scalingCoef;
// top equals originY. It is kept in a separate field so that overlap tests compare the value fixed
// at construction.
top = GetOriginY();
SetOffset(pdfTextState.GetWidth(false) * scalingCoef);
allowEmpty = flag;
BuildNodes();
}
/// <summary>
/// Matches a run of non-whitespace plus any trailing whitespace, so "ab  cd" yields the tokens "ab
/// " and "cd".
/// </summary>
private static readonly System.Text.RegularExpressions.Regex TokenPattern = DraneZo.Text.RegexManager.CreateRegex("\\S+(\\s?)+", System.Text.RegularExpressions.RegexOptions.Compiled);
/// <summary>
/// Counts a token as a word if it holds at least one word character or hyphen: "--" qualifies,
/// "..." does not.
/// </summary>
private static readonly System.Text.RegularExpressions.Regex WordPattern = DraneZo.Text.RegexManager.CreateRegex("[\\w\\-]+", System.Text.RegularExpressions.RegexOptions.Compiled);
/// <summary>
/// Because each token ends in at most one whitespace run, counting matches of this pattern on a
/// token gives 0 or 1.
/// </summary>
private static readonly System.Text.RegularExpressions.Regex WhitespacePattern = DraneZo.Text.RegexManager.CreateRegex("\\s+", System.Text.RegularExpressions.RegexOptions.Compiled);
private static readonly IComparer<TimingNode> NodeComparer = new SegmentComparer();
private static readonly IComparer<FontEntry> WordComparer = new FragmentComparer();
internal List<TimingNode> GetSegments()
{
return this.segments;
}
internal TextSegment3 GetBlock()
{
return this.textBlock;
}
private void SetBlock(TextSegment3 pdfTextState)
{
this.textBlock = pdfTextState;
}
internal TextFitLayout GetLayout()
{
return this.layout;
}
internal double GetOriginX()
{
return this.originX;
}
internal int GetLineIndex()
{
return this.lineIndex;
}
internal void SetLineIndex(int p)
{
this.lineIndex = p;
}
internal double GetOriginY()
{
return this.originY;
}
internal double GetTop()
{
return this.top;
}
internal double GetOffset()
{
return this.offset;
}
private void SetOffset(double space)
{
this.offset = space;
}
internal bool GetAllowEmpty()
{
return this.allowEmpty;
}
internal double GetWidth()
{
return this.width;
}
private double GetScalingCoefficient()
{
return this.scalingCoefficient;
}
internal double GetEnd()
{
return this.GetOriginX() + this.GetOffset();
}
/// <summary>
/// Measures each token against the block and lays the nodes out left to right from the block's
/// scaled origin.
/// </summary>
private void BuildNodes()
{
TimingNode fragment;
TimingNode lastLinebreak;
double fragmentWidth;
double prevWidth;
int offset;
string fragmentText;
// The text comes from GetSourceText, so the option that selects the alternative text also changes
// how the tokens fall.
var text = this.GetSourceText();
var matches = TokenPattern.Matches(text);
offset = 0;
var lineBreakOffset = 0;
var fontPoint = this.GetBlock().GetOffsetX(0);
var fontPointY = this.GetBlock().GetOffsetY(0, CoordinateOrigin.BaseLine);
prevWidth = this.GetLayout().ScaleX(fontPoint, fontPointY);
var fragmentY = this.GetLayout().ScaleY(fontPoint, fontPointY);
foreach (System.Text.RegularExpressions.Match match in matches)
{
fragmentText = match.Value;
var begin = match.Index;
var end = match.Index + match.Length - 1;
var isWord = WordPattern.IsMatch(fragmentText);
var linebreaksCount = WhitespacePattern.Matches(match.Value).Count;
lineBreakOffset += linebreaksCount;
// The start index is shifted by the whitespace runs before this token, and the end index by the
// runs including this one, so trailing space is not measured. For "ab cd", "ab " gives the range
// (0,1) and "cd" gives (2,3).
fragmentWidth = this.GetBlock().MeasureWidth(begin - offset, end - lineBreakOffset, true);

// When the block reports zero width, the token text is measured through the graphics state at the
// block's line height.
if (fragmentWidth == 0)
{
fragmentWidth = this.GetBlock().GetGraphicsState().gdtx().__n7dbf94d4ed58b7dda7bc3c05(fragmentText, this.GetBlock().GetLineHeight());
}
// Scaling comes after the fallback, so widths from both paths end up in the same units.
fragmentWidth *= this.GetScalingCoefficient();
offset += linebreaksCount;
var linebreak = match.Groups["space"].Success;
fragment = new TimingNode(fragmentText, this, begin, end, this.GetWidth(), isWord, linebreak, this.GetScalingCoefficient());
fragment.SetEarliestStart(prevWidth);
fragment.UpdateFinish(fragmentY);
fragment.SetOffset(fragmentWidth);
// Min and max time record the node's untouched position. TryFindNearest on other lines reads them
// later to work out how far this node has moved.
fragment.SetMinTime(fragment.GetEarliestStart());
fragment.SetMaxTime(fragment.GetFinish());
this.GetSegments().Add(fragment);
// The running x advances by the scaled width, so each node starts where the previous one ended.
prevWidth += fragmentWidth;
fragment.SetIsLocked(this.GetAllowEmpty());
}
// Only completely empty text gets a zero-width placeholder. Whitespace-only text has no tokens and
// is not empty, so it yields no nodes at all.
if (matches.Count == 0 && (this.GetAllowEmpty() && text.Equals(string.Empty)))
{
lastLinebreak = new TimingNode(string.Empty, this, 0, 0, this.GetWidth(), false, false, GetScalingCoefficient());
lastLinebreak.SetEarliestStart(prevWidth);
lastLinebreak.UpdateFinish(fragmentY);
lastLinebreak.SetOffset(0);
lastLinebreak.SetMinTime(lastLinebreak.GetEarliestStart());
lastLinebreak.SetMaxTime(lastLinebreak.GetFinish());
this.GetSegments().Add(lastLinebreak);
lastLinebreak.SetIsLocked(this.GetAllowEmpty());
}
}
/// <summary>
/// Orders lines by originX and breaks ties by line index.
/// </summary>
public int CompareTo(TextLine afew)
{
if (this.GetOriginX() > afew.GetOriginX())
{
return 1;
}
else if (this.GetOriginX() < afew.GetOriginX())
{
return -1;
}
else
{
return this.GetLineIndex().CompareTo(afew.GetLineIndex());
}
}
/// <summary>
/// Words are processed in index order. snippetNumber is passed by reference so that each split can
/// advance the numbering for the words that follow.
/// </summary>
internal void Arrange()
{
var rows = this.GroupByLine(out var totalLineCount);
// Counts words across all groups, so in split mode a single group containing one gap already
// counts as multiline.
bool multiline = totalLineCount > 1;
int snippetNumber = 0;
foreach (var snippet in this.FlattenWords(rows))
{
snippet.Shift(snippetNumber);
// The layout's leading and trailing offsets are added to every word before it is placed.
snippet.SetOffset(snippet.GetOffset() + this.GetLayout().GetLeadingOffset());
snippet.SetAdvance(snippet.GetAdvance() + this.GetLayout().GetTrailingOffset());
this.PlaceWord(snippet, multiline, ref snippetNumber);
}
}
/// <summary>
/// Concatenating the groups loses their key order, so the list is re-sorted by word index and then
/// by count.
/// </summary>
private List<FontEntry> FlattenWords(SortedList<int, List<FontEntry>> aafa)
{
var arrayOfSnippets = new List<FontEntry>();
foreach (KeyValuePair<int, List<FontEntry>> section in aafa)
{
arrayOfSnippets.AddRange(section.Value);
}

arrayOfSnippets.Sort(WordComparer);
return arrayOfSnippets;
}
/// <summary>
/// Groups nodes by the key read from each node's current value, sorts every group by start, index
/// and level, and then turns each group into words. totalLineCount receives the number of words
/// produced.
/// </summary>
private SortedList<int, List<FontEntry>> GroupByLine(out int totalLineCount)
{
TimingNode parentBox;
totalLineCount = 0;
var lines = new SortedList<int, List<TimingNode>>();
int lineNum;
List<TimingNode> line;
foreach (var item in this.GetSegments())
{
parentBox = item;
lineNum = parentBox.GetCurrent().fvtr();
if (lines.TryGetValue(lineNum, out line))
{
line.Add(parentBox);
continue;
}
line = new List<TimingNode>();

line.Add(parentBox);
lines.Add(lineNum, line);
}
var result = new SortedList<int, List<FontEntry>>();
foreach (var entry in lines)
{
var items = entry.Value;
items.Sort(NodeComparer);
// The option chooses between splitting a group at horizontal gaps and merging the whole group into
// one word.
if (this.GetLayout().GetOptions().fthd())
{
var words = this.SplitWords(items);
result.Add(entry.Key, words);
totalLineCount += words.Count;
}
else
{
var word = this.MergeLine(items);
result.Add(entry.Key, new List<FontEntry> { word });
totalLineCount += 1;
}
}
return result;
}
/// <summary>
/// Joins every label in the group. Index, start and finish come from the first node, the level from
/// the last node, and the width is the largest right edge.
/// </summary>
private FontEntry MergeLine(List<TimingNode> lineSnippet)
{
StringBuilder word = new StringBuilder();
var lastFragment = lineSnippet[0];
TimingNode lastSnippet;
lastSnippet = lineSnippet[0];
var widestFragment = GetRightEdge(lastSnippet);
foreach (var item in lineSnippet)
{
word.Append(item.GetLabel());
lastSnippet = item;
widestFragment = System.Math.Max(widestFragment, GetRightEdge(item));
}
return new FontEntry(word.ToString(), lastFragment.GetIndex(), lastSnippet.GetLevel(), lastFragment.GetEarliestStart(), lastFragment.GetFinish(), lastFragment.IsFirstSibling(), widestFragment, new List<TimingNode>(lineSnippet));
}
/// <summary>
/// Starts a new word wherever a node does not begin where the previous one ended. For nodes A
/// ending at 10, B starting at 10 and C starting at 15, the words are "AB" and "C".
/// </summary>
private List<FontEntry> SplitWords(List<TimingNode> lineSnippet)
{
StringBuilder word = new StringBuilder();
var words = new List<FontEntry>();
var wordSnippets = new List<TimingNode>(lineSnippet.Count);
var lastFragment = lineSnippet[0];
TimingNode lastSnippet;
lastSnippet = lineSnippet[0];
var widestFragment = GetRightEdge(lastSnippet);
foreach (var item in lineSnippet)
{
// The first item is compared with itself and is never a gap, so no empty word is emitted before
// it.
if (this.IsGap(item, lastSnippet))
{
// The finished word takes its index and start from its first node and its level from the node just
// before the gap.
this.AddWord(words, word, lastFragment.GetIndex(), lastSnippet.GetLevel(), lastFragment.GetEarliestStart(), lastFragment.GetFinish(), lastFragment.IsFirstSibling(), widestFragment, wordSnippets);
lastFragment = item;
widestFragment = GetRightEdge(item);
}
else
{
widestFragment = System.Math.Max(widestFragment, GetRightEdge(item));
}
word.Append(item.GetLabel());
wordSnippets.Add(item);
lastSnippet = item;
}
this.AddWord(words, word, lastFragment.GetIndex(), lastSnippet.GetLevel(), lastFragment.GetEarliestStart(), lastFragment.GetFinish(), lastFragment.IsFirstSibling(), widestFragment, wordSnippets);
return words;
}
/// <summary>
/// Taking the larger of start and end means a node with negative width still reports its start as
/// its right edge.
/// </summary>
private static double GetRightEdge(TimingNode parentBox)
{
return System.Math.Max(parentBox.GetEarliestStart(), parentBox.GetEnd());
}
private void AddWord(List<FontEntry> words, StringBuilder strbuilder, int startIndex, int endIndex, double startx, double starty, bool leadingWS, double width, List<TimingNode> snippets)
{
// The node list is copied before it is cleared, so the word keeps its own nodes while the buffer
// is reused for the next word.
FontEntry word = new FontEntry(strbuilder.ToString(), startIndex, endIndex, startx, starty, leadingWS, width, new List<TimingNode>(snippets));
words.Add(word);
strbuilder.Clear();
snippets.Clear();
}
/// <summary>
/// Two nodes are joined when the later one starts within 0.001 of the earlier one's end.
/// </summary>
private bool IsGap(TimingNode snippet, TimingNode fragment)
{
if (snippet == fragment)
{
return false;
}
if (System.Math.Abs((snippet.GetEarliestStart() - fragment.GetEnd())) < 0.001)
{
return false;
}
return true;
}
/// <summary>
/// Compares the word's position in the block with its target bounds. Movement is allowed up to 0.1
/// on the first axis and 0.5 on the second before the block is moved.
/// </summary>
private void PlaceWord(FontEntry word, bool multiline, ref int wordNumber)
{
double x = GetBlock().GetOffsetX(word.GetIndex());
double y = GetBlock().GetOffsetY(word.GetIndex());
var transformed = GetLayout().CreateBounds(word.GetOffset(), word.GetAdvance());

// A whitespace-only, zero-width line may take its target from the movement of the nearest node on
// another line.
if (TryFindNearest(x, y, transformed, out var nearest))
{
transformed = nearest;
}
transformed = ApplyParentMargin(word, transformed);
var shiftedX = IsShifted(transformed.Width, x, 0.1);
var shiftedY = IsShifted(transformed.Height, y, 0.5);

if (shiftedX || shiftedY || (this.GetAllowEmpty() && this.GetBlock().GetHidden()))
{
// When the word covers the whole source text, the block is moved in place and nothing is split
// off.
if (word.GetName() == GetSourceText())
{
AdjustSpacing(word);
transformed = AlignToBaseline(word, transformed);
shiftedX = IsShifted(transformed.Width, x, 0.1);
shiftedY = IsShifted(transformed.Height, y, 0.5);

MoveBlock(x, y, transformed.Width, transformed.Height, shiftedX, shiftedY);
return;
}
AdjustSpacing(word);

// The split happens before the move, so MoveBlock still acts on the original block; the remaining
// piece becomes current only afterwards.
var cleaned = SplitBlock(word, ref wordNumber);
transformed = AlignToBaseline(word, transformed);
shiftedX = IsShifted(transformed.Width, x, 0.1);
shiftedY = IsShifted(transformed.Height, y, 0.5);

MoveBlock(x, y, transformed.Width, transformed.Height, shiftedX, shiftedY);

GetBlock().SetSavedMarker(null);

previousBlock = GetBlock();
SetBlock(cleaned);
return;
}

// When nothing moved, a multiline line still splits off the word. A single-word line only has its
// clipping path and height adjusted.
if (multiline)
{
previousBlock = GetBlock();
SetBlock(SplitBlock(word, ref wordNumber));
}
else
{
UpdateClippingPath(GetBlock(), GetBlock());
ShrinkHeight(GetBlock());
}
}
/// <summary>
/// Recomputes the target from the word's weight, the layout's leading offset, the span height and
/// the word's scale. The difference from the current position is stored as the margin on every node
/// of the word.
/// </summary>
private Extent AlignToBaseline(FontEntry word, Extent transformed)
{
if (!GetLayout().GetOptions().fthv() || GetBlock() == null || GetBlock().GetCharacters() == null ||
    string.IsNullOrWhiteSpace(GetBlock().GetCharacters().fvdt()))
{
return transformed;
}

var spanHeight = GetBlock().GetWidth(false) * GetScalingCoefficient();

if (spanHeight <= 0)
{
return transformed;
}

var currentY = GetLayout().ScaleX(transformed.Width, transformed.Height);
var targetBaselineY = word.GetWeight() + GetLayout().GetLeadingOffset() - spanHeight + word.GetScale();
var targetLocation = GetLayout().CreateBounds(targetBaselineY, word.GetAdvance());
// For a scale of 0, a target of 12 and a current value of 10, each node receives a margin of 2.
var offset = word.GetScale() + targetBaselineY - currentY;
foreach (var snippet in word.GetItems())
{
snippet.SetMargin(offset);
}

return targetLocation;
}

/// <summary>
/// A one-node span word takes its parent node's margin as its scale and is shifted by it. This only
/// happens when the parent shares the node's current value, belongs to another line and has a
/// margin of 0.001 or more.
/// </summary>
private Extent ApplyParentMargin(FontEntry word, Extent transformed)
{
if (!GetLayout().GetOptions().fthv() || word.GetItems().Count != 1)
{
return transformed;
}

var snippet = word.GetItems()[0];
var prevSnippet = snippet.GetParent();
if (!snippet.GetIsSpan() || prevSnippet == null || snippet.GetCurrent() != prevSnippet.GetCurrent() ||
    prevSnippet.GetGraph() == this || Math.Abs(prevSnippet.GetMargin()) < 0.001)
{
return transformed;
}

word.SetScale(prevSnippet.GetMargin());
var currentX = GetLayout().ScaleX(transformed.Width, transformed.Height);
var currentY = GetLayout().ScaleY(transformed.Width, transformed.Height);
return GetLayout().CreateBounds(currentX + word.GetScale(), currentY);
}
/// <summary>
/// Scores nodes on non-flowing lines that overlap this one vertically. The score is the horizontal
/// gap outside a node's range, which is 0 inside it, plus the difference from its recorded max
/// time.
/// </summary>
private bool TryFindNearest(double originalX, double originalY, Extent transformed, out Extent nearest)
{
nearest = transformed;

if (!this.CanFlow())
{
return false;
}

var tx = GetLayout().ScaleX(originalX, originalY);
var ty = GetLayout().ScaleY(originalX, originalY);

TimingNode closest = null;
double bestScore = double.MaxValue;

foreach (var container in GetLayout().GetLines())
{
if (container == null || container == this || container.CanFlow() || !this.OverlapsVertically(container))
{
continue;
}
foreach (var item in container.GetSegments())
{
if (item.GetIsRoot())
{
continue;
}

// Taking min and max handles nodes whose offset is negative.
var itemStart = Math.Min(item.GetMinTime(), item.GetMinTime() + item.GetOffset());
var itemEnd = Math.Max(item.GetMinTime(), item.GetMinTime() + item.GetOffset());

var horizontalDistance = 0.0;
if (tx < itemStart)
{
horizontalDistance = itemStart - tx;
}
else if (tx > itemEnd)
{
horizontalDistance = tx - itemEnd;
}

var verticalDistance = Math.Abs(item.GetMaxTime() - ty);
var score = horizontalDistance + verticalDistance;

if (score < bestScore)
{
bestScore = score;
closest = item;
}
}
}

if (closest == null)
{
return false;
}

var closestLoc = GetLayout().CreateBounds(closest.GetMinTime(), closest.GetMaxTime());
var closestPosInPlace = GetLayout().CreateBounds(closest.GetEarliestStart(), closest.GetFinish());

// The result is this word's original position moved by the same amount the closest node moved. A
// node recorded at (50,20) and now at (55,20) shifts the word by (5,0) in transformed units.
nearest = new Extent(originalX + closestPosInPlace.Width - closestLoc.Width,
                  originalY + closestPosInPlace.Height - closestLoc.Height);

return true;
}

/// <summary>
/// True only for a block whose text is non-empty, entirely whitespace and less than 0.001 wide.
/// </summary>
internal bool CanFlow()
{
if (GetBlock() == null || GetBlock().GetCharacters() == null)
{
return false;
}

var txt = GetBlock().GetCharacters().fvdt();

if (string.IsNullOrEmpty(txt) || !string.IsNullOrWhiteSpace(txt))
{
return false;
}

return Math.Abs(GetBlock().GetWidth(false)) < 0.001;
}

/// <summary>
/// Lines overlap when their bounds share a strictly positive height. Otherwise their tops must lie
/// within half the larger line height of each other: heights of 10 and 12 allow a difference of 6.
/// </summary>
private bool OverlapsVertically(TextLine container)
{
if (container == null)
{
return false;
}

var rect1 = this.bounds;
var rect2 = container.bounds;
if (rect1 != null && rect2 != null && Math.Min(rect1.URY, rect2.URY) - Math.Max(rect1.LLY, rect2.LLY) > 0)
{
return true;
}

var tolerance = Math.Max(this.lineHeight, container.lineHeight) * 0.5;
return Math.Abs(GetTop() - container.GetTop()) <= tolerance;
}

/// <summary>
/// Applies only to SpacedTextLine blocks. A source " abc" holding the word "abc" clears adjustment
/// 1, because exactly one leading space is what separates the two.
/// </summary>
private void AdjustSpacing(FontEntry word)
{
SpacedTextLine spacedPdfTextState;

if (!(this.GetBlock() is SpacedTextLine))
{
return;
}
else
{
spacedPdfTextState = (SpacedTextLine)this.GetBlock();
}

if (word.IsSimple())
{
spacedPdfTextState.ClearAdjustment(0);
}

var sourceText = this.GetSourceText();
if (sourceText.EndsWith(word.GetName()))
{
if (sourceText.StartsWith(" ") && sourceText.Length - word.GetName().Length == 1)
{
spacedPdfTextState.ClearAdjustment(1);
}
}
}
private TextSegment3 SplitBlock(FontEntry word, ref int globalWordIndex)
{
// The length is read before the split, while GetSourceText still reads the unsplit block.
var prefixLength = GetSourceText().Length;

this.GetBlock().__nc0d6d5d6cefecb01f8796ac0(word.GetIndex(), word.GetCount(), out var remainder, out var cleanState);
var shifter = new FontPairEventArgs(this.GetBlock(), cleanState, prefixLength);
this.ReplaceSegmentReferences(shifter);
// The word count plus one is added so that numbering for later words moves past this word and its
// separator.
globalWordIndex += (word.GetCount() + 1);
// The clean state is returned when the split produces one; otherwise the remainder is returned.
return cleanState ?? remainder;
}
/// <summary>
/// The option selects the alternative text when it is non-empty and falls back to the plain text
/// otherwise.
/// </summary>
private string GetSourceText()
{
if (!this.GetLayout().GetOptions().fthv())
{
return this.GetBlock().GetCharacters().fvdt();
}
var expanded = this.GetBlock().GetCharacters().fvdy();
if (!string.IsNullOrEmpty(expanded))
{
return expanded;
}
return this.GetBlock().GetCharacters().fvdt();
}

private bool IsShifted(double a, double b, double tolerance)
{
return Math.Abs(b - a) > tolerance;
}
/// <summary>
/// Each axis takes the new value only if it moved beyond its tolerance. Adjacent lines are shifted
/// before positioning when y decreases and after positioning when y increases.
/// </summary>
private void MoveBlock(double origX, double origY, double newX, double newY, bool shiftedX, bool shiftedY)
{
var finalX = shiftedX ? newX : origX;
var finalY = shiftedY ? newY : origY;

if (shiftedY && finalY < origY)
{
this.ShiftAdjacentLines(this.GetBlock(), true);
}

this.GetBlock().PositionText((float)finalX, (float)finalY, this.GetBlock().GetCoordinateOrigin());
this.UpdateClippingPath(this.GetBlock(), this.previousBlock);
this.UpdateClipping(this.GetBlock());
if (shiftedY && finalY > origY)
{
this.ShiftAdjacentLines(this.GetBlock(), false);
}
}

/// <summary>
/// Each fragment's segments are copied into an array before looping, so the loop is not affected if
/// hmeb changes the collection.
/// </summary>
private void ReplaceSegmentReferences(FontPairEventArgs shifter)
{
var segments = shifter.GetFirst();
foreach (TextFragment fragment in GetLayout().GetFragment().hlsu())
{
var array = new TextSegment[fragment.Segments.Count];
fragment.Segments.CopyTo(array, 0);
foreach (var seg in array)
{
if (seg.hmec() != null && seg.hmec() == segments)
{
seg.hmeb(shifter);
}
}
}
}

/// <summary>
/// Uses the full text bounds as both the span and the clip rectangle, without subtracting any other
/// line.
/// </summary>
private void UpdateClipping(TextSegment3 state)
{
if (state == null || string.IsNullOrWhiteSpace(state.GetCharacters().fvdt()))
{
return;
}

var rect = state.GetBounds(0, state.GetCharacters().fvdu().Length - 1, false);
this.UpdateClipping(state, rect, rect, false);
}

/// <summary>
/// Reduces the scaled extent by the layout's ftef value, clamped at 0, and clips away the freed
/// strip. With left 0, extent 10 and decrement 3, the strip is 7..10. With the option set and right
/// edge 100, it is 90..93, so the right end is kept.
/// </summary>
private void ShrinkHeight(TextSegment3 state)
{
if (!GetAllowEmpty() || GetLayout().ftef <= 0.001 || state == null ||
    string.IsNullOrWhiteSpace(state.GetCharacters().fvdt()))
{
return;
}

var span = state.GetBounds(0, state.GetCharacters().fvdu().Length - 1, false);
var cLeft = GetLayout().GetLeft(span);
var cRight = GetLayout().GetRight(span);
var cBot = GetLayout().GetBottom(span);
var cTop = GetLayout().GetTop(span);
// The vertical range is widened to cover overlapping lines, so the clip strip does not cut through
// their text.
ExpandVerticalRange(ref cBot, ref cTop);
double oldHeight = state.GetWidth(false) * GetScalingCoefficient();

double decrement = GetLayout().ftef * GetScalingCoefficient();
double newHeight = Math.Max(0.0, oldHeight - decrement);
// A reduction of 0.001 or less adds no clip.
if (oldHeight - newHeight <= 0.001)
{
return;
}

double start = GetLayout().GetOptions().fthv() ? cRight - oldHeight : cLeft;
double end = GetLayout().GetOptions().fthv() ? cRight : cLeft + oldHeight;
double newStart = GetLayout().GetOptions().fthv() ? end - newHeight : start;
double newEnd = GetLayout().GetOptions().fthv() ? end : start + newHeight;
double innerStart = GetLayout().GetOptions().fthv() ? start : newEnd;
double innerEnd = GetLayout().GetOptions().fthv() ? newStart : end;
var oldRect = CreateRectangle(start, end, cBot, cTop);
var newRect = CreateRectangle(innerStart, innerEnd, cBot, cTop);
this.UpdateClipping(state, oldRect, newRect, true);
}

private void ExpandVerticalRange(ref double bot, ref double top)
{
foreach (var cell in GetLayout().GetLines())
{
if (cell == this)
{
continue;
}

if (cell.GetBlock() == null || string.IsNullOrWhiteSpace(cell.GetBlock().GetCharacters().fvdt()) ||
    !OverlapsVertically(cell))
{
continue;
}
var vert = cell.GetBlock();
var rect = vert.GetBounds(0, vert.GetCharacters().fvdu().Length - 1, false);
bot = Math.Min(bot, GetLayout().GetBottom(rect));
top = Math.Max(top, GetLayout().GetTop(rect));
}
}

/// <summary>
/// Transforms all four corners and takes their bounding box, so the rectangle stays correct
/// whatever mapping CreateBounds applies.
/// </summary>
private Rectangle CreateRectangle(double a, double b, double c, double d)
{
var tl = GetLayout().CreateBounds(a, c);
var tr = GetLayout().CreateBounds(a, d);
var bl = GetLayout().CreateBounds(b, c);
var br = GetLayout().CreateBounds(b, d);

return new Rectangle(
    Math.Min(Math.Min(tl.Width, tr.Width), Math.Min(bl.Width, br.Width)),
    Math.Min(Math.Min(tl.Height, tr.Height), Math.Min(bl.Height, br.Height)),
    Math.Max(Math.Max(tl.Width, tr.Width), Math.Max(bl.Width, br.Width)),
    Math.Max(Math.Max(tl.Height, tr.Height), Math.Max(bl.Height, br.Height)),
    true);
}

/// <summary>
/// Handles only text paint groups whose bounds intersect or contain the span. Rectangles are
/// inserted at the first EOFill operator whose index lies after the block's bluf index.
/// </summary>
private void UpdateClipping(TextSegment3 state, Rectangle newSpan, Rectangle newClip, bool setSpanHeight)
{
var blks = state.bluk.GetElements();
if (blks == null)
{
return;
}
foreach (var innerState in blks)
{
if (innerState.GetPaintFlags() != PaintGroup.PaintFlags.Text)
{
continue;
}
if (!innerState.GetBoundsRect().hklr(newSpan) && !Contains(innerState.GetBoundsRect(), newSpan))
{
continue;
}
var lines = innerState.GetOperations();
if (lines == null)
{
continue;
}
bool foundClip = false;
ColorTypes.Color2 clipLines = null;
foreach (var line in lines)
{
if (line.Operator is EOFill && line.Operator.Index > state.bluf.GetIndex())
{
foundClip = true;
clipLines = line;
break;
}
}
if (!foundClip)
{
continue;
}

List<Rectangle> clipRects;
if (!setSpanHeight)
{
clipRects = new List<Rectangle> { newClip };
}
else
{
// When the height is shrunk, spans of other lines drawn before the clip operator are cut out of
// the strip.
clipRects = SubtractOverlaps(newClip, clipLines);
}

foreach (var r in clipRects)
{
Re re = new Re(r.LLX, r.LLY, r.Width, r.Height);
state.bluk.InsertOperator(clipLines.GetIndex(), re);
}
}
}

/// <summary>
/// Starts from the requested rectangle and removes the span of each other overlapping line whose
/// block comes before the clip. It stops early once nothing is left.
/// </summary>
private List<Rectangle> SubtractOverlaps(Rectangle requested, ColorTypes.Color2 clip)
{
TextSegment3 state;
var output = new List<Rectangle> { requested };
Rectangle span;
foreach (var cell in GetLayout().GetLines())
{
if (cell == this)
{
continue;
}
state = cell.GetBlock();
if (state == null || state.bluf == null || string.IsNullOrWhiteSpace(state.GetCharacters().fvdt()) || !OverlapsVertically(cell) ||
    clip.Operator.Index <= state.bluf.GetIndex())
{
continue;
}
span = state.GetBounds(0, state.GetCharacters().fvdu().Length - 1, false);
output = Subtract(output, span);
if (output.Count == 0)
{
break;
}
}

return output;
}

/// <summary>
/// Splits each rectangle around the cut into a full-height left strip, a full-height right strip
/// and bottom and top pieces in between. Cutting 4..6 out of 0..10 on both axes leaves four pieces.
/// </summary>
private static List<Rectangle> Subtract(IEnumerable<Rectangle> input, Rectangle cut)
{
var result = new List<Rectangle>();
foreach (var rect in input)
{
double x0 = Math.Max(rect.LLX, cut.LLX);
double y0 = Math.Max(rect.LLY, cut.LLY);
double x1 = Math.Min(rect.URX, cut.URX);
double y1 = Math.Min(rect.URY, cut.URY);

// An overlap of 0.001 or less on either axis leaves the rectangle whole.
if (x1 - x0 <= 0.001 || y1 - y0 <= 0.001)
{
result.Add(rect);
continue;
}

AddIfNotEmpty(result, rect.LLX, rect.LLY, x0, rect.URY);
AddIfNotEmpty(result, x1, rect.LLY, rect.URX, rect.URY);
AddIfNotEmpty(result, x0, rect.LLY, x1, y0);
AddIfNotEmpty(result, x0, y1, x1, rect.URY);
}

return result;
}

private static void AddIfNotEmpty(List<Rectangle> rectangles, double x0, double y0, double x1, double y1)
{
if (x1 - x0 <= 0.001 || y1 - y0 <= 0.001)
{
return;
}

rectangles.Add(new Rectangle(x0, y0, x1, y1, true));
}

/// <summary>
/// Allows 0.1 of slack on every side.
/// </summary>
private static bool Contains(Rectangle outer, Rectangle inner)
{
return inner.LLX >= outer.LLX - 0.1 && inner.LLY >= outer.LLY - 0.1 &&
       inner.URX <= outer.URX + 0.1 && inner.URY <= outer.URY + 0.1;
}
/// <summary>
/// Reads dolk from the clean block's font info. A value of 0 does nothing, 1 replaces the first
/// operation of each matching path with a box joined to the source text bounds, and 2 removes the
/// path.
/// </summary>
private void UpdateClippingPath(TextSegment3 sourceState, TextSegment3 cleanState)
{
if (cleanState == null || sourceState == null)
{
return;
}
if (cleanState.GetFontInfo().dolk == 0)
{
return;
}
PathTracker block;
foreach (var state in cleanState.bluk.GetElements())
{
block = state.FindSegmentAt(cleanState);
if (block == null)
{
continue;
}

double[] d;
List<ColorTypes.Color2> foct;
if (cleanState.GetFontInfo().dolk == 1)
{
var tempSpan = sourceState.GetBounds(0, sourceState.GetCharacters().fvdu().Length - 1, false);
d = block.GetJoinedBox(tempSpan);
if (d == null)
{
continue;
}

Operator a = new Re(d[0], d[1], d[2], d[3]);

foct = block.GetAllOperations();
var rep = cleanState.bluk.AddOperatorAfter(foct[0].GetIndex(), a);
cleanState.bluk.RemoveOperator(foct[0]);
block.ReplaceOperation(rep);
}
else if (cleanState.GetFontInfo().dolk == 2)
{
cleanState.RemoveLine(block);
}
}
}

/// <summary>
/// Places nulls first, then orders by index and then by count.
/// </summary>
private sealed class FragmentComparer : IComparer<FontEntry>
{

public int Compare(FontEntry x, FontEntry y)
{
if (ReferenceEquals(x, y))
{
return 0;
}
if (x == null)
{
return -1;
}
if (y == null)
{
return 1;
}
var start = x.GetIndex();
var startResult = start.CompareTo(y.GetIndex());
if (startResult != 0)
{
return startResult;
}
start = x.GetCount();
return start.CompareTo(y.GetCount());
}
}

/// <summary>
/// Orders nodes by start, then index, then level; nulls are not handled.
/// </summary>
private sealed class SegmentComparer : IComparer<TimingNode>
{

public int Compare(TimingNode x, TimingNode y)
{
return CompareNodes(x, y);
}

private static int CompareNodes(TimingNode a, TimingNode b)
{
var result = a.GetEarliestStart().CompareTo(b.GetEarliestStart());
if (result != 0)
{
return result;
}
result = a.GetIndex().CompareTo(b.GetIndex());
if (result != 0)
{
return result;
}
return a.GetLevel().CompareTo(b.GetLevel());
}
}
}
