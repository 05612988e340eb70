/*
 * Holds the text state of a TextFragment and keeps it in step with the fragment's segments. Most
 * inherited getters return this state's own value when its "set" flag is raised, fall back to the
 * first segment's state otherwise, and use a default when there are no segments. Setters raise the
 * flag, store the value and push it to every segment's state. For the Content state kind,
 * background, underline and strike-out are also drawn into the page content through ContentContext
 * and the fragment's content editor. Font and size changes record widths and positioning before
 * the change, so justified blocks can be rearranged afterwards. The constructor subscribes to the
 * fragment's StateChanged event and DetachFragmentHandler removes that subscription.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents state of parent TextFragment.
    /// </summary>
    public sealed partial class TextFragmentState : TextState
    {
        #region Fields

        /// <summary>
        /// The owning fragment. Nearly every member reads its Segments, so it must be assigned (the
        /// constructor does this through SetFragment) before any property is used.
        /// </summary>
        private TextFragment fragment;
        /// <summary>
        /// Raised at the start of ApplyState and cleared in its finally block, so it drops back to
        /// false even when a setter inside ApplyState throws.
        /// </summary>
        private bool isApplyingState;
        /// <summary>
        /// Cleared by ResetBorders at the start of each ApplyState call.
        /// </summary>
        private bool bordersPropagated;
        private TextFormattingOptions formattingOptions;
        private bool isEmphasized;
        private TabStops tabStops;
        /// <summary>
        /// Cached rotation in degrees. The Rotation getter recomputes it from the text matrix only
        /// while it is within 0.001 of zero.
        /// </summary>
        private double rotation;
        private bool drawTextRectangleBorder;
        /// <summary>
        /// Starts enabled; only SetIsEnabled changes it.
        /// </summary>
        private bool isEnabled = true;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TextFragmentState" /> class.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        public TextFragmentState(TextFragment fragment)
        {
            // The fragment must be stored before the next line calls GetFragment. The state kind
            // is copied from the fragment, and it decides whether BackgroundColor, Underline and
            // StrikeOut draw into content.
            SetFragment(fragment);
            // This handler keeps the state reachable from the fragment until DetachFragmentHandler
            // unsubscribes it.
            GetFragment().StateChanged += OnFragmentChanged; // Attach event handler
            SetStateKind(fragment.GetStateKind());
        }

        #endregion

        internal TextFragment GetFragment() => fragment;

        internal void SetFragment(TextFragment value) => fragment = value;

        /// <summary>
        /// Replays the explicitly set background, underline and strike-out by assigning each stored
        /// value back through its own setter, so the setter redraws it against the changed
        /// fragment. Decorations whose flag is not raised are left untouched.
        /// </summary>
        private void OnFragmentChanged(object sender, EventArgs e)
        {
            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundColor();
            }

            if (IsUnderlineSet)
            {
                Underline = GetUnderline();
            }

            if (IsStrikeOutSet)
            {
                StrikeOut = GetStrikeOut();
            }
        }

        /// <summary>
        /// Precedence is this state's own matrix, then the first segment's matrix, then a new
        /// Matrix when there are no segments.
        /// </summary>
        internal override Matrix GetTextMatrixValue() => IsTextMatrixSet ? GetTextMatrix() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.GetTextMatrixValue() : new Matrix();

        /// <summary>
        /// Storing the matrix here and in every segment keeps the fragment and its segments
        /// transformed alike. Rotation relies on this when it composes its rotation matrices.
        /// </summary>
        internal override void SetTextMatrixValue(Matrix value)
        {
            IsTextMatrixSet = true;
            SetTextMatrix(value);
            if (GetFragment().Segments.Count > 0)
            {
                // Segments is indexed from 1, so the loop runs from 1 to Count inclusive. The same
                // pattern recurs in the other setters.
                for (var i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.SetTextMatrixValue(value);
                }
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets character spacing.
        /// </summary>
        /// <value>The character spacing.</value>
        public override float CharacterSpacing
        {
            // Returns the explicitly set value first, then the first segment's spacing, and 0 when
            // the fragment has no segments.
            get => IsCharacterSpacingSet ? GetCharacterSpacing() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.CharacterSpacing : 0f;
            set
            {
                // The flag is raised before the value is stored, so the getter returns this value
                // from now on even if it equals the segment's value or the default.
                IsCharacterSpacingSet = true;
                SetCharacterSpacing(value);
                if (GetFragment().Segments.Count > 0)
                {
                    for (var i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.CharacterSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets horizontal scaling.
        /// </summary>
        /// <value>The horizontal scaling.</value>
        public override float HorizontalScaling
        {
            // Same precedence as CharacterSpacing. A fragment with no segments and no explicit
            // scaling reports 0, not 100.
            get => IsHorizontalScalingSet ? GetHorizontalScaling() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.HorizontalScaling : 0f;
            set
            {
                IsHorizontalScalingSet = true;
                SetHorizontalScaling(value);
                if (GetFragment().Segments.Count > 0)
                {
                    for (var i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.HorizontalScaling = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets word spacing.
        /// </summary>
        /// <value>The word spacing.</value>
        public override float WordSpacing
        {
            // Explicit value, then the first segment's word spacing, then 0.
            get => IsWordSpacingSet ? GetWordSpacing() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.WordSpacing : 0f;
            set
            {
                IsWordSpacingSet = true;
                SetWordSpacing(value);
                if (GetFragment().Segments.Count > 0)
                {
                    for (var i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.WordSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is displayed invisile or not.
        /// </summary>
        /// <value><c>true</c> if the text is displayed invisile; otherwise, <c>false</c>.</value>
        public override bool Invisible
        {
            // Explicit value, then the first segment's flag, then false.
            get => IsInvisibilitySet ? GetInvisible() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Invisible : false;
            set
            {
                IsInvisibilitySet = true;
                SetInvisible(value);
                if (GetFragment().Segments.Count > 0)
                {
                    for (var i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Invisible = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the rendering mode.
        /// </summary>
        /// <value>The rendering mode.</value>
        public override TextRenderingMode RenderingMode
        {
            // With no explicit mode and no segments, the default is FillText.
            get => IsRenderingModeSet ? GetRenderingMode() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.RenderingMode : TextRenderingMode.FillText;
            set
            {
                IsRenderingModeSet = true;
                SetRenderingMode(value);
                // With no segments the value is only kept on this state.
                if (GetFragment().Segments.Count <= 0)
                {
                    return;
                }
                for (var i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.RenderingMode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState" /> is subscript.
        /// </summary>
        /// <value><c>true</c> if subscript; otherwise, <c>false</c>.</value>
        public override bool Subscript
        {
            // Subscript and Superscript share the single IsSubSuperscriptSet flag. Setting either
            // one makes both getters stop consulting the first segment.
            get => IsSubSuperscriptSet
                ? GetOutlined()
                : GetFragment().Segments.Count > 0
                    ? GetFragment().Segments[1].TextState.Subscript
                    : false;
            set
            {
                IsSubSuperscriptSet = true;
                SetOutlined(value);
                if (GetFragment().Segments.Count > 0)
                {
                    for (var i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Subscript = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState" /> is superscript.
        /// </summary>
        /// <value><c>true</c> if superscript; otherwise, <c>false</c>.</value>
        public override bool Superscript
        {
            // Falls back to the first segment only while neither Subscript nor Superscript has
            // been set.
            get => IsSubSuperscriptSet
                ? GetKerned()
                : GetFragment().Segments.Count > 0
                    ? GetFragment().Segments[1].TextState.Superscript
                    : false;
            set
            {
                IsSubSuperscriptSet = true;
                SetKerned(value);
                if (GetFragment().Segments.Count > 0)
                {
                    for (var i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Superscript = value;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Reports only this state's own flag, with no fallback to the segments.
        /// </summary>
        internal override bool HasCharacterWidthsValue() => GetHasCharacterWidths();

        internal override void SetHasCharacterWidthsValue(bool value)
        {
            SetHasCharacterWidths(value);
            // This setter tests Segments for null rather than testing Count; with zero segments
            // the loop simply runs no iterations.
            if (GetFragment().Segments != null)
            {
                for (var i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.SetHasCharacterWidthsValue(value);
                }
            }
        }

        internal override Dictionary<int, double> GetCharacterWidthsValue() => GetCharacterWidths();

        /// <summary>
        /// Splits a fragment-wide width table, keyed by character position in the whole fragment
        /// text, into one table per segment keyed from 0. For example, with segments "Hello" and
        /// "World", key 7 becomes key 2 of the second segment (offset 5, j = 2). Positions at or
        /// beyond the total text length are dropped.
        /// </summary>
        internal override void SetCharacterWidthsValue(Dictionary<int, double> value)
        {
            SetCharacterWidths(value);
            // A null table lowers the flag here and, through SetHasCharacterWidthsValue, on every
            // segment, then returns before any segment table is rebuilt.
            SetHasCharacterWidthsValue(GetCharacterWidths() != null);
            if (GetFragment().Segments == null || GetCharacterWidths() == null)
            {
                return;
            }

            // Running index of the first character of the current segment within the fragment
            // text.
            var offset = 0;
            for (var i = 1; i <= GetFragment().Segments.Count; i++)
            {
                var segment = GetFragment().Segments[i];
                var segmentWidths = new Dictionary<int, double>();
                for (var j = 0; j < segment.Text.Length; j++)
                {
                    if (GetCharacterWidths().ContainsKey(offset + j))
                    {
                        segmentWidths.Add(j, GetCharacterWidths()[offset + j]);
                    }
                }

                // Every segment receives a table, possibly empty, so old per-segment widths are
                // replaced even when no key falls inside that segment.
                segment.TextState.SetCharacterWidthsValue(segmentWidths);
                // Advancing by the segment's text length keeps offset aligned with the
                // fragment-wide keys for the next segment.
                offset += segment.Text.Length;
            }
        }

        internal bool GetIsEnabled() => isEnabled;

        internal void SetIsEnabled(bool value) => isEnabled = value;

        internal bool GetIsEmphasized() => isEmphasized;

        private void SetIsEmphasized(bool value) => isEmphasized = value;

        /// <summary>
        /// Gets the tab stops.
        /// </summary>
        public TabStops TabStops => tabStops;

        internal void SetTabStops(TabStops value) => tabStops = value;

        /// <summary>
        /// Gets or sets the line spacing.
        /// </summary>
        /// <value>The line spacing.</value>
        public override float LineSpacing
        {
            // GetAt(1) reads the same first segment as the indexer used elsewhere; 0 is returned
            // when there are no segments and no explicit spacing.
            get => IsLineSpacingSet ? GetLineSpacing() : GetFragment().Segments.Count > 0 ? GetFragment().Segments.GetAt(1).TextState.LineSpacing : 0f;
            set
            {
                IsLineSpacingSet = true;
                SetLineSpacing(value);
                var sg = GetFragment().Segments;
                if (sg.Count > 0)
                {
                    // Walks the segments from last to first and gives each one the same spacing.
                    for (var i = sg.Count; i >= 1; i--)
                    {
                        sg[i].TextState.LineSpacing = value; // All the lines must have the same line spacing
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets text foreground color.
        /// </summary>
        /// <value>The color of the foreground.</value>
        public override Color ForegroundColor
        {
            // Color.Empty is returned when nothing is set and there are no segments.
            get => IsForegroundColorSet ? GetForegroundColor() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.ForegroundColor : Color.Empty;
            set
            {
                IsForegroundColorSet = true;
                SetForegroundColor(value);
                var sg = GetFragment().Segments;
                if (sg.Count > 0)
                {
                    // All segments must have same foreground color
                    var fragmentRectangle = GetFragment().Rectangle;
                    // Each segment receives the fragment's rectangle together with the color,
                    // rather than a rectangle of its own.
                    for (var i = sg.Count; i >= 1; i--)
                    {
                        sg[i].TextState.SetForeground(value, fragmentRectangle);
                    }
                    // Underline and strike-out lines are painted from the foreground color.
                    // Toggling each one off and back on re-runs its setter, which redraws the line
                    // in the new color. Only decorations that are currently on are toggled.
                    if (Underline)
                    {
                        Underline = false;
                        Underline = true;
                    }
                    if (StrikeOut)
                    {
                        StrikeOut = false;
                        StrikeOut = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets stroking (outline) text color.
        /// </summary>
        /// <value>The color of the stroking.</value>
        public override Color StrokingColor
        {
            // Explicit stroking color, then the first segment's color, then Color.Empty.
            get => IsStrokingColorSet ? GetStrokingColor() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.StrokingColor : Color.Empty;
            set
            {
                IsStrokingColorSet = true;
                SetStrokingColor(value);
                var sg = GetFragment().Segments;
                var fragmentRectangle = GetFragment().Rectangle;
                // Unlike ForegroundColor there is no count check here. With zero segments the loop
                // runs no iterations and no decorations are redrawn.
                for (var i = sg.Count; i >= 1; i--)
                {
                    sg[i].TextState.SetStroking(value, fragmentRectangle);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the background.</value>
        public override Color BackgroundColor
        {
            // For the Content kind with segments, the first segment's color wins even over an
            // explicitly set value. Otherwise the stored color is returned and
            // IsBackgroundColorSet is not consulted.
            get => GetStateKind() == TextStateKind.Content
                    ? GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.BackgroundColor : GetBackgroundColor()
                    : GetBackgroundColor();
            set
            {
                IsBackgroundColorSet = true;
                SetBackgroundColor(value);
                // Transparent colors and non-Content states only record the value; nothing is
                // drawn.
                if (!value.IsTransparent() && GetStateKind() == TextStateKind.Content)
                {
                    var tf = GetFragment();
                    if (tf.Segments.Count > 0)
                    {
                        // The editor is configured before drawing. The border flag comes from
                        // DrawTextRectangleBorder, and underline recognition comes from the first
                        // segment's edit options when it has any.
                        tf.GetContentEditor().SetDrawBorder(DrawTextRectangleBorder);
                        if (tf.Segments[1].TextEditOptions != null)
                        {
                            tf.GetContentEditor().SetRecognitionUnderline(tf.Segments[1].TextEditOptions.ToAttemptGetUnderlineFromSource);
                        }

                        double[] pointsForPath;
                        Rectangle path;
                        // The content contexts and their line and word indexes give the bounding
                        // points. Their first four values become the arguments of the Rectangle
                        // that the background is drawn over.
                        var segments = tf.GetContentContexts(out var lineIndex, out var wordIndex);
                        {
                            pointsForPath = ContentContext.GetBoundingPoints(segments, lineIndex, wordIndex, false, false);
                            path = new Rectangle(pointsForPath[0], pointsForPath[1], pointsForPath[2], pointsForPath[3], true);
                        }

                        ContentContext.DrawBackground(tf.GetContentEditor(), TextState.ToPaintFromColor(value), tf.Segments[1].GetFragment().Operator, segments, path.LLX, path.LLY, path.Width, path.Height);
                        // Resources come from the owner's form when there is one, otherwise from
                        // its page. The color's alpha channel is written there for the first
                        // segment's operator.
                        var res = GetFragment().GetOwner().GetForm() == null ? GetFragment().GetOwner().GetPage().Resources : GetFragment().GetOwner().GetForm().Resources;
                        ContentContext.SetBackgroundAlpha(value.A, tf.GetContentEditor(), res, tf.Segments[1].GetFragment().Operator);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState" /> instance is underline.
        /// </summary>
        /// <value><c>true</c> if underline; otherwise, <c>false</c>.</value>
        public override bool Underline
        {
            // Same rule as BackgroundColor: for Content with segments the first segment's flag is
            // reported, otherwise the stored one.
            get => GetStateKind() == TextStateKind.Content
                ? GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Underline : GetUnderline()
                : GetUnderline();
            set
            {
                IsUnderlineSet = true;
                SetUnderline(value);
                // Outside the Content kind only the flag and value are stored.
                if (GetStateKind() == TextStateKind.Content)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        var i = GetFragment().Segments[1];
                        // With more than one segment the underline goes straight to
                        // ContentContext. With exactly one, the segment's ApplyUnderline is tried
                        // first; it receives true when the underline is on or a foreground color
                        // was set. Content drawing happens only when ApplyUnderline returns false,
                        // and only while the underline is on.
                        if (GetFragment().Segments.Count > 1 || !i.TextState.ApplyUnderline(GetUnderline() || IsForegroundColorSet))
                        {
                            if (GetUnderline())
                            {
                                var r = GetFragment().GetTextRectangle();
                                var lineIndex = 0;
                                var wordIndex = 0;
                                // The out parameters are overwritten by GetContentContexts; their
                                // zero initial values are never read.
                                var segments = GetFragment().GetContentContexts(out lineIndex, out wordIndex);
                                {
                                    ContentContext.DrawUnderline(GetFragment().GetContentEditor(), i.GetFragment().Operator, segments, i.TextState.CreatePaint(GetForegroundColor(), r), lineIndex, wordIndex);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TextState" /> instance is strike out.
        /// </summary>
        /// <value><c>true</c> if strike out; otherwise, <c>false</c>.</value>
        public override bool StrikeOut
        {
            // Content state with segments reports the first segment's flag; otherwise the stored
            // flag is returned.
            get => GetStateKind() == TextStateKind.Content
                ? GetFragment().Segments.Count > 0
                    ? GetFragment().Segments[1].TextState.StrikeOut
                    : GetStrikeOut()
                : GetStrikeOut();
            set
            {
                IsStrikeOutSet = true;
                SetStrikeOut(value);
                if (GetStateKind() == TextStateKind.Content)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        var lineIndex = 0;
                        var wordIndex = 0;
                        var r = GetFragment().GetTextRectangle();
                        // Turning strike-out on draws it with a paint built from the stored
                        // foreground color and the fragment's text rectangle. Turning it off
                        // removes it for the first segment's operator.
                        if (GetStrikeOut())
                        {
                            var segments = GetFragment().GetContentContexts(out lineIndex, out wordIndex);
                            ContentContext.DrawStrikeOut(GetFragment().GetContentEditor(), GetFragment().Segments[1].GetFragment().Operator, segments, GetFragment().Segments[1].TextState.CreatePaint(GetForegroundColor(), r), lineIndex, wordIndex);
                        }

                        if (!GetStrikeOut())
                        {
                            ContentContext.RemoveStrikeOut(GetFragment().GetContentEditor(), GetFragment().Segments[1].GetFragment().Operator);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <value>The font style.</value>
        public override FontStyles FontStyle
        {
            // Always taken from the first segment, or Regular when there are none. The stored
            // style is used only by the setter's equality check.
            get => GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.FontStyle : FontStyles.Regular;
            set
            {
                IsFontStyleSet = true;
                // IsFontStyleSet is raised even for an unchanged value. An equal value then
                // returns early without touching the fragment or the segments.
                if (GetFontStyles() == value)
                {
                    return;
                }
                SetFontStyles(value);
                // While the fragment is suspended, UpdateFragment is skipped and only the stored
                // values change.
                if (!GetFragment().IsSuspended())
                {
                    UpdateFragment();
                }

                var sg = GetFragment().Segments;
                if (sg.Count > 0)
                {
                    for (var i = sg.Count; i >= 1; i--)
                    {
                        sg[i].TextState.FontStyle = value;
                    }
                }

                // update the content stream if the text contains tabs
                if (TabStops != null && GetFragment().Text.Contains(TabTag))
                {
                    GetFragment().UpdateContentStream();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public override Font Font
        {
            // Can return null when no font is set and there are no segments.
            get => IsFontSet ? GetFont() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Font : null;
            set
            {
                var tf = GetFragment();
                var segments = tf.Segments;
                // Segments[1] is read before any count check, so this setter requires at least one
                // segment.
                var tsi = segments[1].GetFragment();
                // Despite its name, this sums the measured widths of all segments under the old
                // font.
                var lastSegmentWidth = 0d;
                foreach (var taf in segments)
                {
                    lastSegmentWidth += taf.MeasureText();
                }

                var delta = tsi != null ? tsi.GetBaselineY(0) : tf.Position.YIndent;
                var theta = tsi != null ? Matrix.GetAngle(Matrix.FromArray(tsi.GetGraphicsState().GetTextMatrixArray())) : 0d;
                var positioningMatrices = tf.GetPositioningContexts(tf.Position.XIndent, delta, theta);
                // The font is stored only after the old layout has been measured, so the
                // measurements above reflect the previous font.
                IsFontSet = true;
                SetFont(value);
                if (!GetFragment().IsSuspended())
                {
                    UpdateFragment();
                }

                var count = segments.Count;
                if (count <= 0)
                {
                    return;
                }
                for (var i = 1; i <= count; i++)
                {
                    segments[i].TextState.Font = value;
                }

                // Only justifiable blocks whose rectangle is wider than tall are rearranged. They
                // use the old positions, the new width of the first segment minus the old total
                // width, and the page's right edge. For example, an old total of 120 and a new
                // first-segment width of 135 give a lastWidth of 15.
                if (tsi is JustifiableTextBlock txt)
                {
                    if (GetFragment().Rectangle.Width > GetFragment().Rectangle.Height)
                    {
                        var lastWidth = segments[1].MeasureText() - lastSegmentWidth;
                        var pageWidth = (double)GetFragment().Page.GetPageSize().URX;
                        txt.Rearrange(positioningMatrices, lastWidth, pageWidth);
                    }
                }

                // update the content stream if the text contains tabs
                if (TabStops != null && GetFragment().Text.Contains(TabTag))
                {
                    GetFragment().UpdateContentStream();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public override float FontSize
        {
            // Explicit size, then the first segment's size, then 0.
            get => IsFontSizeSet ? GetFontSize() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.FontSize : 0f;
            set
            {
                // Rejects NaN, infinities and anything above 100000. Zero and negative sizes pass
                // this check.
                if (float.IsNaN(value) || float.IsInfinity(value) || value > 100000)
                {
                    throw new ArgumentException("Invalid argument");
                }

                // The update is skipped only when the size is unchanged and already explicitly
                // set, so the first assignment always runs, even for a value equal to the stored
                // default.
                if (value != GetFontSize() || !IsFontSizeSet)
                {
                    var tf = GetFragment();
                    var segments = tf.Segments;
                    // As in the Font setter, this requires at least one segment and measures the
                    // old widths before the size changes.
                    var tsi = segments[1].GetFragment();
                    var lastSegmentWidth = 0d;
                    foreach (var taf in segments)
                    {
                        lastSegmentWidth += taf.MeasureText();
                    }

                    var delta = tsi != null ? tsi.GetBaselineY(0) : tf.Position.YIndent;
                    var theta = tsi != null ? Matrix.GetAngle(Matrix.FromArray(tsi.GetGraphicsState().GetTextMatrixArray())) : 0d;
                    var positioningMatrices = tf.GetPositioningContexts(tf.Position.XIndent, delta, theta);
                    // The flag and value are stored only after positioning is recorded, so the
                    // contexts describe the old size.
                    IsFontSizeSet = true;
                    SetFontSize(value);
                    if (!GetFragment().IsSuspended())
                    {
                        UpdateFragment();
                    }

                    {
                        var count = segments.Count;
                        for (var i = 1; i <= count; i++)
                        {
                            segments[i].TextState.FontSize = value;
                        }
                    }

                    // Same rearrangement rule as for Font: justifiable blocks wider than tall,
                    // with the width change measured from the first segment.
                    if (tsi is JustifiableTextBlock txt)
                    {
                        if (GetFragment().Rectangle.Width > GetFragment().Rectangle.Height)
                        {
                            var lastWidth = segments[1].MeasureText() - lastSegmentWidth;
                            var pageWidth = (double)GetFragment().Page.GetPageSize().URX;
                            txt.Rearrange(positioningMatrices, lastWidth, pageWidth);
                        }
                    }

                    // update the content stream if the text contains tabs
                    if (TabStops != null && GetFragment().Text.Contains(TabTag))
                    {
                        GetFragment().UpdateContentStream();
                    }

                }
            }
        }

        /// <summary>
        /// Changes the size of the font without altering the font cross-reference tables.
        /// </summary>
        /// <param name="value">Value</param>
        internal void SetFontSizeForSegments(float value)
        {
            // Unlike FontSize, this does no validation, measurement, UpdateFragment, rearrangement
            // or tab update. It only stores the size and passes it to every segment.
            var segments = GetFragment().Segments;
            IsFontSizeSet = true;
            SetFontSize(value);
            foreach (var ts in segments)
            {
                ts.TextState.FontSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        /// <value>The horizontal alignment.</value>
        public override HorizontalAlignment HorizontalAlignment
        {
            // Alignment lives in the base state. Setting it also asks the fragment to re-align
            // using the stored value.
            get => base.HorizontalAlignment;
            set
            {
                base.HorizontalAlignment = value;
                GetFragment().UpdateHorizontalAlignment(HorizontalAlignment);
            }
        }

        internal override VerticalAlignment GetVerticalAlignmentValue() => base.GetVerticalAlignmentValue();

        /// <summary>
        /// After storing through the base, the fragment is re-aligned with the value read back.
        /// </summary>
        internal override void SetVerticalAlignmentValue(VerticalAlignment value)
        {
            base.SetVerticalAlignmentValue(value);
            GetFragment().UpdateVerticalAlignment(GetVerticalAlignmentValue());
        }

        /// <summary>
        /// Gets or sets the formatting options.
        /// </summary>
        /// <value>The formatting options.</value>
        public TextFormattingOptions FormattingOptions
        {
            get => formattingOptions;
            set => formattingOptions = value;
        }

        /// <summary>
        /// Ignores this state's own spacing and always reads the first segment, returning 0 when
        /// there are none.
        /// </summary>
        internal override float GetCharacterSpacingValue() => GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.GetCharacterSpacingValue() : 0f;

        /// <summary>
        /// Gets or sets the coordinate origin.
        /// </summary>
        public override CoordinateOrigin CoordinateOrigin
        {
            // The origin is kept in the base state and copied to every segment.
            get => base.CoordinateOrigin;
            set
            {
                base.CoordinateOrigin = value;
                if (GetFragment().Segments.Count > 0)
                {
                    var count = GetFragment().Segments.Count;
                    for (var i = 1; i <= count; i++)
                    {
                        GetFragment().Segments[i].TextState.CoordinateOrigin = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle in degrees.
        /// </summary>
        public double Rotation
        {
            // The angle is recomputed only while the cached rotation is within 0.001 of zero. Once
            // it is nonzero, the cached value is returned. A Content first segment with a font
            // transform has that transform multiplied in first. The angle is converted to degrees
            // and rounded to three places; for example, π/6 gives 30.
            get
            {
                if (GetTextMatrixValue() != null && AngleMath.AreEqual(rotation, 0d, 0.001))
                {
                    var matrix = GetTextMatrixValue();
                    if (GetFragment().Segments != null && GetFragment().Segments.Count > 0)
                    {
                        var segment = GetFragment().Segments[1];
                        if (segment.GetState() == TextStateKind.Content && segment.GetFragment().GetGraphicsState().GetFontTransform() != null)
                        {
                            var transform = segment.GetFragment().GetGraphicsState().GetFontTransform();
                            matrix = matrix.Multiply(new Matrix(transform.GetA(), transform.GetB(), transform.GetC(), transform.GetD(), transform.GetE(), transform.GetF()));
                        }
                    }

                    rotation = Matrix.GetAngle(matrix);
                    rotation = Math.Round(rotation * 180d / Math.PI, 3);
                }

                return rotation;
            }
            set
            {
                // The old value is kept so its rotation can be undone before the new one is
                // applied.
                var oldRotation = rotation;
                var sin = 0d;
                var cos = 0d;
                rotation = value;
                // Normalises the angle into [0, 360). For example, -90 becomes 270 and 450 becomes
                // 90.
                rotation = (rotation % 360d + 360d) % 360d;
                // Multiplying by a rotation of minus the old angle unwinds it, so rotations are
                // not stacked. Going from 30 to 45 applies -30 and then 45, not 45 on top of 30.
                if (GetTextMatrixValue() != null && !AngleMath.AreEqual(oldRotation, 0d, 0.001))
                {
                    oldRotation = -1d * oldRotation;
                    sin = Math.Sin(oldRotation * Math.PI / 180d);
                    cos = Math.Cos(oldRotation * Math.PI / 180d);
                    SetTextMatrixValue(GetTextMatrixValue().Multiply(new Matrix(cos, sin, -1d * sin, cos, 0d, 0d)));
                }

                sin = Math.Sin(rotation * Math.PI / 180d);
                cos = Math.Cos(rotation * Math.PI / 180d);
                var rotationMatrix = new Matrix(cos, sin, -1d * sin, cos, 0d, 0d);
                // With no matrix the pure rotation becomes the text matrix. Either way
                // SetTextMatrixValue also gives it to every segment.
                SetTextMatrixValue(GetTextMatrixValue() != null ? GetTextMatrixValue().Multiply(rotationMatrix) : rotationMatrix);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether draw border rectangle around Text fragment.
        /// </summary>
        /// <value><c>true</c> if draw border; otherwise, <c>false</c>.</value>
        public bool DrawTextRectangleBorder { get => drawTextRectangleBorder; set => drawTextRectangleBorder = value; }

        /// <summary>
        /// Measures the string.
        /// </summary>
        public override double MeasureString(string str) => GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.MeasureString(str) : 0;

        /// <summary>
        /// Gets character height by the given code.
        /// </summary>
        /// <param name="character">Character</param>
        /// <returns>Character height</returns>
        public double MeasureHeight(char character) => GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.MeasureHeight(character) : 0;

        /// <summary>
        /// Sets all TextState parameters with values from specified instance.
        /// </summary>
        /// <param name="textState">TextState with new parameters values.</param>
        public override void ApplyChangesFrom(TextState textState) => ApplyState(textState, false);

        /// <summary>
        /// Evaluates whether given string can be encompassed in given rectangle, adding lines break where appropriate.
        /// True - fits, false - doesn't fit
        /// </summary>
        /// <param name="str">string - input text</param>
        /// <param name="rect">Rectangle - predefined rectangle for text</param>
        /// <returns></returns>
        public bool IsFitRectangle(string str, Rectangle rect)
        {
            // When line spacing is 0, a line advance of 1.2 times the font size is assumed; a size
            // of 10 gives 12.
            var baseLineSkip = LineSpacing == 0 ? FontSize * 1.2 : LineSpacing;
            // Starts one line advance above the top edge and drops one advance per line. The text
            // fails to fit as soon as this falls below the bottom edge.
            var effectiveHeight = rect.URY + baseLineSkip;
            double lineWidth = 0;
            var lines = 1;
            // The width of one space is added after every word.
            var letterSpacing = MeasureString(" ");

            // Words are split on spaces only, so a piece may still contain line breaks.
            foreach (var mateStr in str.Split(' '))
            {
                // When the current font cannot render the word, a replacement is assigned through
                // the Font setter. This really changes the fragment's font and segments as a side
                // effect, and the space width is measured again.
                if (!FontMatchResolver.IsFontApplicable(mateStr, this.Font, out var font))
                {
                    this.Font = font;
                    letterSpacing = MeasureString(" ");
                }

                var mateLength = mateStr.Length;
                var tempStr = mateStr;
                int j;
                for (j = 0; j < mateLength; j++)
                {
                    var character = mateStr[j];
                    switch (character)
                    {
                        // After a line feed only the text that follows it is measured. A new line
                        // is counted and its width restarts at zero.
                        case '\n':
                            tempStr = mateStr.Substring(j + 1); // ignore \n
                            lines++;
                            lineWidth = 0;
                            effectiveHeight -= baseLineSkip;
                            break;
                        // A CR LF pair counts as one break because the loop index skips the LF.
                        case '\r':
                            lines++;
                            if (j + 1 != mateLength && mateStr[j + 1] == '\n') // if next character is \n, ignore
                            {
                                j++;
                                tempStr = mateStr.Substring(j + 1);
                            }
                            else
                            {
                                tempStr = mateStr.Substring(j);
                            }

                            lineWidth = 0;
                            effectiveHeight -= baseLineSkip;
                            break;
                    }
                }

                // Only the text after the last break in the word is measured. For "ab\ncd" that is
                // "cd", plus one space width.
                var width = MeasureString(tempStr) + letterSpacing;
                lineWidth += width;
                // A word that overflows the rectangle width wraps. The new line starts with that
                // word's width.
                if (lineWidth > rect.Width) // new line
                {
                    effectiveHeight -= baseLineSkip;
                    lineWidth = 0;
                    lineWidth += width;
                    lines++;
                }

                if (rect.LLY > effectiveHeight)
                {
                    return false;
                }
            }

            // After all words have been placed, the font size must also be below the height
            // divided by 1.2 times the line count. A height of 60 with 2 lines allows sizes under
            // 25.
            return FontSize < rect.Height / (lines * 1.2);
        }

        /// <summary>
        /// Sets all TextState parameters with non-empty values from specified instance.
        /// <para>Default values of parameters in textState have no effect.</para>
        /// </summary>
        /// <param name="textState">TextState with new parameters values.</param>
        /// <param name="applyOnlySetProps">Specify true to apply only explicitly set properties</param>
        internal void ApplyState(TextState textState, bool applyOnlySetProps)
        {
            float? fontSizeTemp = null;

            isApplyingState = true;
            ResetBorders();
            try
            {
                // When only set properties are requested, font, size, spacing, colors, matrix,
                // style, invisibility and rendering mode are skipped. Decorations, alignment,
                // widths, options and origin below are still applied.
                if (!applyOnlySetProps)
                {
                    // With both font and size set, SetFontAndSize does one measurement, update and
                    // rearrangement pass instead of two separate setter runs.
                    if (textState.GetFontIfSet() != null)
                    {
                        fontSizeTemp = textState.GetFontSizeIfSet();
                        if (fontSizeTemp != null)
                        {
                            SetFontAndSize(textState.Font, textState.FontSize);
                        }
                        else
                        {
                            Font = textState.Font;
                        }
                    }
                    else
                    {
                        fontSizeTemp = textState.GetFontSizeIfSet();
                        if (fontSizeTemp != null)
                        {
                            FontSize = textState.FontSize;
                        }
                    }

                    // Each property is copied only when the source reports an explicit value
                    // through its matching IfSet accessor.
                    if (textState.GetCharacterSpacingIfSet().HasValue) CharacterSpacing = textState.CharacterSpacing;
                    if (textState.GetForegroundColorIfSet() != null) ForegroundColor = textState.ForegroundColor;
                    if (textState.GetStrokingColorIfSet() != null) StrokingColor = textState.StrokingColor;
                    if (textState.GetLineSpacingIfSet().HasValue) LineSpacing = textState.LineSpacing;
                    if (textState.GetHorizontalScalingIfSet().HasValue) HorizontalScaling = textState.HorizontalScaling;
                    if (textState.GetTextMatrixIfSet() != null) SetTextMatrixValue(textState.GetTextMatrixValue());
                    if (textState.GetWordSpacingIfSet().HasValue) WordSpacing = textState.WordSpacing;
                    if (textState.GetFontStyleIfSet().HasValue) FontStyle = textState.GetFontStyles();
                    if (textState.GetInvisibilityIfSet().HasValue) Invisible = textState.GetInvisible();
                    if (textState.GetRenderingModeIfSet().HasValue) RenderingMode = textState.GetRenderingMode();
                }

                // Decorations are applied after the colors above, so they are drawn with the newly
                // applied foreground color.
                if (textState.GetBackgroundColorIfSet() != null) BackgroundColor = textState.GetBackgroundColorIfSet();
                if (textState.GetUnderlineIfSet().HasValue) Underline = textState.GetUnderline();
                if (textState.GetStrikeOutIfSet().HasValue) StrikeOut = textState.GetStrikeOut();
                if (textState.GetHorizontalAlignmentIfSet().HasValue) this.HorizontalAlignment = textState.HorizontalAlignment;
                if (textState.GetVerticalAlignmentIfSet().HasValue) SetVerticalAlignmentValue(textState.GetVerticalAlignmentValue());
                // The widths are copied into a new dictionary, so this state and the source do not
                // share one dictionary object.
                if (textState.HasCharacterWidthsValue() && textState.GetCharacterWidthsValue() != null) SetCharacterWidthsValue(new Dictionary<int, double>(textState.GetCharacterWidthsValue()));
                if (textState is TextFragmentState tfs && tfs.FormattingOptions != null) FormattingOptions = tfs.FormattingOptions;

                // The coordinate origin is copied unconditionally, including its default value.
                CoordinateOrigin = textState.CoordinateOrigin;
            }
            finally
            {
                isApplyingState = false;
            }
        }

        /// <summary>
        /// Resets borders to individual states, without propagating toward child components
        /// </summary>
        private void ResetBorders()
        {
            bordersPropagated = false;
        }

        /// <summary>
        /// Forces the Content kind, then reassigns each explicitly set decoration through its
        /// setter so it is drawn into the content.
        /// </summary>
        internal void ResetToDefaults(TextStateDefaults defaults)
        {
            SetStateKind(TextStateKind.Content);
            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundColor();
            }

            if (IsUnderlineSet)
            {
                Underline = GetUnderline();
            }

            if (IsStrikeOutSet)
            {
                StrikeOut = GetStrikeOut();
            }
        }

        /// <summary>
        /// Stores the alignment in the base state only, without the fragment re-alignment done by
        /// SetVerticalAlignmentValue.
        /// </summary>
        internal void SetVerticalAlignmentBase(VerticalAlignment value)
        {
            base.SetVerticalAlignmentValue(value);
        }

        /// <summary>
        /// Stores the alignment without calling the fragment's UpdateHorizontalAlignment.
        /// </summary>
        internal void SetHorizontalAlignmentBase(HorizontalAlignment value)
        {
            base.HorizontalAlignment = value;
        }

        /// <summary>
        /// Dispose of data on destroying the object.
        /// </summary>
        internal void DetachFragmentHandler()
        {
            // A null fragment is tolerated here, so detaching twice or after clearing the fragment
            // does not throw.
            if (GetFragment() != null)
            {
                GetFragment().StateChanged -= OnFragmentChanged;
            }
        }

        /// <summary>
        /// Sets and trigger font events.
        /// Optimized for performance.
        /// </summary>
        private void SetFontAndSize(Font newf, float fontSize)
        {
            // When the currently stored size is NaN, infinite or above 100000, the font is still
            // applied through the Font setter and then an ArgumentException is thrown.
            if (double.IsNaN(GetFontSize()) || double.IsInfinity(GetFontSize()) || GetFontSize() > 100000)
            {
                Font = newf;
                throw new ArgumentException("Invalid argument");
            }

            // Decided before anything is stored, using the same rule as the FontSize setter: the
            // size changes when it differs or was never set explicitly.
            var changeSize = fontSize != GetFontSize() || !IsFontSizeSet;
            var tf = GetFragment();
            var segments = tf.Segments;
            // Requires at least one segment, as in the Font and FontSize setters.
            var tsi = segments[1].GetFragment();
            var lastSegmentWidth = 0d;

            foreach (var ts in segments)
            {
                lastSegmentWidth += ts.MeasureText();
            }

            var delta = tsi != null ? tsi.GetBaselineY(0) : tf.Position.YIndent;
            var theta = tsi != null ? Matrix.GetAngle(Matrix.FromArray(tsi.GetGraphicsState().GetTextMatrixArray())) : 0d;
            var positioningMatrices = tf.GetPositioningContexts(tf.Position.XIndent, delta, theta);
            // Font and size are stored directly rather than through their setters, so
            // UpdateFragment and the segment loop run once for both.
            SetFont(newf);
            IsFontSet = true;
            if (changeSize)
            {
                SetFontSize(fontSize);
                IsFontSizeSet = true;
            }

            if (!GetFragment().IsSuspended())
            {
                UpdateFragment();
            }

            var count = segments.Count;
            if (count <= 0)
            {
                return;
            }
            for (var i = 1; i <= count; i++)
            {
                var ts = segments[i].TextState;
                // Each segment receives the font just stored, and the size only when it changed.
                ts.Font = GetFont();
                if (changeSize)
                {
                    ts.FontSize = fontSize;
                }
            }

            // Uses the same rearrangement rule as the Font setter, based on the widths and
            // positions recorded before the change.
            if (tsi is JustifiableTextBlock txt)
            {
                if (GetFragment().Rectangle.Width > GetFragment().Rectangle.Height)
                {
                    var lastWidth = segments[1].MeasureText() - lastSegmentWidth;
                    var pageWidth = (double)GetFragment().Page.GetPageSize().URX;
                    txt.Rearrange(positioningMatrices, lastWidth, pageWidth);
                }
            }


            // update the content stream if the text contains tabs
            if (TabStops != null && GetFragment().Text.Contains(TabTag))
            {
                GetFragment().UpdateContentStream();
            }
        }

        internal override TextState Clone()
        {
            // Clones the first segment's state when there is one, otherwise falls back to the base
            // clone.
            return GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Clone() : base.Clone();
        }
    }
}
