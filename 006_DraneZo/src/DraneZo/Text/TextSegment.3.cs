/*
 * Holds a run of text that is either standalone, with its own text, font and position, or inline,
 * bound to an inclusive character range of a ContentContext and writing its edits back into it. In
 * inline mode the Text, Position and BaselinePosition setters first call FlushChanges, which
 * splits the range off into its own fragment once, guarded by a lock and the isUpdated flag, and
 * raises segmentReplaced for each fragment that is produced. In standalone mode the Text setter
 * instead checks that the current font can render the new text and picks a fallback font when it
 * cannot. The segmentChanged and textChanged events fire after every setter change, and handlers
 * are attached through lock-free compare-exchange loops. WriteXml and ReadXml carry the style
 * name, the TextState and the encoded text through a custom XML element.
 */
using System;
using System.Xml;
using System.Threading;
using System.Collections.Generic;
using System.Text;
namespace DraneZo.Text
{
        public sealed class TextSegment
        {
        #region Private Fields

        private string styleName;
        private Position position;
        private Position baselinePosition;
        private uint[] glyphCodes;
        private string originalText;
        private TextState textState;
        /// <summary>
        /// Inclusive indices into the container's text; while standalone they describe the
        /// segment's own text, 0..Length-1, or 0..0 when it is empty.
        /// </summary>
        private int startCharIndex;
        private int endCharIndex;
        /// <summary>
        /// Counts of container space entries before the start index and up to the end index;
        /// FlushChanges compares new counts with these to shift the range.
        /// </summary>
        private int spacesBeforeStart;
        private int spacesBeforeEnd;
        private ContentContext parentState;
        private Hyperlink hyperlink;
        private FontDocument fontDocument;
        private TextEditOptions textEditOptions;
        /// <summary>
        /// Set by the first FlushChanges that isolates the range; after that, FlushChanges does no
        /// further work for this segment.
        /// </summary>
        private bool isUpdated;
        private ContentContext lastFragment;
        private CharInfoCollection charInfoCollection;
        private EventHandler segmentChanged;
        private EventHandler textChanged;
        private EventHandler<SegmentChangedEventArgs> segmentReplaced;
        private CharacterBehavior noCharacterBehavior = CharacterBehavior.UseStandardFont;
        private TextState.TextStateKind state;
        private string segmentKey;
        /// <summary>
        /// Lock object used only by FlushChanges, so that two threads cannot isolate the same range
        /// twice.
        /// </summary>
        private object syncRoot = new object();
        /// <summary>
        /// Starts at Int32.MinValue; it is copied to split-off segments and registered with the
        /// container together with the segment key on reattach.
        /// </summary>
        private int sequence = Int32.MinValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Inline constructor: startPosition and endPosition are inclusive character indices into
        /// the container's display text.
        /// </summary>
        internal TextSegment(ContentContext container, int startPosition, int endPosition, TextEditOptions options)
        {
            SetUp(container, startPosition, endPosition, options);
        }

        /// <summary>
        /// Without explicit options the segment falls back to the standard font when characters are
        /// missing.
        /// </summary>
        internal TextSegment(ContentContext container, int startCharIndex, int endCharIndex) : this(container, startCharIndex, 
            endCharIndex, new TextEditOptions(TextEditOptions.NoCharacterAction.UseStandardFont))
        {
        }

