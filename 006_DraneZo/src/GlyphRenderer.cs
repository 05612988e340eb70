/*
 * Turns one glyph fragment into a path transform, then draws, shows or skips that glyph on the
 * current font state. BuildShape must run first, because it stores the canvas, resource session
 * and fragment in fields, builds the matrix and picks the glyph code and the two offsets,
 * substituting small caps where needed. End, Begin and Reset read those fields back through the
 * accessors. ApplyAction and Append look up the glyph outline in a kerning table and draw it
 * through a PathPointTracker scaled by ComputeScale.
 */
using System;
using System.Drawing;


internal class GlyphRenderer : IShapeBuilder
{
    #region Members
    /// <summary>
    /// These fields are set only by BuildShape, so End, Begin, Reset and Append read whatever the
    /// most recent BuildShape call stored.
    /// </summary>
    Canvas target;
    IResourceSession styleObject;
    GlyphInfo2 fragment;
    int codepoint;
    int adv;
    int vadv;
    #endregion

    #region Accessors
    protected Canvas GetContext() => target;
    private void SetContext(Canvas value) => target = value;
    protected IResourceSession GetElement() => styleObject;
    private void SetElement(IResourceSession value) => styleObject = value;
    protected GlyphInfo2 GetCharStyle() => fragment;
    private void SetCharStyle(GlyphInfo2 value) => fragment = value;
    protected int GetGlyphCode() => codepoint;
    private void SetGlyphCode(int value) => codepoint = value;
    protected int GetStartOffset() => adv;
    private void SetStartOffset(int value) => adv = value;
    protected int GetEndOffset() => vadv;
    private void SetEndOffset(int value) => vadv = value;
    /// <summary>
    /// The scale is font size divided by the GetLeft value of the font metrics, for example 12 /
    /// 1000 = 0.012 per outline unit.
    /// </summary>
    protected float ComputeScale() => GetElement().Source().GetFontState().GetFontSize() / ((ValueHolder12<IFontMetrics>)GetElement().Source().GetFontState().GetFont()).GetValue().GetLeft();
    #endregion

    public void Reset3()
    {
    }

    public virtual IPathBuilder4 BuildShape(Canvas target, IResourceSession styleObject, GlyphInfo2 fragment, bool addToSurface)
    {
        SetContext(target);
        SetElement(styleObject);
        SetCharStyle(fragment);

        // The matrix starts as a pure translation to the fragment offset. Rotation and scaling are
        // added only when they differ from their neutral values, 0 and 1.
        var matrix = ((IGraphicsFactory)target.GetContext()).SetMatrix(1, 0, 0, 1, fragment.OffsetX, fragment.OffsetY);
        if (fragment.Advance != 0.0)
        {
            matrix.Rotate(fragment.Advance);
        }

        if (fragment.Scale != 1.0 || fragment.Tracking != 1.0)
        {
            matrix.LineTo(fragment.Scale, fragment.Tracking);
        }

        if (fragment.Metrics().GetCapitalization() == Capitalization.Small)
        {
            // Only lowercase characters at or below 0xFFFF are shrunk and uppercased, because
            // larger code points can't be cast to char and so keep their form and size.
            bool flag = fragment.CodePoint <= ushort.MaxValue && char.IsLower((char)fragment.CodePoint);
            if (flag)
            {
                matrix.LineTo(fragment.Metrics().GetSmallCapsScale(), fragment.Metrics().GetSmallCapsScale());
            }

            int nrChar = flag ? char.ToUpperInvariant((char)fragment.CodePoint) : fragment.CodePoint;
            SetGlyphCode(nrChar);
            // In small caps, the font's advance for the substituted code replaces the fragment's
            // indices and is used for both offsets.
            SetStartOffset(((ValueHolder12<IFontMetrics>)GetElement().Source().GetFontState().GetFont()).GetValue().GetOrigin().GetGlyph(GetGlyphCode()).GetAdvance());
            SetEndOffset(GetStartOffset());
        }
        else
        {
            SetGlyphCode(fragment.CodePoint);
            SetStartOffset(fragment.StartIndex);
            SetEndOffset(fragment.EndIndex);
        }

        // The transform goes to the font state only when the caller asks for it and the matrix
        // reports it is not open. Otherwise the matrix is only returned.
        if (addToSurface && !matrix.IsOpen())
        {
            styleObject.Source().GetFontState().ApplyTransform(matrix);
        }

        return matrix;
    }

