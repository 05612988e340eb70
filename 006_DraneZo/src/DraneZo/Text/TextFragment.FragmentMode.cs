/*
 * Holds a fragment of text as a 1-based collection of styled segments, and keeps the fragment's
 * cached text, bounding rectangle and tab layout in step with that collection. The Segments setter
 * wires OnTextSegmentAdded and OnTextSegmentRemoved to the collection. Each added segment is split
 * at tab tags, attached to change handlers, filled from the fragment's TextFragmentState and
 * positioned by CalculateTabStop, which carries the running indent from one segment to the next in
 * the TabStops object. Edits either set m_isTextSegmentChanged or clear m_Rectangle, so the Text
 * and Rectangle getters rebuild those values lazily. Fragments in Tagged mode are bound to a
 * ContentProcessor3 and measure themselves from its line elements, while Default fragments measure
 * their segment positions directly.
 */
using DraneZo.Annotations;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using TextStateSource = DraneZo.Text.TextState.TextStateSource;

namespace DraneZo.Text
{
    /// <summary>
    /// Fragment of text.
    /// </summary>
    public partial class TextFragment : BaseParagraph
    {
        #region Private Fields

        /// <summary>
        /// Stores current text.
        /// </summary>
        private string m_Text;

        /// <summary>
        /// Stores source characters IDs.
        /// </summary>
        private uint[] m_glyphsIds;

        /// <summary>
        /// Stores data about parameters for formatting_word_wrapping fragment of text.
        /// </summary>
        private TextFragmentState m_TextFragmentState;

        /// <summary>
        /// Stores collection of segments.
        /// </summary>
        private TextSegmentCollection m_Segments;

        /// <summary>
        /// Stores a parent fragments collection.
        /// </summary>
        private TextFragmentCollection m_ParentCollection;

        /// <summary>
        /// Source of the fragment's content.
        /// </summary>
        private TextStateSource m_textParsingMethod;

        /// <summary>
        /// Content source the fragment is bound to.
        /// </summary>
        private ContentProcessor3 m_tag;

        /// <summary>
        /// Stores current rectangle.
        /// </summary>
        private Rectangle m_Rectangle;

        /// <summary>
        /// Stores the base rectangle of the text fragment.
        /// </summary>
        private Rectangle m_AnnotRectangle;

        /// <summary>
        /// Stores current page.
        /// </summary>
        private Page m_Page;

        /// <summary>
        /// Stores data about paragraph's graphics presentation.
        /// </summary>
        private XForm m_Graphics;

        /// <summary>
        /// The text note of the text fragment.
        /// </summary>
        private Note m_endNote;

        /// <summary>
        /// The text footnote of the text fragment.
        /// </summary>
        private Note m_footNote;

        /// <summary>
        /// A structure with information about text changing editing options.
        /// </summary>
        private TextEditOptions m_textEditOptions;

        /// <summary>
        /// Specifies whether any text segment has been changed.
        /// </summary>
        private bool m_isTextSegmentChanged;

        /// <summary>
        /// Specifies whether the fragment position has been set directly.
        /// </summary>
        private bool m_bPositionSet;

        /// <summary>
        /// Number of lines to be located within this fragment
        /// </summary>
        private int m_wrapLinesCount;

        /// <summary>
        /// Keeps the parameters of text replacement.
        /// </summary>
        private TextReplaceOptions m_textReplaceOptions;

        /// <summary>
        /// Segment name applied to segments that have none.
        /// </summary>
        private string m_segmentName;

        /// <summary>
        /// Raised by ClearRectangle and again at the end of EvaluateRectangle, with the fragment as
        /// sender and EventArgs.Empty.
        /// </summary>
        internal System.EventHandler layoutChanged;

        /// <summary>
        /// Order applied to segments that have none.
        /// </summary>
        private int m_defaultOrder = int.MinValue;

        /// <summary>
        /// Stores the layout data.
        /// </summary>
        private LayoutData2 m_layoutData = new LayoutData2();

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the TextFragment class.
        /// </summary>
        public TextFragment()
        {
            // Starts with one default-styled segment holding an empty string and no glyph codes;
            // CopyTo relies on this first segment being present when Clone fills a new fragment.
            this.SetTextInternal(string.Empty, (uint[])null);
        }

        /// <summary>
        /// Initializes a new instance of the TextFragment class.
        /// </summary>
        internal TextFragment(string text, TextSegmentCollection segments)
        {
            // Adopts the given collection as it is, without passing the text through
            // MathHelper.TransformApplyInputIntegrity as the public string constructor does; every
            // segment already in it is attached by the Segments setter.
            this.SetTextInternal(text, segments);
        }

        /// <summary>
        /// Initializes a new instance of the TextFragment class.
        /// </summary>
        /// <param name="text">Text of the fragment.</param>
        public TextFragment(string text)
        {
            // The text passes through MathHelper.TransformApplyInputIntegrity before the single
            // default segment is built from it.
            string str = MathHelper.TransformApplyInputIntegrity(text);
            this.SetTextInternal(str, (uint[])null);
        }

        /// <summary>
        /// Initializes a new instance of the TextFragment class.
        /// </summary>
        /// <param name="text">Text of the fragment.</param>
        /// <param name="glyphsIds">Source characters IDs.</param>
        internal TextFragment(string text, uint[] glyphsIds)
        {
            string str = MathHelper.TransformApplyInputIntegrity(text);
            // The glyph IDs go to SetTextInternal, which stores them on the segment only after
            // that segment has been added and laid out.
            this.SetTextInternal(str, glyphsIds);
        }

        /// <summary>
        /// Initializes a new instance of the TextFragment class.
        /// </summary>
        /// <param name="text">Text of the fragment.</param>
        ///  <param name="tabStops">tab stops for this TextFragment.</param>
        public TextFragment(string text, TabStops tabStops)
        {
            // Unlike the other public string constructor, this one does not pass the text through
            // TransformApplyInputIntegrity; a null tabStops falls back to the plain single-segment
            // setup.
            this.SetTextInternal(text, tabStops);
        }

        /// <summary>
        /// Builds a fragment in Tagged mode, bound to a content source. The page is read from the
        /// line of segments[1], so the collection must hold at least one segment that has a line.
        /// The text state is created before Segments is assigned because the setter calls
        /// AttachSegment, which copies missing formatting from m_TextFragmentState and, in Tagged
        /// mode, uses m_tag to create new lines for Default segments.
        /// </summary>
        internal TextFragment(ContentProcessor3 tag, string tagTextValue, TextSegmentCollection segments)
        {
            this.SetFragmentMode(TextStateSource.Tagged);
            this.m_tag = tag;
            this.m_Page = segments[1].GetLine().GetPage();
            this.m_Graphics = tag.GetBoundTextXForm();
            this.m_Text = tagTextValue;
            this.m_TextFragmentState = new TextFragmentState(this);
            this.Segments = segments;
        }
        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the source of the fragment's content.
        /// </summary>
        internal TextStateSource GetFragmentMode()
        {
            return this.m_textParsingMethod;
        }

        /// <summary>
        /// Sets the source of the fragment's content.
        /// </summary>
        internal void SetFragmentMode(TextStateSource value)
        {
            this.m_textParsingMethod = value;
        }
        #endregion

        /// <summary>
        /// Gets the text replace options.
        /// </summary>
        /// <value>
        /// The text replace options.
        /// </value>
        public TextReplaceOptions ReplaceOptions
        {
            get
            {
                return this.m_textReplaceOptions;
            }
        }

        /// <summary>
        /// Sets the text search and replace parameters.
        /// </summary>
        /// <param name="textReplaceOptions">The settings for the text replacement.</param>
        internal void SetReplaceOptions(TextReplaceOptions textReplaceOptions)
        {
            this.m_textReplaceOptions = textReplaceOptions;
        }

        /// <summary>
        /// Gets the segment name applied to segments that have none.
        /// </summary>
        internal string GetSegmentName()
        {
            return this.m_segmentName;
        }

        /// <summary>
        /// Stores the segment name.
        /// </summary>
        /// <param name="segmentName">The name of the segment.</param>
        private void SetSegmentName(string segmentName)
        {
            this.m_segmentName = segmentName;
        }

        /// <summary>
        /// Gets the order applied to segments that have none.
        /// </summary>
        /// <returns></returns>
        internal int GetDefaultOrder()
        {
            // int.MinValue is also the value that AttachSegment and SetSegmentNameAndOrder treat
            // as a segment having no sequence of its own.
            return this.m_defaultOrder;
        }

        /// <summary>
        /// Stores the default order.
        /// </summary>
        /// <param name="order">The order number.</param>
        private void SetDefaultOrder(int order)
        {
            this.m_defaultOrder = order;
        }

        #region Internal Methods

        /// <summary>
        /// Replaces the fragment's font, text and glyph IDs, and passes the same values to the
        /// first segment's Restore; with no segments, only the fragment-level fields change. If
        /// m_isTextSegmentChanged is already set, the next Text read rebuilds m_Text from the
        /// segments and overwrites the value stored here.
        /// </summary>
        internal void ApplyFont(Font font, string text, uint[] glyphIds)
        {
            this.m_TextFragmentState.Font = font;
            this.m_Text = text;
            this.m_glyphsIds = glyphIds;
            if (this.m_Segments.Count > 0)
                this.Segments[1].Restore(font, text, glyphIds);
        }

