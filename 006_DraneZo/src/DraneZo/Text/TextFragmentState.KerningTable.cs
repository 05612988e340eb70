using System;
using System.Collections.Generic;

namespace DraneZo.Text;

/// <summary>
/// Represents current state of <see cref="T:DraneZo.Text.TextFragment" />.
/// </summary>
/// <remarks>
/// The background color and text formatting are performed for the whole text fragment, not only the last one added.
/// If the <see cref="F:DraneZo.Text.TextFragmentState.BackgroundColor" /> property is set to some value and you add new text to the <see cref="P:DraneZo.Text.TextFragment.Text" /> property,
/// the new text will have the same background color. To prevent this, use <see cref="T:DraneZo.Text.TextSegment" />, instead of <see cref="T:DraneZo.Text.TextFragment" /> .
/// Changing the <see cref="P:DraneZo.Text.TextFragment.Text" /> property will invoke all text formatting settings.
/// If some options were changed after the text was added, then all settings should be updated by <see cref="P:DraneZo.Text.TextFragment.Text" /> setting.
/// </remarks>
public sealed partial class TextFragmentState : TextState
{
    private TextFragment fragment;

    private bool isApplyingState;

    private bool isPending;

    private TextFormattingOptions formattingOptions;

    private bool isDirty;

    private TabStops tabStops;

    private double rotation;

    private bool drawTextRectangleBorder;

    private bool isActive = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.Text.TextFragmentState" /> class.
    /// </summary>
    /// <param name="fragment">The <see cref="T:DraneZo.Text.TextFragment" /> which will use this object as text state.</param>
    public TextFragmentState(TextFragment fragment)
    {
        // The fragment is stored before subscribing, because the subscription and the binding
        // state are both read through it.
        SetFragment(fragment);
        GetFragment().ContentChanged += OnFragmentChanged;
        SetBindingState(fragment.GetBindingState());
    }

    /// <summary>
    /// This method is used for internal purposes only. It is not recommended to use it in client code.
    /// Gets the <see cref="T:DraneZo.Text.TextFragment" />.
    /// </summary>
    /// <returns>Returns the <see cref="T:DraneZo.Text.TextFragment" /> object.</returns>
    internal TextFragment GetFragment()
    {
        return fragment;
    }

    internal void SetFragment(TextFragment fragment)
    {
        this.fragment = fragment;
    }

    /// <summary>
    /// A change of content moves or replaces the drawn text, so background, underline and
    /// strike-out are redrawn. Only the ones set explicitly are redrawn, so decorations never
    /// chosen stay untouched.
    /// </summary>
    private void OnFragmentChanged(object sender, EventArgs e)
    {
        if (IsBackgroundColorSet)
        {
            BackgroundColor = GetBackgroundColor();
        }

        if (IsUnderlineSet)
        {
            Underline = GetUnderlineFlag();
        }

        if (IsStrikeOutSet)
        {
            StrikeOut = GetStrikeOutFlag();
        }
    }

