/*
 * Holds a piece of text as a 1-based collection of TextSegment objects plus a shared
 * TextFragmentState, and keeps the fragment's string, bounds and tab layout in step with that
 * collection. A fragment is either standalone, built from strings, or bound to page content
 * through a TextExtractor, and many branches choose their behaviour from that origin. Collection
 * events drive the bookkeeping. Added segments are split at tab tags, attached, laid out against
 * the tab stops and mark the text dirty. Removals and content changes clear the cached rectangle,
 * which Rectangle recomputes lazily, just as Text rebuilds lazily. Setting Text collapses the
 * segments into the first one and relays it out on the page, with a separate path for multi-line
 * fragments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DraneZo.Annotations;
using TextStateKind = DraneZo.Text.TextState.TextStateKind;

namespace DraneZo.Text;

/// <summary>
/// Class TextFragment.
/// </summary>
/// <seealso cref="DraneZo.BaseParagraph" />
public partial class TextFragment : BaseParagraph
{
    /// <summary>
    /// Concatenated text of the segments; it is valid only while textDirty is false, and Text
    /// rebuilds it from the segments otherwise.
    /// </summary>
    private string fragmentText;
    private uint[] glyphCodes;
    private TextFragmentState textState;
    private TextSegmentCollection segments;
    private TextFragmentCollection fragmentCollection;
    /// <summary>
    /// Whether the fragment was built standalone or loaded from a page; AttachSegment, the
    /// rectangle methods and the Hyperlink setter branch on it.
    /// </summary>
    private TextStateKind contentOrigin;
    /// <summary>
    /// Extractor the fragment was loaded through; AttachSegment uses its engine to create content
    /// operators for standalone segments added to a page-bound fragment.
    /// </summary>
    private TextExtractor pageContext;
    /// <summary>
    /// Cached bounds; null means stale, and the Rectangle getter then recomputes them through
    /// CalculateRectangle.
    /// </summary>
    private Rectangle rectangle;
    private Rectangle lineRectangle;
    private Page page;
    private XForm form;
    /// <summary>
    /// Set when a segment is added or its text changes, so the next Text read rebuilds
    /// fragmentText.
    /// </summary>
    private bool textDirty;
    /// <summary>
    /// Records that the Position setter was called, even when there were no segments to move.
    /// </summary>
    private bool positionSet;
    private TextReplaceOptions replaceOptions;
    private string structureTag;
    /// <summary>
    /// Raised whenever the cached bounds are cleared or recomputed.
    /// </summary>
    internal EventHandler LayoutChanged;
    /// <summary>
    /// int.MinValue marks "no structure level"; AttachSegment and SetStructureInfo copy the level
    /// only into segments whose own index still holds that sentinel.
    /// </summary>
    private int structureLevel = int.MinValue;
    private ElementCollections extras = new ElementCollections();

    /// <summary>
    /// Initializes a new empty text fragment.
    /// </summary>
    public TextFragment()
    {
        // The Segments setter inside Initialize subscribes to collection events before the first
        // segment is added, so the empty segment is attached like any other.
        Initialize(string.Empty, (uint[])null);
    }

    internal TextFragment(string text, TextSegmentCollection segments)
    {
        InitializeWithSegments(text, segments);
    }

    /// <summary>
    /// Initializes a new text fragment with the given text.
    /// </summary>
    /// <param name="text">The text.</param>
    public TextFragment(string text)
    {
        // Null characters are stripped here and in the code-based constructor, but not in the
        // tab-stop constructor.
        Initialize(PdfUtility.StripNullChars(text), (uint[])null);
    }

    internal TextFragment(string text, uint[] codes)
    {
        Initialize(PdfUtility.StripNullChars(text), codes);
    }

    /// <summary>
    /// Initializes a new text fragment with the given text and tab stops.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="tabStops">The tab stops.</param>
    public TextFragment(string text, TabStops tabStops)
    {
        Initialize(text, tabStops);
    }

    internal TextFragment(TextExtractor context, string text, TextSegmentCollection segments)
    {
        // pageContext and textState are assigned before Segments because the Segments setter
        // attaches every segment, merging defaults from textState and, on page fragments, using
        // pageContext for standalone segments.
        SetContentOrigin(TextStateKind.Page);
        pageContext = context;
        // The owning page is taken from the first segment's portion (index 1, the collection is
        // 1-based) rather than from the extractor.
        page = segments[1].GetPortion().GetOwnerPage();
        form = context.GetForm();
        fragmentText = text;
        textState = new TextFragmentState(this);
        Segments = segments;
    }

    internal TextStateKind GetContentOrigin()
    {
        return contentOrigin;
    }

    internal void SetContentOrigin(TextStateKind origin)
    {
        contentOrigin = origin;
    }

    /// <summary>
    /// Gets or sets the replace options.
    /// </summary>
    /// <value>The replace options.</value>
    public TextReplaceOptions ReplaceOptions => replaceOptions;

    internal void SetReplaceOptions(TextReplaceOptions options)
    {
        replaceOptions = options;
    }

    internal string GetStructureTag()
    {
        return structureTag;
    }

    private void SetStructureTag(string tag)
    {
        structureTag = tag;
    }

    internal int GetStructureLevel()
    {
        return structureLevel;
    }

    private void SetStructureLevel(int level)
    {
        structureLevel = level;
    }

    /// <summary>
    /// Only the first segment's content is restored with the new font, text and codes; later
    /// segments keep their own.
    /// </summary>
    internal void UpdateFont(Font font, string text, uint[] codes)
    {
        textState.Font = font;
        fragmentText = text;
        glyphCodes = codes;
        if (segments.Count > 0)
        {
            Segments[1].RestoreContent(font, text, codes);
        }
    }

    /// <summary>
    /// Rebuilds the fragment as one standalone segment holding text, with the default font and
    /// size. fragmentText is left empty here and is filled when Text rebuilds from the segment.
    /// </summary>
    private void Initialize(string text, uint[] codes)
    {
        if (textState != null && textState.TabStops != null)
        {
            Initialize(text, textState.TabStops);
        }

        SetContentOrigin(TextStateKind.Standalone);
        SetFragmentState(new TextFragmentState(this));
        // The new collection is installed before the segment is added, so the added handler
        // processes the segment.
        Segments = new TextSegmentCollection();
        var segment = new TextSegment();
        fragmentText = string.Empty;
        segment.Text = text;
        // Segments inherit the fragment's structure tag and level, which on a new fragment are
        // null and int.MinValue.
        segment.SetFontKey(GetStructureTag());
        segment.SetSegmentIndex(GetStructureLevel());
        Segments.Add(segment);
        segment.TextState.Font = FontDefaults2.GetFont(text);
        segment.TextState.FontSize = FontDefaults2.GetFontSize();
        segment.SetGlyphCodes(codes);
    }

    /// <summary>
    /// Like the other overload, but keeps tab stops in the fragment state so that added segments
    /// are laid out against them; a null tabStops falls back to the code-based overload.
    /// </summary>
    private void Initialize(string text, TabStops tabStops)
    {
        if (tabStops == null)
        {
            Initialize(text, (uint[])null);
            return;
        }

        SetContentOrigin(TextStateKind.Standalone);
        SetFragmentState(new TextFragmentState(this));
        // A clone of the caller's tab stops is stored and marked read-only; ApplyTabStop keeps its
        // running indent, spacing and width in the defaults of this stored object.
        textState.SetTabStops((TabStops)tabStops.Clone());
        textState.TabStops.SetReadOnly(true);
        Segments = new TextSegmentCollection();
        fragmentText = string.Empty;
        var segment = new TextSegment(text);
        // Font and size are set before the segment is added, so ApplyTabStop measures the segment
        // with them.
        segment.TextState.Font = FontDefaults2.GetFont(text);
        segment.TextState.FontSize = FontDefaults2.GetFontSize();
        segment.SetFontKey(GetStructureTag());
        segment.SetSegmentIndex(GetStructureLevel());
        Segments.Add(segment);
    }

    /// <summary>
    /// Lays out one segment against the tab stops. The defaults stored in TabStops (indent,
    /// spacing, width, alignment, leader) act as a cursor that is carried from one segment to the
    /// next. Plain text advances the indent by its width. A tab-tag segment moves the indent to the
    /// next stop and records the gap as an offset. Nothing happens when the fragment has no tab
    /// stops.
    /// </summary>
    private void ApplyTabStop(TextSegment segment)
    {
        if (textState.TabStops == null)
        {
            return;
        }

        // Measuring below needs a font and size, so unset ones fall back to the defaults; a size
        // under 0.1 counts as unset.
        if (segment.TextState.GetFontIfSet() == null)
        {
            segment.TextState.Font = FontDefaults2.GetFont(segment.Text);
        }

        if (segment.TextState.FontSize < 0.1)
        {
            segment.TextState.FontSize = FontDefaults2.GetFontSize();
        }

        double indent = textState.TabStops.GetDefaultIndent();
        double spacing = textState.TabStops.GetDefaultSpacing();
        double tabWidth = textState.TabStops.GetDefaultWidth();
        // Width of TabstopDefaultValue spaces in the fragment's state; FindNextTabStop uses it as
        // the grid when no explicit stop lies ahead.
        double defaultTabWidth = textState.MeasureString(new string(' ', (int)textState.TabstopDefaultValue));
        if (segment.Text != textState.TabTag)
        {
            double segmentWidth = segment.MeasureText();
            indent += segmentWidth;
            // Right-aligned text must end at the stop, so its width is taken back off the indent
            // and off the spacing and tab width. For example, indent 50, spacing 20, tabWidth 30
            // and a 10-wide segment give indent 50, spacing 10 and tabWidth 20.
            if (textState.TabStops.GetDefaultAlignment() == TabAlignmentType.Right)
            {
                indent -= segmentWidth;
                spacing -= segmentWidth;
                tabWidth -= segmentWidth;
            }

            // Centred text straddles the stop, so half its width is taken off the same three
            // values.
            if (textState.TabStops.GetDefaultAlignment() == TabAlignmentType.Center)
            {
                indent -= segmentWidth / 2d;
                spacing -= segmentWidth / 2d;
                tabWidth -= segmentWidth / 2d;
            }

            if (Math.Abs(spacing) > 0.001)
            {
                segment.TextState.SetTabOffsetValue(spacing);
            }

            // A leader and width are written only for the first segment after a tab; resetting the
            // default width to 0 keeps later segments from repeating them.
            if (tabWidth > 0.001)
            {
                segment.TextState.SetTabLeaderValue(textState.TabStops.GetDefaultLeader());
                segment.TextState.SetTabWidthValue(tabWidth);
                textState.TabStops.SetDefaultWidth(0d);
            }
        }
        else
        {
            // The 0.1 nudge makes a cursor that sits exactly on a stop move on to the next one.
            // Example: indent 40 and a stop at 72 give a default width of 32, the spacing grows by
            // 32 and the indent becomes 72; the tab segment's own measured width is then taken
            // back off the spacing.
            TabStop tabStop = FindNextTabStop(indent + 0.1, defaultTabWidth);
            textState.TabStops.SetDefaultAlignment(tabStop.AlignmentType);
            textState.TabStops.SetDefaultLeader(tabStop.LeaderType);
            double tabPosition = tabStop.Position;
            textState.TabStops.SetDefaultWidth(tabPosition - indent);
            spacing += textState.TabStops.GetDefaultWidth();
            segment.TextState.SetTabOffsetValue(spacing);
            indent = tabPosition;
            spacing -= segment.MeasureText();
        }

        // The updated cursor is written back so that the next segment continues from here.
        textState.TabStops.SetDefaultSpacing(spacing);
        textState.TabStops.SetDefaultIndent(indent);
    }

    /// <summary>
    /// Splits a segment's text at every occurrence of TabTag into separate segments for the text
    /// runs and for each tag, each copying the source segment's text state. It returns false, with
    /// the segment itself as the only part, when there are no tab stops, when the segment already
    /// is one tag, or when it holds no tag. "ab" + tag + "c" gives three parts; two adjacent tags
    /// give two tag parts with no empty segment between them.
    /// </summary>
    private bool SplitAtTabs(TextSegment segment, out List<TextSegment> parts)
    {
        parts = new List<TextSegment>();
        string tabTag = textState.TabTag;
        if (textState.TabStops == null || segment.Text == tabTag || !segment.Text.Contains(tabTag))
        {
            parts.Add(segment);
            return false;
        }

        string segmentText = segment.Text;
        var tabPositions = new List<int>();
        int position = 0;
        // First pass records where each tag starts; the search resumes after the previous tag, so
        // overlapping matches are not counted.
        while (position < segmentText.Length)
        {
            position = segmentText.IndexOf(tabTag, position, StringComparison.InvariantCulture);
            if (position < 0)
            {
                position = segmentText.Length;
            }
            else
            {
                tabPositions.Add(position);
                position += tabTag.Length;
            }
        }

        position = 0;
        TextSegment part;
        for (int i = 0; i < tabPositions.Count; i++)
        {
            int tabPosition = tabPositions[i];
            string before = segmentText.Substring(position, tabPosition - position);
            // Empty runs, as before a leading tag or between adjacent tags, produce no segment.
            if (!string.IsNullOrEmpty(before))
            {
                part = new TextSegment(before);
                part.TextState.ApplyChangesFrom(segment.TextState);
                parts.Add(part);
                position += before.Length;
            }

            part = new TextSegment(segmentText.Substring(tabPosition, tabTag.Length));
            part.TextState.ApplyChangesFrom(segment.TextState);
            parts.Add(part);
            position += tabTag.Length;
        }

        // Text after the last tag becomes the final part.
        if (position < segmentText.Length)
        {
            part = new TextSegment(segmentText.Substring(position));
            part.TextState.ApplyChangesFrom(segment.TextState);
            parts.Add(part);
        }

        return true;
    }

    /// <summary>
    /// Returns the first stop in collection order whose position is at or after position. Past the
    /// last stop it makes a new one on the next multiple of defaultWidth above position: 100.1 with
    /// width 36 gives (2 + 1) × 36 = 108.
    /// </summary>
    private TabStop FindNextTabStop(double position, double defaultWidth)
    {
        for (int i = 0; i < textState.TabStops.Count; i++)
        {
            TabStop tabStop = textState.TabStops[i];
            if (tabStop.Position >= position)
            {
                return tabStop;
            }
        }

        return new TabStop((float)((Math.Truncate(position / defaultWidth) + 1d) * defaultWidth));
    }

    /// <summary>
    /// textState is created before Segments is assigned because attaching each segment merges
    /// defaults from it.
    /// </summary>
    private void InitializeWithSegments(string text, TextSegmentCollection segmentCollection)
    {
        SetContentOrigin(TextStateKind.Standalone);
        fragmentText = text;
        textState = new TextFragmentState(this);
        Segments = segmentCollection;
    }

    /// <summary>
    /// Rebinds the fragment to a page extractor: it switches the origin to Page, takes page and
    /// form from the context, clears the cached bounds and lets the text state refresh its
    /// decorations from the context.
    /// </summary>
    internal void LoadFromPageContext(TextExtractor context)
    {
        SetContentOrigin(TextStateKind.Page);
        pageContext = context;
        page = context.GetPage();
        form = context.GetForm();
        InvalidateLayout();
        TextState.RefreshDecorations(context);
    }

    /// <summary>
    /// Collapses the segment list to its first segment after committing pending edits on the first
    /// and last segments. Removal works from the end. Because i falls together with Count,
    /// Segments[i] is the current last entry. Its TextEditOptions and last portion move to the
    /// first segment only when the first has none, so the furthest segment that carries one wins.
    /// </summary>
    internal void MergeEmptySegments()
    {
        Segments.GetAt(1).CommitPendingEdits();
        if (Segments.Count > 1)
        {
            Segments.GetAt(Segments.Count).CommitPendingEdits();
        }

        for (int i = Segments.Count; i >= 2; i--)
        {
            if (Segments[1].TextEditOptions == null && Segments[i].TextEditOptions != null)
            {
                Segments[1].TextEditOptions = Segments[i].TextEditOptions;
            }

            if (Segments[i].GetLastPortion() != null && Segments[1].GetLastPortion() == null)
            {
                Segments[1].SetLastPortion(Segments[i].GetLastPortion());
            }

            Segments.RemoveAtIndex(Segments.Count);
        }
    }

    /// <summary>
    /// Commits pending edits on the first segment and, when there is more than one, on the last;
    /// the segment list itself is left unchanged.
    /// </summary>
    internal void TrimEdgeSpaces()
    {
        Segments[1].CommitPendingEdits();
        if (Segments.Count > 1)
        {
            Segments[Segments.Count].CommitPendingEdits();
        }
    }

    /// <summary>
    /// Runs for each segment added to the collection. A segment holding tab tags is replaced by its
    /// parts: the collection's last entry, taken to be the one just added, is removed and the parts
    /// are added. Each part re-enters this handler and, being a single tag or tag-free, takes the
    /// attach path below. Other segments are attached, laid out against the tab stops, and mark the
    /// bounds stale and the text dirty.
    /// </summary>
    private void OnSegmentAdded(object sender, TextSegmentCollection.SegmentEventArgs e)
    {
        if (SplitAtTabs(e.Segment, out List<TextSegment> parts))
        {
            segments.RemoveAtIndex(segments.Count);
            foreach (TextSegment part in parts)
            {
                segments.Add(part);
            }

            return;
        }

        AttachSegment(e.Segment);
        ApplyTabStop(e.Segment);
        InvalidateLayout();
        textDirty = true;
    }

    /// <summary>
    /// Subscribes to the segment's change events and fills in defaults from the fragment's state,
    /// structure tag and level where the segment has none. On a page-bound fragment, a segment
    /// still in standalone state gets a content operator created with its font and effective size
    /// and is rebound to it.
    /// </summary>
    private void AttachSegment(TextSegment segment)
    {
        segment.AddContentChangedHandler(OnSegmentContentChanged);
        segment.AddTextChangedHandler(OnSegmentTextChanged);
        segment.TextState.MergeDefaults(textState);
        if (string.IsNullOrEmpty(segment.GetFontKey()))
        {
            segment.SetFontKey(GetStructureTag());
        }

        if (segment.GetSegmentIndex() == int.MinValue)
        {
            segment.SetSegmentIndex(GetStructureLevel());
        }

        if (GetContentOrigin() == TextStateKind.Page && segment.GetBindingState() == TextStateKind.Standalone)
        {
            TextSegment3 portion = pageContext.GetEngine().CreateOperator(segment.TextState.Font,
                segment.TextState.GetEffectiveFontSize());
            segment.Rebind(portion);
        }
    }

    /// <summary>
    /// Unsubscribes the removed segment so that its later edits no longer mark this fragment, and
    /// marks the bounds stale.
    /// </summary>
    private void OnSegmentRemoved(object sender, TextSegmentCollection.SegmentEventArgs e)
    {
        e.Segment.RemoveContentChangedHandler(OnSegmentContentChanged);
        e.Segment.RemoveTextChangedHandler(OnSegmentTextChanged);
        InvalidateLayout();
    }

    private void OnSegmentContentChanged(object sender, EventArgs e)
    {
        InvalidateLayout();
    }

    private void OnSegmentTextChanged(object sender, EventArgs e)
    {
        textDirty = true;
    }

    /// <summary>
    /// Rebuilds fragmentText by concatenating segment texts in collection order, then clears
    /// textDirty. A line break goes between consecutive segments only when the previous fragment
    /// text contains a marker string from StringDecoder2 and their Y positions differ by more than
    /// the later segment's font size, for example 14 apart with size 12.
    /// </summary>
    private void RebuildText()
    {
        var builder = new StringBuilder();
        for (int i = 1; i <= Segments.Count; i++)
        {
            TextSegment segment = Segments[i];
            if (i > 1)
            {
                if (fragmentText.Contains(StringDecoder2.GetString(1580706464)))
                {
                    double previousY = Segments[i - 1].Position.YIndent;
                    if (Math.Abs(segment.Position.YIndent - previousY) > segment.TextState.FontSize)
                    {
                        builder.Append(Environment.NewLine);
                    }
                }
            }

            builder.Append(segment.Text);
        }

        fragmentText = builder.ToString();
        textDirty = false;
    }

    /// <summary>
    /// Drops the cached bounds so that the next Rectangle read recomputes them, and notifies
    /// LayoutChanged listeners.
    /// </summary>
    private void InvalidateLayout()
    {
        rectangle = null;
        if (LayoutChanged != null)
        {
            LayoutChanged.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Recomputes the cached bounds; with no segments the result is the zero rectangle. Page-bound
    /// fragments union the bounds of their page-bound portions over their character range.
    /// Standalone ones use ComputeBounds on segment positions.
    /// </summary>
    private void CalculateRectangle()
    {
        rectangle = new Rectangle(0d, 0d, 0d, 0d, true);
        if (Segments.Count > 0)
        {
            if (GetContentOrigin() == TextStateKind.Page)
            {
                TextSegment3[] portions = GetLineItems(out int startIndex, out int endIndex);
                rectangle = TextSegment3.GetCombinedBounds(portions, startIndex, endIndex, false);
                // Without sync, the height is divided by 1 plus the padding factor and rounded to
                // 4 places while the bottom stays fixed; a 12-high box with factor 0.2 becomes 10
                // high.
                if (!TextState.IsSyncEnabled())
                {
                    double height = rectangle.URY - rectangle.LLY;
                    height = Math.Round(height / (1d + TextSegment3.GetPaddingFactor()), 4);
                    rectangle.URY = rectangle.LLY + height;
                }
            }
            else
            {
                rectangle = ComputeBounds(Segments);
            }
        }

        if (LayoutChanged != null)
        {
            LayoutChanged.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Bounding box of standalone segments. Each segment is taken as a box at its Position, as wide
    /// as its measured text and as tall as its font size. Segments at (10,100) width 50 and
    /// (70,100) width 20, both size 12, give LLX 10, LLY 100, URX 90, URY 112. An empty collection
    /// gives the zero rectangle.
    /// </summary>
    internal static Rectangle ComputeBounds(TextSegmentCollection segmentCollection)
    {
        var bounds = new Rectangle(0d, 0d, 0d, 0d, true);
        if (segmentCollection.Count > 0)
        {
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            for (int i = segmentCollection.Count; i >= 1; i--)
            {
                double width = segmentCollection[i].MeasureText();
                double height = segmentCollection[i].TextState.FontSize;
                double left = segmentCollection[i].Position.XIndent;
                double bottom = segmentCollection[i].Position.YIndent;
                double right = left + width;
                double top = bottom + height;
                if (left < minX)
                {
                    minX = left;
                }

                if (bottom < minY)
                {
                    minY = bottom;
                }

                if (right > maxX)
                {
                    maxX = right;
                }

                if (top > maxY)
                {
                    maxY = top;
                }
            }

            bounds.LLX = minX;
            // Min and Max keep LLY at or below URY even when negative font sizes put every top
            // below the lowest bottom.
            bounds.LLY = Math.Min(minY, maxY);
            bounds.URX = maxX;
            bounds.URY = Math.Max(minY, maxY);
        }

        return bounds;
    }

    /// <summary>
    /// Page-bound fragments get the union of their portions' line bounds, and standalone ones the
    /// zero rectangle; the result is also kept in lineRectangle.
    /// </summary>
    internal Rectangle ComputeLineRectangle()
    {
        lineRectangle = new Rectangle(0d, 0d, 0d, 0d, true);
        if (GetContentOrigin() == TextStateKind.Page)
        {
            if (Segments.Count > 0)
            {
                TextSegment3[] portions = GetLineItems(out int startIndex, out int endIndex);
                lineRectangle = TextSegment3.UnionBounds(portions, startIndex, endIndex, false, true);
            }
        }

        return lineRectangle;
    }

    /// <summary>
    /// Collects, in order, the portions of segments bound to the page. It reports the start
    /// character index of the first such segment and the end index of the last. int.MinValue serves
    /// as "not found" and becomes 0, so with no bound segments the array is empty and both indexes
    /// are 0.
    /// </summary>
    internal TextSegment3[] GetLineItems(out int startIndex, out int endIndex)
    {
        var portions = new List<TextSegment3>();
        startIndex = int.MinValue;
        endIndex = int.MinValue;
        for (int i = 1; i <= Segments.Count; i++)
        {
            if (Segments.GetAt(i).GetBindingState() == TextStateKind.Page)
            {
                if (startIndex == int.MinValue)
                {
                    startIndex = Segments.GetAt(i).StartCharIndex;
                }

                endIndex = Segments.GetAt(i).EndCharIndex;
                portions.Add(Segments.GetAt(i).GetPortion());
            }
        }

        if (startIndex == int.MinValue)
        {
            startIndex = 0;
        }

        if (endIndex == int.MinValue)
        {
            endIndex = 0;
        }

        return portions.ToArray();
    }

    /// <summary>
    /// Re-lays out the tabs of the first segment. When that segment is standalone, it is taken out
    /// and the running indent and spacing are reset to 0 so that layout starts from the left again.
    /// Its split parts are then appended, each passing through OnSegmentAdded and so through
    /// ApplyTabStop. The parts go to the end of the collection; the Text setter calls this after
    /// MergeEmptySegments has left one segment. Requires non-null tab stops.
    /// </summary>
    internal void ReflowTabs()
    {
        TextSegment first = Segments[1];
        if (first.TextState.GetStateKind() != TextStateKind.Standalone)
        {
            return;
        }

        Segments.RemoveAtIndex(1);
        textState.TabStops.SetDefaultIndent(0d);
        textState.TabStops.SetDefaultSpacing(0d);
        SplitAtTabs(first, out List<TextSegment> parts);
        foreach (TextSegment part in parts)
        {
            part.TextState.ApplyChangesFrom(first.TextState);
            Segments.Add(part);
        }
    }

    /// <summary>
    /// Replacement path for multi-line fragments without a replace rectangle. Segments are grouped
    /// into lines by Y within 1 unit. Each time a new line starts, the finished line's first
    /// segment receives as much of the remaining text as fits that line's width, plus a
    /// StringDecoder2 suffix. The line's other segments are emptied and all its segments are taken
    /// out quietly. The leftover text then goes through Text to the last line's segments, which
    /// remain, and the kept line heads are put back in front.
    /// </summary>
    private void ReplaceMultilineText(string value)
    {
        string remaining = value;
        var allSegments = new List<TextSegment>();
        var lineHeads = new List<TextSegment>();
        var line = new List<TextSegment>();
        double lineY = Segments[1].Position.YIndent;
        foreach (TextSegment s in Segments.GetSegmentList())
        {
            allSegments.Add(s);
        }

        foreach (TextSegment segment in allSegments)
        {
            if (PdfUtility.AreEqualWithinTolerance(lineY, segment.Position.YIndent, 1d))
            {
                line.Add(segment);
            }
            else
            {
                // A line head that does not start at character 0 has its pending edits committed
                // first.
                if (line[0].StartCharIndex != 0)
                {
                    line[0].CommitPendingEdits();
                }

                double lineLeft = line[0].Position.XIndent;
                TextSegment last = line[line.Count - 1];
                int lastLength = last.Text.Length;
                // A trailing space is left out of the measured width.
                if (last.Text[lastLength - 1] == ' ')
                {
                    lastLength--;
                }

                // Line width runs from the first segment's X to the right edge of the last
                // segment's text, measured on its portion up to index lastLength - 1.
                double lineRight = last.Position.XIndent + last.GetPortion().MeasureWidth(0, lastLength - 1, false);
                remaining = remaining.Trim();
                line[0].Text = ReplaceLayoutEngine.SplitLineToWidth(lineRight - lineLeft, line[0].TextState, ref remaining)
                               + StringDecoder2.GetString(1580706615);
                for (int i = 1; i < line.Count; i++)
                {
                    line[i].Text = string.Empty;
                }

                lineHeads.Add(line[0]);
                foreach (TextSegment s in line)
                {
                    Segments.TryRemoveQuietly(s);
                }

                line = new List<TextSegment>();
                lineY = segment.Position.YIndent;
                line.Add(segment);
            }
        }

        RebuildText();
        remaining = remaining.Trim();
        Text = remaining;
        // Inserting at position 1 while walking the heads backwards restores them in their
        // original order.
        for (int i = lineHeads.Count - 1; i >= 0; i--)
        {
            Segments.InsertAt(1, lineHeads[i]);
        }

        RebuildText();
    }

    internal ElementCollections GetExtras()
    {
        return extras;
    }

    internal void SetExtras(ElementCollections value)
    {
        extras = value;
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <value>The text.</value>
    public string Text
    {
        // The cached string is returned unless a segment was added or its text changed since the
        // last rebuild.
        get
        {
            if (textDirty)
            {
                RebuildText();
            }

            return fragmentText;
        }

        // A replace adjustment of None routes to SetTextWithMode with the Default mode, which
        // skips relayout and only repositions the first segment's last portion.
        set
        {
            if (ReplaceOptions?.ReplaceAdjustmentAction == TextReplaceOptions.ReplaceAdjustment.None)
            {
                SetTextWithMode(value, UpdateMode.Default);
                return;
            }

            fragmentText = PdfUtility.StripNullChars(value);
            // With no segments, only the cached string changes.
            if (Segments.Count <= 0)
            {
                return;
            }

            if (HasMultipleLines())
            {
                // ReplaceMultilineText receives the value before null characters are stripped.
                if (ReplaceOptions == null || ReplaceOptions.Rectangle == null)
                {
                    ReplaceMultilineText(value);
                    return;
                }
            }

            // The width is measured before MergeEmptySegments collapses the segments, since it
            // spans all of them.
            var width = CalculateTextWidth();

            MergeEmptySegments();
            width = AdjustWidth(width);
            // The page's table cell rectangles are handed to the first portion before relayout,
            // after the page contents are ensured.
            if (page != null && Segments[1].GetPortion() != null)
            {
                page.EnsureContents(true);
                Segments[1].GetPortion().TableCells = new TableAbsorber().GetCellRectangles(page);
            }

            Segments[1].Text = fragmentText;
            RelayoutText(width);
            // Reading Text here rebuilds from the segments if assigning the new text marked it
            // dirty.
            if (textState.TabStops != null && Text.Contains(textState.TabTag))
            {
                ReflowTabs();
            }
        }
    }

    /// <summary>
    /// Width to lay the new text into, from the segments sorted by X. It is the span from the
    /// leftmost start to the end of the segment that starts furthest right. It becomes the sum of
    /// portion widths instead when that sum is non-zero and either the span is about 0 or the sum
    /// is smaller. Segments at X 10 and 60, the latter 30 wide, span 80: portion widths totalling
    /// 70 give 70, totalling 90 give 80.
    /// </summary>
    private double CalculateTextWidth()
    {
        double widthAvailable = 0;
        var segmentLast = Segments.Count;
        var segsOrdered = GetSegmentsOrderedByX();
        // segmentLast equals Count, so index Count - 1 is the last entry of the zero-based sorted
        // list.
        TextSegment segment = segsOrdered[segmentLast - 1];
        var textLeft = segsOrdered[0].Position.XIndent;
        var width = segment.MeasureText();
        // A segment that measures 0 falls back to the width of its character range on its portion.
        if (width == 0 && segment.GetPortion() != null)
        {
            width = segment.GetPortion().MeasureWidth(segment.StartCharIndex, segment.EndCharIndex, false);
        }

        var widthThresholded = segment.Position.XIndent + width - textLeft;
        foreach (TextSegment t in segsOrdered)
        {
            if (t.GetPortion() != null)
            {
                widthAvailable += t.GetPortion().GetWidth(false);
            }
        }

        if (widthAvailable != 0 && (PdfUtility.AreEqualWithinTolerance(widthThresholded, 0, 0.001) || widthAvailable < widthThresholded))
        {
            return widthAvailable;
        }

        return widthThresholded;
    }

    private List<TextSegment> GetSegmentsOrderedByX()
    {
        var ordered = new List<TextSegment>(Segments.GetSegmentList());
        ordered.Sort(new XIndentComparer());
        return ordered;
    }

    /// <summary>
    /// Snaps to the first portion's own width when it lies within 3 units of the computed one: 100
    /// becomes 101.5 for a portion 101.5 wide but stays 100 for one 104 wide.
    /// </summary>
    private double AdjustWidth(double width)
    {
        if (Segments[1].GetPortion() != null)
        {
            var textWidth = Segments[1].GetPortion().GetWidth(true);
            if (Math.Abs(textWidth - width) < 3.0)
            {
                return textWidth;
            }
        }

        return width;
    }

    /// <summary>
    /// Runs the layout engine only for fragments on a page whose first segment has a portion. The
    /// portion must also be wider than 0.1, or else the new text must be empty with the portion
    /// about zero wide. Non-empty text on a zero-width portion is left without layout.
    /// </summary>
    private void RelayoutText(double width)
    {
        if (Page == null)
        {
            return;
        }

        if (Segments[1].GetPortion() != null && (Segments[1].GetPortion().GetWidth(true) > 0.1 || fragmentText.Length == 0 &&
                                                Math.Abs(Segments[1].GetPortion().GetWidth(true)) < 0.1))
        {
            var tl = new ReplaceLayoutEngine(this, width);
            tl.ApplyLayout();
        }
    }

    /// <summary>
    /// Gets or sets the vertical alignment.
    /// </summary>
    /// <value>The vertical alignment.</value>
    public override VerticalAlignment VerticalAlignment
    {
        get => base.VerticalAlignment;
        // The alignment is mirrored into the text state; SetBaseVerticalAlignment sets only the
        // base value.
        set
        {
            base.VerticalAlignment = value;
            textState.SetBaseVerticalAlignment(VerticalAlignment);
        }
    }

    /// <summary>
    /// Gets or sets the horizontal alignment.
    /// </summary>
    /// <value>The horizontal alignment.</value>
    public override HorizontalAlignment HorizontalAlignment
    {
        get => base.HorizontalAlignment;
        // The alignment is mirrored into the text state; SetBaseHorizontalAlignment sets only the
        // base value.
        set
        {
            base.HorizontalAlignment = value;
            textState.SetBaseHorizontalAlignment(HorizontalAlignment);
        }
    }

    /// <summary>
    /// Sets the hyperlink.
    /// </summary>
    /// <value>The hyperlink.</value>
    public override Hyperlink Hyperlink
    {
        // Page-bound fragments also get a link annotation over their bounds. On a page rotated 270
        // the box is remapped: LLX = LLY, LLY = crop URY − URX, URX = URY, URY = crop URY − LLX.
        // With crop URY 800, the box (10,20,110,40) becomes (20,690,40,790).
        set
        {
            base.Hyperlink = value;
            if (GetContentOrigin() != TextStateKind.Page)
            {
                return;
            }

            var rect = Rectangle;
            if (page.Rotate == Rotation.on270)
            {
                rect = new Rectangle(Rectangle.LLY, page.CropBox.URY - Rectangle.URX,
                    Rectangle.URY, page.CropBox.URY - Rectangle.LLX, true);
            }

            CreateHyperlinkAnnotation(Page, rect);
            var h = Hyperlink as LocalHyperlink;
            // For a local link to a non-zero page number, every link annotation registered for
            // that page in ParagraphLayout2.pageLinks gets a GoTo action. It targets that page at
            // left 0, with top equal to this fragment's page height and zoom 1.
            if (h is not { TargetPageNumber: not 0 })
            {
                return;
            }

            var pageNumber = h.TargetPageNumber;
            if (ParagraphLayout2.pageLinks.ContainsKey(pageNumber) && ParagraphLayout2.pageLinks[pageNumber] != null)
            {
                foreach (LinkAnnotation a in ParagraphLayout2.pageLinks[pageNumber])
                {
                    a.Action = new GoToAction(new XYZExplicitDestination(pageNumber, 0,
                        Page.Rect.Height, 1));
                }
            }
        }
    }

    /// <summary>
    /// Gets the text state.
    /// </summary>
    /// <value>The text state.</value>
    public TextFragmentState TextState => textState;

    /// <summary>
    /// The previous state is detached before it is replaced.
    /// </summary>
    internal void SetFragmentState(TextFragmentState state)
    {
        if (textState != null)
        {
            textState.DetachFragment();
        }

        textState = state;
    }

    /// <summary>
    /// Gets the text fragment's text segments.
    /// </summary>
    /// <value>The text fragment's text segments.</value>
    public TextSegmentCollection Segments
    {
        get => segments;
        // Moves the event subscriptions to the new collection. Segments already in it raise no
        // added events, so each is attached here directly, and ApplyTabStop is not run for them.
        set
        {
            if (segments != null)
            {
                segments.RemoveAddedHandler(OnSegmentAdded);
                segments.RemoveRemovedHandler(OnSegmentRemoved);
            }

            segments = value;
            foreach (TextSegment t in segments.GetSegmentList())
            {
                AttachSegment(t);
            }

            if (segments != null)
            {
                segments.AddAddedHandler(OnSegmentAdded);
                segments.AddRemovedHandler(OnSegmentRemoved);
            }

            InvalidateLayout();
        }
    }

    internal TextFragmentCollection GetFragmentCollection()
    {
        return fragmentCollection;
    }

    internal void SetFragmentCollection(TextFragmentCollection collection)
    {
        fragmentCollection = collection;
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <value>The position.</value>
    public Position Position
    {
        get
        {
            if (Segments.Count > 0)
            {
                return Segments[1].Position;
            }

            return new Position(0.0, 0.0);
        }
        // Moves every segment by the offset between the new position and the first segment's,
        // keeping their layout relative to each other. For example, first at (10,20) and new
        // position (15,10) shift all segments by (+5,−10). positionSet is recorded even when there
        // are no segments.
        set
        {
            positionSet = true;
            if (Segments.Count <= 0)
            {
                return;
            }

            Position prevPos = Segments[1].Position;
            double xOffset = value.XIndent - prevPos.XIndent;
            double yOffset = value.YIndent - prevPos.YIndent;
            foreach (TextSegment t in Segments.GetSegmentList())
            {
                t.Position = new Position(t.Position.XIndent + xOffset, t.Position.YIndent + yOffset);
            }
        }
    }

    /// <summary>
    /// Gets or sets the baseline position.
    /// </summary>
    /// <value>The baseline position.</value>
    public Position BaselinePosition
    {
        get
        {
            if (Segments.Count > 0)
            {
                return Segments[1].BaselinePosition;
            }

            return new Position(0.0, 0.0);
        }
        // Same shift as Position, applied to baseline positions, without setting positionSet.
        set
        {
            if (Segments.Count <= 0)
            {
                return;
            }

            Position prevPos = Segments[1].BaselinePosition;
            double xOffset = value.XIndent - prevPos.XIndent;
            double yOffset = value.YIndent - prevPos.YIndent;
            foreach (TextSegment t in Segments.GetSegmentList())
            {
                t.BaselinePosition = new Position(t.BaselinePosition.XIndent + xOffset, t.BaselinePosition.YIndent + yOffset);
            }
        }
    }

    /// <summary>
    /// Gets the rectangle.
    /// </summary>
    /// <value>The rectangle.</value>
    public Rectangle Rectangle
    {
        // Recomputed only after InvalidateLayout or on first use.
        get
        {
            if (rectangle == null)
            {
                CalculateRectangle();
            }

            return rectangle;
        }
    }

    /// <summary>
    /// The given bounds replace the cache until the next InvalidateLayout.
    /// </summary>
    internal void SetRectangle(Rectangle value)
    {
        rectangle = value;
    }

    /// <summary>
    /// Gets the page.
    /// </summary>
    /// <value>The page.</value>
    public Page Page => page;

    internal void SetPage(Page value)
    {
        page = value;
    }

    /// <summary>
    /// Gets the form.
    /// </summary>
    /// <value>The form.</value>
    public XForm Form => form;

    /// <summary>
    /// Gets or sets the number of wrap lines.
    /// </summary>
    /// <value>The number of wrap lines.</value>
    public int WrapLinesCount { get; set; }

    internal TextExtractor GetPageContext()
    {
        return pageContext;
    }

    internal bool GetPositionSet()
    {
        return positionSet;
    }

    /// <summary>
    /// True when two consecutive segments differ in Y by more than half the fragment's font size.
    /// With size 12, Y values 100 and 94.5 count as one line, 100 and 93 as two. Only neighbours
    /// are compared, and the first segment is compared with itself.
    /// </summary>
    internal bool HasMultipleLines()
    {
        TextSegment previous = Segments[1];
        double tolerance = Math.Abs(TextState.FontSize / 2f);
        foreach (TextSegment segment in Segments.GetSegmentList())
        {
            if (!PdfUtility.AreEqualWithinTolerance(previous.Position.YIndent, segment.Position.YIndent, tolerance))
            {
                return true;
            }

            previous = segment;
        }

        return false;
    }

    /// <summary>
    /// True for two or more segments when any segment is flagged sub- or superscript. Also true
    /// when a segment's bottom is off the reference by more than half its font size, at least 0.5.
    /// The reference starts at the first segment's bottom and then takes each checked segment's
    /// Position Y.
    /// </summary>
    internal bool HasSubOrSuperscript()
    {
        if (Segments.Count < 2)
        {
            return false;
        }

        double previousBottom = Segments[1].Rectangle.LLY;
        foreach (TextSegment segment in Segments.GetSegmentList())
        {
            if (segment.TextState.Subscript || segment.TextState.Superscript)
            {
                return true;
            }

            double tolerance = Math.Max(0.5, segment.TextState.FontSize / 2d);
            if (!PdfUtility.AreEqualWithinTolerance(previousBottom, segment.Rectangle.LLY, tolerance))
            {
                return true;
            }

            previousBottom = segment.Position.YIndent;
        }

        return false;
    }

    /// <summary>
    /// Gets the end note.
    /// </summary>
    /// <value>The end note.</value>
    public Note EndNote { get; set; }

    /// <summary>
    /// Gets the foot note.
    /// </summary>
    /// <value>The foot note.</value>
    public Note FootNote { get; set; }

    /// <summary>
    /// Gets or sets the text edit options.
    /// </summary>
    /// <value>The text edit options.</value>
    public TextEditOptions TextEditOptions { get; set; }

    /// <summary>
    /// Splits the segments so that the given character range stands in segments of its own and returns those segments.
    /// </summary>
    public TextSegmentCollection IsolateTextSegments(int startIndex, int length)
    {
        // Works through the segments with a running text offset (startSegIndex), while endIndex
        // holds how many characters are still to isolate. Every segment, plus any new pieces, goes
        // into constructSegmentsCollection in order, and that list becomes the fragment's segment
        // list.
        var segmentsCollection = new TextSegmentCollection();
        var constructSegmentsCollection = new TextSegmentCollection();
        int startSegIndex;
        TextSegment textSegment;
        var startingIndex = 0;
        var endIndex = Text.Length;
        if (Segments == null || Segments.Count < 1)
        {
            return segmentsCollection;
        }

        if (string.IsNullOrEmpty(Text) || length <= 0 || startIndex > Text.Length - 1)
        {
            return segmentsCollection;
        }

        // A negative start counts as 0, and the length is cut back to the text that remains: start
        // 8, length 10 on a 12-character text isolates 4 characters.
        startingIndex = startIndex >= 0 ? startIndex : 0;
        endIndex = startingIndex + length <= Text.Length ? length : Text.Length - startingIndex;
        startSegIndex = 0;
        for (int i = 1; i <= Segments.Count; i++)
        {
            textSegment = Segments[i];
            constructSegmentsCollection.Add(textSegment);
            if (endIndex <= 0 || string.IsNullOrEmpty(textSegment.Text))
            {
                continue;
            }

            // Segments that end at or before the current start are passed over, adding their
            // length to the offset.
            if (startSegIndex + textSegment.Text.Length <= startingIndex)
            {
                startSegIndex += textSegment.Text.Length;
                continue;
            }

            TextSegment isolatedSegment;
            int idxForCulture = startingIndex - startSegIndex;
            // Splits at the start's offset inside this segment. With "Hello " + "World", start 3
            // and length 5, the first segment splits at offset 3, leaving 2 characters from offset
            // 6. The second then splits at offset 0, and its isolated piece again at offset 2.
            isolatedSegment = textSegment.Split(idxForCulture);
            //Store the isolated segment
            segmentsCollection.Add(isolatedSegment);
            // A returned segment other than textSegment is treated as a new piece and recorded
            // after it.
            if (isolatedSegment != textSegment)
            {
                constructSegmentsCollection.Add(isolatedSegment);
                startSegIndex += textSegment.Text.Length;
            }

            // The piece is longer than what is left, so it is split again to keep only the
            // remaining count isolated, and the work is done.
            if (isolatedSegment.Text.Length > endIndex)
            {
                TextSegment isolatedSegmentNext = isolatedSegment.Split(endIndex);
                if (isolatedSegmentNext != isolatedSegment)
                {
                    constructSegmentsCollection.Add(isolatedSegmentNext);
                }

                endIndex = -1;
            }
            else if (isolatedSegment.Text.Length < endIndex)
            {
                // The piece is shorter, so the rest continues in the following segments from where
                // this piece ends.
                endIndex = endIndex - isolatedSegment.Text.Length;
                startingIndex = startingIndex + isolatedSegment.Text.Length;
            }
            else
            {
                endIndex = -1;
                continue;
            }

            startSegIndex += isolatedSegment.Text.Length;
        }

        // The rebuilt list is assigned to the field directly, so the Segments setter's event
        // subscriptions and InvalidateLayout do not run for it.
        segments = constructSegmentsCollection;
        return segmentsCollection;
    }

    internal void SetBaseVerticalAlignment(VerticalAlignment alignment)
    {
        base.VerticalAlignment = alignment;
    }

    internal void SetBaseHorizontalAlignment(HorizontalAlignment alignment)
    {
        base.HorizontalAlignment = alignment;
    }

    /// <summary>
    /// Sets text without relayout. It collapses to the first segment and assigns the value, then,
    /// unless the mode is None, moves the first segment's last portion once. Default places that
    /// portion at the fragment's old right edge and the portion's own Y; other modes use the new
    /// bounds' URX and LLY.
    /// </summary>
    internal void SetTextWithMode(string value, UpdateMode textReplaceAdjustment)
    {
        // The right edge is read before the text changes so that Default can use the old value.
        var origUpperPoint = Rectangle.URX;
        fragmentText = PdfUtility.StripNullChars(value);
        if (Segments.Count > 0)
        {
            MergeEmptySegments();
            Segments[1].Text = value;
        }

        if (textReplaceAdjustment == UpdateMode.None || Segments.Count == 0 || Segments[1].GetLastPortion() == null)
        {
            return;
        }

        double newX;
        double newY;
        if (textReplaceAdjustment == UpdateMode.Default)
        {
            newX = origUpperPoint;
            newY = Segments[1].GetLastPortion().GetOffsetY(0, Segments[1].GetLastPortion().GetCoordinateOrigin());
        }
        else
        {
            newX = Rectangle.URX;
            newY = Rectangle.LLY;
        }

        MoveLastPortion(newX, newY);
    }

    /// <summary>
    /// Repositions a visible last portion within its own coordinate origin, then clears it from the
    /// segment so that later calls do nothing until one is set again.
    /// </summary>
    private void MoveLastPortion(double x, double y)
    {
        TextSegment3 oper = Segments[1].GetLastPortion();
        if (oper == null || !oper.GetVisible())
        {
            return;
        }

        oper.PositionText((float)x, (float)y, oper.GetCoordinateOrigin());
        Segments[1].SetLastPortion(null);
    }

    /// <summary>
    /// Gathers the first portion's container operators that lie near (x, y) and chain sideways from
    /// there. An operator qualifies only when its rotation angle matches xEnd within 0.01 and its Y
    /// offset is within half the font size of y. Operators are keyed by left X, and the first at a
    /// given X is kept. Those spanning x seed the result; forward and backward passes then extend
    /// it. The result comes out sorted by left X.
    /// </summary>
    internal List<TextSegment3> FindOverlappingLines(double x, double y, double xEnd)
    {
        var operators = new List<TextSegment3>();
        if (Segments[1].GetPortion() == null)
        {
            return operators;
        }

        var dictionary = new SortedDictionary<double, TextSegment3>();
        var dictionary2 = new SortedDictionary<double, TextSegment3>();
        var textContent = Segments[1].GetPortion().Container.GetTextOperators();
        var rectangle = new Rectangle(x, y, x, y, true);
        // Half the font size, 500 × size / 1000: 5 for size 10.
        double xTjDeltaBoundary = 500f * TextState.FontSize / 1000f;
        TextSegment3 oper;
        Rectangle currRect = rectangle;
        double maxXTjBound = xTjDeltaBoundary;
        foreach (TextSegment3 op in textContent)
        {
            double num2 = Matrix.GetRotationAngle(Matrix.FromGraphicsMatrix(op.GetGraphicsState().GetMatrix()));
            if (!PdfUtility.AreEqualWithinTolerance(xEnd, num2, 0.01))
            {
                continue;
            }

            oper = op;
            double num3 = oper.GetOffsetY(0);
            if (!(Math.Abs(num3 - y) > maxXTjBound))
            {
                double leftXPoint = oper.GetOffsetX(0);
                var rightXPoint = leftXPoint + oper.GetWidth(true);
                if (!dictionary.ContainsKey(leftXPoint))
                {
                    dictionary.Add(leftXPoint, oper);
                }

                if (!(leftXPoint > x) && !(x > rightXPoint))
                {
                    currRect = new Rectangle(leftXPoint, num3, rightXPoint, num3, true);
                    if (!dictionary2.ContainsKey(leftXPoint))
                    {
                        dictionary2.Add(leftXPoint, oper);
                    }
                }
            }
        }

        var array = new double[dictionary.Count];
        dictionary.Keys.CopyTo(array, 0);
        foreach (KeyValuePair<double, TextSegment3> item in dictionary)
        {
            // Operators starting within 5 font sizes (50 for size 10) of the box's right edge are
            // added. Each one moves that edge, so closely spaced operators chain.
            if (!(Math.Abs(item.Key - currRect.URX) > TextState.FontSize * 5f))
            {
                if (!dictionary2.ContainsKey(item.Key))
                {
                    dictionary2.Add(item.Key, item.Value);
                }

                var rightXNew = item.Key + item.Value.GetWidth(true);
                currRect = new Rectangle(currRect.LLX, currRect.LLY, rightXNew, currRect.URY, true);
            }
        }

        for (var i = array.Length - 1; i >= 0; i--)
        {
            double key = array[i];
            var leftX = dictionary[key].GetOffsetX(0);
            // The backward pass does the same leftwards: operators ending within 5 font sizes of
            // the left edge are added and move it.
            if (!(Math.Abs(leftX + dictionary[key].GetWidth(true) - currRect.LLX) > TextState.FontSize * 5f))
            {
                if (!dictionary2.ContainsKey(key))
                {
                    dictionary2.Add(key, dictionary[key]);
                }

                currRect = new Rectangle(leftX, currRect.LLY, currRect.URX, currRect.URY, true);
            }
        }

        foreach (KeyValuePair<double, TextSegment3> item2 in dictionary2)
        {
            operators.Add(item2.Value);
        }

        return operators;
    }

    /// <summary>
    /// Sets the fragment's structure tag and level and fills them into segments that have none,
    /// leaving values that segments already carry.
    /// </summary>
    internal void SetStructureInfo(string textStr, int textCode)
    {
        SetStructureTag(textStr);
        SetStructureLevel(textCode);
        foreach (TextSegment t in segments.GetSegmentList())
        {
            if (string.IsNullOrEmpty(t.GetFontKey()))
            {
                t.SetFontKey(textStr);
            }

            if (t.GetSegmentIndex() == int.MinValue)
            {
                t.SetSegmentIndex(textCode);
            }
        }
    }

    /// <summary>
    /// The target is a fresh fragment from the parameterless constructor, so clone.Segments[1]
    /// exists. Only the first TextEditOptions found reaches that segment. The text is set with
    /// UpdateMode.None, so no portion moves. Segment positions and per-segment states are not
    /// copied, and the clone holds the whole text in one segment.
    /// </summary>
    internal void CopyInto(TextFragment clone)
    {
        clone.Hyperlink = Hyperlink;
        clone.IsInLineParagraph = IsInLineParagraph;
        foreach (TextSegment t in Segments.GetSegmentList())
        {
            if (t.TextEditOptions != null)
            {
                clone.Segments[1].TextEditOptions = t.TextEditOptions;
                break;
            }
        }

        clone.SetTextWithMode(Text, UpdateMode.None);
        clone.Margin = Margin.Clone() as MarginInfo;
        clone.TextState.ApplyChangesFrom(TextState);
        clone.EndNote = EndNote;
        clone.FootNote = FootNote;
        clone.SetStructureInfo(GetStructureTag(), GetStructureLevel());
    }

    /// <summary>
    /// The fragment state is copied before any segment is added so that the new segments merge
    /// defaults from it. Pending text is rebuilt first so that the clone receives the current
    /// string. All clone segments are then removed, always from index 1. Each source segment is
    /// recreated with its text, edit options, state, font key and index; positions and portions are
    /// not carried over.
    /// </summary>
    internal void CopyWithSegmentsInto(TextFragment clone)
    {
        clone.TextState.ApplyChangesFrom(TextState);
        clone.Hyperlink = Hyperlink;
        clone.IsInLineParagraph = IsInLineParagraph;
        if (textDirty)
        {
            RebuildText();
        }

        clone.fragmentText = fragmentText;
        for (int i = clone.Segments.Count; i >= 1; i--)
        {
            clone.Segments.RemoveAtIndex(1);
        }

        foreach (TextSegment t in Segments.GetSegmentList())
        {
            var textSegment = new TextSegment();
            if (t.TextEditOptions != null)
            {
                textSegment.TextEditOptions = t.TextEditOptions;
            }

            textSegment.Text = t.Text;
            textSegment.TextState.ApplyChangesFrom(t.TextState);
            textSegment.SetFontKey(t.GetFontKey());
            textSegment.SetSegmentIndex(t.GetSegmentIndex());
            clone.Segments.Add(textSegment);
        }

        clone.Margin = Margin.Clone() as MarginInfo;
        clone.EndNote = EndNote;
        clone.FootNote = FootNote;
        clone.SetStructureInfo(GetStructureTag(), GetStructureLevel());
    }

    public override object Clone()
    {
        var textFragment = new TextFragment();
        CopyInto(textFragment);
        return textFragment;
    }

    /// <summary>
    /// Create clone with saving segments.
    /// </summary>
    /// <returns>Clone of this TextFragment.</returns>
    public virtual object CloneWithSegments()
    {
        var textFragment = new TextFragment();
        CopyWithSegmentsInto(textFragment);
        return textFragment;
    }

    internal override void WriteXml(XmlTextWriter writer)
    {
        // Empty segments are dropped from the end towards the front while more than one remains,
        // which changes the fragment itself.
        if (Segments.Count > 1)
        {
            for (int i = Segments.Count; i > 0 && Segments.Count > 1; i--)
            {
                if (Segments[i].Text == string.Empty)
                {
                    Segments.RemoveAtIndex(i);
                }
            }
        }

        // Heading subclasses write no TextFragment element of their own, only the content.
        if (!(this is Heading))
        {
            writer.WriteStartElement("TextFragment");
        }

        base.WriteXml(writer);
        foreach (TextSegment t in Segments.GetSegmentList())
        {
            t.WriteXml(writer);
        }

        textState.WriteXml(writer, "DefaultParaFormattingProperties");
        if (EndNote != null)
        {
            writer.WriteStartElement("endNote");
            EndNote.WriteXml(writer);
            writer.WriteEndElement();
        }

        if (FootNote != null)
        {
            writer.WriteStartElement("footNote");
            FootNote.WriteXml(writer);
            writer.WriteEndElement();
        }

        if (!(this is Heading))
        {
            writer.WriteEndElement();
        }
    }

    internal override void ReadXml(XmlReader reader)
    {
        // Each attribute is handed to the base class with the reader positioned on it.
        int num = reader.AttributeCount;
        for (var i = 0; i < num; i++)
        {
            reader.MoveToAttribute(i);
            base.ReadXml(reader);
        }

        var flag = false;
        // flag is set after TextState.ReadXml returns, so the node the reader then stands on is
        // processed next instead of being read past.
        while (flag || reader.Read())
        {
            flag = false;
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                {
                    switch (reader.Name)
                    {
                        case "TextSegment":
                        {
                            var textSegment = new TextSegment();
                            textSegment.ReadXml(reader);
                            // Empty segments are not added; a non-empty one goes through
                            // OnSegmentAdded at a time when TabStops may still be null.
                            if (textSegment.Text != string.Empty)
                            {
                                segments.Add(textSegment);
                            }

                            // Tab stops are created only after a segment containing the tab tag
                            // has been added, so that segment is not split when it is added.
                            if (textSegment.Text.Contains(textSegment.TextState.TabTag) &&
                                TextState.TabStops == null)
                            {
                                TextState.SetTabStops(new TabStops());
                            }

                            break;
                        }
                        case "DefaultParaFormattingProperties":
                            TextState.ReadXml(reader);
                            flag = true;
                            break;
                        case "endNote":
                        {
                            // The end note is built from the fragment's current Text, while the
                            // foot note uses the parameterless constructor.
                            var note = new Note(Text);
                            note.ReadXml(reader);
                            EndNote = note;
                            break;
                        }
                        case "footNote":
                        {
                            var note2 = new Note();
                            note2.ReadXml(reader);
                            FootNote = note2;
                            break;
                        }
                        default:
                            base.ReadXml(reader);
                            break;
                    }

                    break;
                }
                // Reading stops at the first end element the loop meets.
                case XmlNodeType.EndElement:
                    return;
            }
        }
    }

    /// <summary>
    /// Returns the portion of every segment in collection order, null portions included as they
    /// are.
    /// </summary>
    internal List<TextSegment3> CollectLines()
    {
        var list = new List<TextSegment3>();
        foreach (TextSegment segment in Segments)
        {
            list.Add(segment.GetPortion());
        }

        return list;
    }

    /// <summary>
    /// Orders segments by Position.XIndent, with nulls first; List.Sort does not keep the original
    /// order of equal X values.
    /// </summary>
    private sealed class XIndentComparer : IComparer<TextSegment>
    {
        public int Compare(TextSegment a, TextSegment b)
        {
            if (a == b)
            {
                return 0;
            }

            if (a == null)
            {
                return -1;
            }

            if (b == null)
            {
                return 1;
            }

            return a.Position.XIndent.CompareTo(b.Position.XIndent);
        }
    }
}