        /// <summary>
        /// Resets the fragment to Default mode with a fresh TextFragmentState and a new collection
        /// holding one segment. m_Text is emptied rather than set to text; once the collection
        /// raises its item-added event, OnTextSegmentAdded sets m_isTextSegmentChanged, and the
        /// Text getter later rebuilds the text from the segment.
        /// </summary>
        private void SetTextInternal(string text, uint[] glyphIds)
        {
            if (this.m_TextFragmentState != null && this.m_TextFragmentState.TabStops != null)
            {
                this.SetTextInternal(text, this.m_TextFragmentState.TabStops);
            }

            this.SetFragmentMode(TextStateSource.Default);
            // The new state must exist before Segments is assigned, since attaching segments
            // copies missing formatting from it; SetFragmentState also detaches the previous
            // state.
            this.SetFragmentState(new TextFragmentState(this));
            this.Segments = new TextSegmentCollection();

            TextSegment segment = new TextSegment();
            m_Text = string.Empty;
            // The segment's name and sequence come from the fragment defaults, which on a new
            // fragment are null and int.MinValue.
            segment.Text = text;
            segment.SetFontResourceName(this.GetSegmentName());
            segment.SetSequence(this.GetDefaultOrder());
            this.Segments.Add(segment);
            // Font and size are assigned after Add, so they override whatever AttachSegment copied
            // from the fragment state; DefaultFontProvider chooses the font from the text itself.
            segment.TextState.Font = DefaultFontProvider.GetFont(text);
            segment.TextState.FontSize = DefaultFontProvider.GetDefaultSize();
            segment.SetGlyphCodes(glyphIds);
        }

        /// <summary>
        /// In this tab-aware variant, the font and size are set before Add, so when the added
        /// segment contains tab tags, the split pieces inherit them through ApplyChangesFrom in
        /// SplitTextSegment.
        /// </summary>
        private void SetTextInternal(string text, TabStops tabStops)
        {
            if (tabStops == null)
            {
                this.SetTextInternal(text, (uint[])null);
                return;
            }

            this.SetFragmentMode(TextStateSource.Default);
            this.SetFragmentState(new TextFragmentState(this));

            // The fragment keeps the object returned by tabStops.Clone, not the caller's instance,
            // and CalculateTabStop later writes its running indents into it.
            this.m_TextFragmentState.SetTabStops((TabStops)tabStops.Clone());
            this.m_TextFragmentState.TabStops.MarkReadOnly(true);

            this.Segments = new TextSegmentCollection();
            m_Text = string.Empty;

            TextSegment segment = new TextSegment(text);
            segment.TextState.Font = DefaultFontProvider.GetFont(text);
            segment.TextState.FontSize = DefaultFontProvider.GetDefaultSize();
            segment.SetFontResourceName(this.GetSegmentName());
            segment.SetSequence(this.GetDefaultOrder());

            // Adding raises OnTextSegmentAdded, which splits the segment at each tab tag and lays
            // the pieces out against the stored tab stops.
            this.Segments.Add(segment);
        }

        /// <summary>
        /// Lays out one newly added segment against the fragment's tab stops, using the TabStops
        /// object as running state between calls: Indent is the x reached so far, HangingIndent the
        /// accumulated shift, and DefaultPosition the gap left by the last tab. Segments must
        /// therefore be added in left-to-right order, and ReapplyTabs zeroes Indent and
        /// HangingIndent before adding them again. Without tab stops, nothing changes.
        /// </summary>
        private void CalculateTabStop(TextSegment segment)
        {
            if (this.m_TextFragmentState.TabStops == null)
            {
                return;
            }

            // The width measurement below needs a font and a size, so missing ones are filled from
            // DefaultFontProvider; a size under 0.1 counts as unset.
            if (segment.TextState.GetFontIfSet() == null)
                segment.TextState.Font = DefaultFontProvider.GetFont(segment.Text);

            if (segment.TextState.FontSize < 0.1)
                segment.TextState.FontSize = DefaultFontProvider.GetDefaultSize();

            double segmentPosition;
            double xIndent = this.m_TextFragmentState.TabStops.GetIndent();
            double position = this.m_TextFragmentState.TabStops.GetHangingIndent();
            double subsequentXIndent = this.m_TextFragmentState.TabStops.GetDefaultPosition();

            // Width of TabstopDefaultValue spaces in the fragment font; GetNearestTabStop uses it
            // as the interval for made-up stops when no defined stop lies ahead.
            double tabsCorrection = this.m_TextFragmentState.MeasureString(new string(' ', (int)this.m_TextFragmentState.TabstopDefaultValue));
            // For a text segment, Indent advances by the segment's width, then is pulled back by
            // the full width for a right-aligned stop or by half for a centred one, so the text
            // ends at or centres on the stop. Example: Indent 72, DefaultPosition 32, width 20,
            // Right alignment: Indent goes to 92 and back to 72, and the remaining 12 becomes the
            // segment's tab offset.
            if (!segment.Text.Equals(this.m_TextFragmentState.TabTag))
            {
                segmentPosition = segment.MeasureText();
                xIndent += segmentPosition;
                if (this.m_TextFragmentState.TabStops.GetDefaultAlignment() == TabAlignmentType.Right)
                {
                    xIndent -= segmentPosition;
                    position -= segmentPosition;
                    subsequentXIndent -= segmentPosition;
                }
                if (this.m_TextFragmentState.TabStops.GetDefaultAlignment() == TabAlignmentType.Center)
                {
                    xIndent -= segmentPosition / 2;
                    position -= segmentPosition / 2;
                    subsequentXIndent -= segmentPosition / 2;
                }

                // A shift below 0.001 in magnitude counts as none and leaves the segment's
                // baseline shift unset.
                if (Math.Abs(position) > 0.001)
                {
                    segment.TextState.SetBaselineShift(position);
                }

                // Only the first text segment after a tab receives the leader and offset;
                // resetting DefaultPosition to 0 keeps later segments from repeating them. A gap
                // that alignment has driven to zero or below gets no leader either.
                if (subsequentXIndent > 0.001)
                {
                    segment.TextState.SetTabLeader(this.m_TextFragmentState.TabStops.GetDefaultLeader());
                    segment.TextState.SetTabStopOffset(subsequentXIndent);
                    this.m_TextFragmentState.TabStops.SetDefaultPosition(0);
                }
            }
            else
            {
                // For a tab tag segment, the code picks the first stop in list order at or past
                // Indent + 0.1, so a stop exactly at Indent is not chosen again. It records that
                // stop's alignment and leader for the next segment and jumps Indent to it.
                // Example: Indent 40, stop at 72: DefaultPosition becomes 32, and HangingIndent
                // grows by 32, then shrinks by the tag's own measured width.
                TabStop tabStop = GetNearestTabStop(xIndent + 0.1, tabsCorrection);
                this.m_TextFragmentState.TabStops.SetDefaultAlignment(tabStop.AlignmentType);
                this.m_TextFragmentState.TabStops.SetDefaultLeader(tabStop.LeaderType);
                double nearestTabstopPosition = tabStop.Position;
                this.m_TextFragmentState.TabStops.SetDefaultPosition(nearestTabstopPosition - xIndent);
                position += this.m_TextFragmentState.TabStops.GetDefaultPosition();
                segment.TextState.SetBaselineShift(position);
                xIndent = nearestTabstopPosition;
                position -= segment.MeasureText();
            }

            // Both values are written back so that the next added segment continues from here.
            this.m_TextFragmentState.TabStops.SetHangingIndent(position);
            this.m_TextFragmentState.TabStops.SetIndent(xIndent);
        }

        /// <summary>
        /// Checks whether the current segment contains tab tags and splits it to subsegments for processing tabs.
        /// </summary>
        /// <returns>true if current segment was split</returns>
        private bool SplitTextSegment(TextSegment current, out System.Collections.Generic.List<TextSegment> newTextSegment)
        {
            newTextSegment = new List<TextSegment>();

            string tagTabstops = this.m_TextFragmentState.TabTag;
            // A segment that is exactly one tag, or holds none, is returned unchanged; this is why
            // OnTextSegmentAdded does not split the pieces it adds back a second time.
            if ((this.m_TextFragmentState.TabStops == null)
                || (current.Text == tagTabstops)
                || (!current.Text.Contains(tagTabstops)))
            {
                newTextSegment.Add(current);
                return false;
            }

            TextSegment subsegment;
            string s = current.Text;

            List<int> indexes = new List<int>();

            // The first pass collects the start of every non-overlapping occurrence of the tag,
            // using invariant-culture comparison.
            int startIndex = 0;
            while (startIndex < s.Length)
            {
                startIndex = s.IndexOf(tagTabstops, startIndex, StringComparison.InvariantCulture);
                if (startIndex < 0)
                {
                    startIndex = s.Length;
                }
                else
                {
                    indexes.Add(startIndex);
                    startIndex = startIndex + tagTabstops.Length;
                }
            }

            startIndex = 0;

            // The second pass emits, for each occurrence, the text before it (when non-empty) and
            // then the tag itself, each copying the original's text state; any trailing text is
            // added after the loop. Example, with T standing for the tag: "abTc" gives "ab", "T",
            // "c", and "TTx" gives "T", "T", "x", because the empty text between the two tags is
            // skipped.
            for (int i = 0; i < indexes.Count; i++)
            {
                int index = indexes[i];

                string start = s.Substring(startIndex, index - startIndex);
                if (!string.IsNullOrEmpty(start))
                {
                    subsegment = new TextSegment(start);
                    subsegment.TextState.ApplyChangesFrom(current.TextState);
                    newTextSegment.Add(subsegment);

                    startIndex = startIndex + start.Length;
                }

                subsegment = new TextSegment(s.Substring(index, tagTabstops.Length));
                subsegment.TextState.ApplyChangesFrom(current.TextState);
                newTextSegment.Add(subsegment);

                startIndex = startIndex + tagTabstops.Length;
            }

            if (startIndex < s.Length)
            {
                subsegment = new TextSegment(s.Substring(startIndex));
                subsegment.TextState.ApplyChangesFrom(current.TextState);
                newTextSegment.Add(subsegment);
            }

            return true;
        }