    /// <summary>
    /// Gets the text matrix that specifies the rotation, scaling factor and translation (or repositioning) of the text.
    /// This matrix replaces the current text matrix and is copied into text matrix.
    /// Returns default matrix if no matrix is available.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override Matrix GetTextMatrixValue()
    {
        if (IsTextMatrixSet)
        {
            return GetTextMatrix();
        }

        // Segments is indexed from 1 to Count, so [1] is the first segment. With no explicit
        // value, the first segment's matrix stands for the fragment, and an empty fragment gives a
        // default matrix.
        if (GetFragment().Segments.Count > 0)
        {
            return GetFragment().Segments[1].TextState.GetTextMatrixValue();
        }

        return new Matrix();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetTextMatrixValue(Matrix value)
    {
        IsTextMatrixSet = true;
        SetTextMatrix(value);
        if (GetFragment().Segments.Count > 0 && GetFragment().Segments.Count > 0)
        {
            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.SetTextMatrixValue(value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the character spacing option. Specifies which additional space will be inserted between text characters.
    /// </summary>
    /// <exception cref="T:System.ApplicationException">Error will be thrown in case of wrong value setting.</exception>
    public override float CharacterSpacing
    {
        get
        {
            // Same lookup order as the other properties. An explicit value on this state wins,
            // then the first segment's value, then the default for an empty fragment.
            if (IsCharacterSpacingSet)
            {
                return GetCharacterSpacing();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.CharacterSpacing;
            }

            return 0f;
        }
        set
        {
            // Setting stores the value and marks it explicit even for an empty fragment. Every
            // segment then receives the same value.
            IsCharacterSpacingSet = true;
            SetCharacterSpacing(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.CharacterSpacing = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the character horizontal scaling. Specifies a character-glyph width scaling factor.
    /// </summary>
    /// <exception cref="T:System.ApplicationException">Error will be thrown in case of wrong value setting.</exception>
    public override float HorizontalScaling
    {
        get
        {
            if (IsHorizontalScalingSet)
            {
                return GetHorizontalScale();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.HorizontalScaling;
            }

            return 0f;
        }
        set
        {
            IsHorizontalScalingSet = true;
            SetHorizontalScale(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.HorizontalScaling = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the word spacing.
    /// </summary>
    /// <exception cref="T:System.ApplicationException">Error will be thrown in case of wrong value setting.</exception>
    public override float WordSpacing
    {
        get
        {
            if (IsWordSpacingSet)
            {
                return GetWordSpacing();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.WordSpacing;
            }

            return 0f;
        }
        set
        {
            IsWordSpacingSet = true;
            SetWordSpacing(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.WordSpacing = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextFragmentState" /> is invisible.
    /// </summary>
    /// <value><c>true</c> if invisible; otherwise, <c>false</c>.</value>
    public override bool Invisible
    {
        get
        {
            if (IsInvisibilitySet)
            {
                return GetInvisible();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.Invisible;
            }

            return false;
        }
        set
        {
            IsInvisibilitySet = true;
            SetInvisible(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.Invisible = value;
            }
        }
    }

    /// <inheritdoc />
    public override TextRenderingMode RenderingMode
    {
        get
        {
            if (IsRenderingModeSet)
            {
                return GetRenderingMode();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.RenderingMode;
            }

            return TextRenderingMode.FillText;
        }
        set
        {
            IsRenderingModeSet = true;
            SetRenderingMode(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.RenderingMode = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextFragmentState" /> is a subscript.
    /// </summary>
    /// <value><c>true</c> if this instance is a subscript; otherwise, <c>false</c>.</value>
    public override bool Subscript
    {
        get
        {
            if (IsSubSuperscriptSet)
            {
                return GetItalicStyleFlag();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.Subscript;
            }

            return false;
        }
        set
        {
            IsSubSuperscriptSet = true;
            SetItalicStyleFlag(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.Subscript = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextFragmentState" /> is a superscript.
    /// </summary>
    /// <value><c>true</c> if this instance is a superscript; otherwise, <c>false</c>.</value>
    public override bool Superscript
    {
        get
        {
            if (IsSubSuperscriptSet)
            {
                return GetBoldStyleFlag();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.Superscript;
            }

            return false;
        }
        set
        {
            IsSubSuperscriptSet = true;
            SetBoldStyleFlag(value);
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                GetFragment().Segments[i].TextState.Superscript = value;
            }
        }
    }

    /// <summary>
    /// For internal use only. This method determines whether kerning is enabled for the text fragment.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsKerningEnabled()
    {
        return GetHasKerning();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetKerningEnabled(bool value)
    {
        SetHasKerning(value);
        // Segments may be null here. Kerning is still stored on this state.
        if (GetFragment().Segments == null)
        {
            return;
        }

        for (int i = 1; i <= GetFragment().Segments.Count; i++)
        {
            GetFragment().Segments[i].TextState.SetKerningEnabled(value);
        }
    }

    /// <summary>
    /// For internal use only. This method is used to extract the widths of each character to improve text placement for justification.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override Dictionary<int, double> GetKerningTable()
    {
        return GetKerningPairs();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetKerningTable(Dictionary<int, double> value)
    {
        SetKerningPairs(value);
        // Kerning is enabled exactly when a table is present. A null table turns kerning off on
        // this state and on every segment, and then stops before distributing anything.
        SetKerningEnabled(GetKerningPairs() != null);
        if (GetFragment().Segments == null || GetKerningPairs() == null)
        {
            return;
        }

        // Spreads the fragment-wide kerning table over the segments. A key is a character position
        // in the whole fragment text. num is the count of characters in the segments before the
        // current one, so each key is rebased to the segment's own text. For example, with
        // segments "ab" and "cde", fragment key 3 becomes key 1 of the second segment. Keys at or
        // beyond the total text length are dropped.
        int num = 0;
        for (int i = 1; i <= GetFragment().Segments.Count; i++)
        {
            TextSegment textSegment = GetFragment().Segments[i];
            Dictionary<int, double> dictionary = new Dictionary<int, double>();
            int num2;
            for (num2 = 0; num2 < textSegment.Text.Length; num2++)
            {
                if (GetKerningPairs().ContainsKey(num + num2))
                {
                    dictionary.Add(num2, GetKerningPairs()[num + num2]);
                }
            }

            textSegment.TextState.SetKerningTable(dictionary);
            num += textSegment.Text.Length;
        }
    }

    internal bool GetIsActive()
    {
        return isActive;
    }

    internal void SetIsActive(bool flag)
    {
        isActive = flag;
    }

    internal bool GetIsDirty()
    {
        return isDirty;
    }

    private void SetIsDirty(bool flag)
    {
        isDirty = flag;
    }

    /// <summary>
    /// Gets the tab stops of the <see cref="T:DraneZo.Text.TextFragment" />.
    /// </summary>
    /// <returns>Returns the <see cref="P:DraneZo.Text.TextFragmentState.TabStops" /> object.</returns>
    public TabStops TabStops => tabStops;

    internal void SetTabStops(TabStops value)
    {
        tabStops = value;
    }

    /// <summary>
    /// Gets or sets the line spacing option. A positive value leads to an increase in line spacing. A negative value has the opposite effect.
    /// </summary>
    public override float LineSpacing
    {
        get
        {
            if (IsLineSpacingSet)
            {
                return GetLineSpacing();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments.GetAt(1).TextState.LineSpacing;
            }

            return 0f;
        }
        set
        {
            IsLineSpacingSet = true;
            SetLineSpacing(value);
            TextSegmentCollection effektiveTextSegmentCollection = GetFragment().Segments;
            if (effektiveTextSegmentCollection.Count > 0)
            {
                for (int num = effektiveTextSegmentCollection.Count; num >= 1; num--)
                {
                    effektiveTextSegmentCollection[num].TextState.LineSpacing = value;
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the color to be used for drawing text.
    /// </summary>
    public override Color ForegroundColor
    {
        get
        {
            if (IsForegroundColorSet)
            {
                return GetForegroundColorValue();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.ForegroundColor;
            }

            return Color.Empty;
        }
        set
        {
            IsForegroundColorSet = true;
            SetForegroundColorValue(value);
            TextSegmentCollection effektiveTextSegmentCollection = GetFragment().Segments;
            if (effektiveTextSegmentCollection.Count > 0)
            {
                Rectangle effectiveRectangle = GetFragment().Rectangle;
                for (int num = effektiveTextSegmentCollection.Count; num >= 1; num--)
                {
                    // Every segment receives the same fragment rectangle. A colour that depends on
                    // an area is then resolved against the whole fragment rather than each
                    // segment's own bounds.
                    effektiveTextSegmentCollection[num].TextState.ApplyForegroundColor(value, effectiveRectangle);
                }

                // Switching Underline and StrikeOut off and on again reruns their setters. The
                // decorations are then redrawn with the foreground colour stored just above.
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
    /// Gets or sets the color of the text's outline, also called as a stroking color.
    /// </summary>
    public override Color StrokingColor
    {
        get
        {
            if (IsStrokingColorSet)
            {
                return GetStrokingColorValue();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.StrokingColor;
            }

            return Color.Empty;
        }
        set
        {
            IsStrokingColorSet = true;
            SetStrokingColorValue(value);
            TextSegmentCollection effektiveTextSegmentCollection = GetFragment().Segments;
            Rectangle effectiveRectangle = GetFragment().Rectangle;
            for (int num = effektiveTextSegmentCollection.Count; num >= 1; num--)
            {
                effektiveTextSegmentCollection[num].TextState.ApplyStrokingColor(value, effectiveRectangle);
            }
        }
    }

    /// <summary>
    /// Gets or sets the background <see cref="P:DraneZo.Text.TextFragmentState.BackgroundColor" />, which will be painted behind each text character of the current <see cref="T:DraneZo.Text.TextFragment" />.
    /// </summary>
    /// <remarks>
    /// The background color and text formatting are performed for the whole text fragment, not only the last one added.
    /// If the <see cref="F:DraneZo.Text.TextFragmentState.BackgroundColor" /> property is set to some value and you add new text to the <see cref="P:DraneZo.Text.TextFragment.Text" /> property,
    /// the new text will have the same background color.
    /// To prevent this, use <see cref="T:DraneZo.Text.TextSegment" />, instead of <see cref="T:DraneZo.Text.TextFragment" />.
    /// Changing the <see cref="P:DraneZo.Text.TextFragment.Text" /> property will invoke all text formatting settings.
    /// If some options were changed after the text was added, then all settings should be updated by <see cref="P:DraneZo.Text.TextFragment.Text" /> setting.
    /// </remarks>
    public override Color BackgroundColor
    {
        get
        {
            // While attached with segments, the colour is read back from the first segment.
            // Otherwise the stored value is returned.
            if (GetBindingState() == TextState.BindingState.Attached && GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.BackgroundColor;
            }

            return GetBackgroundColor();
        }
        set
        {
            IsBackgroundColorSet = true;
            SetBackgroundColor(value);
            // An empty colour or a detached state only stores the value. Drawing happens later,
            // when RefreshDecorations or a content change re-assigns the stored colour while
            // attached.
            if (value.IsEmptyColor() || GetBindingState() != TextState.BindingState.Attached)
            {
                return;
            }

            TextFragment effectiveFragment = GetFragment();
            if (effectiveFragment.Segments.Count <= 0)
            {
                return;
            }

            // The border option and the first segment's underline-from-source option are passed to
            // the content editor before anything is drawn, so they take effect in this drawing.
            effectiveFragment.GetContentEditor().SetDrawTextRectangleBorder(DrawTextRectangleBorder);
            if (effectiveFragment.Segments[1].TextEditOptions != null)
            {
                effectiveFragment.GetContentEditor().SetUnderlineFromSource(effectiveFragment.Segments[1].TextEditOptions.ToAttemptGetUnderlineFromSource);
            }

            int effectiveDelta;
            int effectiveDelta2;
            // The background covers the bounds of all rendered texts of the fragment. It is
            // inserted at the operator index of the first segment's rendered text.
            RenderedText[] renderedTexts = effectiveFragment.GetRenderedTexts(out effectiveDelta, out effectiveDelta2);
            double[] array = RenderedText.CalculateBounds(renderedTexts, effectiveDelta, effectiveDelta2, false, false);
            Rectangle rectangle = new Rectangle(array[0], array[1], array[2], array[3], true);
            RenderedText.DrawBackground(effectiveFragment.GetContentEditor(), TextState.ToColorSpace(value), effectiveFragment.Segments[1].GetRenderedText().OperatorIndex, renderedTexts, rectangle.LLX, rectangle.LLY, rectangle.Width, rectangle.Height);
            // Transparency resources come from the page. A fragment whose container has no page
            // uses the container's form resources instead.
            RenderedText.ApplyTransparency(value.A, effectiveFragment.GetContentEditor(), (effectiveFragment.GetContainer().GetPage() == null) ? effectiveFragment.GetContainer().GetForm()
                .Resources : effectiveFragment.GetContainer().GetPage()
                .Resources, effectiveFragment.Segments[1].GetRenderedText().OperatorIndex);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextFragmentState" /> is underlined.
    /// </summary>
    /// <value><c>true</c> if underline value is true; otherwise, <c>false</c>.</value>
    public override bool Underline
    {
        get
        {
            if (GetBindingState() == TextState.BindingState.Attached && GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.Underline;
            }

            return GetUnderlineFlag();
        }
        set
        {
            IsUnderlineSet = true;
            SetUnderlineFlag(value);
            if (GetBindingState() != TextState.BindingState.Attached || GetFragment().Segments.Count <= 0)
            {
                return;
            }

            TextSegment firstSegment = GetFragment().Segments[1];
            // With exactly one segment, the segment first tries to apply the underline itself, and
            // the fragment stops if that succeeds. With more segments, the short-circuit means
            // ApplyUnderline is not called. When the flag is off, nothing is drawn at fragment
            // level. Otherwise a single underline is drawn across all rendered texts of the
            // fragment.
            if (GetFragment().Segments.Count <= 1 && firstSegment.TextState.ApplyUnderline(GetUnderlineFlag() || IsForegroundColorSet) || !GetUnderlineFlag())
            {
                return;
            }

            Rectangle effectiveRectangle = GetFragment().GetRectangle();
            int effectiveDelta = 0;
            int effectiveDelta2 = 0;
            RenderedText[] array = GetFragment().GetRenderedTexts(out effectiveDelta, out effectiveDelta2);
            RenderedText.DrawUnderline(GetFragment().GetContentEditor(), firstSegment.GetRenderedText().OperatorIndex, array, firstSegment.TextState.ResolvePatternOrColorSpace(GetForegroundColorValue(), effectiveRectangle), effectiveDelta, effectiveDelta2);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="T:DraneZo.Text.TextFragmentState" /> is striked out.
    /// </summary>
    /// <value><c>true</c> if strike out; otherwise, <c>false</c>.</value>
    public override bool StrikeOut
    {
        get
        {
            if (GetBindingState() == TextState.BindingState.Attached && GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.StrikeOut;
            }

            return GetStrikeOutFlag();
        }
        set
        {
            IsStrikeOutSet = true;
            SetStrikeOutFlag(value);
            if (GetBindingState() != TextState.BindingState.Attached || GetFragment().Segments.Count <= 0)
            {
                return;
            }

            int effectiveDelta = 0;
            int effectiveDelta2 = 0;
            Rectangle effectiveRectangle = GetFragment().GetRectangle();
            // True draws the strike-out line across all rendered texts. False removes it at the
            // first segment's operator index.
            if (GetStrikeOutFlag())
            {
                RenderedText[] array = GetFragment().GetRenderedTexts(out effectiveDelta, out effectiveDelta2);
                RenderedText.DrawStrikeOut(GetFragment().GetContentEditor(), GetFragment().Segments[1].GetRenderedText().OperatorIndex, array, GetFragment().Segments[1].TextState.ResolvePatternOrColorSpace(GetForegroundColorValue(), effectiveRectangle), effectiveDelta, effectiveDelta2);
            }

            if (!GetStrikeOutFlag())
            {
                RenderedText.RemoveStrikeOut(GetFragment().GetContentEditor(), GetFragment().Segments[1].GetRenderedText().OperatorIndex);
            }
        }
    }

    /// <summary>
    /// Gets or sets the font style.
    /// </summary>
    public override FontStyles FontStyle
    {
        get
        {
            // The style is always read from the first segment. The value stored on this state is
            // used only for the change check in the setter.
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.FontStyle;
            }

            return FontStyles.Regular;
        }
        set
        {
            IsFontStyleSet = true;
            // The style is marked as set even when it is unchanged. Layout, segments and tabs are
            // touched only on a real change.
            if (GetFontStyle() != value)
            {
                SetFontStyle(value);
                // Layout recalculation is skipped while the fragment's layout is suspended.
                // Segments are still updated.
                if (!GetFragment().IsLayoutSuspended())
                {
                    RecalculateFragment();
                }

                TextSegmentCollection effektiveTextSegmentCollection = GetFragment().Segments;
                if (effektiveTextSegmentCollection.Count > 0)
                {
                    for (int num = effektiveTextSegmentCollection.Count; num >= 1; num--)
                    {
                        effektiveTextSegmentCollection[num].TextState.FontStyle = value;
                    }
                }

                if (TabStops != null && GetFragment().Text.Contains(TabTag))
                {
                    GetFragment().ApplyTabStops();
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the font.
    /// </summary>
    public override Font Font
    {
        get
        {
            if (IsFontSet)
            {
                return GetFont();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.Font;
            }

            return null;
        }
        set
        {
            TextFragment fragment = GetFragment();
            TextSegmentCollection segments = fragment.Segments;
            RenderedText effectiveTextStateBase = segments[1].GetRenderedText();

            // Compute the total width of all segments before changing the font
            double totalSegmentWidthBeforeChange = 0;
            foreach (var segment in segments)
            {
                totalSegmentWidthBeforeChange += segment.GetWidth();
            }

            // The first rendered text supplies the baseline offset and the row angle. Without one,
            // the fragment position and an angle of 0 are used.
            double yIndent = effectiveTextStateBase?.GetYIndent(0) ?? fragment.Position.YIndent;
            double effectiveRowAngle = (effectiveTextStateBase != null)
                ? Matrix.GetRotationAngle(Matrix.FromTransform(effectiveTextStateBase.GetGraphicsState().GetTextTransform())) : 0;
            System.Collections.Generic.List<RenderedText> effectiveTextState = fragment.GetLineTexts(fragment.Position.XIndent, yIndent, effectiveRowAngle);

            IsFontSet = true;
            SetFont(value);
            if (!fragment.IsLayoutSuspended())
            {
                RecalculateFragment();
            }

            int effectiveCount = segments.Count;
            int effectiveIndex;
            if (effectiveCount > 0)
            {
                for (effectiveIndex = 1; effectiveIndex <= effectiveCount; effectiveIndex++)
                {
                    segments[effectiveIndex].TextState.Font = value;
                }

                // Adjust the line end to the changed width
                if (effectiveTextStateBase is JustifiedLine textStateAnnotation && fragment.Rectangle.Width > fragment.Rectangle.Height)
                {
                    var remain = segments[1].GetWidth() - totalSegmentWidthBeforeChange;
                    var border = fragment.Page.GetPageRectangle().URX;
                    textStateAnnotation.AdjustLineEnd(effectiveTextState, remain, border);
                }

                // Tab positions depend on glyph widths, so they are reapplied after the font
                // change whenever the text holds a tab tag and tab stops exist.
                if (TabStops != null && fragment.Text.Contains(TabTag))
                {
                    fragment.ApplyTabStops();
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the size of the font.
    /// </summary>
    public override float FontSize
    {
        get
        {
            if (IsFontSizeSet)
            {
                return GetFontSize();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.FontSize;
            }

            return 0f;
        }
        set
        {
            // NaN, infinity and sizes above 100000 throw before any state is changed. Zero and
            // negative sizes pass this check.
            if (double.IsNaN(value) || double.IsInfinity(value) || value > 100000.0)
            {
                throw new ArgumentException(LocalizedStrings.GetString(-1500382513));
            }

            // Skips all layout work when the size is unchanged and already set explicitly. The
            // first explicit assignment always runs, even with an equal value, so the size becomes
            // marked as set.
            if (value != GetFontSize() || !IsFontSizeSet)
            {
                TextFragment fragment = GetFragment();
                TextSegmentCollection segments = fragment.Segments;
                RenderedText effectiveTextStateBase = segments[1].GetRenderedText();

                // Compute the total width of all segments before changing the FontSize
                double totalSegmentWidthBeforeChange = 0;
                foreach (var segment in segments)
                {
                    totalSegmentWidthBeforeChange += segment.GetWidth();
                }

                // Baseline, row angle and line texts are taken before the size changes, for the
                // justified-line adjustment further down.
                double yIndent = effectiveTextStateBase?.GetYIndent(0) ?? fragment.Position.YIndent;
                double effectiveRowAngle = (effectiveTextStateBase != null)
                    ? Matrix.GetRotationAngle(Matrix.FromTransform(effectiveTextStateBase.GetGraphicsState().GetTextTransform())) : 0;
                System.Collections.Generic.List<RenderedText> effectiveTextState = fragment.GetLineTexts(fragment.Position.XIndent, yIndent, effectiveRowAngle);

                IsFontSizeSet = true;
                SetFontSize(value);
                if (!fragment.IsLayoutSuspended())
                {
                    RecalculateFragment();
                }

                int count = segments.Count;
                int index;
                for (index = 1; index <= count; index++)
                {
                    segments[index].TextState.FontSize = value;
                }

                // Adjust the line end to the changed width
                if (effectiveTextStateBase is JustifiedLine textStateAnnotation && fragment.Rectangle.Width > fragment.Rectangle.Height)
                {
                    var remain = segments[1].GetWidth() - totalSegmentWidthBeforeChange;
                    var border = fragment.Page.GetPageRectangle().URX;
                    textStateAnnotation.AdjustLineEnd(effectiveTextState, remain, border);
                }

                if (TabStops != null && fragment.Text.Contains(TabTag))
                {
                    fragment.ApplyTabStops();
                }
            }
        }
    }

    /// <summary>
    /// For internal usage.
    /// </summary>
    /// <param name="value">Size of the font.</param>
    internal void ApplyFontSizeToSegments(float value)
    {
        // Updates the size on this state and the segments only. No validation, layout
        // recalculation, justified-line adjustment or tab stops happen here.
        TextSegmentCollection segments = GetFragment().Segments;
        IsFontSizeSet = true;
        SetFontSize(value);
        foreach (TextSegment segment in segments)
        {
            segment.TextState.FontSize = value;
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="T:DraneZo.Text.HorizontalAlignment" /> for the text state.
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
            // The alignment is passed on to the fragment. SetBaseHorizontalAlignment stores it
            // without doing so.
            GetFragment().SetHorizontalAlignment(HorizontalAlignment);
        }
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override VerticalAlignment GetVerticalAlignmentValue()
    {
        return base.GetVerticalAlignmentValue();
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetVerticalAlignmentValue(VerticalAlignment align)
    {
        base.SetVerticalAlignmentValue(align);
        // Passed on to the fragment. SetBaseVerticalAlignment stores it without doing so.
        GetFragment().SetVerticalAlignment(GetVerticalAlignmentValue());
    }

    /// <summary>
    /// Used for aligning text, if it outside of text block.
    /// </summary>
    public TextFormattingOptions FormattingOptions
    {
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
    /// For internal use only.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override float GetVerticalMetricOffset()
    {
        if (GetFragment().Segments.Count > 0)
        {
            return GetFragment().Segments[1].TextState.GetVerticalMetricOffset();
        }

        return 0f;
    }

    /// <summary>
    /// Gets or sets the coordinate origin for the text.
    /// </summary>
    public override CoordinateOrigin CoordinateOrigin
    {
        get
        {
            return base.CoordinateOrigin;
        }
        set
        {
            base.CoordinateOrigin = value;
            if (GetFragment().Segments.Count <= 0)
            {
                return;
            }

            int num = GetFragment().Segments.Count;
            for (int i = 1; i <= num; i++)
            {
                GetFragment().Segments[i].TextState.CoordinateOrigin = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the rotation of this text. The value specifies this angle in degrees.
    /// </summary>
    public double Rotation
    {
        get
        {
            // The angle is recomputed from the matrices only while the cached value is within
            // 0.001 of zero. Once a non-zero rotation is cached or set, it is returned as is.
            if (GetTextMatrixValue() != null && SpecialChars.AreClose(rotation, 0.0, 0.001))
            {
                Matrix tempMatrix = GetTextMatrixValue();
                if (GetFragment().Segments != null && GetFragment().Segments.Count > 0)
                {
                    TextSegment textSegment = GetFragment().Segments[1];
                    // For an attached first segment, its current graphics transform is combined
                    // with the text matrix, so the reported angle is the one the text is actually
                    // drawn at.
                    if (textSegment.GetBindingState() == TextState.BindingState.Attached && textSegment.GetRenderedText().GetGraphicsState().GetCurrentTransform() != null)
                    {
                        AffineTransform tempMatrix2 = textSegment.GetRenderedText().GetGraphicsState().GetCurrentTransform();
                        tempMatrix = tempMatrix.Multiply(new Matrix(tempMatrix2.GetM11(), tempMatrix2.GetM12(), tempMatrix2.GetM21(), tempMatrix2.GetM22(), tempMatrix2.GetOffsetX(), tempMatrix2.GetOffsetY()));
                    }
                }

                rotation = Matrix.GetRotationAngle(tempMatrix);
                // Matrix.GetRotationAngle yields radians. The value is converted to degrees and
                // rounded to 3 decimals, for example π/6 becomes 30.0.
                rotation = Math.Round(rotation * 180.0 / Math.PI, 3);
            }

            return rotation;
        }
        set
        {
            double num = rotation;
            double num2 = 0.0;
            double num3 = 0.0;
            rotation = value;
            // Normalises any angle into the range 0 (inclusive) to 360 (exclusive). The extra +360
            // handles negative input, since % keeps the sign of the dividend. For example, -90
            // gives 270 and 450 gives 90.
            rotation = (rotation % 360.0 + 360.0) % 360.0;
            if (GetTextMatrixValue() != null)
            {
                // The stored angle is added on top of the current text matrix. The previous
                // rotation is therefore removed first by multiplying with the rotation of the
                // negated old angle. For example, going from 30 to 45 multiplies by -30 and then
                // by +45, not by +45 on top of +30.
                if (!SpecialChars.AreClose(num, 0.0, 0.001))
                {
                    num *= -1.0;
                    num2 = Math.Sin(num * Math.PI / 180.0);
                    num3 = Math.Cos(num * Math.PI / 180.0);
                    SetTextMatrixValue(GetTextMatrixValue().Multiply(new Matrix(num3, num2, -1.0 * num2, num3, 0.0, 0.0)));
                }
            }

            // Applies the new normalised angle. Without an existing matrix, the pure rotation
            // matrix with no translation becomes the text matrix.
            num2 = Math.Sin(rotation * Math.PI / 180.0);
            num3 = Math.Cos(rotation * Math.PI / 180.0);
            SetTextMatrixValue((GetTextMatrixValue() != null) ? GetTextMatrixValue().Multiply(new Matrix(num3, num2, -1.0 * num2, num3, 0.0, 0.0)) : new Matrix(num3, num2, -1.0 * num2, num3, 0.0, 0.0));
        }
    }

    /// <summary>
    /// Gets or sets the option of drawing text rectangle border.
    /// </summary>
    public bool DrawTextRectangleBorder
    {
        get
        {
            return drawTextRectangleBorder;
        }
        set
        {
            drawTextRectangleBorder = value;
        }
    }

    /// <summary>
    /// Returns the width of a string in points.
    /// </summary>
    /// <param name="str">The string to calculate the width of the string in poin.</param>
    /// <returns>Returns the width of the string in points.</returns>
    public override double MeasureString(string str)
    {
        // Measures with the first segment's state. An empty fragment always yields 0.
        if (GetFragment().Segments.Count > 0)
        {
            return GetFragment().Segments[1].TextState.MeasureString(str);
        }

        return 0.0;
    }

    /// <summary>
    /// Returns the height of a character in points.
    /// </summary>
    /// <param name="character">The character to calculate height in points.</param>
    /// <returns>Returns the height of the character in points.</returns>
    public double MeasureHeight(char character)
    {
        if (GetFragment().Segments.Count > 0)
        {
            return GetFragment().Segments[1].TextState.MeasureHeight(character);
        }

        return 0.0;
    }

    /// <inheritdoc />
    public override void ApplyChangesFrom(TextState textState)
    {
        ApplyState(textState, forApi: false);
    }

    /// <summary>
    /// Checks text for fitting into the specified area.
    /// </summary>
    /// <param name="str">The string with text.</param>
    /// <param name="rect">The specified rectangle area.</param>
    /// <returns>Returns whether text fits into rectangle or not.</returns>
    public bool IsFitRectangle(string str, Rectangle rect)
    {
        double num = 1.2;
        double num2 = ((LineSpacing == 0f) ? ((double)FontSize * num) : ((double)LineSpacing));
        // num3 tracks the baseline of the current line. It starts one line above the top edge and
        // drops by one line height for each new line. The text no longer fits once it falls below
        // the bottom edge.
        double num3 = rect.URY + num2;
        double num4 = 0.0;
        // num5 is the width of a separator measured with the current font. It is added to every
        // word's width and re-measured whenever the font is substituted.
        double num5 = MeasureString(LocalizedStrings.GetString(-1499668061));
        int num6 = 1;
        string text = str;
        foreach (string text2 in str.Split(' '))
        {
            // A word the current font cannot show replaces this state's Font with the substitute.
            // The check therefore changes the caller's font as a side effect.
            if (!FontResolver.IsTextSupported(text2, Font, out var substituteFont))
            {
                Font = substituteFont;
                num5 = MeasureString(LocalizedStrings.GetString(-1499668061));
            }

            int length = text2.Length;
            text = text2;
            for (int i = 0; i < length; i++)
            {
                char c = text2[i];
                switch (c)
                {
                    // A line break starts a new line. Only the text after the last break in the
                    // word is measured below.
                    case '\n':
                        text = text2.Substring(i + 1);
                        num6++;
                        num4 = 0.0;
                        num3 -= num2;
                        break;
                    case '\r':
                        num6++;
                        if (i + 1 != length && text2[i + 1] == '\n')
                        {
                            i++;
                            text = text2.Substring(i + 1);
                        }
                        else
                        {
                            text = text2.Substring(i);
                        }

                        num4 = 0.0;
                        num3 -= num2;
                        break;
                }
            }

            double num7 = MeasureString(text) + num5;
            num4 += num7;
            // A word that would pass the right edge starts a new line. The new line holds only
            // that word's width.
            if (num4 > rect.Width)
            {
                num3 -= num2;
                num4 = 0.0;
                num4 += num7;
                num6++;
            }

            if (rect.LLY > num3)
            {
                return false;
            }
        }

        // Final test against the height. For example, a height of 60 with 4 lines allows sizes
        // below 60 / (4 × 1.2) = 12.5, so 12 fits and 13 does not.
        if (FontSize < rect.Height / ((double)num6 * num))
        {
            return true;
        }

        return false;
    }

    internal void ApplyState(TextState state, bool forApi)
    {
        // Marks the state as being applied for the whole call. The finally block clears the mark
        // even when a setter throws, for example on an invalid font size.
        isApplyingState = true;
        ResetPending();
        try
        {
            // With forApi true, only decorations, alignment, kerning, formatting options and
            // coordinate origin are copied. Font, size, spacing, colours, matrix, style,
            // visibility and rendering mode are left as they are.
            if (!forApi)
            {
                // When both font and size are set on the source, they go through ApplyFontAndSize
                // so the fragment is laid out once.
                if (state.GetFontIfSet() != null && state.GetFontSizeIfSet().HasValue)
                {
                    ApplyFontAndSize(state.Font, state.FontSize);
                }
                else if (state.GetFontIfSet() != null)
                {
                    Font = state.Font;
                }
                else
                {
                    float? effectiveColon = state.GetFontSizeIfSet();
                    if (effectiveColon.HasValue)
                    {
                        FontSize = state.FontSize;
                    }
                }

                float? effectiveColon2 = state.GetCharacterSpacingIfSet();
                if (effectiveColon2.HasValue)
                {
                    CharacterSpacing = state.CharacterSpacing;
                }

                if (state.GetForegroundColorIfSet() != null)
                {
                    ForegroundColor = state.ForegroundColor;
                }

                if (state.GetStrokingColorIfSet() != null)
                {
                    StrokingColor = state.StrokingColor;
                }

                effectiveColon2 = state.GetLineSpacingIfSet();
                if (effectiveColon2.HasValue)
                {
                    LineSpacing = state.LineSpacing;
                }

                effectiveColon2 = state.GetHorizontalScalingIfSet();
                if (effectiveColon2.HasValue)
                {
                    HorizontalScaling = state.HorizontalScaling;
                }

                if (state.GetTextMatrixIfSet() != null)
                {
                    SetTextMatrixValue(state.GetTextMatrixValue());
                }

                effectiveColon2 = state.GetWordSpacingIfSet();
                if (effectiveColon2.HasValue)
                {
                    WordSpacing = state.WordSpacing;
                }

                if (state.GetFontStyleIfSet().HasValue)
                {
                    FontStyle = state.GetFontStyle();
                }

                bool? effectiveColon3 = state.GetInvisibilityIfSet();
                if (effectiveColon3.HasValue)
                {
                    Invisible = state.GetInvisible();
                }

                if (state.GetRenderingModeIfSet().HasValue)
                {
                    RenderingMode = state.GetRenderingMode();
                }
            }

            // Decorations are applied after the colours, so underline and strike-out are drawn
            // with the foreground colour just copied.
            if (state.GetBackgroundColorIfSet() != null)
            {
                BackgroundColor = state.GetBackgroundColorIfSet();
            }

            bool? effectiveColon4 = state.GetUnderlineIfSet();
            if (effectiveColon4.HasValue)
            {
                Underline = state.GetUnderlineFlag();
            }

            effectiveColon4 = state.GetStrikeOutIfSet();
            if (effectiveColon4.HasValue)
            {
                StrikeOut = state.GetStrikeOutFlag();
            }

            if (state.GetHorizontalAlignmentIfSet().HasValue)
            {
                HorizontalAlignment = state.HorizontalAlignment;
            }

            if (state.GetVerticalAlignmentIfSet().HasValue)
            {
                SetVerticalAlignmentValue(state.GetVerticalAlignmentValue());
            }

            if (state.IsKerningEnabled() && state.GetKerningTable() != null)
            {
                // The table is copied into a new dictionary, so later changes to the source table
                // do not reach this state.
                SetKerningTable(new Dictionary<int, double>(state.GetKerningTable()));
            }

            if (state is TextFragmentState textFragmentState && textFragmentState.FormattingOptions != null)
            {
                // The options object is shared with the source state, not copied.
                FormattingOptions = textFragmentState.FormattingOptions;
            }

            // Always copied, whether or not the source set it explicitly.
            CoordinateOrigin = state.CoordinateOrigin;
        }
        finally
        {
            isApplyingState = false;
        }
    }

    private void ResetPending()
    {
        isPending = false;
    }

    /// <summary>
    /// This method is used for internal purposes only. It is not recommended to use it in client code.
    /// Binds the state to the <see cref="T:DraneZo.Text.TextFragment" /> and reapplies its background, underline and strike out settings.
    /// </summary>
    internal void RefreshDecorations(PageTextScanner state)
    {
        // Marked attached first because the BackgroundColor, Underline and StrikeOut setters only
        // draw while attached. Each decoration is then re-assigned from its stored value, and only
        // if it was set explicitly.
        SetBindingState(TextState.BindingState.Attached);
        if (IsBackgroundColorSet)
        {
            BackgroundColor = GetBackgroundColor();
        }

        if (IsUnderlineSet)
        {
            Underline = GetUnderlineFlag();
        }

        if (IsStrikeOutSet)
        {
            StrikeOut = GetStrikeOutFlag();
        }
    }

    /// <summary>
    /// This method is used for internal purposes only. It is not recommended to use it in client code.
    /// Sets the <see cref="P:DraneZo.Text.TextState.VerticalAlignment" /> for <see cref="T:DraneZo.Text.TextFragment" />.
    /// </summary>
    /// <param name="txtAlign"><see cref="T:DraneZo.Text.TextState" /> object's vertical alignment.</param>
    internal void SetBaseVerticalAlignment(VerticalAlignment txtAlign)
    {
        // Stores the alignment on this state only, without pushing it to the fragment.
        base.SetVerticalAlignmentValue(txtAlign);
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    internal void SetBaseHorizontalAlignment(HorizontalAlignment value)
    {
        base.HorizontalAlignment = value;
    }

    internal void DetachFragmentHandler()
    {
        if (GetFragment() != null)
        {
            // Undoes the subscription made in the constructor. Without it, every content change of
            // the fragment keeps redrawing decorations through this state.
            GetFragment().ContentChanged -= OnFragmentChanged;
        }
    }

    private void ApplyFontAndSize(Font newFont, float size)
    {
        // Checks the size stored before this call, not the incoming size. On failure, the font is
        // still assigned through the Font setter before the exception is thrown.
        if (double.IsNaN(GetFontSize()) || double.IsInfinity(GetFontSize()) || GetFontSize() > 100000.0)
        {
            Font = newFont;
            throw new ArgumentException(LocalizedStrings.GetString(-1500382513));
        }

        // Decided before the size is stored. The size is applied to this state and to the segments
        // only when it differs or was not yet set explicitly. The font is always applied.
        bool flag = size != GetFontSize() || !IsFontSizeSet;
        TextFragment fragment = GetFragment();
        TextSegmentCollection segments = fragment.Segments;
        RenderedText effectiveTextStateBase = segments[1].GetRenderedText();

        // Compute the total width of all segments before changing the font
        double totalSegmentWidthBeforeChange = 0;
        foreach (var segment in segments)
        {
            totalSegmentWidthBeforeChange += segment.GetWidth();
        }

        double yIndent = effectiveTextStateBase?.GetYIndent(0) ?? fragment.Position.YIndent;
        double effectiveRowAngle = (effectiveTextStateBase != null)
            ? Matrix.GetRotationAngle(Matrix.FromTransform(effectiveTextStateBase.GetGraphicsState().GetTextTransform())) : 0;
        System.Collections.Generic.List<RenderedText> effectiveTextState = fragment.GetLineTexts(fragment.Position.XIndent, yIndent, effectiveRowAngle);

        SetFont(newFont);
        IsFontSet = true;
        if (flag)
        {
            SetFontSize(size);
            IsFontSizeSet = true;
        }

        // Font and size are both stored before a single layout pass. Setting Font and FontSize one
        // after the other would lay out the fragment twice.
        if (!fragment.IsLayoutSuspended())
        {
            RecalculateFragment();
        }

        int count = segments.Count;
        int index;
        if (count <= 0)
        {
            return;
        }

        for (index = 1; index <= count; index++)
        {
            TextState textState = segments[index].TextState;
            // Segments take the font stored on this state. The size is passed on only under the
            // same condition as above.
            textState.Font = GetFont();
            if (flag)
            {
                textState.FontSize = size;
            }
        }

        // Adjust the line end to the changed width
        if (effectiveTextStateBase is JustifiedLine textStateAnnotation && fragment.Rectangle.Width > fragment.Rectangle.Height)
        {
            var remain = segments[1].GetWidth() - totalSegmentWidthBeforeChange;
            var border = fragment.Page.GetPageRectangle().URX;
            textStateAnnotation.AdjustLineEnd(effectiveTextState, remain, border);
        }

        if (TabStops != null && fragment.Text.Contains(TabTag))
        {
            fragment.ApplyTabStops();
        }
    }

    /// <summary>
    /// For API compatibility.
    /// </summary>
    internal override TextState GetEffectiveTextState()
    {
        // The first segment's effective state stands for the whole fragment. Only an empty
        // fragment falls back to the base state.
        if (GetFragment().Segments.Count > 0)
        {
            return GetFragment().Segments[1].TextState.GetEffectiveTextState();
        }

        return base.GetEffectiveTextState();
    }
}
