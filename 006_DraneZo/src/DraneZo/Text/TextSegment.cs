/*
 * Holds a run of text that either stands alone, with its own text, position and TextState, or is
 * tied to an inclusive character range of an owning TextSegment3. The binding state chooses the
 * path in most members. It is Set1 while an owner is attached and Set0 otherwise. Bound segments
 * pass text, positioning and bounds to the owner, while unbound ones measure through TextState and
 * pick substitute fonts themselves. The Text, Position and BaselinePosition setters first call
 * CommitPendingEdits, which rebuilds the owner's range once and raises segment-updated
 * notifications, and then raise contentChanged. Handlers are added through lock-free
 * compare-exchange loops, and the segment can be written to and read back from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a segment of text within the PDF document.
    /// </summary>
    public sealed class TextSegment
    {
        private string text;
        private Position position;
        private Position baselinePosition;
        private uint[] glyphCodes;
        private string anchorName;
        private TextState textState;
        /// <summary>
        /// Inclusive character range in the owner's text; recomputed when edits are committed and
        /// reset to 0..Length-1 whenever Text is assigned.
        /// </summary>
        private int startCharIndex;
        private int endCharIndex;
        /// <summary>
        /// Counts of the owner's inserted breaks that fall before the start and at or before the
        /// end, kept so CommitPendingEdits can shift the range by breaks added since the last
        /// count.
        /// </summary>
        private int breaksBeforeStart;
        private int breaksBeforeEnd;
        private TextSegment3 owner;
        private Hyperlink hyperlink;
        private DocumentContext documentContext;
        /// <summary>
        /// Only InitializeFromOwner changes this; for unbound segments it keeps this default.
        /// </summary>
        private FontFlags3 noCharacterMode = FontFlags3.UseStandardFont;
        private TextEditOptions editOptions;
        /// <summary>
        /// Set once under syncRoot by CommitPendingEdits; nothing in this class sets it back to
        /// false, so later commits do nothing.
        /// </summary>
        private bool editsCommitted;
        private object syncRoot = new object();
        private TextSegment3 lastPortion;
        private CharInfoCollection characters;
        private EventHandler contentChanged;
        private EventHandler textChanged;
        private EventHandler<FontPairEventArgs> segmentUpdated;
        private TextState.TextStateKind bindingState;
        private string fontKey;
        /// <summary>
        /// int.MinValue marks that no index has been assigned; Split copies the value unchanged
        /// into the new segment.
        /// </summary>
        private int segmentIndex = int.MinValue;

        /// <summary>
        /// Bound constructor; with the overload below, a missing options argument becomes
        /// UseStandardFont behaviour.
        /// </summary>
        internal TextSegment(TextSegment3 owner, int startCharIndex, int endCharIndex, TextEditOptions options)
        {
            InitializeFromOwner(owner, startCharIndex, endCharIndex, options);
        }
        internal TextSegment(TextSegment3 owner, int startCharIndex, int endCharIndex)
        {
            InitializeFromOwner(owner, startCharIndex, endCharIndex, new TextEditOptions(TextEditOptions.NoCharacterAction.UseStandardFont));
        }

        /// <summary>
        /// Initialize new instance of TextSegment.
        /// </summary>
        public TextSegment()
        {
            InitializeFromText(string.Empty);
        }

        /// <summary>
        /// Initialize new instance of TextSegment with specified text.
        /// </summary>
        /// <param name="text">Segment's text</param>
        public TextSegment(string text)
        {
            InitializeFromText(text);
        }

        /// <summary>
        /// Lock-free add: combines the handler with a snapshot and publishes it only if the field
        /// still holds that snapshot, otherwise retries with the value CompareExchange returned, so
        /// concurrent adds or removes are not lost.
        /// </summary>
        internal void AddContentChangedHandler(EventHandler handler)
        {
            EventHandler e = contentChanged;
            while (true)
            {
                EventHandler e2 = e;
                EventHandler e3 = (EventHandler)System.Delegate.Combine(e2, handler);
                e = System.Threading.Interlocked.CompareExchange(ref contentChanged, e3, e2);
                if ((object)e != e2)
                    continue;
                break;
            }
        }

        /// <summary>
        /// Same compare-exchange retry loop as the add, using Delegate.Remove; removing a handler
        /// that is not present leaves the list unchanged.
        /// </summary>
        internal void RemoveContentChangedHandler(EventHandler handler)
        {
            EventHandler e = contentChanged;
            while (true)
            {
                EventHandler e2 = e;
                EventHandler e3 = (EventHandler)System.Delegate.Remove(e2, handler);
                e = System.Threading.Interlocked.CompareExchange(ref contentChanged, e3, e2);
                if ((object)e != e2)
                    continue;
                break;
            }
        }

        /// <summary>
        /// Same retry pattern for the textChanged list, which the Text setter alone raises, after
        /// contentChanged.
        /// </summary>
        internal void AddTextChangedHandler(EventHandler handler)
        {
            EventHandler e = textChanged;
            while (true)
            {
                EventHandler e2 = e;
                EventHandler e3 = (EventHandler)System.Delegate.Combine(e2, handler);
                e = System.Threading.Interlocked.CompareExchange(ref textChanged, e3, e2);
                if ((object)e != e2)
                    continue;
                break;
            }
        }

        internal void RemoveTextChangedHandler(EventHandler handler)
        {
            EventHandler e = textChanged;
            while (true)
            {
                EventHandler e2 = e;
                EventHandler e3 = (EventHandler)System.Delegate.Remove(e2, handler);
                e = System.Threading.Interlocked.CompareExchange(ref textChanged, e3, e2);
                if ((object)e != e2)
                    continue;
                break;
            }
        }

        /// <summary>
        /// Same retry pattern for the segmentUpdated list used by RaiseSegmentUpdated and
        /// CommitPendingEdits.
        /// </summary>
        internal void AddSegmentUpdatedHandler(EventHandler<FontPairEventArgs> handler)
        {
            EventHandler<FontPairEventArgs> e = segmentUpdated;
            while (true)
            {
                EventHandler<FontPairEventArgs> e2 = e;
                EventHandler<FontPairEventArgs> e3 = (EventHandler<FontPairEventArgs>)System.Delegate.Combine(e2, handler);
                e = System.Threading.Interlocked.CompareExchange(ref segmentUpdated, e3, e2);
                if ((object)e != e2)
                    continue;
                break;
            }
        }

        internal void RemoveSegmentUpdatedHandler(EventHandler<FontPairEventArgs> handler)
        {
            EventHandler<FontPairEventArgs> e = segmentUpdated;
            while (true)
            {
                EventHandler<FontPairEventArgs> e2 = e;
                EventHandler<FontPairEventArgs> e3 = (EventHandler<FontPairEventArgs>)System.Delegate.Remove(e2, handler);
                e = System.Threading.Interlocked.CompareExchange(ref segmentUpdated, e3, e2);
                if ((object)e != e2)
                    continue;
                break;
            }
        }

        internal TextState.TextStateKind GetBindingState()
        {
            return this.bindingState;
        }

        private void SetBindingState(TextState.TextStateKind value)
        {
            bindingState = value;
        }

        internal string GetFontKey()
        {
            return this.fontKey;
        }

        internal void SetFontKey(string value)
        {
            fontKey = value;
        }

        internal int GetSegmentIndex()
        {
            return this.segmentIndex;
        }

        internal void SetSegmentIndex(int value)
        {
            segmentIndex = value;
        }

        /// <summary>
        /// Binding state and textState must be set before the final Text assignment, because the
        /// setter reads both. The text field is still null here, so even an empty string differs
        /// and the setter runs its unbound path.
        /// </summary>
        private void InitializeFromText(string text)
        {
            SetBindingState(TextState.TextStateKind.Set0);
            textState = new TextState(this);
            this.textState.AddFontChangedHandler(OnFontChanged);
            this.textState.AddLayoutChangedHandler(OnLayoutChanged);
            position = new Position(0, 0);
            baselinePosition = new Position(0, 0);
            Text = text;
        }

        /// <summary>
        /// Example of the extracted range: start 3 and end 7 take 5 characters from the owner's
        /// current text. An end below the start takes none, and an owner with empty primary text
        /// yields an empty string.
        /// </summary>
        private void InitializeFromOwner(TextSegment3 owner, int startCharIndex, int endCharIndex, TextEditOptions options)
        {
            SetBindingState(TextState.TextStateKind.Set1);
            this.owner = owner;
            documentContext = owner.Container.Document.GetContext();
            this.startCharIndex = startCharIndex;
            this.endCharIndex = endCharIndex;
            string text = string.Empty;
            if (owner.GetCharacters().GetPrimaryText() != string.Empty)
                text = owner.GetCharacters().GetCurrentText().Substring(startCharIndex, endCharIndex >= startCharIndex ? endCharIndex - startCharIndex + 1 : 0);
            TextEditState textExtractions = new TextEditState();
            textExtractions.SetPrimaryText(text);
            this.text = PdfUtility.StripNullChars(textExtractions.GetOriginalText());
            textState = new TextState(this);
            textState.AddFontChangedHandler(OnFontChanged);
            textState.AddLayoutChangedHandler(OnLayoutChanged);
            // The start position comes from the owner's offset at the first character; the
            // baseline copy uses the same X but the baseline-relative Y.
            position = new Position(owner.GetOffsetX(startCharIndex), owner.GetOffsetY(startCharIndex));
            baselinePosition = new Position(owner.GetOffsetX(startCharIndex), owner.GetOffsetY(startCharIndex, CoordinateOrigin.BaseLine));

            if (options != null)
                editOptions = options;
            // Records the break counts for the starting range before any commit, so the first
            // CommitPendingEdits measures only breaks added afterwards.
            CountInsertedBreaks();
            // Maps the option to FontFlags3. UseCustomReplacementFont and any other value fall to
            // UseStandardFont.
            if (options != null)
                switch (options.NoCharacterBehavior)
                {
                    case TextEditOptions.NoCharacterAction.ReplaceAnyway:
                        noCharacterMode = FontFlags3.ReplaceAnyway;
                        break;
                    case TextEditOptions.NoCharacterAction.ThrowException:
                        noCharacterMode = FontFlags3.ThrowException;
                        break;
                    case TextEditOptions.NoCharacterAction.ReplaceFonts:
                        noCharacterMode = FontFlags3.ReplaceFonts;
                        break;
                    default:
                        noCharacterMode = FontFlags3.UseStandardFont;
                        break;
                }
        }

        /// <summary>
        /// Moves the segment onto a new owner while keeping its text and position. Text and
        /// Position are read before anything changes. The text field is then set to the new owner's
        /// original text, so the Text assignment below is a change only when the content differs,
        /// and only then is it pushed to the owner.
        /// </summary>
        internal void Rebind(TextSegment3 newOwner)
        {
            var sourseText = Text;
            var position = Position;
            text = newOwner.GetCharacters().GetOriginalText();
            // The owner and bound state must be in place before Text is assigned, so that the
            // setter takes the bound path and calls ApplyText on the new owner.
            SetBindingState(TextState.TextStateKind.Set1);
            owner = newOwner;
            documentContext = newOwner.Container.Document.GetContext();
            TextState.AttachToSegment(newOwner);
            Text = sourseText;
            // The saved Position value goes through Position for a Descender origin and through
            // BaselinePosition otherwise; both commit and reposition the owner.
            if (TextState.CoordinateOrigin == CoordinateOrigin.Descender)
                Position = position;
            else
                BaselinePosition = position;
            newOwner.SetMarkedContent(GetFontKey(), GetSegmentIndex());

            // A segment whose text equals the tab tag is emptied after binding.
            if (Text == TextState.TabTag)
            {
                Text = string.Empty;
            }


            // Offsets within 0.001 of zero count as no tab. Otherwise X moves by the offset and
            // the owner paints a leader with the tab's leader and width values.
            if (Math.Abs(TextState.GetTabOffsetValue()) > .001)
            {
                Position = new Position(Position.XIndent + TextState.GetTabOffsetValue(), Position.YIndent);
                owner.PaintTabLeader(TextState.GetTabLeaderValue(), TextState.GetTabWidthValue());
            }

            // Only a SpacedTextLine owner takes width adjustments. Key 0 moves the line start
            // right by the value. Keys 1..Length-1 insert spacing after character key-1, so key 3
            // inserts after index 2. Other keys are skipped.
            if (TextState.HasWidthAdjustments() && TextState.GetWidthAdjustments() != null)
            {
                var newOwnerLALText = newOwner as SpacedTextLine;
                if (newOwnerLALText != null)
                    foreach (var posAjust in TextState.GetWidthAdjustments())
                    {
                        if (posAjust.Key == 0)
                            newOwnerLALText.PositionText(newOwner.GetOffsetX(0) + (float)posAjust.Value, newOwner.GetOffsetY(0), CoordinateOrigin.Descender);
                        else if (posAjust.Key <= sourseText.Length - 1 && posAjust.Key >= 0)
                            newOwnerLALText.InsertSpacing(posAjust.Key - 1, posAjust.Value);
                    }
            }
        }

        /// <summary>
        /// Returns the segment to the unbound state with an empty range; text and position fields
        /// are kept.
        /// </summary>
        internal void Detach()
        {
            SetBindingState(TextState.TextStateKind.Set0);
            owner = null;
            startCharIndex = 0;
            endCharIndex = 0;
            TextState.DetachFromSegment();
        }

        /// <summary>
        /// Double-checked lock: the unlocked test skips the lock once committed, and the inner test
        /// stops a second thread from committing again. Commits happen only while bound.
        /// </summary>
        internal void CommitPendingEdits()
        {
            try
            {
                if (GetBindingState() == TextState.TextStateKind.Set1 && !editsCommitted)
                    lock (syncRoot)
                        if (!editsCommitted)
                        {
                            int oldTextLength = owner.GetCharacters().GetPrimaryText().Length;
                            // Old break counts are kept so the range shifts by the difference.
                            // Example: start 10 with 1 break before it, and 3 after recounting,
                            // gives start 12.
                            var startCharIndex2 = breaksBeforeStart;
                            var endCharIndex2 = breaksBeforeEnd;
                            CountInsertedBreaks();
                            startCharIndex = startCharIndex + breaksBeforeStart - startCharIndex2;
                            endCharIndex = endCharIndex + breaksBeforeEnd - endCharIndex2;
                            owner.EditOptions = editOptions;
                            TextSegment3 originalOwner;
                            int charIndex;
                            // A successful rebuild resets the range to cover the whole segment
                            // text. On failure the shifted range stays, while originalOwner still
                            // receives whatever TryRebuild wrote.
                            if (owner.TryRebuild(startCharIndex, endCharIndex, out var advOwner, out originalOwner))
                            {
                                startCharIndex = 0;
                                endCharIndex = text.Length - 1;
                            }

                            // Marked committed before raising events, so handlers that reach
                            // CommitPendingEdits again through a setter return at once.
                            editsCommitted = true;
                            FontPairEventArgs args = new FontPairEventArgs(owner, originalOwner, oldTextLength);
                            RaiseSegmentUpdated(args);

                            TextSegment3 slaveOwner = null;
                            // Walks the character mapping from last to first. For each mapped
                            // index it finds the linked segment and raises segmentUpdated with
                            // originalOwner as sender and that segment's original text length. A
                            // hidden originalOwner clears the owner's saved marker on every pass.
                            if (originalOwner != null && originalOwner.TryGetCharIndices(out var mapping))
                            {
                                for (charIndex = mapping.Count - 1; charIndex >= 0; charIndex--)
                                {
                                    int slaveCharIndex = mapping[charIndex];
                                    oldTextLength = originalOwner.GetCharacters().GetOriginalText().Length;
                                    slaveOwner = originalOwner.GetLinkedSegment(slaveCharIndex);
                                    if (!originalOwner.GetVisible())
                                    {
                                        owner.SetSavedMarker(null);
                                    }
                                    if (slaveOwner != null)
                                    {
                                        args = new FontPairEventArgs(originalOwner, slaveOwner, oldTextLength);
                                        segmentUpdated?.Invoke(originalOwner, args);
                                    }
                                }
                            }
                            // Kept so GetLastPortion can return the owner the rebuild reported.
                            lastPortion = originalOwner;
                        }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Splits after `position` characters, counted from 1. Example: range 5..14 with text
        /// "abcdefghij" and position 4 leaves this segment 5..8 "abcd" and returns a new one
        /// covering 9..14. A position of zero or less returns this segment unchanged.
        /// </summary>
        internal TextSegment Split(int position)
        {
            if (position > 0)
            {
                int tempEndIndex = endCharIndex;
                endCharIndex = StartCharIndex + position - 1;
                string normTextPart = Text.Substring(position, Text.Length - position);
                text = Text.Substring(0, position);

                TextSegment newText;
                // A bound split builds the new segment from the owner's range, so its text is read
                // back from the owner, carrying these edit options if set. An unbound split uses
                // the cut-off remainder string.
                if (GetBindingState() == TextState.TextStateKind.Set1)
                    newText = editOptions != null ? new TextSegment(owner, endCharIndex + 1, tempEndIndex, editOptions)
                        : new TextSegment(owner, endCharIndex + 1, tempEndIndex);
                else
                    newText = new TextSegment(normTextPart);
                newText.SetFontKey(GetFontKey());
                newText.SetSegmentIndex(GetSegmentIndex());

                return newText;
            }

            return this;
        }

        /// <summary>
        /// Clears the owner's current content only while bound; the options overload is used when
        /// edit options are set.
        /// </summary>
        internal void ReleasePortion()
        {
            if (GetBindingState() == TextState.TextStateKind.Set1)
                if (editOptions != null)
                    owner.ClearCurrent(editOptions);
                else
                    owner.ClearCurrent();
        }

        /// <summary>
        /// Layout and font changes in TextState are re-raised as contentChanged with this segment
        /// as sender.
        /// </summary>
        private void OnLayoutChanged(object sender, EventArgs e)
        {
            if (contentChanged != null)
                contentChanged(this, EventArgs.Empty);
        }

        private void OnFontChanged(object sender, EventArgs e)
        {
            if (contentChanged != null)
                contentChanged(this, EventArgs.Empty);
        }

        internal void RaiseSegmentUpdated(FontPairEventArgs e)
        {
            if (segmentUpdated != null)
                segmentUpdated(this, e);
        }

        /// <summary>
        /// Returns the owner, which is null while unbound.
        /// </summary>
        internal TextSegment3 GetPortion()
        {
            return owner;
        }

        /// <summary>
        /// Gets origin index (in whole Page's text).
        /// </summary>
        public int StartCharIndex
        {
            get { return startCharIndex; }
        }

        /// <summary>
        /// Gets end index (in whole Page's text).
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
        /// Gets or sets the segment's text.
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Null characters are stripped before comparing, so a value that differs only by
                // them is a no-op and raises no events.
                var newtext = PdfUtility.StripNullChars(value);
                if (newtext == text)
                {
                    return;
                }

                // Pending range shifts are committed before the range is overwritten. The range
                // then resets to 0..Length-1, or 0..0 for empty text.
                CommitPendingEdits();
                text = newtext;
                startCharIndex = 0;
                endCharIndex = text.Length > 0 ? text.Length - 1 : 0;
                if (GetBindingState() == TextState.TextStateKind.Set1)
                {
                    // When bound, the owner's clipping mode is taken from the options, and then
                    // the text is applied together with any glyph codes set earlier.
                    if (editOptions != null)
                        owner.GetFontInfo().ClippingMode = (int)editOptions.ClippingPathsProcessing;
                    owner.ApplyText(new NamedBuffer(newtext, GetGlyphCodes()), editOptions);
                }
                else
                {
                    Font replacementFont;
                    // Unbound and with a font set: when FontResolver8 reports that the font cannot
                    // take the new text, the option decides what happens. ReplaceAnyway keeps the
                    // font. ThrowException throws with a message built by FormatFontKey.
                    // UseCustomReplacementFont prefers the options' font. Anything else, or no
                    // options at all, takes the resolver's replacement.
                    if (textState.Font != null && !FontResolver8.TrySubstituteFont(newtext, textState.Font, out replacementFont))
                    {
                        if (editOptions != null)
                            switch (editOptions.NoCharacterBehavior)
                            {
                                case TextEditOptions.NoCharacterAction.ReplaceAnyway:
                                    break;
                                case TextEditOptions.NoCharacterAction.ThrowException:
                                    throw new InvalidOperationException(TextSegment3.FormatFontKey(textState.Font, replacementFont, value));
                                case TextEditOptions.NoCharacterAction.UseCustomReplacementFont:
                                    if (editOptions.ReplacementFont != null)
                                        textState.Font = editOptions.ReplacementFont;
                                    else
                                        textState.Font = replacementFont;
                                    break;
                                default:
                                    textState.Font = replacementFont;
                                    break;
                            }
                        else
                            textState.Font = replacementFont;
                    }
                }
                // contentChanged is always raised before textChanged.
                if (contentChanged != null)
                    contentChanged(this, EventArgs.Empty);
                if (textChanged != null)
                    textChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets object of TextState of this instance of TextSegment.
        /// Settings of text parameters.
        /// </summary>
        public TextState TextState
        {
            get
            {
                return textState;
            }
            // Only the reference is replaced. The font and layout handlers were attached to the
            // instance created at initialization, so the new instance has none from this class.
            set
            {
                this.textState = value;
            }
        }

        /// <summary>
        /// Gets or sets the position of the init text segment.
        /// </summary>
        public Position Position
        {
            get { return position; }
            // Commits first, then moves a bound owner using the TextState's coordinate origin;
            // unbound segments only store the value.
            set
            {
                CommitPendingEdits();
                position = value;
                if (GetBindingState() == TextState.TextStateKind.Set1)
                    owner.PositionText((float)value.XIndent, (float)value.YIndent, TextState.CoordinateOrigin);
                if (contentChanged != null)
                    contentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the text fragment bounding box. Read-only.
        /// </summary>
        public Rectangle Rectangle
        {
            // Bound: the owner's bounds over the range. Unbound: width from MeasureString and
            // height from FontSize. Example: position (100,200), width 50 and size 12 give
            // (100,200)-(150,212).
            get
            {
                if (GetBindingState() == TextState.TextStateKind.Set1)
                    return owner.GetBounds(startCharIndex, endCharIndex, false);
                else
                    return new Rectangle(Position.XIndent, Position.YIndent,
                                                    Position.XIndent + TextState.MeasureString(Text.Substring(0, Text.Length)),
                                                    Position.YIndent + TextState.FontSize, true);
            }
        }

        /// <summary>
        /// Gets or sets the beginning of the fragment's baseline.
        /// </summary>
        public Position BaselinePosition
        {
            get { return baselinePosition; }
            // Like Position, but a bound owner is always placed relative to the baseline, whatever
            // origin TextState has.
            set
            {
                CommitPendingEdits();
                baselinePosition = value;
                if (GetBindingState() == TextState.TextStateKind.Set1)
                    owner.PositionText((float)value.XIndent, (float)value.YIndent, CoordinateOrigin.BaseLine);
                if (contentChanged != null)
                    contentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets text editing options.
        /// </summary>
        public TextEditOptions TextEditOptions
        {
            get { return editOptions; }
            set { editOptions = value; }
        }

        /// <summary>
        /// Gets information of characters of the segment.
        /// </summary>
        public CharInfoCollection Characters
        {
            // Created on first access and cached for later calls.
            get
            {
                if (characters == null)
                    characters = new CharInfoCollection(this);
                return characters;
            }
        }

        /// <summary>
        /// Gets or sets hyperlink for the segment.
        /// </summary>
        public DraneZo.Hyperlink Hyperlink
        {
            get { return hyperlink; }
            set { hyperlink = value; }
        }

        internal string GetAnchorName()
        {
            return anchorName;
        }

        internal void SetAnchorName(string value)
        {
            anchorName = value;
        }

        internal FontFlags3 GetNoCharacterMode()
        {
            return noCharacterMode;
        }

        private void SetNoCharacterMode(FontFlags3 value)
        {
            noCharacterMode = value;
        }

        /// <summary>
        /// Font size plus line spacing; size 12 with spacing 2 gives 14.
        /// </summary>
        internal double GetLineHeight()
        {
            return TextState.FontSize + TextState.LineSpacing;
        }

        internal DocumentContext GetFontResources()
        {
            return documentContext;
        }

        internal TextSegment3 GetLastPortion()
        {
            return lastPortion;
        }

        internal void SetLastPortion(TextSegment3 value)
        {
            lastPortion = value;
        }

        /// <summary>
        /// Font and glyph codes are set before Text so that a bound setter passes these codes to
        /// ApplyText. If newtext equals the current text, the setter returns early, and only the
        /// font and codes change.
        /// </summary>
        internal void RestoreContent(Font fontObj, string newtext, uint[] codes)
        {
            textState.Font = fontObj;
            glyphCodes = codes;
            Text = newtext;
        }

        internal double MeasureText()
        {
            return TextState.MeasureString(Text);
        }

        /// <summary>
        /// charPosition counts from 1, so position p is index p-1. Bound segments ask the owner for
        /// that single character's bounds. Unbound ones measure the text before it for X. Example:
        /// "abc" with p=2 starts at the width of "a" and is as wide as "b". Positions beyond Length
        /// throw.
        /// </summary>
        internal CharInfo GetCharInfo(int charPosition)
        {
            if (charPosition <= Text.Length)
            {
                if (GetBindingState() == TextState.TextStateKind.Set1)
                {
                    var charRect = owner.GetBounds(startCharIndex + charPosition - 1, startCharIndex + charPosition - 1, false);
                    var ci = new CharInfo(new Position(charRect.LLX, charRect.LLY), charRect);
                    return ci;
                }
                else
                {
                    double xPos = Position.XIndent;
                    double yPos = Position.YIndent;
                    xPos += TextState.MeasureString(Text.Substring(0, charPosition - 1));
                    double charWidth = TextState.MeasureString(Text.Substring(charPosition - 1, 1));
                    var ci = new CharInfo(new Position(xPos, yPos), new Rectangle(xPos,
                                                            yPos, xPos + charWidth, yPos + TextState.FontSize, true));
                    return ci;
                }
            }
            else
                throw new System.ArgumentOutOfRangeException("charPosition", "Specified CharPosition is greater then the fragment's length");
        }

        /// <summary>
        /// Counts only for a SpacedTextLine owner; any other owner, or none, leaves both counts
        /// zero. Example: breaks at 2, 5 and 9 with range 5..9 give 1 before the start (strictly
        /// less) and 3 before the end (inclusive).
        /// </summary>
        private void CountInsertedBreaks()
        {
            breaksBeforeStart = 0;
            breaksBeforeEnd = 0;
            SpacedTextLine parText = owner as SpacedTextLine;
            if (parText == null) return;
            foreach (KeyValuePair<int, int> PLALArrayElement in parText.GetInsertedBreaks())
            {
                if (PLALArrayElement.Key < startCharIndex)
                    breaksBeforeStart++;
                if (PLALArrayElement.Key <= endCharIndex)
                    breaksBeforeEnd++;
            }
        }

        /// <summary>
        /// Stores text without committing, touching the owner or raising events, unlike the Text
        /// setter.
        /// </summary>
        internal void SetTextRaw(string text)
        {
            this.text = PdfUtility.StripNullChars(text);
        }

        /// <summary>
        /// Nothing happens without a hyperlink. The link annotation uses the current Rectangle, so
        /// it follows bound or unbound bounds.
        /// </summary>
        internal void ApplyHyperlink(Page page)
        {
            if (Hyperlink == null)
                return;

            ParagraphLayout2.ApplyLinkAnnotation(page, Rectangle, Hyperlink);
        }

        /// <summary>
        /// Simple replacement "System.Web.HttpUtility.HtmlEncode()" method
        /// </summary>
        /// <param name="value">input string to be encoded</param>
        /// <returns>Xml encoded characters</returns>
        public static string MyHtmlEncode(string value)
        {
            // Convert the string into an Xml name
            char[] name = System.Xml.XmlConvert.EncodeName(value).ToCharArray();
            // XmlConvert.EncodeName first escapes characters not allowed in XML names as _xHHHH_
            // sequences, so "a b" becomes "a_x0020_b". Any character above 0x7F that survives is
            // then written as a decimal reference, such as é becoming &#233;.
            StringBuilder builder = new StringBuilder(name.Length); 
            foreach (char ch in name)
            {
                if (ch > 0x7f)
                {
                    builder.Append("&#" + (int)ch + ";");
                }
                else
                {
                    builder.Append(ch);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Writes the element, an anchor attribute only when set, the TextState child, and then the
        /// encoded text as raw content with one substitution applied.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1580908119));
            if (this.anchorName != null)
            {
                writer.WriteAttributeString(StringDecoder2.GetString(1580722801), this.anchorName);
            }

            this.TextState.WriteXml(writer, StringDecoder2.GetString(1580908103));
            writer.WriteRaw(MyHtmlEncode(this.Text).Replace(StringDecoder2.GetString(1580908189), StringDecoder2.GetString(1580706615)));
            writer.WriteEndElement();
        }


        internal void ReadXml(XmlReader reader)
        {
            {
                // Either of two attribute names sets the anchor name; other attributes are
                // skipped.
                int j = reader.AttributeCount;
                for (int i = 0; i < j; i++)
                {
                    reader.MoveToAttribute(i);
                    string name = reader.Name;
                    if (name == StringDecoder2.GetString(1580722801) || name == StringDecoder2.GetString(1580718051))
                        SetAnchorName(reader.Value);
                }
            }
            // TextState.ReadXml leaves the reader on the node after its element, so noRead skips
            // the next Read once to avoid losing that node.
            bool noRead = false;
            while (noRead || reader.Read())
            {
                noRead = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == StringDecoder2.GetString(1580908103))
                        {
                            this.TextState.ReadXml(reader);
                            noRead = true;
                        }
                        break;
                    case XmlNodeType.Text:
                        // The text is decoded with DecodeName and goes through the Text setter, so
                        // commits and change events fire as on any assignment.
                        this.Text = System.Xml.XmlConvert.DecodeName(reader.Value).Replace(StringDecoder2.GetString(1580908179), StringDecoder2.GetString(1580694430));
                        break;
                    // The first end element returns, ending the read at this segment's closing tag
                    // or at the end of any nested element before it.
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}