        /// <summary>
        /// Returns the first defined stop, in list order, whose position is at or beyond xIndent;
        /// otherwise it builds a stop at the next multiple of tabTagLength strictly beyond it.
        /// Example: xIndent 25.1 with interval 10 gives Truncate(2.51) + 1 = 3, a stop at 30;
        /// xIndent 20.1 also gives 30.
        /// </summary>
        private TabStop GetNearestTabStop(double xIndent, double tabTagLength)
        {
            for (int i = 0; i < this.m_TextFragmentState.TabStops.Count; i++)
            {
                TabStop ts = this.m_TextFragmentState.TabStops[i];
                if (ts.Position >= xIndent)
                    return ts;
            }

            return new TabStop((float)((Math.Truncate(xIndent / tabTagLength) + 1) * tabTagLength));
        }

        /// <summary>
        /// Internal set value to Text and Segments collections
        /// </summary>
        /// <param name="text">value for Text</param>
        /// <param name="segments">value for Segments</param>
        private void SetTextInternal(string text, TextSegmentCollection segments)
        {
            // Adopts the collection without splitting the text; the state is created before
            // Segments is assigned because AttachSegment copies missing formatting from it.
            this.SetFragmentMode(TextStateSource.Default);

            this.m_Text = text;
            this.m_TextFragmentState = new TextFragmentState(this);
            this.Segments = segments;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Switches the fragment to Tagged mode and takes its page and graphics from the content
        /// source, then drops the cached rectangle so that the next Rectangle read measures the
        /// tagged line elements. The text state's formatting is reset from the same source last.
        /// </summary>
        internal void BindContentSource(ContentProcessor3 tag)
        {
            this.SetFragmentMode(TextStateSource.Tagged);

            this.m_tag = tag;
            this.m_Page = tag.GetPageInternal();

            this.m_Graphics = tag.GetBoundTextXForm();
            this.ClearRectangle();

            this.TextState.ResetFormatting(tag);
        }

        /// <summary>
        /// Merges the segments of the text fragment into the first one.
        /// </summary>
        internal void NormalizeSegments()
        {
            // Pending edits on the first segment, and on the last one when it is a different
            // segment, are flushed before the later segments are discarded.
            this.Segments.GetAt(1).FlushEdits();
            if (this.Segments.Count > 1)
                this.Segments.GetAt(this.Segments.Count).FlushEdits();

            // Each pass removes the last segment until only segment 1 remains. The first segment
            // takes a removed segment's edit options and last line when it has none of its own.
            for (int index = this.Segments.Count; index >= 2; index--)
            {
                if (this.Segments[1].TextEditOptions == null && this.Segments[index].TextEditOptions != null)
                    this.Segments[1].TextEditOptions = this.Segments[index].TextEditOptions;

                if (this.Segments[index].GetLastLine() != null && this.Segments[1].GetLastLine() == null)
                    this.Segments[1].SetLastLine(this.Segments[index].GetLastLine());

                // index always equals Count here, because each pass removes exactly the last
                // segment, so Segments[index] above is the segment being removed.
                this.Segments.RemoveAt(this.Segments.Count);
            }
        }

        /// <summary>
        /// Flushes edits on the first and last segments as NormalizeSegments does, but keeps every
        /// segment; Segments[1] is read unconditionally, so the collection must not be empty.
        /// </summary>
        internal void TrimSegmentEnds()
        {
            this.Segments[1].FlushEdits();

            if (this.Segments.Count > 1)
            {
                this.Segments[this.Segments.Count].FlushEdits();
            }
        }

        #region Changed Events

        /// <summary>
        /// When the new segment holds tab tags, it is removed again (taken to be the last item) and
        /// its pieces are added one by one. Each Add re-enters this handler, which then attaches
        /// and lays out the piece, so the flag and rectangle updates happen for the pieces and not
        /// for the original segment.
        /// </summary>
        private void OnTextSegmentAdded(object Sender, TextSegmentCollection.ItemEventArgs e)
        {
            List<TextSegment> newTextSegment;
            if (this.SplitTextSegment(e.Item, out newTextSegment))
            {
                this.m_Segments.RemoveAt(this.m_Segments.Count);
                foreach (TextSegment segment in newTextSegment)
                {
                    m_Segments.Add(segment);
                }
                return;
            }

            // Order matters here: AttachSegment fills a missing font and size from the fragment
            // state before CalculateTabStop measures the segment.
            this.AttachSegment(e.Item);
            this.CalculateTabStop(e.Item);
            this.ClearRectangle();
            this.m_isTextSegmentChanged = true;
        }

        /// <summary>
        /// Hooks the segment's change events and fills in what it lacks: formatting from the
        /// fragment state, the fragment's segment name when its own is null or empty, and the
        /// default order when its sequence is int.MinValue. In Tagged mode, a Default segment gets
        /// a new line element, created by the content source's factory for its font and
        /// width-adjustment flag.
        /// </summary>
        private void AttachSegment(TextSegment e)
        {
            e.AddSegmentChanged(new EventHandler(textSegmentChanged));
            e.AddTextModified(new EventHandler(textSegmentPropertyChanged));
            e.TextState.CopyMissingFrom(this.m_TextFragmentState);
            if (string.IsNullOrEmpty(e.GetFontResourceName()))
                e.SetFontResourceName(this.GetSegmentName());

            if (e.GetSequence() == int.MinValue)
                e.SetSequence(this.GetDefaultOrder());

            if (this.GetFragmentMode() == TextStateSource.Tagged && e.GetSegmentStatus() == TextStateSource.Default)
            {
                TextElement2 line = this.m_tag.GetElementFactory().CreateElement(
                    e.TextState.Font,
                    e.TextState.HasWidthAdjustments());

                e.Reattach(line);
            }
        }

        /// <summary>
        /// Occurs when a text segment has been removed.
        /// </summary>
        /// <param name="Sender">Event sender.</param>
        /// <param name="Segment">Removed text segment.</param>
        private void OnTextSegmentRemoved(object Sender, TextSegmentCollection.ItemEventArgs Segment)
        {
            // A new delegate over the same method and instance compares equal to the one added in
            // AttachSegment, which lets it identify the handler to remove.
            Segment.Item.RemoveSegmentChanged(new EventHandler(textSegmentChanged));
            Segment.Item.RemoveTextModified(new EventHandler(textSegmentPropertyChanged));
            this.ClearRectangle();
        }

        /// <summary>
        /// Raised by a segment's change event; it only drops the cached rectangle so that the
        /// Rectangle getter recomputes it.
        /// </summary>
        private void textSegmentChanged(object sender, EventArgs e)
        {
            this.ClearRectangle();
        }

        /// <summary>
        /// Raised when a segment's text is modified; the next Text read rebuilds m_Text from the
        /// segments.
        /// </summary>
        private void textSegmentPropertyChanged(object sender, EventArgs e)
        {
            this.m_isTextSegmentChanged = true;
        }

        /// <summary>
        /// Combines all text segments into one text.
        /// </summary>
        private void SegmentChangeWorkaround()
        {
            // Concatenates segment texts in collection order. When m_Text contains the looked-up
            // string, a line break is inserted before a segment whose YIndent differs from the
            // previous segment's by more than its font size; for example, YIndents 700 and 686
            // with size 12 differ by 14 and get a break.
            StringBuilder strBuilder = new StringBuilder();
            for (int loopcounter = 1; loopcounter <= this.Segments.Count; loopcounter++)
            {
                TextSegment curSegment = this.Segments[loopcounter];
                if (loopcounter > 1)
                {
                    if (this.m_Text.Contains(StringTable5.Lookup(-844753847)))
                    {
                        double prevYIndent = this.Segments[loopcounter - 1].Position.YIndent;
                        if (System.Math.Abs(curSegment.Position.YIndent - prevYIndent) > curSegment.TextState.FontSize)
                        {
                            strBuilder.Append(Environment.NewLine);
                        }
                    }
                }

                strBuilder.Append(curSegment.Text);
            }

            // Clearing the flag after the rebuild keeps the Text getter from repeating it until a
            // segment changes again.
            this.m_Text = strBuilder.ToString();
            this.m_isTextSegmentChanged = false;
        }

        /// <summary>
        /// Clears rectangle of the text fragment.
        /// </summary>
        private void ClearRectangle()
        {
            // Setting the field to null makes the Rectangle getter call EvaluateRectangle on its
            // next read; layoutChanged subscribers are told on every invalidation.
            this.m_Rectangle = null;
            if (this.layoutChanged != null)
            {
                layoutChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Calculates rectangle of the text fragment.
        /// </summary>
        private void EvaluateRectangle()
        {
            // setting zero values in case of empty fragment
            this.m_Rectangle = new Rectangle(0, 0, 0, 0, true);

            // Tagged fragments use the union of their tagged line elements; Default fragments use
            // ComputeBounds over the segment positions.
            if (this.Segments.Count > 0)
            {
                if (this.GetFragmentMode() == TextStateSource.Tagged)
                {
                    int fromIndex;
                    int toIndex;
                    TextElement2[] textSegments = this.GetLineElements(out fromIndex, out toIndex);
                    double[] maxRect = TextElement2.GetRange(textSegments, fromIndex, toIndex, false);
                    // Without tracking, the line height is divided by 1 plus the line spacing
                    // coefficient and rounded to 4 places; for example, a height of 13.2 with
                    // coefficient 0.1 becomes 12, and the top is moved to bottom + 12.
                    if (!this.TextState.GetTrackingEnabled())
                    {
                        double lineHeight = maxRect[3] - maxRect[1];  // top - bottom
                        lineHeight = System.Math.Round(lineHeight / (1 + TextElement2.GetLineSpacingCoefficient()), 4);
                        maxRect[3] = maxRect[1] + lineHeight;
                    }

                    this.m_Rectangle = new Rectangle(maxRect[0], maxRect[1], maxRect[2], maxRect[3], true);
                }
                else
                {
                    this.m_Rectangle = ComputeBounds(
                        this.Segments,
                        0,
                        this.Segments[Segments.Count].Text.Length - 1,
                        false);
                }
            }

            // layoutChanged is raised after recomputation as well as on invalidation.
            if (this.layoutChanged != null)
            {
                layoutChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unions per-segment boxes, visiting segments from last to first; each box runs from
        /// Position to Position plus measured width horizontally, and plus font size vertically.
        /// The variable width collects the smallest YIndent, minY the largest right edge, and
        /// height the largest top. Example: segments at (10, 700) width 50 and (60, 700) width 30,
        /// both size 12, give (10, 700)-(90, 712). An empty collection gives an all-zero rectangle.
        /// </summary>
        internal static Rectangle ComputeBounds(TextSegmentCollection segmentCollection, int startIndex, int stopIndex, bool toFixCropBox)
        {
            int loopcounter;
            Rectangle result = new Rectangle(0, 0, 0, 0, true);
            if (segmentCollection.Count > 0)
            {
                double width, height;
                double minX = double.MaxValue;
                width = double.MaxValue;
                double minY = double.MinValue;
                height = double.MinValue;
                double x = 0;
                double y = 0;
                double maxXcur = 0;
                double maxYcur = 0;
                for (loopcounter = segmentCollection.Count; loopcounter >= 1; loopcounter--)
                {
                    double w = segmentCollection[loopcounter].MeasureText();
                    double fs = segmentCollection[loopcounter].TextState.FontSize;
                    x = segmentCollection[loopcounter].Position.XIndent;
                    y = segmentCollection[loopcounter].Position.YIndent;
                    maxXcur = x + w;
                    maxYcur = y + fs;
                    if (x < minX)
                        minX = x;
                    if (y < width)
                        width = y;
                    if (maxXcur > minY)
                        minY = maxXcur;
                    if (maxYcur > height)
                        height = maxYcur;
                }
                result.LowerLeftX = minX;
                result.LowerLeftY = System.Math.Min(width, height);
                result.UpperRightX = minY;
                result.UpperRightY = System.Math.Max(width, height);
            }
            return result;
        }

        /// <summary>
        /// Returns a rectangle holding bounds for ascender and descender letter
        /// </summary>
        /// <returns>a rectangle for this text fragment in user coordinate space</returns>
        internal Rectangle ComputeBaseRectangle()
        {
            // Only Tagged fragments that have segments get a measured rectangle, from
            // GetAnnotRange over their tagged line elements; all others return zeros. The result
            // is also kept in m_AnnotRectangle.
            this.m_AnnotRectangle = new Rectangle(0, 0, 0, 0, true);
            if (this.GetFragmentMode() == TextStateSource.Tagged)
            {
                if (this.Segments.Count > 0)
                {
                    int fromIndex;
                    int toIndex;
                    TextElement2[] textSegments = this.GetLineElements(out fromIndex, out toIndex);
                    double[] maxRect = TextElement2.GetAnnotRange(textSegments, fromIndex, toIndex, false, true);
                    this.m_AnnotRectangle = new Rectangle(maxRect[0], maxRect[1], maxRect[2], maxRect[3], true);
                }
            }

            return this.m_AnnotRectangle;
        }

        /// <summary>
        /// Returns the line elements of the tagged segments together with their character range.
        /// </summary>
        /// <returns>line elements of the tagged segments</returns>
        internal TextElement2[] GetLineElements(out int fromIndex, out int toIndex)
        {
            // Collects the lines of Tagged segments in collection order; fromIndex is the
            // StartCharIndex of the first such segment and toIndex the EndCharIndex of the last.
            // int.MinValue marks "not found" and becomes 0 when no segment is Tagged, giving an
            // empty array with the range 0 to 0.
            List<TextElement2> textSegments = new List<TextElement2>();
            fromIndex = int.MinValue;
            toIndex = int.MinValue;
            for (int i = 1; i <= this.Segments.Count; i++)
            {
                if (this.Segments.GetAt(i).GetSegmentStatus() == TextStateSource.Tagged)
                {
                    if (fromIndex == int.MinValue)
                        fromIndex = this.Segments.GetAt(i).StartCharIndex;
                    toIndex = this.Segments.GetAt(i).EndCharIndex;
                    textSegments.Add(this.Segments.GetAt(i).GetLine());
                }
            }

            if (fromIndex == int.MinValue)
                fromIndex = 0;
            if (toIndex == int.MinValue)
                toIndex = 0;

            return textSegments.ToArray();
        }

        /// <summary>
        /// Re-runs tab layout on the first segment after its text has changed. It only acts when
        /// that segment's state source is Default, and it needs TabStops to be set.
        /// </summary>
        internal void ReapplyTabs()
        {
            TextSegment first = this.Segments[1];
            if (first.TextState.GetSourceKind() != TextStateSource.Default)
                return;

            // Removing the segment and zeroing Indent and HangingIndent restart CalculateTabStop
            // from the start of the line; each piece added below re-enters OnTextSegmentAdded.
            // When the text has no tag, the list holds the original segment, which is simply added
            // back.
            this.Segments.RemoveAt(1);
            m_TextFragmentState.TabStops.SetIndent(0);
            m_TextFragmentState.TabStops.SetHangingIndent(0);

            List<TextSegment> newTextSegment;
            this.SplitTextSegment(first, out newTextSegment);

            foreach (TextSegment segment in newTextSegment)
            {
                segment.TextState.ApplyChangesFrom(first.TextState);
                this.Segments.Add(segment);
            }
        }

        /// <summary>
        /// Updates the text of this fragment using its segments.
        /// </summary>
        private void SetTextFromSegments(string appliedText)
        {
            // Spreads new text over a fragment that spans several lines. Segments are grouped into
            // lines by YIndent within 1 unit. When a segment on a new line is reached, the
            // finished line's first segment receives as much of appliedText as fits its width,
            // followed by the looked-up string, and the line's other segments are emptied. Those
            // first segments are set aside, and all of the line's segments leave the collection
            // quietly, so the last line stays in place and the remaining text is then assigned
            // through the Text setter.
            List<TextSegment> trStoredSegments;
            List<TextSegment> storedSegments = new List<TextSegment>();
            List<TextSegment> lineSegments = new List<TextSegment>();
            trStoredSegments = new List<TextSegment>();
            double lastTopPos = this.Segments[1].Position.YIndent;

            foreach (TextSegment segment in this.Segments.GetSegments())
            {
                storedSegments.Add(segment);
            }

            foreach (TextSegment segment in storedSegments)
            {
                if (MathHelper.AreClose(lastTopPos, segment.Position.YIndent, 1))
                {
                    trStoredSegments.Add(segment);
                    continue;
                }
                // A line that does not start at character 0 has its pending edits flushed first.
                if (trStoredSegments[0].StartCharIndex != 0)
                    trStoredSegments[0].FlushEdits();

                double leftPos = trStoredSegments[0].Position.XIndent;
                // The line width runs from the first segment's x to the end of the last segment,
                // leaving out one trailing space; for a last segment "abc ", lastindex drops from
                // 4 to 3, so the width covers characters 0 to 2.
                int lastindex = trStoredSegments[trStoredSegments.Count - 1].Text.Length;
                if (trStoredSegments[trStoredSegments.Count - 1].Text[lastindex - 1] == ' ')
                    lastindex--;
                double rightPos = trStoredSegments[trStoredSegments.Count - 1].Position.XIndent
                    + trStoredSegments[trStoredSegments.Count - 1].GetLine().GetEffectiveWidth(0, lastindex - 1, false);

                appliedText = appliedText.Trim();

                // appliedText is passed by reference, and whatever it holds afterwards is what
                // later lines and the final Text assignment receive.
                trStoredSegments[0].Text = TextJustifier.ApplyTextFromCurrentPosition(
                    rightPos - leftPos,
                    trStoredSegments[0].TextState,
                    ref appliedText) + StringTable5.Lookup(-844756260);

                for (int i = 1; i < trStoredSegments.Count; i++)
                    trStoredSegments[i].Text = string.Empty;

                lineSegments.Add(trStoredSegments[0]);

                foreach (TextSegment replacementSegment in trStoredSegments)
                    this.Segments.RemoveQuietly(replacementSegment);

                trStoredSegments = new List<TextSegment>();
                lastTopPos = segment.Position.YIndent;
                trStoredSegments.Add(segment);
            }

            // Updates the segments string from this.Text
            SegmentChangeWorkaround();
            appliedText = appliedText.Trim();
            this.Text = appliedText;

            // Inserting at position 1 in descending order restores the set-aside segments at the
            // front in their original order: for [A, B], B is inserted first, then A before it.
            for (int i = lineSegments.Count - 1; i >= 0; i--)
                Segments.InsertAt(1, lineSegments[i]);

            // Updates the this.Text from the segments string
            SegmentChangeWorkaround();
        }

        internal LayoutData2 GetLayoutData()
        {
            return this.m_layoutData;
        }

        internal void SetLayoutData(LayoutData2 value)
        {
            this.m_layoutData = value;
        }
        #endregion

        #endregion
        #region Overridden properties

        /// <summary>
        /// Fragment's text.
        /// </summary>
        public string Text
        {
            get
            {
                // A read rebuilds m_Text from the segments only when a segment has reported a
                // change since the last rebuild.
                if (this.m_isTextSegmentChanged)
                {
                    this.SegmentChangeWorkaround();
                }
                return this.m_Text;
            }

            set
            {
                // With replace options whose adjustment action is None, the text is set with
                // InsertLeft positioning, and none of the steps below run.
                if (this.ReplaceOptions != null && this.ReplaceOptions.ReplaceAdjustmentAction == ReplaceAdjustment.None)
                {
                    this.SetTextWithMode(value, TextPositionMode.InsertLeft);
                    return;
                }

                this.m_Text = MathHelper.TransformApplyInputIntegrity(value);
                if (this.Segments.Count > 0)
                {
                    // When the segments span several lines and no replacement rectangle is given,
                    // the text is spread line by line instead of being merged into one segment.
                    bool isVerticalChanged = this.HasLineBreaks();

                    if (isVerticalChanged && (this.ReplaceOptions == null || this.ReplaceOptions.Rectangle == null))
                    {
                        // if the content of segments has been changed it needs to update them for correct fragment's text
                        this.SetTextFromSegments(value);
                        return;
                    }

                    // The width is measured before NormalizeSegments, since afterwards only the
                    // first segment remains to measure.
                    double prevTextWidth = this.CalculateTextWidthPriorToReplacement();

                    this.NormalizeSegments();
                    prevTextWidth = this.AdjustTextWidth(prevTextWidth);

                    // When the page and the merged line exist, the page is marked clipped and the
                    // line receives the result of TableAbsorber.RemoveTableOperators for this page
                    // as its new operators, before its text is replaced.
                    if (this.m_Page != null
                        && this.Segments[1].GetLine() != null)
                    {
                        this.m_Page.SetClipped(true);
                        TableAbsorber absorber = new TableAbsorber();
                        this.Segments[1].GetLine().NewOperators = absorber.RemoveTableOperators(this.m_Page);
                    }

                    // The single remaining segment takes the whole processed text;
                    // NormalizeTextPosition then repositions it using the width captured before
                    // the change.
                    this.Segments[1].Text = this.m_Text;

                    this.NormalizeTextPosition(prevTextWidth);

                    // Reading this.Text inside this check may first rebuild m_Text from the
                    // segments, since setting the segment text can mark them changed.
                    if (this.m_TextFragmentState.TabStops != null)
                    {
                        if (this.Text.Contains(this.m_TextFragmentState.TabTag))
                        {
                            this.ReapplyTabs();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the width the old text occupied. allowedWidth spans from the leftmost segment's
        /// x to the rightmost segment's right edge, using the line's effective width when that
        /// segment measures 0. The sum of line effective widths is preferred when it is non-zero
        /// and either narrower than allowedWidth or allowedWidth is about 0. Example: a span of 100
        /// with a sum of 90 gives 90; a sum of 110 gives 100; a sum of 0 gives 100.
        /// </summary>
        private double CalculateTextWidthPriorToReplacement()
        {
            double prevTextWidth = 0;
            double allowedWidth;
            double widthFirstSegment;

            // At least one segment is needed for the indexing below, and count matches the length
            // of the sorted list.
            int count = Segments.Count;
            List<TextSegment> newSegments = GetSortedListOfSegments();
            TextSegment firstSegment = newSegments[count - 1];  // most right segment

            // most left segment
            double xLeftPos = newSegments[0].Position.XIndent;
            widthFirstSegment = firstSegment.MeasureText();
            if (widthFirstSegment == 0 && firstSegment.GetLine() != null)
            {
                widthFirstSegment = firstSegment.GetLine().GetEffectiveWidth(firstSegment.StartCharIndex, firstSegment.EndCharIndex, false);
            }

            double xRightPos = firstSegment.Position.XIndent + widthFirstSegment;
            allowedWidth = xRightPos - xLeftPos;

            foreach (TextSegment segment in newSegments)
            {
                if (segment.GetLine() == null)
                    continue;
                prevTextWidth += segment.GetLine().GetEffectiveWidth(false);
            }

            if (prevTextWidth != 0)
            {
                if (MathHelper.AreClose(allowedWidth, 0, 0.001) || prevTextWidth < allowedWidth)
                {
                    return prevTextWidth;
                }
            }

            return allowedWidth;
        }

        /// <summary>
        /// Copies the segments and sorts them by x; List.Sort is not stable, so segments at equal x
        /// may come out in any order.
        /// </summary>
        private List<TextSegment> GetSortedListOfSegments()
        {
            List<TextSegment> newList = new List<TextSegment>(Segments.GetSegments());
            newList.Sort(new XIndentComparer());
            return newList;
        }

        /// <summary>
        /// After the merge, the merged line's effective width replaces the earlier estimate only
        /// when the two differ by less than 3 units: an estimate of 100 with a new width of 101.5
        /// gives 101.5, while 104 keeps 100.
        /// </summary>
        private double AdjustTextWidth(double prevTextWidth)
        {
            if (Segments[1].GetLine() != null)
            {
                double newWidth = Segments[1].GetLine().GetEffectiveWidth(true);
                if (Math.Abs(newWidth - prevTextWidth) < 3)
                {
                    return newWidth;
                }
            }
            return prevTextWidth;
        }

        /// <summary>
        /// Normalize position of text based on width of text  and  position of text
        /// </summary>
        /// <param name="prevTextWidth"> width of text  </param>
        private void NormalizeTextPosition(double prevTextWidth)
        {
            // Needs a page and a line on the first segment. TextJustifier runs when the line is
            // wider than 0.1, or when the text is empty and the width is near 0; non-empty text
            // with a width of 0.1 or less leaves the position unchanged.
            if (this.Page == null || Segments[1].GetLine() == null)
            {
                return;
            }

            if (Segments[1].GetLine().GetEffectiveWidth(true) > 0.1
                || (this.m_Text.Length == 0 && Math.Abs(Segments[1].GetLine().GetEffectiveWidth(true)) < 0.1))
            {
                TextJustifier pa = new TextJustifier(this, prevTextWidth);
                pa.Init();
            }
        }

        /// <summary>
        /// The setter mirrors the stored base value into the text state; SetBaseVerticalAlignment
        /// sets only the base value, without this mirroring.
        /// </summary>
        public override VerticalAlignment VerticalAlignment
        {
            get
            {
                return base.VerticalAlignment;
            }
            set
            {
                base.VerticalAlignment = value;
                this.m_TextFragmentState.SetVerticalAlignmentBase(base.VerticalAlignment);
            }
        }

        /// <summary>
        /// The setter mirrors the stored base value into the text state; SetBaseHorizontalAlignment
        /// skips that step.
        /// </summary>
        public override HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment;
            }
            set
            {
                base.HorizontalAlignment = value;
                this.m_TextFragmentState.SetHorizontalAlignmentBase(base.HorizontalAlignment);
            }
        }

        /// <summary>
        /// Sets the base hyperlink and, for Tagged fragments, also adds a hyperlink area over the
        /// fragment rectangle on its page.
        /// </summary>
        public override Hyperlink Hyperlink
        {
            set
            {
                base.Hyperlink = value;

                if (GetFragmentMode() == TextStateSource.Tagged)
                {
                    Rectangle bRectangleTextFragment = this.Rectangle;
                    // On a page rotated by 270, the rectangle's axes are swapped against the crop
                    // box top: (10, 20)-(50, 30) with a crop top of 800 becomes (20, 750)-(30,
                    // 790).
                    if (this.m_Page.Rotate == Rotation.on270)
                        bRectangleTextFragment = new Rectangle(this.Rectangle.LowerLeftY, this.m_Page.CropBox.UpperRightY - this.Rectangle.UpperRightX, this.Rectangle.UpperRightY, this.m_Page.CropBox.UpperRightY - this.Rectangle.LowerLeftX, true);
                    base.AddHyperlink(this.Page, bRectangleTextFragment);

                    LocalHyperlink hLink = this.Hyperlink as LocalHyperlink;
                    // For a local link to a non-zero page number, every link annotation listed for
                    // that page in BaseParagraphFactory.InputOutlines gets a GoTo action with an
                    // XYZ destination built from that page number, 0, this page's height and 1.
                    if (hLink != null && hLink.TargetPageNumber != 0)
                    {
                        int iPageNumber = hLink.TargetPageNumber;

                        if (BaseParagraphFactory.InputOutlines.ContainsKey(iPageNumber) && BaseParagraphFactory.InputOutlines[iPageNumber] != null)
                        {
                            foreach (LinkAnnotation outlineElement in BaseParagraphFactory.InputOutlines[iPageNumber])
                            {
                                outlineElement.Action = new GoToAction(new
                                    XYZExplicitDestination(iPageNumber, 0, this.Page.Rect.Height, 1));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether consecutive segments differ in YIndent by more than half the fragment
        /// font size; size 12 gives a tolerance of 6, so YIndents 700, 699, 686 return true at the
        /// third segment. The first comparison is Segments[1] with itself.
        /// </summary>
        internal bool HasLineBreaks()
        {
            TextSegment prevS = Segments[1];
            double diff = Math.Abs(this.TextState.FontSize / 2f);
            foreach (TextSegment s in m_Segments.GetSegments())
            {
                // we verify vertical changes if only y diff > font_size/2 to next segment 
                if (!MathHelper.AreClose(prevS.Position.YIndent, s.Position.YIndent, diff)) // means top changed
                    return true;

                prevS = s;
            }
            return false;
        }

        #endregion
        #region Properties

        /// <summary>
        /// The outgoing state's fragment handler is detached before the new state replaces it.
        /// </summary>
        internal void SetFragmentState(TextFragmentState value)
        {
            if (this.m_TextFragmentState != null)
                this.m_TextFragmentState.DetachFragmentHandler();
            this.m_TextFragmentState = value;
        }

        /// <summary>
        /// Fragment's text state.
        /// </summary>
        public TextFragmentState TextState
        {
            get
            {
                return this.m_TextFragmentState;
            }
        }

        /// <summary>
        /// Fragment's segments.
        /// </summary>
        public TextSegmentCollection Segments
        {
            get
            {
                return this.m_Segments;
            }
            set
            {
                // Handlers move from the old collection to the new one. Segments already in the
                // new collection are attached here, since the item-added handler registered below
                // only sees later additions.
                if (this.m_Segments != null)
                {
                    this.m_Segments.RemoveItemAddedHandler(new TextSegmentCollection.ItemEventHandler(this.OnTextSegmentAdded));
                    this.m_Segments.RemoveItemRemovedHandler(new TextSegmentCollection.ItemEventHandler(this.OnTextSegmentRemoved));
                }

                this.m_Segments = value;

                // These segments are attached but are not split at tab tags or passed through
                // CalculateTabStop.
                foreach (TextSegment segment in this.m_Segments.GetSegments())
                {
                    this.AttachSegment(segment);
                }

                if (this.m_Segments != null)
                {
                    this.m_Segments.AddItemAddedHandler(new TextSegmentCollection.ItemEventHandler(this.OnTextSegmentAdded));
                    this.m_Segments.AddItemRemovedHandler(new TextSegmentCollection.ItemEventHandler(this.OnTextSegmentRemoved));
                }

                this.ClearRectangle();
            }
        }

        internal TextFragmentCollection GetParentFragments()
        {
            return this.m_ParentCollection;
        }

        internal void SetParentFragments(TextFragmentCollection value)
        {
            this.m_ParentCollection = value;
        }

        /// <summary>
        /// Gets fragment position.
        /// </summary>
        /// <value>The fragment left bottom position.</value>
        public DraneZo.Text.Position Position
        {
            get
            {
                // The fragment position is the first segment's position, or (0, 0) when there are
                // no segments.
                if (this.Segments.Count > 0)
                {
                    return this.Segments[1].Position;
                }
                return new DraneZo.Text.Position(0, 0);
            }
            set
            {
                // The position is marked as set even when there are no segments to move;
                // IsPositionSet reports this flag.
                this.m_bPositionSet = true;

                if (this.Segments.Count > 0)
                {
                    DraneZo.Text.Position oldPosition = this.Segments[1].Position;

                    // Every segment moves by the offset between the new value and the first
                    // segment's position, so their layout is kept: a first segment at (10, 700)
                    // moved to (30, 650) gives an offset of (20, -50), and a segment at (80, 700)
                    // goes to (100, 650).
                    double delta_x = value.XIndent - oldPosition.XIndent;
                    double delta_y = value.YIndent - oldPosition.YIndent;

                    foreach (TextSegment segment in this.Segments.GetSegments())
                    {
                        segment.Position = new Position(
                            segment.Position.XIndent + delta_x,
                            segment.Position.YIndent + delta_y);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets fragment position of the baseline start.
        /// </summary>
        /// <value>The fragment left bottom position.</value>
        public DraneZo.Text.Position BaselinePosition
        {
            get
            {
                if (this.Segments.Count > 0)
                {
                    return this.Segments[1].BaselinePosition;
                }
                return new DraneZo.Text.Position(0, 0);
            }
            set
            {
                // Same offset move as Position, but on baseline positions, and without setting the
                // position flag.
                if (this.Segments.Count > 0)
                {
                    DraneZo.Text.Position oldPosition = this.Segments[1].BaselinePosition;

                    double delta_x = value.XIndent - oldPosition.XIndent;
                    double delta_y = value.YIndent - oldPosition.YIndent;

                    foreach (TextSegment segment in this.Segments.GetSegments())
                    {
                        segment.BaselinePosition = new Position(
                            segment.BaselinePosition.XIndent + delta_x,
                            segment.BaselinePosition.YIndent + delta_y);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the fragment's rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // Computed lazily: ClearRectangle nulls the cache, and EvaluateRectangle rebuilds
                // it here.
                if (this.m_Rectangle == null)
                {
                    this.EvaluateRectangle();
                }
                return this.m_Rectangle;
            }
        }

        internal void SetRectangle(Rectangle value)
        {
            // Replaces the cached rectangle directly; the value stays until the next
            // ClearRectangle.
            this.m_Rectangle = value;
        }

        /// <summary>
        /// Fragment's page.
        /// </summary>
        public Page Page
        {
            get
            {
                return this.m_Page;
            }
        }

        internal void SetPage(Page value)
        {
            this.m_Page = value;
        }

        /// <summary>
        /// Gets fragment's graphics.
        /// </summary>
        public XForm Form
        {
            get
            {
                return this.m_Graphics;
            }
        }

        /// <summary>
        /// Gets or sets the number of lines to be wrapped within this fragment.
        /// </summary>
        public int WrapLinesCount
        {
            get { return this.m_wrapLinesCount; }
            set { this.m_wrapLinesCount = value; }
        }

        #endregion

        #region internal properties

        internal ContentProcessor3 GetContentSource()
        {
            return this.m_tag;
        }

        internal bool IsPositionSet()
        {
            return this.m_bPositionSet;
        }

        /// <summary>
        /// Needs at least two segments. Returns true at the first subscript or superscript segment,
        /// or when a segment's bottom differs from the reference by more than the larger of 0.5 and
        /// half its font size (size 10 gives 5). The reference starts as the first segment's
        /// rectangle bottom and then becomes each checked segment's YIndent.
        /// </summary>
        internal bool HasBaselineShift()
        {
            const int firstSegment = 1;

            int segmentCount = this.Segments.Count;
            if (segmentCount < firstSegment + 1)
            {
                return false;
            }

            double verticalPosition = this.Segments[firstSegment].Rectangle.LowerLeftY;

            foreach (TextSegment segment in this.Segments.GetSegments())
            {
                bool isSubscript = (segment.TextState.Subscript);
                bool isSuperscript = (segment.TextState.Superscript);
                if (isSubscript || isSuperscript)
                {
                    return true;
                }

                double deltaIsSignificant = System.Math.Max(1.0 / 2.0, segment.TextState.FontSize / 2.0);
                if (!MathHelper.AreClose(verticalPosition, segment.Rectangle.LowerLeftY, deltaIsSignificant))
                {
                    return true;
                }

                verticalPosition = segment.Position.YIndent;
            }
            return false;
        }

        #region EndNote and  FootNote properties
        /// <summary>
        /// Gets or sets the fragment's EndNote</summary>
        public Note EndNote
        {
            get
            {
                return this.m_endNote;
            }
            set
            {
                this.m_endNote = value;
            }
        }

        /// <summary>
        /// Gets or sets the fragment's FootNote</summary>
        public Note FootNote
        {
            get
            {
                return this.m_footNote;
            }
            set
            {
                this.m_footNote = value;
            }
        }
        #endregion

        public TextEditOptions TextEditOptions
        {
            get
            {
                return m_textEditOptions;
            }
            set
            {
                m_textEditOptions = value;
            }
        }

        #endregion
        /// <summary>
        /// Returns an array of text segments, limited to index and length.
        /// If index or length exceed text segments then text segments were limited by maximum/minimum possible value.
        /// </summary>
        /// <param name="startIndex">Start index of text segments range</param>
        /// <param name="length">Number of characters to be included in the range.</param>
        /// <returns>Array of text segments</returns>
        /// <remarks> Use this method for clipping a text segments. startIndex started from zero.
        /// </remarks>
        public TextSegmentCollection IsolateTextSegments(int startIndex, int length)
        {
            // Splits segments so that the characters from startIndex, for length characters, sit
            // in their own segments, and returns those. Out-of-range input is clamped: with a text
            // length of 10, startIndex -3 becomes 0, and startIndex 8 with length 5 keeps 2
            // characters. Empty text, a non-positive length or a start past the end give an empty
            // collection.
            int j;
            int to = this.Text.Length;

            TextSegment curSegment;
            int processedChars = 0;
            TextSegment _last;
            TextSegmentCollection segments = new TextSegmentCollection();
            TextSegmentCollection _segments = new TextSegmentCollection();

            if (this.Segments == null || this.Segments.Count < 1)
                return segments;

            if (string.IsNullOrEmpty(this.Text) || length <= 0)
                return segments;

            if (startIndex > this.Text.Length - 1)
                return segments;

            int from = startIndex >= 0 ? startIndex : 0;
            // From here on, to holds the number of characters still to collect, not an end index.
            to = from + length <= this.Text.Length ? length : this.Text.Length - from;

            // _segments gathers every existing segment plus each new piece that Split returns, and
            // it replaces the fragment's collection at the end.
            for (int i = 1; i <= this.Segments.Count; i++)
            {
                curSegment = this.Segments[i];
                _segments.Add(curSegment);

                if (to > 0 && !string.IsNullOrEmpty(curSegment.Text))
                {
                    // Segments lying wholly before from are only counted.
                    if (processedChars + curSegment.Text.Length <= from)
                    {
                        processedChars += curSegment.Text.Length;
                        continue;
                    }
                    // j is the offset of from inside this segment; the piece Split returns becomes
                    // a result, and when it is a new object it also joins _segments.
                    j = from - processedChars;
                    _last = curSegment.Split(j);
                    segments.Add(_last);
                    if ((object)_last != (object)curSegment)
                    {
                        _segments.Add(_last);
                        processedChars += curSegment.Text.Length;
                    }

                    // A piece longer than the remaining count is cut again at to, and the range is
                    // complete; a shorter piece uses up its length and the search continues in the
                    // next segment; an exact fit ends the range.
                    if ((_last.Text.Length) > to)
                    {
                        TextSegment _last1 = _last.Split(to);
                        if ((object)_last1 != (object)_last)
                            _segments.Add(_last1);
                        to = -1;
                    }
                    else if (_last.Text.Length < to)
                    {
                        to -= _last.Text.Length;
                        from += _last.Text.Length;
                    }
                    else
                    {
                        to = -1;
                        continue;
                    }
                    processedChars += _last.Text.Length;
                }
            }
            // The new collection is assigned to the field, bypassing the Segments setter, so the
            // item handlers are not moved to it and the cached rectangle is not cleared.
            this.m_Segments = _segments;
            return segments;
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
        /// Sets the text and shifts the text line according to the position mode.
        /// </summary>
        internal void SetTextWithMode(string value, TextPositionMode mode)
        {
            // The right edge is read before the text changes, since InsertLeft places the new text
            // from the old rectangle's right edge.
            double rightPos = Rectangle.UpperRightX;

            m_Text = MathHelper.TransformApplyInputIntegrity(value);
            if (Segments.Count > 0)
            {
                NormalizeSegments();
                // The segment receives value as passed, while m_Text holds the processed form.
                Segments[1].Text = value;
            }

            // Positioning needs a mode other than None, at least one segment, and a last line on
            // the first segment.
            if (mode == TextPositionMode.None
                || Segments.Count == 0
                || Segments[1].GetLastLine() == null)
                return;

            double shiftX, shiftY;
            if (mode == TextPositionMode.InsertLeft)
            {
                // InsertLeft uses the old right edge and the y of the last line; other modes use
                // the current rectangle's right edge and bottom.
                shiftX = rightPos;
                shiftY = Segments[1].GetLastLine().GetYPosition(0, Segments[1].GetLastLine().GetCount());
            }
            else
            {
                shiftX = Rectangle.UpperRightX;
                shiftY = Rectangle.LowerLeftY;
            }

            ShiftText(shiftX, shiftY);
        }

        /// <summary>Positions the text.</summary>
        /// <param name="shiftedX">The x position.</param>
        /// <param name="shiftedY">The y position.</param>
        private void ShiftText(double shiftedX, double shiftedY)
        {
            // Only a last line holding valid text is moved; SetLastLine(null) afterwards keeps a
            // later call from moving it again.
            TextElement2 beginOpe = Segments[1].GetLastLine();
            if (beginOpe != null)
            {
                if (beginOpe.ContainValidText())
                {
                    beginOpe.SetPositionAndWidth((float)shiftedX, (float)shiftedY, beginOpe.GetCount());
                    Segments[1].SetLastLine(null);
                }
            }
        }

        /// <summary>
        /// Returns the line elements of the page which lie on the line at the given point and have the given angle.
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="angle">angle of the searched elements</param>
        /// <returns>list of line elements</returns>
        internal List<TextElement2> FindOverlappingElements(double x, double y, double angle)
        {
            // Gathers the elements of the first segment's line owner that share the given angle
            // within 0.01 degrees and lie within half the font size of y (size 12 gives 6).
            // Elements spanning x seed the result and a rectangle. Then elements whose left edge
            // is within 5 font sizes of the rectangle's right edge, and after them those whose
            // right edge is within 5 font sizes of its left edge, are added, widening the
            // rectangle. Results come out ordered by left x.
            List<TextElement2> ops = new List<TextElement2>();
            if (this.Segments[1].GetLine() == null)
            {
                return ops;
            }

            SortedDictionary<double, TextElement2> leftPosSegs = new SortedDictionary<double, TextElement2>();
            SortedDictionary<double, TextElement2> annotSegs = new SortedDictionary<double, TextElement2>();
            List<TextElement2> segList = this.Segments[1].GetLine().Owner.GetElements();
            Rectangle resultRect = new Rectangle(x, y, x, y, true);
            double edge = 500f * this.TextState.FontSize / 1000f;
            double currentAngle;
            double maxwidth;
            foreach (TextElement2 segment in segList)
            {
                currentAngle = Matrix.GetDegreesFromRadians(Matrix.GetAngle(segment.GetSource().GetTextMatrix()));
                if (!MathHelper.AreClose(angle, currentAngle, 0.01))
                {
                    continue;
                }
                double baseY = segment.GetYPosition(0);
                if (Math.Abs(baseY - y) > edge)
                {
                    continue;
                }
                double baseX = segment.GetXPosition(0);
                maxwidth = segment.GetEffectiveWidth(true);
                double baseXR = baseX + maxwidth;
                // Only the first element found at each left x is kept, since both dictionaries are
                // keyed by that position.
                if (!leftPosSegs.ContainsKey(baseX))
                {
                    leftPosSegs.Add(baseX, segment);
                }

                if (baseX <= x && x <= baseXR)
                {
                    resultRect = new Rectangle(baseX, baseY, baseXR, baseY, true);
                    if (!annotSegs.ContainsKey(baseX))
                    {
                        annotSegs.Add(baseX, segment);
                    }
                }
            }

            double[] leftPos = new double[leftPosSegs.Count];
            leftPosSegs.Keys.CopyTo(leftPos, 0);
            // The ascending pass grows the rectangle to the right; with size 12, an element
            // starting up to 60 units from the current right edge joins.
            foreach (KeyValuePair<double, TextElement2> pair in leftPosSegs)
            {
                if (Math.Abs(pair.Key - resultRect.UpperRightX) > this.TextState.FontSize * 5f)
                {
                    continue;
                }
                if (!annotSegs.ContainsKey(pair.Key))
                {
                    annotSegs.Add(pair.Key, pair.Value);
                }

                double rightX = pair.Key + pair.Value.GetEffectiveWidth(true);
                resultRect = new Rectangle(resultRect.LowerLeftX, resultRect.LowerLeftY, rightX, resultRect.UpperRightY, true);
            }

            // The descending pass grows the rectangle to the left, matching right edges against
            // the current left edge.
            for (int i = leftPos.Length - 1; i >= 0; i--)
            {
                double sLX = leftPos[i];
                double sRX = leftPosSegs[sLX].GetXPosition(0);
                if (Math.Abs(sRX + leftPosSegs[sLX].GetEffectiveWidth(true) - resultRect.LowerLeftX) > this.TextState.FontSize * 5f)
                {
                    continue;
                }
                if (!annotSegs.ContainsKey(sLX))
                {
                    annotSegs.Add(sLX, leftPosSegs[sLX]);
                }

                resultRect = new Rectangle(sRX, resultRect.LowerLeftY, resultRect.UpperRightX, resultRect.UpperRightY, true);
            }

            foreach (KeyValuePair<double, TextElement2> pair in annotSegs)
            {
                ops.Add(pair.Value);
            }

            return ops;
        }

        /// <summary>
        /// Stores the defaults and fills them in only for segments whose name is null or empty or
        /// whose sequence is int.MinValue; existing values are kept.
        /// </summary>
        internal void SetSegmentNameAndOrder(string segmentName, int order)
        {
            this.SetSegmentName(segmentName);
            this.SetDefaultOrder(order);
            foreach (TextSegment segment in this.m_Segments.GetSegments())
            {
                if (string.IsNullOrEmpty(segment.GetFontResourceName()))
                    segment.SetFontResourceName(segmentName);

                if (segment.GetSequence() == int.MinValue)
                    segment.SetSequence(order);
            }
        }

        /// <summary>
        /// Copies content into a fragment that has at least one segment. The first edit options
        /// found are placed on the target's first segment before SetTextWithMode with None merges
        /// the target's segments; the merge keeps segment 1, so those options survive, and the text
        /// arrives as one segment without repositioning.
        /// </summary>
        internal void CopyTo(TextFragment input)
        {
            input.Hyperlink = this.Hyperlink;
            input.IsInLineParagraph = this.IsInLineParagraph;
            foreach (TextSegment segment in this.Segments.GetSegments())
            {
                if (segment.TextEditOptions != null)
                {
                    input.Segments[1].TextEditOptions = segment.TextEditOptions;
                    break;
                }
            }

            input.SetTextWithMode(this.Text, TextPositionMode.None);

            input.Margin = this.Margin.Clone() as MarginInfo;
            input.TextState.ApplyChangesFrom(this.TextState);
            input.EndNote = this.EndNote;
            input.FootNote = this.FootNote;
            input.SetSegmentNameAndOrder(this.GetSegmentName(), this.GetDefaultOrder());
        }

        /// <summary>
        /// Copies the text state and the segments of this fragment to the given fragment.
        /// </summary>
        /// <param name="input">The fragment that receives the copy.</param>
        internal void CopyWithSegmentsTo(TextFragment input)
        {
            // Copies the text and the segments one to one; the source's m_Text is brought up to
            // date first so that the copied field matches its segments.
            input.TextState.ApplyChangesFrom(this.TextState);
            input.Hyperlink = this.Hyperlink;
            input.IsInLineParagraph = this.IsInLineParagraph;
            if (m_isTextSegmentChanged)
            {
                this.SegmentChangeWorkaround();
            }
            input.m_Text = m_Text;
            // Removes every target segment; RemoveAt(1) is called once per original count, so i
            // only counts passes.
            for (int i = input.Segments.Count; i >= 1; i--)
            {
                input.Segments.RemoveAt(1);
            }

            foreach (TextSegment segment in this.Segments.GetSegments())
            {
                // Only text, state, edit options, name and sequence are set on each copy, and
                // adding it runs the target's OnTextSegmentAdded.
                TextSegment newSegment = new TextSegment();
                if (segment.TextEditOptions != null)
                {
                    newSegment.TextEditOptions = segment.TextEditOptions;
                }

                newSegment.Text = segment.Text;
                newSegment.TextState.ApplyChangesFrom(segment.TextState);
                newSegment.SetFontResourceName(segment.GetFontResourceName());
                newSegment.SetSequence(segment.GetSequence());

                input.Segments.Add(newSegment);
            }

            input.Margin = this.Margin.Clone() as MarginInfo;
            input.EndNote = this.EndNote;
            input.FootNote = this.FootNote;
            input.SetSegmentNameAndOrder(this.GetSegmentName(), this.GetDefaultOrder());
        }

        #region ICloneable Members

        /// <summary>
        /// Produces a fragment with the same text merged into one segment; CloneWithSegments keeps
        /// the segment breakdown.
        /// </summary>
        public override object Clone()
        {
            TextFragment fragment = new TextFragment();
            CopyTo(fragment);
            return fragment;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Produces a copy that keeps one new segment per source segment, through
        /// CopyWithSegmentsTo.
        /// </summary>
        public virtual object CloneWithSegments()
        {
            TextFragment newStringFragment = new TextFragment();
            CopyWithSegmentsTo(newStringFragment);
            return newStringFragment;
        }

        #endregion
        #region link transfrom
        /// <summary>Transforms this text fragment into 
        /// XML-tagged whole text fragment.</summary>
        internal override void PrepareXML(XmlTextWriter writer)
        {
            // Empty segments are dropped from the end backward while more than one segment
            // remains, so an all-empty fragment still writes its first segment.
            if (Segments.Count > 1)
            {
                for (int loopcounter = Segments.Count; loopcounter > 0 && Segments.Count > 1; loopcounter--)
                {
                    if (Segments[loopcounter].Text == string.Empty)
                        Segments.RemoveAt(loopcounter);
                }
            }

            // Heading instances write no wrapping element here; other fragments wrap base data,
            // segments, text state and notes in one element.
            if (!(this is Heading))
                writer.WriteStartElement(StringTable5.Lookup(-844450142));
            base.PrepareXML(writer);

            foreach (TextSegment segment in this.Segments.GetSegments())
            {
                segment.WriteXml(writer);
            }

            // The text state is written under the element name that ReadContent matches before
            // calling TextState.ReadXml.
            this.m_TextFragmentState.WriteXml(writer, StringTable5.Lookup(-844433756));

            if (this.EndNote != null)
            {
                writer.WriteStartElement(StringTable5.Lookup(-844455948));
                this.EndNote.Write(writer);
                writer.WriteEndElement();
            }

            if (this.FootNote != null)
            {
                writer.WriteStartElement(StringTable5.Lookup(-844455965));
                this.FootNote.Write(writer);
                writer.WriteEndElement();
            }

            if (!(this is Heading))
                writer.WriteEndElement();
        }

        /// <summary>Fills whole text fragment structure with data parsed 
        /// from specified XML text reader - text of fragment).</summary>
        /// <param name="reader">Text reader for <see cref="TextFragment"/> parsing</param>
        internal override void ReadContent(XmlReader reader)
        {
            TextSegment segment;
            int attrCount = reader.AttributeCount;

            // Each attribute of the current element is handed to base.ReadContent with the reader
            // positioned on it.
            for (int ctr = 0; ctr < attrCount; ctr++)
            {
                reader.MoveToAttribute(ctr);
                base.ReadContent(reader);
            }

            // restart skips the next Read, so the node the reader stands on after
            // TextState.ReadXml is handled in the next pass.
            bool restart = false;
            while (restart || (reader.Read()))
            {
                restart = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        string s = reader.Name;
                        if (s == StringTable5.Lookup(-844433740))
                        {
                            segment = new TextSegment();
                            segment.ReadXml(reader);
                            // Empty segments are not added, but the tab check still runs on them;
                            // a tab tag with no fragment tab stops creates an empty TabStops.
                            if (segment.Text != string.Empty)
                                this.m_Segments.Add(segment);

                            if (segment.Text.Contains(segment.TextState.TabTag) == true
                                && this.TextState.TabStops == null)
                            {
                                this.TextState.SetTabStops(new TabStops());
                            }
                            break;
                        }
                        else if (s == StringTable5.Lookup(-844433756))
                        {
                            this.TextState.ReadXml(reader);
                            restart = true;
                            break;
                        }
                        else if (s == StringTable5.Lookup(-844455948))
                        {
                            // The end note is built from the fragment text read so far.
                            Note _endNote = new Note(this.Text);
                            _endNote.Parse(reader);
                            this.EndNote = _endNote;
                            break;
                        }
                        else if (s == StringTable5.Lookup(-844455965))
                        {
                            Note _footNote = new Note();
                            _footNote.Parse(reader);
                            this.FootNote = _footNote;
                            break;
                        }

                        // Elements that match none of the names above go to base.ReadContent.
                        base.ReadContent(reader);
                        break;
                    // The first end element reached ends the fragment.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }

        #endregion

        internal List<TextElement2> GetElementList()
        {
            // Returns one entry per segment, in collection order, holding whatever GetLine
            // returns; other methods here check that value for null.
            List<TextElement2> lines = new List<TextElement2>();
            foreach (TextSegment segment in this.Segments)
            {
                lines.Add(segment.GetLine());
            }
            return lines;
        }

        /// <summary>
        /// Implements IComparer for Sorting based on it's X Position.
        /// </summary>
        private sealed class XIndentComparer : IComparer<TextSegment>
        {
            /// <summary>
            /// Compares two text segments by their horizontal position.
            /// </summary>
            /// <param name="x">First segment to be compared.</param>
            /// <param name="y">Second segment to be compared.</param>
            /// <returns>An integer having result of comparison of TextSegment.</returns>
            public int Compare(TextSegment x, TextSegment y)
            {
                // The same object, or two nulls, compare equal; null sorts first; otherwise
                // segments are ordered by ascending XIndent.
                if ((object)x == (object)y) return 0;
                if (x == null) return -1;
                if (y == null) return 1;

                return x.Position.XIndent.CompareTo(y.Position.XIndent);
            }
        }
    }
}