    public virtual void End()
    {
        // End acts only when the surface returns something for this session and the session's
        // context is not Hidden.
        if (GetContext().GetSurface().End(GetElement()) != null && GetElement().Context() != OrientKind.Hidden)
        {
            GetElement().Source().GetFontState().ApplyPlacement(GetContext().GetSurface().End(GetElement()));

            ItemHolder4.ItemHolderExtensions.AssignItems(GetElement().Source().GetFontState().GetTextItems(), new TextNode[]
            {
                new NodeFactory2().CreateNode(GetCharStyle().GetWidth(), GetCharStyle().OffsetX, GetStartOffset(), GetGlyphCode(), null, GetEndOffset()),
            });

            // A glyph that is not ready is stroked and the method returns, unless it is whitespace
            // or its start index equals its end index. Those glyphs, and ready ones, are advanced
            // as text at the origin.
            if (!GetElement().IsReady() && !(CharClass.IsWhiteSpace(GetCharStyle().CodePoint) || GetCharStyle().StartIndex == GetCharStyle().EndIndex))
            {
                ApplyAction(TextRenderMode.Stroke);
                return;
            }

            var num = CharacterClassifier.CodePointToString(GetGlyphCode());
            GetElement().Source().AdvanceText(num, new PointF(0f, 0f));
        }
    }

    protected IShapeDrawer GetFontFace()
    {
        ICodeTable table = ((ValueHolder12<IFontMetrics>)GetElement().Source().GetFontState().GetFont()).GetValue().CreateKerning(false);
        string content = CharacterClassifier.CodePointToString(GetGlyphCode());
        // Register returns the position of the entry for this start offset and glyph string in the
        // table's map, and that entry is the drawer that is returned.
        int index = table.Register(GetStartOffset(), content);
        return table.GetMap()[index];
    }

    protected void ApplyAction(TextRenderMode mode)
    {
        var sb = GetFontFace();
        PathPointTracker path = new PathPointTracker(GetElement().Source());
        sb.Draw(path, ComputeScale());
        // Stroke closes with End using EvenOdd, Hidden calls Begin, and Fill calls Reset with
        // EvenOdd. Any other mode draws the outline with no further step.
        switch (mode)
        {
            case TextRenderMode.Stroke:
                GetElement().Source().End(FillRule3.EvenOdd);
                break;
            case TextRenderMode.Hidden:
                GetElement().Source().Begin();
                break;
            case TextRenderMode.Fill:
                GetElement().Source().Reset(FillRule3.EvenOdd);
                break;
        }
    }

    public virtual void Begin()
    {
        // Unlike End, this test uses OR, so Begin runs when either condition holds. A space (code
        // 32) is never drawn here.
        if (GetContext().GetSurface().Begin(GetElement()) != null || GetElement().Context() != OrientKind.None)
        {
            if (!GetCharStyle().CodePoint.Equals(32))
            {
                // Non-serif fonts get the character format applied and the outline drawn through
                // the Hidden action. Serif fonts show the glyph string directly.
                if (!GetCharStyle().Metrics().GetFontMetrics().IsSerif())
                {
                    CharFormatHelper.ApplyCharFormat(GetElement(), GetContext());
                    ApplyAction(TextRenderMode.Hidden);
                    return;
                }

                string content = CharacterClassifier.CodePointToString(GetGlyphCode());
                GetElement().Source().ShowText(content, PointF.Empty);
            }
        }
    }

    public virtual void Reset()
    {
        // Both steps use the fields from the last BuildShape, with End first.
        End();
        Begin();
    }

    public void Append(IPathBuilder4 matrix)
    {
        var sb = GetFontFace();
        PathPointTracker path = new PathPointTracker(GetElement().Source());
        // Each point goes through the caller's matrix before drawing, and no fill or stroke step
        // follows.
        path.SetPointTransform(matrix);
        sb.Draw(path, ComputeScale());
    }
}