        /// <summary>
        /// Create a non-inline TextSegment.
        /// </summary>  
        public TextSegment()
        {
            // Runs through the Text setter; because the state is already Standalone, FlushChanges
            // returns at once and no container is touched.
            SetUp(String.Empty);
        }
        /// <summary>
        /// Create a non-inline TextSegment with passed text.
        /// </summary>
        /// <param name="text">Text to use.</param> 
        public TextSegment(string text)
        {
            SetUp(text);
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Lock-free add: it combines the handler with a snapshot of the field and swaps the result
        /// in only if the field still holds that snapshot; if another thread changed the field in
        /// between, the loop retries with the newer value, so no concurrent add or remove is lost.
        /// </summary>
        internal void AddSegmentChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = segmentChanged;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler) Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref segmentChanged, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same compare-exchange loop as AddSegmentChangedHandler; Delegate.Remove leaves the list
        /// unchanged when the handler is not present and yields null when the last handler is
        /// removed.
        /// </summary>
        internal void RemoveSegmentChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = segmentChanged;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler) Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref segmentChanged, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same retry loop as AddSegmentChangedHandler, applied to the textChanged field.
        /// </summary>
        internal void AddTextChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = this.textChanged;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler) Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref this.textChanged, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same retry loop as RemoveSegmentChangedHandler, applied to the textChanged field.
        /// </summary>
        internal void RemoveTextChangedHandler(EventHandler value)
        {
            EventHandler eventHandler = this.textChanged;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler) Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref this.textChanged, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same retry loop as AddSegmentChangedHandler, applied to segmentReplaced.
        /// </summary>
        internal void AddSegmentReplacedHandler(EventHandler<SegmentChangedEventArgs> value)
        {
            EventHandler<SegmentChangedEventArgs> eventHandler = this.segmentReplaced;
            EventHandler<SegmentChangedEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<SegmentChangedEventArgs> value2 = (EventHandler<SegmentChangedEventArgs>) Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref this.segmentReplaced, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same retry loop as RemoveSegmentChangedHandler, applied to segmentReplaced.
        /// </summary>
        internal void RemoveSegmentReplacedHandler(EventHandler<SegmentChangedEventArgs> value)
        {
            EventHandler<SegmentChangedEventArgs> eventHandler = this.segmentReplaced;
            EventHandler<SegmentChangedEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<SegmentChangedEventArgs> value2 = (EventHandler<SegmentChangedEventArgs>) Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref this.segmentReplaced, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        internal TextState.TextStateKind GetState()
        {
            return state;
        }

        /// <summary>
        /// Private, so only SetUp, Reattach and Detach move the segment between the standalone and
        /// inline states.
        /// </summary>
        private void SetState(TextState.TextStateKind value)
        {
            state = value;
        }

        internal string GetSegmentKey()
        {
            return segmentKey;
        }

        internal void SetSegmentKey(string value)
        {
            segmentKey = value;
        }

        internal int GetSequence()
        {
            return sequence;
        }

        internal void SetSequence(int value)
        {
            sequence = value;
        }

        /// <summary>
        /// The order matters: the state must be Standalone and textState must exist before Text is
        /// assigned, because the Text setter reads textState.Font and branches on the state.
        /// </summary>
        void SetUp(string text)
        {
            SetState(TextState.TextStateKind.Standalone);
            textState = new TextState(this);
            textState.AddFontChanged(OnFontChanged);
            textState.AddMetricsChanged(OnMetricsChanged);
            position = new Position(0.0, 0.0);
            baselinePosition = new Position(0.0, 0.0);
            Text = text;
        }

        /// <summary>
        /// Binds the segment to a container range and loads its text without going through the Text
        /// setter, so nothing is written back to the container yet.
        /// </summary>
        private void SetUp(ContentContext container, int start, int end, TextEditOptions options)
        {
            SetState(TextState.TextStateKind.Inline);
            parentState = container;
            fontDocument = container.Owner.Document.GetFontDocument();
            startCharIndex = start;
            endCharIndex = end;
            var content = string.Empty;
            // An empty source text skips the substring so that an empty container yields empty
            // content. For start 2 and end 5 the length is 5-2+1 = 4; when end is below start the
            // length is 0.
            if (container.GetTextString().GetSourceText() != String.Empty)
                content = container.GetTextString().GetDisplayText().Substring(start, (end >= start) ? (end - start + 1) : 0);
            TextBuilder2 st = new TextBuilder2();
            st.Append(content);
            originalText = AngleMath.ReplaceIncompatibleDotsToDot(st.GetText());
            textState = new TextState(this);
            textState.AddFontChanged(OnFontChanged);
            textState.AddMetricsChanged(OnMetricsChanged);
            // Both positions are taken from the container at the first character; only the
            // baseline one uses the BaseLine origin for Y.
            position = new Position(container.GetCharXIndent(start), container.GetCharYIndent(start));
            baselinePosition = new Position(container.GetCharXIndent(start), container.GetCharYIndent(start, CoordinateOrigin.BaseLine));
                if (options != null)
                {
                    textEditOptions = options;
                }
            // Needs parentState, startCharIndex and endCharIndex already set, because it counts
            // spaces relative to that range.
            CountSpaces();

            if (options != null)
            {
                // UseCustomReplacementFont, like any action not listed, falls to the default and
                // maps to UseStandardFont.
                switch (options.NoCharacterBehavior)
                {
                    case TextEditOptions.NoCharacterAction.ThrowException:
                        noCharacterBehavior = CharacterBehavior.ThrowException;
                        break;
                    case TextEditOptions.NoCharacterAction.ReplaceAnyway:
                        noCharacterBehavior = CharacterBehavior.ReplaceAnyway;
                        break;
                    case TextEditOptions.NoCharacterAction.ReplaceFonts:
                        noCharacterBehavior = CharacterBehavior.ReplaceFonts;
                        break;
                    default:
                        noCharacterBehavior = CharacterBehavior.UseStandardFont;
                        break;
                }
            }
        }
        /// <summary>
        /// Moves the segment into a new container while keeping its current text and position. Text
        /// and Position are saved first because rebinding and ApplyFragment replace the state they
        /// are read from.
        /// </summary>
        internal void Reattach(ContentContext container)
        {
            string st = Text;
            Position pos = Position;
            // Setting originalText to the container's text first means the later Text assignment
            // pushes text to the container only when the saved text differs from it.
            originalText = container.GetTextString().GetText();
            SetState(TextState.TextStateKind.Inline);
            parentState = container;
            fontDocument = container.Owner.Document.GetFontDocument();
            TextState.ApplyFragment(container);
            Text = st;
            // The saved Position is written back through the setter that matches the current
            // coordinate origin, so it is interpreted in that origin.
            if (TextState.CoordinateOrigin == CoordinateOrigin.Descender)
                Position = pos;
            else BaselinePosition = pos;
            container.SetSegmentInfo(GetSegmentKey(), GetSequence());

            // A segment whose whole text is the tab tag is cleared instead of being kept as
            // literal text.
            if (Text == TextState.TabTag)
                Text = String.Empty;

            // Skew below 0.001 in absolute value counts as none. Otherwise X is shifted by the
            // skew, and the container also moves the following character.
            if (Math.Abs(this.TextState.GetSkewX()) > 0.001)
            {
                Position = new Position(Position.XIndent + this.TextState.GetSkewX(), Position.YIndent);
                parentState.ShiftNextCharacter(TextState.GetTabLeader(), TextState.GetSkewY());
            }

            #region Character Spacings
            if (this.TextState.HasCharacterWidthsValue() && this.TextState.GetCharacterWidthsValue() != null)
            {
                JustifiableTextBlock textOperatorContainer = container as JustifiableTextBlock;
                // apply character spacing for each character from this textsegment
                if (textOperatorContainer != null)
                {
                    // Keys are character offsets within the saved text. Key 0 moves the
                    // container's first character by the value. Keys 1..Length-1 apply spacing at
                    // offset key-1, and other keys are ignored. For "abc", key 2 with 1.5 calls
                    // ApplyCharSpaceForTxtShowingOperators(1, 1.5), while key 3 is skipped.
                    foreach (KeyValuePair<int, double> chSpace in this.TextState.GetCharacterWidthsValue())
                    {
                        //first character from the segment
                        if (chSpace.Key == 0)
                            // apply the spacing on the first character
                            textOperatorContainer.SetCharacterPosition((float)textOperatorContainer.GetCharXIndent(0) + (float)chSpace.Value, (float)textOperatorContainer.GetCharYIndent(0), CoordinateOrigin.Descender);
                        else if (chSpace.Key <= (st.Length - 1) && chSpace.Key >= 0)
                            textOperatorContainer.ApplyCharSpaceForTxtShowingOperators(chSpace.Key - 1, chSpace.Value);
                    }
                }

            }

            #endregion
        }
        /// <summary>
        /// Turns the segment back into a standalone one; the text, position and TextState values
        /// stay, and only the fragment link of TextState is reset.
        /// </summary>
        internal void Detach()
        {
            SetState(TextState.TextStateKind.Standalone);
            parentState = null;
            startCharIndex = 0;
            endCharIndex = 0;
            this.TextState.ResetFragment();
        }

        /// <summary>
        /// Makes the segment's range its own fragment in the container, once, before any edit is
        /// applied to it. The unlocked check avoids the lock in the common case, and the check
        /// inside the lock stops a second thread from repeating the work.
        /// </summary>
        internal void FlushChanges()
        {
            try
            {
                if (GetState() == TextState.TextStateKind.Inline && !isUpdated)
                {
                    object sync = syncRoot;
                    bool syncLockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(sync, ref syncLockTaken);
                        if (!isUpdated)
                        {
                            // The source text length before isolation, reported to replacement
                            // handlers together with the old and new fragments.
                            var xLength = parentState.GetTextString().GetSourceText().Length;
                            var slen = spacesBeforeStart;
                            var elen = spacesBeforeEnd;
                            // Space entries may have changed since the range was recorded. For
                            // example, if spacesBeforeStart goes from 1 to 3, startCharIndex moves
                            // up by 2, and the end index is shifted the same way by its own count.
                            CountSpaces();
                            startCharIndex += (spacesBeforeStart - slen);
                            endCharIndex += (spacesBeforeEnd - elen);
                            parentState.EditOptions = textEditOptions;
                            List<int> spaceIndices;
                            int idx;
                            ContentContext head;
                            ContentContext ps;
                            // When the range is split off into its own fragment, the indices
                            // become local to it, running from 0 to the text length minus 1.
                            if (parentState.IsolateRange(startCharIndex, endCharIndex, out head, out ps))
                            {
                                startCharIndex = 0;
                                endCharIndex = originalText.Length - 1;
                            }
                            // Set before any handler runs, so a handler that reaches FlushChanges
                            // again on this thread (Monitor is reentrant) finds the work done and
                            // returns.
                            isUpdated = true;
                            var args = new SegmentChangedEventArgs(parentState, ps, xLength);
                            RaiseSegmentReplaced(args);
                            ContentContext pState2 = null;
                            if ((ps != null && ps.GetSegmentSpaces(out spaceIndices)))
                            {
                                // Space indices are applied from last to first; each resulting
                                // fragment is reported with ps as the sender and the length of
                                // ps's text just before that step.
                                for (idx = (spaceIndices.Count - 1); (idx >= 0); idx--)
                                {
                                    int i = spaceIndices[idx];
                                    xLength = ps.GetTextString().GetText().Length;
                                    pState2 = ps.ApplySegmentSpace(i);
                                    // Once ps is no longer attached, the original fragment's
                                    // container link is cleared.
                                    if ((!ps.IsAttached()))
                                    {
                                        parentState.SetContainer(null);
                                    }
                                    if ((pState2 != null))
                                    {
                                        args = new SegmentChangedEventArgs(ps, pState2, xLength);
                                        EventHandler<SegmentChangedEventArgs> replacedHandler = segmentReplaced;
                                        if (replacedHandler != null)
                                            replacedHandler(ps, args);
                                    }
                                }
                            }
                            // May be null when IsolateRange returns no fragment; GetLastFragment
                            // exposes this value.
                            lastFragment = ps;
                        }
                    }
                    finally
                    {
                        // The lock is released before the outer catch runs, so a swallowed
                        // ArgumentOutOfRangeException leaves no lock held; any state changes made
                        // before the throw stay in place.
                        if (syncLockTaken)
                        {
                            System.Threading.Monitor.Exit(sync);
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Keeps the first position characters in this segment and returns a new segment with the
        /// rest; position is a count, not an index. For "Hello" at 10..14 and position 2, this
        /// keeps "He" at 10..11 and returns an inline segment for 12..14. A position of 0 or less
        /// returns this segment itself.
        /// </summary>
        internal TextSegment SplitAt(int position)
        {
            if (position <= 0) return this;


            var oEndCharIndex = endCharIndex;
            endCharIndex = StartCharIndex + position - 1;
            // A position beyond the text length makes Substring throw ArgumentOutOfRangeException
            // before any field except endCharIndex has changed.
            var segText = this.Text.Substring(position, this.Text.Length - (position));
           
            // Assigned directly rather than through Text, so the container is not edited and no
            // events fire.
            originalText = this.Text.Substring(0, position);

            TextSegment ns;
            if (GetState() == TextState.TextStateKind.Inline)
            {
                // The inline piece reads its text from the container's display text for the new
                // range, not from segText.
                ns = textEditOptions != null ? new TextSegment(parentState, endCharIndex + 1, oEndCharIndex, textEditOptions) :
                                              new TextSegment(parentState, endCharIndex + 1, oEndCharIndex);           
            }
            else
            {
                ns = new TextSegment(segText);
            }

            // Both pieces share the key and sequence, so the container can relate them to the same
            // source segment.
            ns.SetSegmentKey(GetSegmentKey());
            ns.SetSequence(GetSequence());

            return ns;
        }

        /// <summary>
        /// Does nothing for standalone segments; inline ones ask the container to revert, using the
        /// stored options when they exist.
        /// </summary>
        internal void ApplyEditOptions()
        {
            if (GetState() == TextState.TextStateKind.Inline)
            {
                if (textEditOptions != null)
                    parentState.RevertSpecification(textEditOptions);
                else parentState.RevertSpecification();
            }
        }

        /// <summary>
        /// Forwards TextState changes as segmentChanged with the segment, not the TextState, as
        /// sender.
        /// </summary>
        private void OnMetricsChanged(object sender, EventArgs e)
        {
            if (segmentChanged != null)
            {
                segmentChanged(this, EventArgs.Empty);
            }
        }

        private void OnFontChanged(object sender, EventArgs e)
        {
            if (segmentChanged != null)
            {
                segmentChanged(this, EventArgs.Empty);
            }
        }
        internal void RaiseSegmentReplaced(SegmentChangedEventArgs a)
        {
            // Copying the delegate to a local means the null check and the call use the same list,
            // even if a handler is removed in between.
            EventHandler<SegmentChangedEventArgs> eventHandler = segmentReplaced;
            if (eventHandler != null)
                eventHandler(this, a);
        }

        internal ContentContext GetFragment()
        {
            return parentState;
        }

        /// <summary>
        /// Gets index of start char.
        /// </summary>
        public int StartCharIndex
        {
            get { return startCharIndex; }
        }

        /// <summary>
        /// Gets index of end char.
        /// </summary>
        public int EndCharIndex
        {
            get { return endCharIndex; }
        }

        internal uint[] GetGlyphCodes()
        {
            return glyphCodes;
        }

        internal void SetGlyphCodes(uint[] value)
        {
            glyphCodes = value;
        }

        /// <summary>
        /// Gets or sets a text segment.
        /// </summary>        
        public string Text
        {
            // Normalized text as last assigned; for inline segments the container holds the
            // rendered copy.
            get { return originalText; }
            set
            {
                // The comparison uses the normalized value, so input that normalizes to the
                // current text changes nothing and fires no events.
                var val = AngleMath.ReplaceIncompatibleDotsToDot(value);

                // check if text unchanged
                if (val == originalText) return;
                // The range must be isolated before it is overwritten, otherwise SetText would act
                // on the container's unsplit text.
                FlushChanges();
                originalText = val;
                // clear start and end index
                startCharIndex = 0;
                // For "abc" the range becomes 0..2; for empty text it becomes 0..0.
                endCharIndex = (originalText.Length > 0) ? originalText.Length - 1 : 0;
                if (GetState() == TextState.TextStateKind.Inline)
                {
                    if (textEditOptions != null)
                    {
                        parentState.GetContainerState().ClippingPathState = (int)textEditOptions.ClippingPathsProcessing;
                    }
                    // Sends the glyph codes stored on the segment, which may be null. ApplyGlyphs
                    // stores them before setting Text so that this call uses them.
                    parentState.SetText(new GlyphRun(val, GetGlyphCodes()), textEditOptions);
                }
                else
                {
                    // when setting a new string without specifying details (font, text 
                    // elements (CharInfo), position) we need determine Font to be applied
                    Font tempFont;
                    // The check runs only when a font is already set; tempFont is the font the
                    // resolver offers when the current one cannot render the text.
                    if (textState.Font != null && !FontMatchResolver.CanRender(val, textState.Font, out tempFont))
                    {
                        if (textEditOptions != null)
                        {
                            switch (textEditOptions.NoCharacterBehavior)
                            {
                                // just use the original Font object
                                case TextEditOptions.NoCharacterAction.ReplaceAnyway:
                                    break;
                                // replace to standard font
                                case TextEditOptions.NoCharacterAction.UseStandardFont:
                                    textState.Font = tempFont;
                                    break;
                                // throw an exception that this operation is not for this font
                                case TextEditOptions.NoCharacterAction.ThrowException:
                                    // Thrown after originalText has already changed, so the new
                                    // text stays but no events fire. The message uses the raw
                                    // value rather than the normalized one.
                                    throw new InvalidOperationException(ContentContext.FormatNoCharacterMessage(textState.Font, tempFont, value));
                                // use the replacement font, if defined, otherwise use the standard font
                                case TextEditOptions.NoCharacterAction.UseCustomReplacementFont:
                                    if (textEditOptions.ReplacementFont != null)
                                        textState.Font = textEditOptions.ReplacementFont;
                                    else textState.Font = tempFont;
                                    break;
                                default:
                                    textState.Font = tempFont;
                                    break;
                            }
                        }
                        else textState.Font = tempFont;
                    }
                }
                // fire the segment changed event handler
                if (segmentChanged != null)
                {
                    segmentChanged(this, EventArgs.Empty);
                }
                // fire the text changed event handler
                if (textChanged != null)
                {
                    textChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text state.
        /// </summary>
        public TextState TextState
        {
            get { return textState; }
            set { textState = value; }
        }

        /// <summary>
        /// Gets or sets the position of segment.
        /// </summary>
        public Position Position
        {
            // Updates only the stored position, not baselinePosition. Inline segments also move
            // the container's characters, using the TextState's current coordinate origin.
            get { return position; }
            set
            {
                // call FlushChanges() to make sure all changes have been applied to the
                // text segment inline state
                FlushChanges();
                position = value;
                // if the segment is inline, set the segment position
                if (GetState() == TextState.TextStateKind.Inline)
                {
                    parentState.SetCharacterPosition((float) value.XIndent, (float) value.YIndent,
                        TextState.CoordinateOrigin);
                }
                // fire the segment change event
                if (segmentChanged != null)
                {
                    segmentChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets rectangle of segment.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // Inline bounds come from the container's margin info for the whole range.
                // Standalone bounds are measured: at (10,20) with a width of 30 and a font size of
                // 12, the rectangle spans 10..40 by 20..32.
                if (GetState() == TextState.TextStateKind.Inline)
                {
                    var list = parentState.GetMarginInfo(startCharIndex, endCharIndex, false);
                    return new Rectangle(list[0], list[1], list[2], list[3], true);
                }
                return new Rectangle(Position.XIndent,
                Position.YIndent,
                Position.XIndent + TextState.MeasureString(Text.Substring(0, Text.Length)),
                Position.YIndent + TextState.FontSize, true);
            }
        }

        /// <summary>
        /// Gets or sets the position of segment.
        /// </summary>
        public Position BaselinePosition
        {
            // Unlike Position, the container is always told to use the BaseLine origin here,
            // whatever the TextState's origin is.
            get { return baselinePosition; }
            set
            {
                // call FlushChanges() to make sure all changes have been applied to the
                // text segment inline state
                FlushChanges();
                baselinePosition = value;
                // if the segment is inline, set the segment position
                if (GetState() == TextState.TextStateKind.Inline)
                {
                    parentState.SetCharacterPosition((float) value.XIndent, (float) value.YIndent, CoordinateOrigin.BaseLine);
                }
                // fire the segment change event
                if (segmentChanged != null)
                {
                    segmentChanged(this, EventArgs.Empty);
                }
            }

        }

        /// <summary>
        /// Gets or sets the text edit options that will be taken into account when changing replacing or adding textual content of a PDF page.
        /// </summary>
        /// <value>An object of type <see cref="TextEditOptions"/> representing various text related handling preferences.</value>        
        public TextEditOptions TextEditOptions
        {
            get { return textEditOptions; }
            set { textEditOptions = value; }
        }

        /// <summary>
        /// Created on first access and then reused for the segment's lifetime.
        /// </summary>
        public CharInfoCollection Characters
        {
            get
            {
                if (charInfoCollection == null)
                {
                    charInfoCollection = new CharInfoCollection(this);
                }

                return charInfoCollection;
            }
        }

        /// <summary>
        /// Represents hyperlink in TextFragment
        /// </summary>
        public Hyperlink Hyperlink
        {
            get { return hyperlink; }
            set { hyperlink = value; }
        }

        internal string GetStyleName()
        {
            return styleName;
        }

        internal void SetStyleName(string value)
        {
            styleName = value;
        }

        internal CharacterBehavior GetNoCharacterBehavior()
        {
            return noCharacterBehavior;
        }

        void SetNoCharacterBehavior(CharacterBehavior value)
        {
            noCharacterBehavior = value;
        }

        internal double GetLineHeight()
        {
            // For example, a font size of 12 with line spacing 2 gives a line height of 14.
            return this.TextState.FontSize + this.TextState.LineSpacing;
        }

        internal FontDocument GetFontSet()
        {
            return fontDocument;
        }

        internal ContentContext GetLastFragment()
        {
            return lastFragment;
        }

        internal void SetLastFragment(ContentContext value)
        {
            lastFragment = value;
        }

        /// <summary>
        /// The font is set before the text, so a standalone check tests the new font. The codes are
        /// assigned before the text, so an inline SetText in this call sends the new codes.
        /// </summary>
        internal void ApplyGlyphs(Font font, string str, uint[] charSizes)
        {
            this.TextState.Font = font;
            this.glyphCodes = charSizes;
            this.Text = str;
        }

        internal double MeasureText()
        {
            return this.TextState.MeasureString(this.Text);
        }

        /// <summary>
        /// i is 1-based, valid from 1 to Text.Length. Inline, it asks the container for the single
        /// character at startCharIndex+i-1. Standalone, for "abc" and i=2, X advances by the width
        /// of "a" and the box is the width of "b" by the font size.
        /// </summary>
        internal CharInfo GetCharInfo(int i)
        {
            if (i <= this.Text.Length)
            {
                if (GetState() == TextState.TextStateKind.Inline)
                {
                    double[] charpos = this.parentState.GetMarginInfo(this.startCharIndex + (i - 1),
                                                                 this.startCharIndex + (i - 1), false);
                    return new CharInfo(new Position(charpos[0], charpos[1]),
                                        new Rectangle(charpos[0], charpos[1], charpos[2], charpos[3], true));
                }
                else
                {
                    double xPos = this.Position.XIndent;
                    double yPos = this.Position.YIndent;
                    // x is advanced by the width of the characters before character i.
                    xPos += this.TextState.MeasureString(this.Text.Substring(0, i - 1));
                    double charWidth = this.TextState.MeasureString(this.Text.Substring(i - 1, 1));
                    return new CharInfo(new Position(xPos, yPos),
                    new Rectangle(xPos, yPos, xPos + charWidth, yPos + this.TextState.FontSize, true));
                }
            }
            // Reached when i is past the end of the text; i of 0 on a standalone segment instead
            // fails inside Substring.
            throw new ArgumentOutOfRangeException("i");
        }

        /// <summary>
        /// Only JustifiableTextBlock containers carry space entries; any other container leaves
        /// both counts at 0. With keys 1, 4 and 7 and the range 4..7, one key lies before the start
        /// and three lie at or before the end.
        /// </summary>
        private void CountSpaces()
        {
            spacesBeforeStart = 0;
            spacesBeforeEnd = 0;

            JustifiableTextBlock processedContainerState = parentState as JustifiableTextBlock;

            if (processedContainerState == null)
                return;

            foreach (KeyValuePair<int, int> space in processedContainerState.GetSpaces())
            {
                if (space.Key < startCharIndex)
                    spacesBeforeStart++;
                if (space.Key <= endCharIndex)
                    spacesBeforeEnd++;
            }
        }



        /// <summary>
        /// Normalizes and stores the text without flushing, writing to the container or firing
        /// events.
        /// </summary>
        internal void SetTextRaw(string value)
        {
            originalText = AngleMath.ReplaceIncompatibleDotsToDot(value);
        }

        /// <summary>
        /// Uses the Rectangle property, so an inline segment's link area follows the container's
        /// own layout.
        /// </summary>
        internal void AddHyperlinkAnnotation(Page page)
        {
            if (this.Hyperlink == null)
                return;

            HyperlinkAnnotator.AddLink(page, this.Rectangle, this.Hyperlink);
        }

        /// <summary>
        /// Encodes the given string into an HTML-friendly format.
        /// </summary>
        /// <param name="value">the string to encode into an HTML-friendly format</param>
        /// <returns>an HTML-friendly encoded string</returns>
        public static string MyHtmlEncode(string value)
        {
            // EncodeName escapes characters not allowed in an XML name as _xHHHH_; a space becomes
            // _x0020_. Characters above 127 that remain become decimal references, so 'é' (233)
            // becomes "&#233;".
            char[] chars = System.Xml.XmlConvert.EncodeName(value).ToCharArray();
            // Capacity is a starting size; every character above 127 adds several characters to
            // the result.
            var encodedString = new StringBuilder(chars.Length);
            foreach (char ch in chars)
            {
                //check if we must encode character at value above 127;
                if (ch > 127)
                    encodedString.Append("&#" + ((int)ch).ToString() + ";");
                else 
                    encodedString.Append(ch);
            }

            return encodedString.ToString();
        }

        /// <summary>
        /// Writes the xml representation of the segment in the given XmlTextWriter
        /// </summary>
        internal void WriteXml(XmlTextWriter xmlTextWriter)
        {
            // Writes the segment as one element: an optional id attribute with the style name, the
            // TextState as a child, then the encoded text.
            xmlTextWriter.WriteStartElement(TextSegmentXmlNodes.XML_TAG_TextSegment);
            if (styleName != null)
            {
                xmlTextWriter.WriteAttributeString(TextSegmentXmlNodes.XML_ATTRIBUTE_ID, styleName);
            }

            TextState.WriteXml(xmlTextWriter, TextSegmentXmlNodes.XML_TAG_TextState);

            // WriteRaw writes the string without escaping it, so MyHtmlEncode is the only escaping
            // applied. Any "&#13;" in the encoded text is rewritten in the hexadecimal form
            // "&#xD;".
            xmlTextWriter.WriteRaw(MyHtmlEncode(this.Text).Replace("&#13;", "&#xD;"));
            xmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the properties of the segment from the custom xml representation
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            // Either of the two id attribute names sets the style name; other attributes are
            // ignored.
            var attributes = reader.AttributeCount;

            for (int i = 0; i < attributes; i++)
            {
                reader.MoveToAttribute(i);
                string attrName = reader.Name;

                if (attrName == TextSegmentXmlNodes.XML_ATTRIBUTE_ID || attrName == TextSegmentXmlNodes.XML_ATTRIBUTE_TextSegmentId)
                {
                    SetStyleName(reader.Value);
                }
            }
            bool skipRead = false;
            // skipRead makes the loop examine the reader's current node after TextState.ReadXml
            // returns, instead of advancing past it first.
            while (skipRead || reader.Read())
            {
                skipRead = false;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == TextSegmentXmlNodes.XML_TAG_TextState)
                    {
                        TextState.ReadXml(reader);
                        skipRead = true;
                    }
                }
                else if (reader.NodeType == XmlNodeType.Text)
                {
                    // decode the encoded chars into the original
                    Text = System.Xml.XmlConvert.DecodeName(reader.Value).Replace("&#xD;", "&#13;");
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // The first end tag met, from any element, stops reading.
                    break;
                }

            }
        }

        #endregion
    }
}
