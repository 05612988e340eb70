/*
 * Holds the text style of one fragment and keeps each of the fragment's segments in step with it.
 * Most getters return the fragment's own stored value when its "set" flag is on. Otherwise they
 * fall back to the first segment's state, which is index 1, since the segment loops run from 1 to
 * Count. Failing both, they return a fixed default. Setters store the value, raise the flag and
 * push the value to every segment. For segments of the Existing kind, the background, underline
 * and strike-out setters also draw through TextLayoutRun helpers, and font and size changes rerun
 * justification and tab layout. The constructor subscribes to the fragment's hkcw event, and
 * Detach removes that handler.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a state of a <see cref="T:DraneZo.Text.TextFragment" />.
    /// </summary>
    public sealed partial class TextFragmentState : TextState
    {
        /// <summary>
        /// Owning fragment, set by the constructor; nearly every member reaches the segments
        /// through it, so it has to be non-null everywhere except Detach, which checks.
        /// </summary>
        private TextFragment fragment;
        /// <summary>
        /// Raised for the whole of ApplyTextState and cleared in its finally block, so it drops
        /// back to false even if one of the setters throws.
        /// </summary>
        private bool isApplyingState;
        /// <summary>
        /// Cleared by ResetPendingChanges at the start of each ApplyTextState call.
        /// </summary>
        private bool hasPendingChanges;
        /// <summary>
        /// Starts true; only SetActive changes it.
        /// </summary>
        private bool isActive = true;
        /// <summary>
        /// Plain storage; ApplyTextState copies it from another fragment state only when that
        /// state's options are non-null.
        /// </summary>
        private TextFormattingOptions formattingOptions;
        /// <summary>
        /// Exposed read-only through IsTabsChanged; only the private SetTabsChanged writes it.
        /// </summary>
        private bool tabsChanged;
        /// <summary>
        /// When non-null and the fragment text contains TabTag, changes to font, size or style call
        /// hkdz on the fragment.
        /// </summary>
        private TabStops tabStops;
        /// <summary>
        /// Angle in degrees; the setter keeps it in the range 0 to less than 360, and the getter
        /// may recompute it from the text matrix.
        /// </summary>
        private double rotation;
        /// <summary>
        /// Read by the BackgroundColor setter and passed to hkeb().dxge before the background is
        /// drawn, so it only affects later background assignments.
        /// </summary>
        private bool drawTextRectangleBorder;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Text.TextFragmentState" /> class.
        /// </summary>
        public TextFragmentState(TextFragment fragment)
        {
            // The handler replays the decorations whenever hkcw fires; Detach must remove it,
            // otherwise the fragment keeps this state reachable and keeps calling it.
            SetFragment(fragment); GetFragment().hkcw += new EventHandler(OnContainerChanged);
            // The segment kind copied from the fragment decides whether background, underline and
            // strike-out are read from and drawn onto existing content.
            SetSegmentKind(fragment.hkcy());
        }

        /// <summary>
        /// Gets a <see cref="T:DraneZo.Text.TextFragment" />.
        /// </summary>
        internal TextFragment GetFragment()
        {
            return fragment;
        }
        internal void SetFragment(TextFragment value)
        {
            fragment = value;
        }

        /// <summary>
        /// Reassigns each decoration whose flag is set, so its setter runs again and redraws it.
        /// Unset decorations are left alone. ReapplyDecorations does the same, except that it first
        /// forces the Existing kind.
        /// </summary>
        private void OnContainerChanged(object d, EventArgs e)
        {
            if (IsBackgroundColorSet)
                BackgroundColor = GetBackgroundColorValue();
            if (IsUnderlineSet)
                Underline = GetUnderlineValue();
            if (IsStrikeOutSet)
                StrikeOut = GetStrikeOutValue();
        }

        /// <summary>
        /// Gets the Text Matrix parameter.
        /// </summary>
        internal override DraneZo.Matrix GetTextMatrix()
        {
            // Precedence: the fragment's own matrix, then the first segment's matrix, then a new
            // Matrix when there are no segments.
            if (IsTextMatrixSet)
                return GetTextMatrixValue();

            if (GetFragment().Segments.Count > 0)
                return GetFragment().Segments[1].TextState.GetTextMatrix();

            return new DraneZo.Matrix();
        }
        /// <summary>
        /// Sets the Text Matrix parameter.
        /// </summary>
        internal override void SetTextMatrix(Matrix value)
        {
            IsTextMatrixSet = true;
            SetTextMatrixValue(value);
            // Stores the matrix locally first, then gives each segment the same value, so the
            // getter's fallback and the stored value agree.
            if (GetFragment().Segments.Count > 0)
            {
                // Segment indexes are one-based, so the bound is inclusive of Count.
                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.SetTextMatrix(value);
                }
            }
        }
        /// <summary>
        /// Gets or sets the spacing between characters.
        /// </summary>
        /// <value>The spacing is measured in text space units.</value>
        public override float CharacterSpacing
        {
            get
            {
                // The stored value wins only after the setter has run; until then the first
                // segment's spacing is reported.
                if (IsCharacterSpacingSet)
                    return GetCharacterSpacingValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.CharacterSpacing;

                // An empty fragment with no value of its own reports zero spacing.
                return 0f;
            }
            set
            {
                IsCharacterSpacingSet = true;
                SetCharacterSpacingValue(value);
                // Each segment receives the same spacing. On an empty fragment the value is still
                // stored and flagged.
                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.CharacterSpacing = value;
                    }
                }

            }
        }

        /// <summary>
        /// Gets or sets the percentage of the normal width to span characters.
        /// </summary>
        public override float HorizontalScaling
        {
            get
            {
                // Same precedence as CharacterSpacing: own value, then first segment.
                if (IsHorizontalScalingSet)
                    return GetHorizontalScalingValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.HorizontalScaling;

                // The fallback for an empty fragment is 0, not a normal 100 percent width.
                return 0f;
            }
            set
            {
                IsHorizontalScalingSet = true;
                SetHorizontalScalingValue(value);
                // Propagates the scaling to every segment so each one renders with the fragment's
                // value.
                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.HorizontalScaling = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the spacing between words.
        /// </summary>
        /// <value>The spacing is measured in text space units.</value>
        /// <remarks>This setting only apply to the ASCII space character (0x20).</remarks>
        public override float WordSpacing
        {
            get
            {
                // Falls back to the first segment only while no word spacing has been assigned to
                // the fragment.
                if (IsWordSpacingSet)
                    return GetWordSpacingValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.WordSpacing;

                return 0f;
            }
            set
            {
                IsWordSpacingSet = true;
                SetWordSpacingValue(value);
                // Each segment receives the value; the spacing applies per segment, as the remarks
                // above describe.
                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.WordSpacing = value;
                    }
                }

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is invisible on screen display and in print.
        /// </summary>
        /// <value>Actually PDF provides a text rendering mode. However when you set it to <b>Clip</b> or <b>Invisible</b> the text is considered as invisible by DraneZo.</value>
        /// <seealso cref="T:DraneZo.TextRenderingMode" />
        public override bool Invisible
        {
            get
            {
                // Uses the stored invisibility once the setter has run; otherwise it reads the
                // first segment.
                if (IsInvisibilitySet)
                    return GetInvisibleValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.Invisible;

                return false;
            }
            set
            {
                IsInvisibilitySet = true;
                SetInvisibleValue(value);
                // All segments take the same visibility, so the fragment cannot be left partly
                // hidden by this setter.
                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Invisible = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets rendering mode of the text.
        /// </summary>
        /// <seealso cref="T:DraneZo.TextRenderingMode" />
        public override TextRenderingMode RenderingMode
        {
            get
            {
                if (IsRenderingModeSet)
                    return GetRenderingModeValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.RenderingMode;

                // FillText is the default only when there is no stored mode and no segment to ask.
                return TextRenderingMode.FillText;
            }
            set
            {
                IsRenderingModeSet = true;
                SetRenderingModeValue(value);
                // The value and flag are stored before this early return, so an empty fragment
                // still remembers the mode.
                if (GetFragment().Segments.Count <= 0)
                    return;

                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.RenderingMode = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether will be rendered as subscript.
        /// </summary>
        public override bool Subscript
        {
            get
            {
                // IsSubSuperscriptSet is shared with Superscript, so once either setter runs, both
                // getters stop falling back to the first segment.
                if (IsSubSuperscriptSet)
                    return GetBoldValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.Subscript;

                return false;
            }
            set
            {
                IsSubSuperscriptSet = true;
                SetBoldValue(value);
                // The value is pushed to every segment, as with the other boolean settings.
                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Subscript = value;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether will be rendered as superscript.
        /// </summary>
        public override bool Superscript
        {
            get
            {
                // Relies on the same shared flag as Subscript.
                if (IsSubSuperscriptSet)
                    return GetItalicValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.Superscript;

                return false;
            }
            set
            {
                IsSubSuperscriptSet = true;
                SetItalicValue(value);
                // Each segment receives the superscript value.
                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Superscript = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reports the cached flag that SetHasExtraWidths and SetExtraWidthsValue maintain.
        /// </summary>
        internal override bool HasExtraWidths()
        {
            return HasCachedFlag();
        }
        /// <summary>
        /// Sets the flag here and on every segment. The null check guards the collection itself; an
        /// empty collection simply skips the loop.
        /// </summary>
        internal override void SetHasExtraWidths(bool value)
        {
            SetCachedFlag(value);
            if (GetFragment().Segments != null)
            {
                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.SetHasExtraWidths(value);
                }
            }
        }

        internal override Dictionary<int, double> GetExtraWidthsValue()
        {
            return GetExtraWidths();
        }
        /// <summary>
        /// Takes a map keyed by character offset in the whole fragment text and splits it into
        /// per-segment maps keyed by offset inside each segment. For segments "Ab" and "cde", key 3
        /// lands in the second segment as key 1, because length is 2 there and i is 1.
        /// </summary>
        internal override void SetExtraWidthsValue(Dictionary<int, double> value)
        {
            SetExtraWidths(value);
            // The flag follows whether a map is now stored, so passing null clears it here and on
            // the segments.
            SetHasExtraWidths(GetExtraWidths() != null);
            if (GetFragment().Segments != null && GetExtraWidths() != null)
            {
                int i;
                // Running count of characters in the segments already handled, which turns local
                // offsets into fragment offsets.
                int length = 0;

                for (int j = 1; j <= GetFragment().Segments.Count; j++)
                {
                    TextSegment segment = GetFragment().Segments[j];
                    Dictionary<int, double> dict = new Dictionary<int, double>();
                    for (i = 0; i < segment.Text.Length; i++)
                    {
                        // Only offsets that fall inside a segment's text are copied; keys at or
                        // beyond the total text length go to no segment.
                        if (GetExtraWidths().ContainsKey(length + i))
                            dict.Add(i, GetExtraWidths()[length + i]);
                    }

                    // Every segment gets a map, which is empty when none of its offsets had a
                    // width.
                    segment.TextState.SetExtraWidthsValue(dict);
                    // Advances the offset base only after the segment is processed, so keys for
                    // the next segment start at zero.
                    length += segment.Text.Length;
                }
            }
        }

        internal bool IsActive()
        {
            return isActive;
        }
        /// <summary>
        /// Plain setter; nothing else in this class reacts to the change.
        /// </summary>
        internal void SetActive(bool value)
        {
            isActive = value;
        }

        internal bool IsTabsChanged()
        {
            return tabsChanged;
        }
        private void SetTabsChanged(bool value)
        {
            tabsChanged = value;
        }

        /// <summary>
        /// Gets a tab stops of a fragment.
        /// </summary>
        public TabStops TabStops
        {
            // Read-only for callers; only the internal SetTabStops assigns it.
            get
            {
                return tabStops;
            }
        }
        internal void SetTabStops(TabStops value)
        {
            tabStops = value;
        }

        /// <summary>
        /// Gets or sets the current line leading.
        /// </summary>
        /// <value>The line leading is measured in text space units.</value>
        public override float LineSpacing
        {
            get
            {
                if (IsLineSpacingSet)
                    return GetLineSpacingValue();

                // Reads the first segment through GetAt(1) rather than the indexer used elsewhere.
                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments.GetAt(1).TextState.LineSpacing;

                return 0f;
            }
            set
            {
                IsLineSpacingSet = true;
                SetLineSpacingValue(value);
                TextSegmentCollection segments = GetFragment().Segments;
                if (segments.Count > 0)
                {
                    // Walks the segments from last to first; each gets the same leading.
                    for (int i = segments.Count; i >= 1; i--)
                    {
                        segments[i].TextState.LineSpacing = value;
                    }
                }

            }
        }

        /// <summary>
        /// Gets or sets a value indicating non-stroking (filling) color.
        /// </summary>
        public override Color ForegroundColor
        {
            get
            {
                if (IsForegroundColorSet)
                    return GetForegroundColorValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.ForegroundColor;

                return Color.Empty;
            }
            set
            {
                // Stores the colour before touching segments, because the underline and strike-out
                // redraws below read it back through GetForegroundColorValue.
                IsForegroundColorSet = true; SetForegroundColorValue(value);
                TextSegmentCollection segments = GetFragment().Segments;
                if (segments.Count > 0)
                {
                    // Every segment gets the colour along with the whole fragment rectangle.
                    Rectangle rect = GetFragment().Rectangle;

                    for (int i = segments.Count; i >= 1; i--)
                    {
                        segments[i].TextState.ApplyForegroundColor(value, rect);
                    }

                    // Setting false then true reruns the Underline setter, which draws with the
                    // colour just stored. Without this toggle the old line colour would remain.
                    if (Underline)
                    {
                        Underline = false;
                        Underline = true;
                    }
                    // Same toggle for strike-out: the false assignment takes the guzl branch, and
                    // the true one draws again using the new colour.
                    if (StrikeOut)
                    {
                        StrikeOut = false;
                        StrikeOut = true;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating stroking (lines and strokes) color.
        /// </summary>
        public override Color StrokingColor
        {
            get
            {
                if (IsStrokingColorSet)
                    return GetStrokingColorValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.StrokingColor;

                return Color.Empty;
            }
            set
            {
                // Stores the colour before pushing it to the segments. Unlike ForegroundColor
                // there is no count check, because an empty collection simply skips the loop.
                IsStrokingColorSet = true; SetStrokingColorValue(value);
                TextSegmentCollection segments = GetFragment().Segments;
                // Each segment gets the fragment rectangle together with the stroking colour.
                Rectangle rect = GetFragment().Rectangle;
                for (int i = segments.Count; i >= 1; i--)
                {
                    segments[i].TextState.ApplyStrokingColor(value, rect);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the color of a background.
        /// </summary>
        public override Color BackgroundColor
        {
            get
            {
                // For existing content, the first segment's background takes precedence over the
                // stored value. Otherwise the stored value is returned whether or not it was ever
                // set.
                if (GetSegmentKind() == TextState.TextStateMode.Existing && GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.BackgroundColor;

                return GetBackgroundColorValue();
            }
            set
            {
                IsBackgroundColorSet = true;
                SetBackgroundColorValue(value);
                // Nothing is drawn when hdls() is true for the value; the value and flag are still
                // stored.
                if (!value.hdls())
                {
                    // Only Existing-kind fragments draw a background; for others the value is just
                    // recorded.
                    if (GetSegmentKind() == TextState.TextStateMode.Existing)
                    {
                        TextFragment fragment = GetFragment();
                        if (fragment.Segments.Count > 0)
                        {
                            // Passes the border option before drawing so that the drawing step
                            // sees it.
                            fragment.hkeb().dxge(DrawTextRectangleBorder);

                            // TextEditOptions is optional on the first segment; the underline
                            // source option is forwarded only when it exists.
                            if (fragment.Segments[1].TextEditOptions != null)
                                fragment.hkeb().dxgg(fragment.Segments[1].TextEditOptions.ToAttemptGetUnderlineFromSource);

                            int pageNumber, index;
                            // hkdy returns the layout runs and reports the page number and index
                            // through out parameters; guzh turns these into the four corner values
                            // used for the rectangle.
                            TextLayoutRun[] ctm = fragment.hkdy(out pageNumber, out index);
                            double[] corners = TextLayoutRun.guzh(ctm, pageNumber, index, false, false);
                            Rectangle rect = new Rectangle(corners[0], corners[1],
                                corners[2],
                                corners[3],
                                true);
                            // Draws with the colour converted by ToColorValue, the first segment's
                            // run, the runs and the box taken from the rectangle's lower-left
                            // corner and size.
                            TextLayoutRun.gvaa(fragment.hkeb(), TextState.ToColorValue(value), fragment.Segments[1].hkpq().guvt, ctm, rect.LLX, rect.LLY, rect.Width, rect.Height);

                            // Takes resources from gujk() when it is non-null, otherwise from
                            // gujl().
                            var resource = GetFragment().hkem().gujk() == null ? GetFragment().hkem().gujl().Resources : GetFragment().hkem().gujk().Resources;
                            // The colour's alpha is handled in a separate call after the fill is
                            // drawn.
                            TextLayoutRun.gvad(value.A, fragment.hkeb(), resource, fragment.Segments[1].hkpq().guvt);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether underline setting is set.
        /// </summary>
        /// <remarks>TextFragment object does not have applyUnderline property. So we have to read the attribute from the first segment.</remarks>
        public override bool Underline
        {
            get
            {
                // Same precedence as BackgroundColor: existing content answers from the first
                // segment, otherwise the stored value is returned.
                if (GetSegmentKind() == TextState.TextStateMode.Existing && GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.Underline;

                return GetUnderlineValue();
            }
            set
            {
                // The value is stored first because the drawing branch reads it back through
                // GetUnderlineValue.
                IsUnderlineSet = true;
                SetUnderlineValue(value);
                if (GetSegmentKind() == TextState.TextStateMode.Existing)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        TextSegment firstSegment = GetFragment().Segments[1];
                        // With a single segment, ApplyUnderlineToSource is tried first, and its
                        // argument is true when the underline is on or a foreground colour has
                        // been set. Drawing happens only when there are several segments or that
                        // call returns false.
                        if (GetFragment().Segments.Count > 1 || !firstSegment.TextState.ApplyUnderlineToSource(GetUnderlineValue() || IsForegroundColorSet))
                        {
                            // Only turning the underline on draws here; turning it off draws
                            // nothing in this branch.
                            if (GetUnderlineValue())
                            {
                                // The rectangle from hkdx is used only to resolve the line colour
                                // from the stored foreground colour.
                                Rectangle rect = GetFragment().hkdx();
                                int pageNumber = 0;
                                int index = 0;
                                TextLayoutRun[] ctm = GetFragment().hkdy(out pageNumber, out index);

                                TextLayoutRun.guzw(GetFragment().hkeb(), firstSegment.hkpq().guvt, ctm,
                                    firstSegment.TextState.ResolveColorValue(GetForegroundColorValue(), rect), pageNumber, index);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether strike out (strikethrough) setting is set.
        /// </summary>
        /// <remarks>TextFragment object does not have applyStrikeOut property. So we have to read the attribute from the first segment.</remarks>
        public override bool StrikeOut
        {
            get
            {
                if (GetSegmentKind() == TextState.TextStateMode.Existing && GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.StrikeOut;

                return GetStrikeOutValue();
            }
            set
            {
                IsStrikeOutSet = true;
                SetStrikeOutValue(value);
                if (GetSegmentKind() == TextState.TextStateMode.Existing)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        int pageNumber = 0;
                        int index = 0;
                        Rectangle rect = GetFragment().hkdx();
                        // Turning strike-out on draws a line with guzq using the colour resolved
                        // from the stored foreground colour.
                        if (GetStrikeOutValue())
                        {
                            TextLayoutRun[] ctm = GetFragment().hkdy(out pageNumber, out index);

                            TextLayoutRun.guzq(GetFragment().hkeb(), GetFragment().Segments[1].hkpq().guvt, ctm, GetFragment().Segments[1].TextState.ResolveColorValue(GetForegroundColorValue(), rect), pageNumber, index);
                        }

                        // Turning it off calls guzl on the first segment's run instead.
                        if (!GetStrikeOutValue())
                        {
                            TextLayoutRun.guzl(GetFragment().hkeb(), GetFragment().Segments[1].hkpq().guvt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:DraneZo.FontStyles" /> setting.
        /// </summary>
        /// <remarks>TextFragment object does not have applyFontEffect property. So we have to read the attribute from the first segment.
        /// </remarks>
        public override FontStyles FontStyle
        {
            get
            {
                // Always answers from the first segment; the stored style is used only for change
                // detection in the setter.
                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.FontStyle;

                return FontStyles.Regular;
            }
            set
            {
                // The flag is raised before the equality check, so assigning the current value
                // still marks the style as set.
                IsFontStyleSet = true;
                // if value is not changed exit from the method
                if (GetFontStyleValue() == value)
                    return;

                SetFontStyleValue(value);
                // Layout is invalidated only when hkep() is false for the fragment.
                if (!GetFragment().hkep())
                    InvalidateLayout();

                TextSegmentCollection segments = GetFragment().Segments;

                if (segments.Count > 0)
                {
                    // Pushes the style to segments from last to first.
                    for (int i = segments.Count; i >= 1; i--)
                    {
                        segments[i].TextState.FontStyle = value;
                    }
                }

                // When tab stops exist and the text has a tab tag, hkdz reruns on the fragment
                // because the glyph widths may have changed.
                if (TabStops != null)
                    if (GetFragment().Text.Contains(TabTag))
                        GetFragment().hkdz();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:DraneZo.Text.Font" />.
        /// </summary>
        public override Font Font
        {
            get
            {
                // A stored font goes through ResolveFont rather than being returned as stored.
                if (IsFontSet)
                    return ResolveFont();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.Font;

                return null;
            }
            set
            {
                TextFragment fragment = GetFragment();
                TextSegmentCollection segments = fragment.Segments;

                // Reads segments[1] before the count check further down, so this setter assumes at
                // least one segment.
                TextLayoutRun matrix0 = segments[1].hkpq();
                // Sums hkqc over all segments before the change; this total is compared afterwards
                // with the first segment's new hkqc.
                double width = 0.0;

                foreach (var segment in segments)
                {
                    width += segment.hkqc();
                }
                // use precalculated values to for speed up
                double yIndent = matrix0 != null ? matrix0.guyf(0) : fragment.Position.YIndent;
                // xIndent is produced by Matrix.hhum, the same call that Rotation converts from
                // radians to degrees.
                double xIndent = matrix0 != null ? Matrix.hhum(Matrix.hhuq(matrix0.guya().gnrs())) : 0.0;

                // The run list is built before the new font is stored and pushed, so it reflects
                // the layout before the change.
                List<TextLayoutRun> ctmList = fragment.hkeu(fragment.Position.XIndent, yIndent, xIndent);


                IsFontSet = true;
                SetFontValue(value);
                if (!fragment.hkep())
                    InvalidateLayout();

                if (segments.Count > 0)
                {
                    // Every segment receives the new font before any widths are measured again.
                    for (int i = 1; i <= segments.Count; i++)
                    {
                        segments[i].TextState.Font = value;
                    }

                    // Justification reruns only when the first run is a TextJustifier and the
                    // fragment rectangle is wider than it is tall.
                    TextJustifier justifier = matrix0 as TextJustifier;
                    if (justifier != null && fragment.Rectangle.Width > fragment.Rectangle.Height)
                    {
                        // get difference between widths
                        double diff = segments[1].hkqc() - width;
                        // For example, if the old total was 120 and the first segment now measures
                        // 150, diff is 30; that difference and the URX of the page's hils() box go
                        // to dfhz.
                        double urx = fragment.Page.hils().URX;
                        justifier.dfhz(ctmList, diff, urx);
                    }

                    // Tab layout is redone after the font change, as in FontStyle.
                    if (TabStops != null)
                        if (fragment.Text.Contains(TabTag))
                            fragment.hkdz();
                }
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="T:DraneZo.FontSize" /> of a <see cref="T:DraneZo.Text.TextFragment" />.
        /// </summary>
        public override float FontSize
        {
            get
            {
                // The stored size takes precedence; otherwise the first segment's size is used, or
                // 0 when there are no segments.
                if (IsFontSizeSet)
                    return GetFontSizeValue();

                if (GetFragment().Segments.Count > 0)
                    return GetFragment().Segments[1].TextState.FontSize;

                return 0f;
            }
            set
            {
                // Rejects NaN, infinity and sizes over 100000; zero and negative sizes pass this
                // check.
                if (double.IsNaN(value) || double.IsInfinity(value) || value > 100000)
                    throw new ArgumentException("Argument value has invalid number.");

                // Skips the work only when the same size was already set explicitly, so the first
                // assignment of a matching stored value still propagates.
                if (value == GetFontSizeValue() && IsFontSizeSet)
                    return;

                TextFragment fragment = GetFragment();
                TextSegmentCollection segments = fragment.Segments;

                // Like the Font setter, this reads segments[1] unconditionally and so assumes at
                // least one segment.
                TextLayoutRun matrix0 = segments[1].hkpq();

                double width = 0;
                foreach (var segment in segments)
                {
                    width += segment.hkqc();
                }

                // use precalculated values to for speed up
                double yIndent = matrix0 != null ? matrix0.guyf(0) : fragment.Position.YIndent;
                double xIndent = matrix0 != null ? Matrix.hhum(Matrix.hhuq(matrix0.guya().gnrs())) : 0.0;

                // The runs are captured before the size changes, so the justifier works from the
                // old positions.
                List<TextLayoutRun> ctmList = fragment.hkeu(fragment.Position.XIndent, yIndent, xIndent);

                IsFontSizeSet = true;
                SetFontSizeValue(value);
                if (!fragment.hkep())
                    InvalidateLayout();

                // No count guard here; the loop simply does nothing on an empty collection.
                for (int i = 1; i <= segments.Count; i++)
                {
                    segments[i].TextState.FontSize = value;
                }

                TextJustifier justifier = matrix0 as TextJustifier;
                // Same justification condition and width difference as in the Font setter.
                if (justifier != null && fragment.Rectangle.Width > fragment.Rectangle.Height)
                {
                    // get difference between widths
                    double diff = segments[1].hkqc() - width;
                    double urx = fragment.Page.hils().URX;
                    justifier.dfhz(ctmList, diff, urx);
                }

                if (TabStops != null)
                    if (fragment.Text.Contains(TabTag))
                        fragment.hkdz();
            }
        }

        /// <summary>
        /// Stores the size and pushes it to every segment, with no validation, layout invalidation,
        /// justification or tab relayout.
        /// </summary>
        internal void ApplyFontSize(float fontsize)
        {
            TextSegmentCollection segments = GetFragment().Segments;
            IsFontSizeSet = true;
            SetFontSizeValue(fontsize);
            foreach (TextSegment seg in segments)
                seg.TextState.FontSize = fontsize;
        }

        /// <summary>
        /// Gets or sets a horizontal alignment.
        /// </summary>
        public override HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment;
            }
            set
            {
                // The base class stores the alignment; the value read back is then passed to the
                // fragment through hker.
                base.HorizontalAlignment = value;

                GetFragment().hker(HorizontalAlignment);
            }
        }

        internal override VerticalAlignment GetVerticalAlignment()
        {
            return base.GetVerticalAlignment();
        }
        /// <summary>
        /// Stores through the base class, then notifies the fragment through hkeq.
        /// </summary>
        internal override void SetVerticalAlignment(VerticalAlignment value)
        {
            base.SetVerticalAlignment(value);

            GetFragment().hkeq(GetVerticalAlignment());
        }

        /// <summary>
        /// Gets or sets a <see cref="T:DraneZo.Text.TextFormattingOptions" />.
        /// </summary>
        public TextFormattingOptions FormattingOptions
        {
            // Not propagated to segments; it lives only on the fragment state.
            get
            {
                return formattingOptions;
            }
            set
            {
                formattingOptions = value;
            }
        }

        /// <summary>
        /// Get preferred character height for a given fragment state.
        /// </summary>
        internal override float GetLineHeight()
        {
            // The height comes from the first segment only; an empty fragment reports 0.
            if (GetFragment().Segments.Count > 0)
                return GetFragment().Segments[1].TextState.GetLineHeight();
            return 0;
        }
        public override CoordinateOrigin CoordinateOrigin
        {
            get
            {
                return base.CoordinateOrigin;
            }
            set
            {
                // Stored on the base class even when there are no segments; segments get it
                // afterwards.
                base.CoordinateOrigin = value;
                if (GetFragment().Segments.Count <= 0)
                    return;

                // The count is captured once in i and then used as the upper bound for the
                // one-based index j.
                for (int i = GetFragment().Segments.Count, j = 1; j <= i; j++)
                {
                    GetFragment().Segments[j].TextState.CoordinateOrigin = value;
                }
            }
        }

        /// <summary>
        /// Read\Set Rotation.
        /// </summary>
        public double Rotation
        {
            get
            {
                // The stored angle is recomputed from the matrix only when covq accepts it against
                // 0 with 0.001; any other stored angle is returned as is.
                if (GetTextMatrix() != null && AngleHelper.covq(rotation, 0, 0.001))
                {
                    var matrix = GetTextMatrix();
                    if (GetFragment().Segments != null)
                    {
                        if (GetFragment().Segments.Count > 0)
                        {
                            TextSegment seg = GetFragment().Segments[1];

                            // For existing content, the first segment's transform from gnqw is
                            // multiplied in, so the angle includes the placement of the original
                            // text.
                            if (seg.hkpa() == TextState.TextStateMode.Existing)
                            {
                                if (seg.hkpq().guya().gnqw() != null)
                                {
                                    AffineTransform tim = seg.hkpq().guya().gnqw();
                                    matrix = matrix.Multiply(new Matrix(tim.duwn(), tim.duwp(),
                                        tim.duwr(), tim.duwt(),
                                        tim.duwv(), tim.duwx()));
                                }
                            }
                        }
                    }

                    // hhum gives radians; the value is converted to degrees and rounded to three
                    // decimals, so π/2 becomes 90.
                    rotation = Matrix.hhum(matrix);
                    rotation = Math.Round(rotation * 180 / Math.PI, 3);
                }

                return rotation;
            }
            set
            {
                double oldAngle = rotation;
                double sin = 0;
                double cos = 0;
                rotation = value;
                // Normalises into the range 0 to under 360: -90 becomes 270 and 450 becomes 90.
                rotation = (rotation % 360 + 360) % 360;

                if (GetTextMatrix() != null)
                {
                    // A previous non-zero angle is first undone by multiplying by the rotation of
                    // its negative.
                    if (!AngleHelper.covq(oldAngle, 0, 0.001))
                    {
                        oldAngle = -1 * oldAngle;
                        sin = Math.Sin(oldAngle * Math.PI / 180);
                        cos = Math.Cos(oldAngle * Math.PI / 180);
                        // Example: old 30, new 45. The matrix is multiplied by R(-30) here and by
                        // R(45) below, so a matrix that held R(30) ends at R(45).
                        SetTextMatrix(GetTextMatrix().Multiply(new Matrix(cos, sin, -1 * sin, cos, 0, 0)));
                    }
                }

                sin = Math.Sin(rotation * Math.PI / 180);
                cos = Math.Cos(rotation * Math.PI / 180);

                // Applies the new rotation through SetTextMatrix, which also pushes the matrix to
                // every segment.
                SetTextMatrix(
                    GetTextMatrix() != null ? GetTextMatrix().Multiply(
                    new Matrix(cos, sin, -1 * sin, cos, 0, 0))
                    : new Matrix(cos, sin, -1 * sin, cos, 0, 0));
            }
        }

        /// <summary>
        /// Plain flag; changing it does not redraw an existing background by itself.
        /// </summary>
        public bool DrawTextRectangleBorder
        {
            get { return drawTextRectangleBorder; }
            set { drawTextRectangleBorder = value; }
        }

        public override double MeasureString(string str)
        {
            // Measures with the first segment's state only, so later segments with other fonts do
            // not affect the result; an empty fragment measures 0.
            if (GetFragment().Segments.Count > 0)
            {
                TextState ts = GetFragment().Segments[1].TextState;
                string s = str;
                return ts.MeasureString(s);
            }
            return 0;
        }

        public double MeasureHeight(char character)
        {
            // Same first-segment delegation as MeasureString.
            if (GetFragment().Segments.Count > 0)
            {
                TextState ts = GetFragment().Segments[1].TextState;
                char c = character;
                return ts.MeasureHeight(c);
            }
            return 0;
        }

        /// <summary>
        /// Copy some state\style parameters from other state (base for style cascade).
        /// </summary>
        public override void ApplyChangesFrom(TextState textState)
        {
            // Passing false means nothing is skipped: font, spacing, colours, matrix and all other
            // values present in the source are copied.
            ApplyTextState(textState, false);
        }

        /// <summary>
        /// Check if string can be showed into rectangle.
        /// </summary>
        /// <param name="str">
        /// String for check.
        /// </param>
        /// <param name="rect">
        /// Rectangle, can not be null.
        /// </param>
        /// <returns>
        /// true - if string can be showed into rectangle; otherwise - false.
        /// </returns>
        public bool IsFitRectangle(string str, Rectangle rect)
        {
            // When no leading is known, 1.2 times the font size is used.
            double lineSpacing = LineSpacing != 0 ? LineSpacing : FontSize * 1.2;
            // dy starts one line above the top edge and drops by the leading for each new line;
            // fitting fails once it falls below the bottom edge.
            double dy = rect.URY + lineSpacing, curWidth = 0.0;
            Font fontSave;
            // Each word is charged one space width, because the input is split on spaces.
            var spaceWidth = MeasureString(" ");
            var rows = 1;
            foreach (var word in str.Split(' '))
            {
                // When akeb returns false, fontSave replaces Font. This goes through the full Font
                // setter, so the check can change the font of the fragment and its segments.
                if (!FontResolver.akeb(word, Font, out fontSave))
                {
                    Font = fontSave;
                    spaceWidth = MeasureString(" ");
                }
                int length = word.Length;
                string tempStr = word;
                // Line breaks inside a word start a new row, and only the text after the last
                // break is measured for the current row.
                for (int i = 0; i < length; i++)
                {
                    char currentChar = word[i];
                    switch (currentChar)
                    {
                        case '\n':
                            tempStr = word.Substring(i + 1);
                            rows += 1;
                            curWidth = 0.0;
                            dy = dy - lineSpacing;
                            break;
                        case '\r':
                            rows += 1;
                            // A '\r' followed by '\n' counts as one break, so the pair adds only
                            // one row.
                            if (i + 1 != length && word[i + 1] == '\n')
                            {
                                i += 1;
                                tempStr = word.Substring(i + 1);
                            }
                            else
                                tempStr = word.Substring(i);
                            curWidth = 0.0;
                            dy = dy - lineSpacing;
                            break;
                    }
                }
                // Width of the remaining part of the word plus one space.
                double currentWidth = MeasureString(tempStr) + spaceWidth;
                curWidth += currentWidth;
                // Wraps when the row overflows. Example: width 100, current row 80, next word 30
                // gives 110, so a new row starts holding only 30.
                if (curWidth > rect.Width)
                {
                    dy = dy - lineSpacing;
                    curWidth = 0.0;
                    curWidth += currentWidth;
                    rows += 1;
                }
                // Stops as soon as the text has gone past the bottom of the rectangle.
                if (rect.LLY > dy)
                    return false;
            }
            // Final check against the row count. Example: height 60 with two rows gives 25, so
            // size 24 fits and 25 does not.
            return FontSize < rect.Height / (rows * 1.2);
        }

        internal void ApplyTextState(TextState ts, bool resetCharacterSpacing)
        {
            float? floatHelper = null;

            // The flag is raised before any setter runs and is cleared in the finally block below.
            isApplyingState = true; ResetPendingChanges();
            try
            {
                // When resetCharacterSpacing is true, this whole block is skipped: font, size,
                // spacing, colours, matrix, style, invisibility and rendering mode.
                if (!(resetCharacterSpacing))
                {
                    // With both font and size present, SetFontAndSize applies them in one pass, so
                    // justification runs once instead of twice.
                    if (ts.ReadFont() != null && ts.ReadFontSize().HasValue)
                    {
                        Font fontTmp = ts.Font;
                        float fontSizeTmp = ts.FontSize;
                        SetFontAndSize(fontTmp, fontSizeTmp);
                    }
                    else
                    {
                        // Otherwise only the font or only the size is applied, depending on which
                        // the source has.
                        if (ts.ReadFont() != null)
                            Font = ts.Font;
                        else
                        {
                            floatHelper = ts.ReadFontSize();
                            if (floatHelper.HasValue)
                                FontSize = ts.FontSize;
                        }
                    }
                    {
                        floatHelper = ts.ReadCharacterSpacing();
                        if (floatHelper.HasValue)
                            CharacterSpacing = ts.CharacterSpacing;
                    }
                    // Going through the ForegroundColor setter also redraws any underline and
                    // strike-out in the new colour.
                    if (ts.ReadForegroundColor() != null)
                        ForegroundColor = ts.ForegroundColor;
                    if (ts.ReadStrokingColor() != null)
                        StrokingColor = ts.StrokingColor;
                    {
                        floatHelper = ts.ReadLineSpacing();
                        if (floatHelper.HasValue)
                            LineSpacing = ts.LineSpacing;
                    }
                    {
                        floatHelper = ts.ReadHorizontalScaling();
                        if (floatHelper.HasValue)
                            HorizontalScaling = ts.HorizontalScaling;
                    }
                    if (ts.ReadTextMatrix() != null)
                        SetTextMatrix(ts.GetTextMatrix());
                    {
                        floatHelper = ts.ReadWordSpacing();
                        if (floatHelper.HasValue)
                            WordSpacing = ts.WordSpacing;
                    }
                    // Copies the source's stored style rather than its first-segment fallback.
                    if (ts.ReadFontStyle().HasValue)
                        FontStyle = ts.GetFontStyleValue();
                    {
                        bool? booleanHelper;
                        booleanHelper = ts.ReadInvisibility();
                        if (booleanHelper.HasValue)
                            Invisible = ts.GetInvisibleValue();
                    }
                    if (ts.ReadRenderingMode().HasValue)
                        RenderingMode = ts.GetRenderingModeValue();
                }
                // Background, underline, strike-out, alignments, extra widths, options and origin
                // are applied even when the first block was skipped.
                if (ts.ReadBackgroundColor() != null)
                {
                    BackgroundColor = ts.ReadBackgroundColor();
                }
                {
                    bool? booleanHelper;
                    booleanHelper = ts.ReadUnderline();
                    if (booleanHelper.HasValue)
                        Underline = ts.GetUnderlineValue();
                }
                {
                    bool? booleanHelper;
                    booleanHelper = ts.ReadStrikeOut();
                    if (booleanHelper.HasValue)
                        StrikeOut = ts.GetStrikeOutValue();
                }
                if (ts.ReadHorizontalAlignment().HasValue)
                    HorizontalAlignment = ts.HorizontalAlignment;
                if (ts.ReadVerticalAlignment().HasValue)
                    SetVerticalAlignment(ts.GetVerticalAlignment());
                if (ts.HasExtraWidths() && ts.GetExtraWidthsValue() != null)
                {
                    // Copies the source map into a new dictionary before splitting it across
                    // segments, so the two states do not share one map.
                    SetExtraWidthsValue(new Dictionary<int, double>(ts.GetExtraWidthsValue()));
                }
                // Formatting options exist only on fragment states, so they are copied only from
                // those.
                var ff = ts as TextFragmentState;
                if (ff != null)
                {
                    if (ff.FormattingOptions != null)
                        FormattingOptions = ff.FormattingOptions;
                }

                // Copied unconditionally, with no presence check on the source.
                CoordinateOrigin = ts.CoordinateOrigin;
            }
            finally
            {
                isApplyingState = false;
            }
        }

        private void ResetPendingChanges()
        {
            hasPendingChanges = false;
        }
        internal void ReapplyDecorations(RenderContext value)
        {
            // Forcing the Existing kind first makes the decoration setters below take their
            // drawing branches.
            SetSegmentKind(TextState.TextStateMode.Existing);
            if (IsBackgroundColorSet)
                BackgroundColor = GetBackgroundColorValue();
            if (IsUnderlineSet)
                Underline = GetUnderlineValue();
            if (IsStrikeOutSet)
                StrikeOut = GetStrikeOutValue();
        }

        internal void SetBaseVerticalAlignment(VerticalAlignment value)
        {
            // Bypasses the override, so the fragment's hkeq is not called.
            base.SetVerticalAlignment(value);
        }
        internal void SetBaseHorizontalAlignment(HorizontalAlignment value)
        {
            // Bypasses the override, so hker is not called on the fragment.
            base.HorizontalAlignment = value;
        }

        internal void Detach()
        {
            if (GetFragment() != null)
            {
                // Removes the handler added in the constructor, so container changes stop reaching
                // this state.
                GetFragment().hkcw -= OnContainerChanged;
            }
        }

        private void SetFontAndSize(Font font, float size)
        {
            // Validation applies to the size already stored, not to the new one. If it fails, the
            // font is still applied through the Font setter before the ArgumentException is
            // thrown.
            if (double.IsNaN(GetFontSizeValue()) || double.IsInfinity(GetFontSizeValue()) || GetFontSizeValue() > 100000)
            {
                Font = font;
                throw new ArgumentException("Argument value has invalid number.");
            }

            // The size is written only when it differs from the stored size or has never been set.
            bool newFontSize = size != GetFontSizeValue() || !IsFontSizeSet;

            TextFragment fragment = GetFragment();
            TextSegmentCollection segments = fragment.Segments;

            // Like the Font and FontSize setters, this needs segments[1] to exist and captures
            // widths and runs before changing anything.
            TextLayoutRun matrix0 = segments[1].hkpq();
            double width = 0.0;
            foreach (var segment in segments)
            {
                width += segment.hkqc();
            }

            // use precalculated values to for speed up
            double yIndent = matrix0 != null ? matrix0.guyf(0) : fragment.Position.YIndent;
            double xIndent = matrix0 != null ? Matrix.hhum(Matrix.hhuq(matrix0.guya().gnrs())) : 0.0;

            List<TextLayoutRun> ctmList = fragment.hkeu(fragment.Position.XIndent, yIndent, xIndent);

            SetFontValue(font);
            IsFontSet = true;
            if (newFontSize)
            {
                SetFontSizeValue(size);
                IsFontSizeSet = true;
            }

            if (!fragment.hkep())
                InvalidateLayout();

            int count = segments.Count;
            if (count > 0)
            {
                for (int i = 1; i <= count; i++)
                {
                    var ts = segments[i].TextState;
                    // Each segment receives the resolved font rather than the argument itself.
                    ts.Font = ResolveFont();
                    if (newFontSize) { ts.FontSize = size; }
                }

                // Justification and tab relayout run once here, after both font and size have been
                // pushed.
                TextJustifier justifier = matrix0 as TextJustifier;
                if (justifier != null && fragment.Rectangle.Width > fragment.Rectangle.Height)
                {
                    // get difference between widths
                    double diff = segments[1].hkqc() - width;
                    double urx = fragment.Page.hils().URX;
                    justifier.dfhz(ctmList, diff, urx);
                }

                if (TabStops != null)
                    if (fragment.Text.Contains(TabTag))
                        fragment.hkdz();
            }
        }

        internal override TextState Clone()
        {
            // Returns a clone of the first segment's state, so the result is that segment's state
            // type; only an empty fragment falls back to base.Clone.
            if (GetFragment().Segments.Count > 0)
                return GetFragment().Segments[1].TextState.Clone();

            return base.Clone();
        }
    }
}
