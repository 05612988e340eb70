namespace DraneZo.Text {
    /// <summary>
    ///Represents text segment within <see cref="P:DraneZo.Text.TextFragment.Segments" />.<br />
    /// This class represents a text segment with Elements in a PDF file, and it acts as a block of inline text. <br />
    /// The TextSegment allows users to define any string using the Text property, which is independent of its parent TextFragment.<br />
    /// For more information refer to the section Understanding TextSegment in the Working with Text guide.
    ///</summary>
    ///<seealso cref="P:DraneZo.Text.TextFragment.Segments" />
    /// <example>
    ///   <strong>Creating a Text Segment independently of its parent TextFragment and add to the instance of TextFragment added into the page.</strong>
    ///   <code>
    ///    Document pdfDocument = new Document()
    ///    Page page = pdfDocument.Pages.Add();
    ///    TextFragment textFragment1 = new TextFragment("The Document Object Model holds the data that comprises a PDF file in a hierarchical structure and provides all of the classes necessary to create, load, edit and save PDF files.");
    ///    textFragment1.TextState.ForegroundColor = Color.Red;
    ///    TextFragment textFragment2 = new TextFragment("You can create a completely new PDF or you can edit an existing PDF using the variety of classes.");
    ///    textFragment2.TextState.ForegroundColor = Color.Blue;
    ///    textFragment2.TextState.FontSize = 16;
    ///    TextSegment textSegment1 = new TextSegment("Using Namespaces, you can Add New Elements/Page to the PDF and you can Modify the PDF's Text and Images programmatically.");
    ///    textSegment1.TextState.ForegroundColor = Color.Black;
    ///    textSegment1.TextState.FontSize = 20;
    ///    textFragment2.Segments.Add(textSegment1);
    ///    textFragment2.IsInNewPage = true;
    ///    page.Paragraphs.Add(textFragment1);
    ///    page.Paragraphs.Add(textFragment2);
    ///    pdfDocument.Save(Constants.OutDir + "TextSegment.pdf");
    ///   </code>
    /// </example>
    public sealed class TextSegment {
        private string anchor;
        private Position position;
        private Position baselinePosition;
        private uint[] glyphCodes;
        private string text;
        private TextState textState;
        private int startCharIndex;
        private int endCharIndex;
        private int startAdjustmentCount;
        private int endAdjustmentCount;
        private TextElement2 line;
        private Hyperlink hyperlink;
        private INodeContainer fontResources;
        private TextEditOptions textEditOptions;
        private bool editsFlushed = false;
        private TextElement2 lastLine = null;
        private object syncRoot = new object();
        private CharInfoCollection characters;

        private System.EventHandler segmentChanged;

        private System.EventHandler textModified;

        private System.EventHandler<LineChangedEventArgs> lineChanged;
        private TextState.TextStateSource status;
        private string fontResourceName;
        private int sequence = int.MinValue;
        private FontFlags noCharacterBehavior = FontFlags.ReplaceStandardFont;

        /// <summary>
        /// Lock-free subscription: the compare-exchange retries whenever another thread changed the
        /// delegate between the read and the write, so no handler is lost. The same pattern is used
        /// for all three events.
        /// </summary>
        internal void AddSegmentChanged(System.EventHandler handler) {
            System.EventHandler current = segmentChanged;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler combined = (System.EventHandler)(object)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref segmentChanged, combined, expected);
            }
            while ((object)current != (object)expected);
        }

        internal void RemoveSegmentChanged(System.EventHandler handler) {
            System.EventHandler current = segmentChanged;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler combined = (System.EventHandler)(object)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref segmentChanged, combined, expected);
            }
            while ((object)current != (object)expected);
        }

        internal void AddTextModified(System.EventHandler handler) {
            System.EventHandler current = textModified;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler combined = (System.EventHandler)(object)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref textModified, combined, expected);
            }
            while ((object)current != (object)expected);
        }

        internal void RemoveTextModified(System.EventHandler handler) {
            System.EventHandler current = textModified;
            System.EventHandler expected;
            do {
                expected = current;
                System.EventHandler combined = (System.EventHandler)(object)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref textModified, combined, expected);
            }
            while ((object)current != (object)expected);
        }

        internal void AddLineChanged(System.EventHandler<LineChangedEventArgs> handler) {
            System.EventHandler<LineChangedEventArgs> current = lineChanged;
            System.EventHandler<LineChangedEventArgs> expected;
            do {
                expected = current;
                System.EventHandler<LineChangedEventArgs> combined = (System.EventHandler<LineChangedEventArgs>)(object)System.Delegate.Combine(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref lineChanged, combined, expected);
            }
            while ((object)current != (object)expected);
        }

        internal void RemoveLineChanged(System.EventHandler<LineChangedEventArgs> handler) {
            System.EventHandler<LineChangedEventArgs> current = lineChanged;
            System.EventHandler<LineChangedEventArgs> expected;
            do {
                expected = current;
                System.EventHandler<LineChangedEventArgs> combined = (System.EventHandler<LineChangedEventArgs>)(object)System.Delegate.Remove(expected, handler);
                current = System.Threading.Interlocked.CompareExchange(ref lineChanged, combined, expected);
            }
            while ((object)current != (object)expected);
        }
        internal TextState.TextStateSource GetSegmentStatus() { return status; }

        private void SetSegmentStatus(TextState.TextStateSource value) { status = value; }

        internal string GetFontResourceName() { return fontResourceName; }

        internal void SetFontResourceName(string value) { fontResourceName = value; }

        internal int GetSequence() { return sequence; }

        internal void SetSequence(int value) { sequence = value; }

        internal TextSegment(TextElement2 element, int startIndex, int endIndex, TextEditOptions options) { InitAttached(element, startIndex, endIndex, options); }
        internal TextSegment(TextElement2 element, int startIndex, int endIndex) {
            // Segments created without options behave as if UseStandardFont were chosen.
            InitAttached(element, startIndex, endIndex, new TextEditOptions(TextEditOptions.NoCharacterAction.UseStandardFont));
        }

        /// <summary>Creates TextSegment object.</summary>
        public TextSegment() { InitStandalone(string.Empty); }

        /// <summary>Creates TextSegment object.</summary>
        /// <param name="text">Text segment's text.</param>
        public TextSegment(string text) { InitStandalone(text); }

        /// <summary>
        /// The handlers are hooked before the text is set, and the text goes through the setter so
        /// normalization and the font check run.
        /// </summary>
        private void InitStandalone(string value) {
            SetSegmentStatus(TextState.TextStateSource.Detached);
            textState = new TextState(this);
            textState.AddFontChangedHandler(OnFontChanged);
            textState.AddLayoutChangedHandler(OnLayoutChanged);
            position = new Position(0, 0);
            baselinePosition = new Position(0, 0);
            Text = value;
        }
        /// <summary>
        /// Attached segments take their text, positions and font resources from the line element,
        /// using the inclusive index range.
        /// </summary>
        private void InitAttached(TextElement2 element, int startIndex, int endIndex, TextEditOptions options) {
            SetSegmentStatus(TextState.TextStateSource.Attached);
            line = element; fontResources = element.dlgm.hbuh.__n38e2ebd09bfd81e5a2ae4880();
            startCharIndex = startIndex; endCharIndex = endIndex;
            string segmentText = string.Empty;
            // The substring is inclusive of both ends. Start 2 and end 4 take 3 characters, and an
            // end before the start gives an empty text.
            if (element.dliq().btip() != string.Empty) { segmentText = element.dliq().btiq().Substring(startIndex, endIndex >= startIndex ? endIndex - startIndex + 1 : 0); }
            TextBuffer buffer = new TextBuffer(); buffer.btiw(segmentText);
            text = MathHelper.apbg(buffer.btio());
            textState = new TextState(this);
            textState.AddFontChangedHandler(OnFontChanged);
            textState.AddLayoutChangedHandler(OnLayoutChanged);
            position = new Position(element.dlix(startIndex), element.dliy(startIndex));
            baselinePosition = new Position(element.dlix(startIndex), element.dliy(startIndex, CoordinateOrigin.BaseLine));
            if (options != null) { textEditOptions = options; }
            // Adjustments are counted at creation so that FlushEdits can later measure how many
            // were added.
            CountAdjustments();
            if (options != null) {
                // Maps the edit options to font flags. Any action not listed, including
                // UseStandardFont, maps to ReplaceStandardFont, which is also the default when no
                // options are given.
                switch (options.NoCharacterBehavior) {
                    case TextEditOptions.NoCharacterAction.ReplaceAnyway: noCharacterBehavior = FontFlags.ReplaceAnyway; break;
                    case TextEditOptions.NoCharacterAction.ThrowException: noCharacterBehavior = FontFlags.Throw; break;
                    case TextEditOptions.NoCharacterAction.ReplaceFonts: noCharacterBehavior = FontFlags.ReplaceFonts; break;
                    default: noCharacterBehavior = FontFlags.ReplaceStandardFont; break;
                }
            }
        }
        internal void Reattach(TextElement2 element) {
            // The field is first set to the element's own text. The Text assignment below then
            // writes the old text into the new line whenever the two differ, and does nothing when
            // they are equal.
            string oldText = Text; Position oldPosition = Position; text = element.dliq().btio(); SetSegmentStatus(TextState.TextStateSource.Attached);
            line = element; fontResources = element.dlgm.hbuh.__n38e2ebd09bfd81e5a2ae4880(); TextState.BindToContext(element); Text = oldText;
            // The old position goes back through the setter that matches the coordinate origin.
            // Any origin other than Descender is treated as a baseline position.
            if (TextState.CoordinateOrigin == CoordinateOrigin.Descender) { Position = oldPosition; } else { BaselinePosition = oldPosition; }
            element.dlor(GetFontResourceName(), GetSequence());
            // A segment whose text is only the tab tag is emptied after reattaching.
            if (Text == TextState.TabTag) { Text = string.Empty; }
            // The 0.001 tolerance keeps float noise from being taken as a baseline shift. The X
            // indent grows by the shift and the tab leader is reapplied.
            if (System.Math.Abs(TextState.GetBaselineShift()) > 0.001) {
                Position = new Position(Position.XIndent + TextState.GetBaselineShift(), Position.YIndent);
                line.dlnc(TextState.GetTabLeader(), TextState.GetTabStopOffset());
            }
            // Check if letter spacings are specified for the Text
            if (TextState.HasWidthAdjustments() && TextState.GetWidthAdjustmentMap() != null) {
                if (line is PositionedTextLine ttt) {
                    // Loop through the collection of letter spacings
                    foreach (System.Collections.Generic.KeyValuePair<int, double> letterSpacingPair in TextState
                                 .GetWidthAdjustmentMap()) {
                        // Key 0 moves the whole line start right by the spacing value. Other keys
                        // inside the old text go to the preceding character, so key 3 with 2.5
                        // adjusts character 2. Keys beyond the old text are ignored.
                        if (letterSpacingPair.Key == 0) {
                            // The user has specified letter spacing for the whole paragraph
                            // prepend the space
                            ttt.dlmo((float)ttt.dlix(0) + (float)letterSpacingPair.Value,
                                (float)ttt.dliy(0), CoordinateOrigin.Descender);
                        } else if (letterSpacingPair.Key <= oldText.Length - 1 &&
                                   letterSpacingPair.Key >= 0) {
                            ttt.dmvr(letterSpacingPair.Key - 1, letterSpacingPair.Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The indexes are reset and the text state is unbound, but the text itself is kept.
        /// </summary>
        internal void Detach() { SetSegmentStatus(TextState.TextStateSource.Detached); line = null; startCharIndex = 0; endCharIndex = 0; TextState.Unbind(); }

        /// <summary>
        /// Applies pending edits to the line once per edit cycle. The flag is checked before and
        /// again inside the lock, so only one thread does the split. Setting Text, Position or
        /// BaselinePosition calls this first. An ArgumentOutOfRangeException raised while flushing
        /// is swallowed, so those setters still go ahead.
        /// </summary>
        internal void FlushEdits() {
            try {
                if (GetSegmentStatus() == TextState.TextStateSource.Attached && !editsFlushed) {
                    bool lockTaken = false;
                    try {
                        System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
                        if (!editsFlushed) {
                            // The length is taken before the split, so the event reports the line
                            // length as it was before the edit.
                            int length = line.dliq().btip().Length;
                            int oldStartCount = startAdjustmentCount;
                            int oldEndCount = endAdjustmentCount;
                            // Recount the width adjustments and shift both indexes by the growth
                            // since the last count. For example, start 5 with 1 adjustment before
                            // it earlier and 3 now gives start 7.
                            CountAdjustments();
                            startCharIndex += (startAdjustmentCount - oldStartCount);
                            endCharIndex += (endAdjustmentCount - oldEndCount);
                            line.dlhx = textEditOptions; TextElement2 head, tail;
                            if (line.__n622e8280742ff9222755f2f7(startCharIndex, endCharIndex, out head, out tail)) {
                                // When the line is split, this segment owns the whole new line, so
                                // its indexes become 0 to text.Length - 1.
                                startCharIndex = 0;
                                endCharIndex = text.Length - 1;
                            }
                            // The flag is set before the events are raised, so a handler that
                            // re-enters a setter does not flush a second time.
                            editsFlushed = true;
                            LineChangedEventArgs args = new LineChangedEventArgs(line, tail, length);
                            RaiseLineChanged(args);
                            TextElement2 nextLine = null;
                            // Update the next line reference (if any)
                            if (tail != null && tail.__n906d019d18b800a5fbb7bed7(out System.Collections.Generic.List<int> indexes)) {
                                // Indexes are visited from last to first, so each cut does not
                                // shift the positions of cuts still to be made.
                                for (int i = indexes.Count - 1; i >= 0; i--) {
                                    int index = indexes[i];
                                    length = tail.dliq().btio().Length;
                                    nextLine = tail.__nd4dd7402003de1234172ff2a(index);
                                    if (!tail.dloj()) {
                                        line.dlom(null);
                                    }
                                    // Check if next line exist
                                    if (nextLine != null) {
                                        args = new LineChangedEventArgs(tail, nextLine, length);
                                        if (lineChanged != null) { lineChanged(tail, args); }
                                    }
                                }
                            }
                            lastLine = tail;
                        }
                    } finally {
                        if (lockTaken) { System.Threading.Monitor.Exit(syncRoot); }
                    }
                }
            } catch (System.ArgumentOutOfRangeException) { }
        }

        /// <summary>
        /// Cuts the segment after index characters and returns the remainder. An index of 0 or less
        /// returns this same instance unchanged. For start 10, text "Hello World" and index 5, this
        /// keeps "Hello" as 10 to 14, and the tail covers 15 to the old end.
        /// </summary>
        internal TextSegment Split(int index) {
            if (index <= 0) { return this; }
            int oldEndIndex = endCharIndex; endCharIndex = StartCharIndex + index - 1;
            // The text field is set directly here, so no flush, line update or change event
            // happens for this half.
            string rest = Text.Substring(index, Text.Length - index); text = Text.Substring(0, index);
            TextSegment tail;
            if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                tail = (textEditOptions != null) ? new TextSegment(line, endCharIndex + 1, oldEndIndex, textEditOptions) : new TextSegment(line, endCharIndex + 1, oldEndIndex);
            } else { tail = new TextSegment(rest); }
            // The tail keeps the font resource name and sequence, so both halves resolve the same
            // font.
            tail.SetFontResourceName(GetFontResourceName()); tail.SetSequence(GetSequence());
            return tail;
        }

        internal void CommitEditOptions() {
            if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                // Without edit options the line commits with its own defaults.
                if (textEditOptions != null) { line.dlls(textEditOptions); } else { line.dlls(); }
            }
        }
        /// <summary>Raises the segment changed event when the layout in TextState has been changed.</summary>
        private void OnLayoutChanged(object sender, System.EventArgs e) {
            // TextState changes are forwarded as segmentChanged, with this segment as the sender.
            if (segmentChanged != null) { segmentChanged(this, System.EventArgs.Empty); }
        }
        /// <summary>Raises the segment changed event when the font in TextState has been changed.</summary>
        private void OnFontChanged(object sender, System.EventArgs e) {
            if (segmentChanged != null) { segmentChanged(this, System.EventArgs.Empty); }
        }
        internal void RaiseLineChanged(LineChangedEventArgs args) { if (lineChanged != null) { lineChanged(this, args); } }
        internal TextElement2 GetLine() { return line; }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets value indicating index of the first character, related to this segment, in the whole TextFragment.</summary>
        public int StartCharIndex { get { return startCharIndex; } }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets index of the last character, related to this segment, in the whole TextFragment.</summary>
        public int EndCharIndex { get { return endCharIndex; } }
        internal uint[] GetGlyphCodes() { return glyphCodes; }

        internal void SetGlyphCodes(uint[] value) { glyphCodes = value; }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets or sets text of the segment.</summary>
        public string Text {
            get {
                return text;
            }
            set {
                string str = MathHelper.apbg(value);
                // Check if the text is same as previous then no need to update
                if (str == text)
                { return; } FlushEdits();
                // Empty text also gets end index 0, so end index alone cannot tell empty text from
                // one character.
                text = str; startCharIndex = 0; endCharIndex = (text.Length > 0) ? text.Length - 1 : 0;
                if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                    if (textEditOptions != null) {
                        line.dlip().cknz = (int)textEditOptions.ClippingPathsProcessing;
                    }
                    line.__n94571ab13b1fde18c846287b(new ColorMap3(str, GetGlyphCodes()), textEditOptions);
                } else {
                    Font replacement;
                    // A detached segment whose font lacks some characters gets a replacement font
                    // chosen by NoCharacterBehavior. ReplaceAnyway keeps the current font, and
                    // ThrowException throws. UseCustomReplacementFont prefers ReplacementFont. Any
                    // other action, or no options at all, takes the looked-up replacement.
                    if (textState.Font != null && !FontLookup2.fgdq(str, textState.Font, out replacement)) {
                        if (textEditOptions != null) {
                            switch (textEditOptions.NoCharacterBehavior) {
                                case TextEditOptions.NoCharacterAction.ReplaceAnyway: break;
                                case TextEditOptions.NoCharacterAction.ThrowException:
                                    throw new System.InvalidOperationException(TextElement2.dlot(textState.Font, replacement, value));
                                case TextEditOptions.NoCharacterAction.UseCustomReplacementFont:
                                    if (textEditOptions.ReplacementFont != null) { textState.Font = textEditOptions.ReplacementFont; }
                                    else { textState.Font = replacement; }
                                    break;
                                default: textState.Font = replacement; break;
                            }
                        } else { textState.Font = replacement; }
                    }
                }
                // segmentChanged is always raised before textModified.
                if (segmentChanged != null) { segmentChanged(this, System.EventArgs.Empty); }
                if (textModified != null) { textModified(this, System.EventArgs.Empty); }
            }
        }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets or sets TextState, represents collection of text properties.<br />
        /// TextState provides text formatting information (FontFamily, FontStyle information, and etc.) for a given TextFragment or TextSegment.<br />
        /// </summary>
        public TextState TextState { get { return textState; } set { textState = value; } }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets or sets Position of the segment in TextFragment.<br />
        ///  This property helps setting the positioning of the TextSegment within a TextFragment, which will impact how the text is displayed on the page.
        /// </summary>
        public Position Position {
            get {
                return position;
            }
            set {
                FlushEdits(); position = value;
                if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                    // Position is interpreted in the TextState's coordinate origin, while
                    // BaselinePosition always uses BaseLine.
                    line.dlmo((float)value.XIndent, (float)value.YIndent, TextState.CoordinateOrigin);
                }
                if (segmentChanged != null) { segmentChanged(this, System.EventArgs.Empty); }
            }
        }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets Rectangle of the text.<br />
        /// This property returns Rectangle object, representing region in which the TextFragment is drawn on the page.<br />
        /// This will return a rectangle with different width and height, because while drawing TextFragment, .NET trims whitespaces while doing so.
        /// </summary>
        public Rectangle Rectangle {
            get {
                if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                    double[] bounds = line.dljv(startCharIndex, endCharIndex, false);
                    return new Rectangle(bounds[0], bounds[1], bounds[2], bounds[3], true);
                } else {
                    // FontSize approximetely equals height
                    return new Rectangle(Position.XIndent, Position.YIndent,
                        Position.XIndent + TextState.MeasureString(Text.Substring(0, Text.Length)),
                        Position.YIndent + TextState.FontSize, true);
                }
            }
        }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets or sets BaselinePosition.<br />
        ///Baseline is the underlying axis along which every text character is aligned.<br />
        ///Further explanation and a helpful diagram is provided on Understanding Axis Position in <see cref="N:DraneZo.Text">Working with Text</see> (see section: Different types of Axis reference and knowing about Obstruction Occurrence).
        /// </summary>
        /// <example>
        ///   <strong>Setting BaselinePosition in TextSegment object. </strong>
        ///   <code>
        ///    TextSegment ts=new TextSegment();
        ///    ts.Text="Sample text";
        ///    ts.BaselinePosition=new Position(200,200);
        /// </code>
        /// </example>
        public Position BaselinePosition {
            get {
                return baselinePosition;
            }
            set {
                FlushEdits(); baselinePosition = value;
                if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                    line.dlmo((float)value.XIndent, (float)value.YIndent, CoordinateOrigin.BaseLine);
                }
                if (segmentChanged != null) { segmentChanged(this, System.EventArgs.Empty); }
            }
        }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets or sets TextEditOptions, that holds various options, such as clipping or cropping shape configurations and how to process TextFragment that is out of shape bound.<br />
        /// The TextEditOptions represents the options that should be used when editing text fragments in PDF files, for example: we can set whether text editing should process fragments containing no characters or whether non-embedded fonts should be silently replaced.<br />
        /// When an instance of the TextEditOptions class is passed to a Document, Page or TextSegment object to edit, it is applied the whole time it remains within that object.
        /// </summary>
        public TextEditOptions TextEditOptions { get { return textEditOptions; } set { textEditOptions = value; } }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets CharInfoCollection that represents all characters in TextSegment and provides function to get information about each of them.</summary>
        public CharInfoCollection Characters {
            get {
                // Created on first access and reused afterwards.
                if (characters == null) { characters = new CharInfoCollection(this); }
                return characters;
            }
        }

        /// <ntt_segm_property doctag="property_summary" />
        /// <summary>Gets or sets Hyperlink object.<br />
        /// The Hyperlink property allows users to assign a hyperlink (URL or web address) to a TextSegment object.<br />
        /// A Hyperlink usually points to a specified webpage,
        /// when a user clicks the Textsegment within a PDF document, the Hyperlink in the PDF document will direct the user to the specified webpage in a web browser.<br />
        /// A hyperlink can also go to a different destination inside the same PDF document or to a different PDF file.
        /// </summary>
        public Hyperlink Hyperlink { get { return hyperlink; } set { hyperlink = value; } }
        internal string GetAnchor() { return anchor; }
        internal void SetAnchor(string value) { anchor = value; }
        internal FontFlags GetNoCharacterBehavior() {
            return noCharacterBehavior;
        }

        private void SetNoCharacterBehavior(FontFlags value) {
            noCharacterBehavior = value;
        }

        /// <summary>
        /// For example, a font size of 12 with line spacing 2 gives a height of 14.
        /// </summary>
        internal double GetLineHeight() { return TextState.FontSize + TextState.LineSpacing; }

        internal INodeContainer GetFontResources() { return fontResources; }
        internal TextElement2 GetLastLine() { return lastLine; }
        internal void SetLastLine(TextElement2 value) { lastLine = value; }
        /// <summary>
        /// The font is restored before the text, so the detached missing-character check runs
        /// against the restored font.
        /// </summary>
        internal void Restore(Font font, string value, uint[] codes) { textState.Font = font; glyphCodes = codes; Text = value; }

        internal double MeasureText() { return TextState.MeasureString(Text); }
        /// <summary>
        /// The index is 1-based. Both branches address character index - 1, and an index above
        /// Text.Length throws.
        /// </summary>
        internal CharInfo GetCharInfo(int index) {
            if (index <= Text.Length) {
                if (GetSegmentStatus() == TextState.TextStateSource.Attached) {
                    double[] bounds = line.dljv(startCharIndex + index - 1, startCharIndex + index - 1, false);
                    return new CharInfo(new Position(bounds[0], bounds[1]), new Rectangle(bounds[0], bounds[1], bounds[2], bounds[3], true));
                } else {
                    double x = Position.XIndent;
                    double y = Position.YIndent;
                    x += TextState.MeasureString(Text.Substring(0, index - 1));
                    double width = TextState.MeasureString(Text.Substring(index - 1, 1));
                    return new CharInfo(new Position(x, y), new Rectangle(x, y, x + width, y + TextState.FontSize, true));
                }
            }
            throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844433635), StringTable5.Lookup(-844433630));
        }
        /// <summary>
        /// Counts the line's adjustment keys strictly before startCharIndex and at or before
        /// endCharIndex. A line that is not a PositionedTextLine counts as zero for both.
        /// </summary>
        private void CountAdjustments() {
            startAdjustmentCount = 0; endAdjustmentCount = 0;
            if (!(line is PositionedTextLine positionedLine)) { return; }
            foreach (System.Collections.Generic.KeyValuePair<int, int> pair in positionedLine.dmvm()) {
                if (pair.Key < startCharIndex) { startAdjustmentCount += 1; }
                if (pair.Key <= endCharIndex) { endAdjustmentCount += 1; }
            }
        }

        /// <summary>
        /// Normalizes like the Text setter but skips the flush, the line update and the events.
        /// </summary>
        internal void SetTextRaw(string value) {
            text = MathHelper.apbg(value);
        }

        internal void DrawHyperlink(Page page) {
            // Segments without a hyperlink draw nothing. The link area is this segment's
            // Rectangle.
            if (Hyperlink == null) { return; }
            BaseParagraphFactory.bkgs(page, Rectangle, Hyperlink);
        }

        internal void WriteXml(System.Xml.XmlTextWriter writer) {
            writer.WriteStartElement(StringTable5.Lookup(-844433740)); if (anchor != null) { writer.WriteAttributeString(StringTable5.Lookup(-844739740), anchor); }
            TextState.WriteXml(writer, StringTable5.Lookup(-844433756));
            // WriteRaw writes the encoded text without further escaping by the writer.
            writer.WriteRaw(MyHtmlEncode(Text).Replace(StringTable5.Lookup(-844433426), StringTable5.Lookup(-844756260)));
            writer.WriteEndElement();
        }

        /// <summary>
        /// EncodeName first escapes characters not allowed in XML names. Every character above 127
        /// is then written as its decimal code between two fixed strings, so é becomes the prefix,
        /// 233 and the suffix. ReadXml reverses the name escaping with DecodeName.
        /// </summary>
        public static string MyHtmlEncode(string value) {
            char[] chars = System.Xml.XmlConvert.EncodeName(value).ToCharArray();
            System.Text.StringBuilder result = new System.Text.StringBuilder(chars.Length);
            System.Text.StringBuilder stringBuilder = result;
            foreach (char c in chars) {
                if (c > 127) {
                    stringBuilder.Append(StringTable5.Lookup(-844702248) + ((int)c) + StringTable5.Lookup(-844749501));
                } else {
                    stringBuilder.Append(c);
                }
            }

            return result.ToString();
        }

        internal void ReadXml(System.Xml.XmlReader reader) {
            for (int count = reader.AttributeCount, i = 0; i < count; i++) {
                reader.MoveToAttribute(i); string nameAttribute = reader.Name;
                // Either of two attribute names is accepted as the anchor.
                if (nameAttribute == StringTable5.Lookup(-844739740) || nameAttribute == StringTable5.Lookup(-844728622)) { SetAnchor(reader.Value); }
            }
            bool alreadyRead = false;
            // TextState.ReadXml already leaves the reader on the next node, so the flag skips one
            // Read to avoid dropping that node.
            while (alreadyRead || reader.Read()) {
                alreadyRead = false;
                switch (reader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        if (reader.Name == StringTable5.Lookup(-844433756)) { TextState.ReadXml(reader); alreadyRead = true; }
                        break;
                    case System.Xml.XmlNodeType.Text:
                        // Each text node replaces the previous text through the setter, so the
                        // last text node wins.
                        Text = System.Xml.XmlConvert.DecodeName(reader.Value).Replace(StringTable5.Lookup(-844433424), StringTable5.Lookup(-844702103));
                        break;
                    // Reading stops at the first end element, which must be the one closing this
                    // segment.
                    case System.Xml.XmlNodeType.EndElement:
                        return;
                }
            }
        }

    }

}
