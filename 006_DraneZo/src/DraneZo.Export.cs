/*
 * Draws one positioned glyph. Initialize stores the element, render target and glyph, and pushes a
 * translation, a rotation and an optional small-caps scale onto the target. It also settles the
 * character, index and offset to draw. Render then calls RenderText, which rasterizes one draw
 * command and paints the character at the origin of that transform. It next calls DrawDecoration,
 * which copies stroke settings from the element's style onto the target's pen and strokes the
 * glyph outline. Initialize must run first, because both steps read the state it sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal class TextRenderer : TextRendererBase
{
    /// <summary>
    /// Set only by Initialize; derived renderers read these fields through the protected getters.
    /// </summary>
    private Element source;
    private RenderTarget target;
    private GlyphInfo glyph;
    private char character;
    private int index;
    private int offset;

    protected Element GetSource()
    {
        return source;
    }

    private void SetSource(Element value)
    {
        source = value;
    }

    protected RenderTarget GetTarget()
    {
        return target;
    }

    private void SetTarget(RenderTarget value)
    {
        target = value;
    }

    protected GlyphInfo GetGlyph()
    {
        return glyph;
    }

    private void SetGlyph(GlyphInfo value)
    {
        glyph = value;
    }

    protected char GetCharacter()
    {
        return character;
    }

    private void SetCharacter(char value)
    {
        character = value;
    }

    protected int GetIndex()
    {
        return index;
    }

    private void SetIndex(int value)
    {
        index = value;
    }

    protected int GetOffset()
    {
        return offset;
    }

    private void SetOffset(int value)
    {
        offset = value;
    }

    /// <summary>
    /// Divides a size read from the target's pen by a size from the current font data. PaintOutline
    /// uses this ratio as a uniform scale for the outline.
    /// </summary>
    protected float GetRelativeSize()
    {
        float size = GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n85145662c308ed21f1ad182c();
        return size / ((TypedWrapper<FontData>)(object)GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n6951532d2de68b085957757d()).bwoj().__n027bcad67ad382363c936e72();
    }

    public void Reset()
    {
    }

    public virtual void Initialize(Element element, RenderTarget renderTarget, GlyphInfo glyphInfo)
    {
        SetSource(element);
        SetTarget(renderTarget);
        SetGlyph(glyphInfo);
        // Starts as a pure translation to the glyph's position. An unrotated, non-small-caps glyph
        // therefore gives an identity matrix only when both offsets are zero.
        Matrix transform = new Matrix(1f, 0f, 0f, 1f, glyphInfo.akhi, glyphInfo.akhj);
        if (glyphInfo.akhk != 0f)
        {
            transform.Rotate(glyphInfo.akhk);
        }
        // Small caps: a lowercase letter is scaled by the part's factor, and the letter is drawn
        // as uppercase. The index then comes from a lookup of the uppercase character instead of
        // from the glyph, and the offset is set equal to it.
        if (glyphInfo.akhr().__n3ac36e03ea9f1cd5081715f2() == PartKind.SmallCaps)
        {
            if (char.IsLower(glyphInfo.akhg))
            {
                transform.Scale(glyphInfo.akhr().__n77fdcaebf7a9e226bb95cefc(), glyphInfo.akhr().__n77fdcaebf7a9e226bb95cefc());
            }
            SetCharacter(char.ToUpper(glyphInfo.akhg));
            SetIndex(((TypedWrapper<FontData>)(object)GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n6951532d2de68b085957757d()).bwoj().__n8ec107b376af422292401908().__n80c0f4bc75c126c764676262(GetCharacter()).__n2cc2536fda21682ecd2ce7d8());
            SetOffset(GetIndex());
        }
        else
        {
            SetCharacter(glyphInfo.akhg);
            SetIndex(glyphInfo.akhl);
            SetOffset(glyphInfo.akhm);
        }
        // A matrix that changes nothing is disposed here. Any other matrix is handed to the target
        // and is not disposed by this method.
        if (!transform.IsIdentity)
        {
            renderTarget.__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__nc119d824d8d7a7056184d191(transform);
        }
        else
        {
            transform.Dispose();
        }
    }

    public virtual void RenderText()
    {
        // Draws nothing unless the element's style value is set and the target's flag is false.
        if (GetSource().__n1303c4824655eaa0723019dc().__ne9d80a7d1f466db2994626d9() != null && !GetTarget().__n57adb94ac50c8b5f0e623fd8())
        {
            GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__nda786e0605b146fd2092262e(GetSource().__n1303c4824655eaa0723019dc().__ne9d80a7d1f466db2994626d9());
            Rasterizer rasterizer = GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n033efd995d5cee608e92965e();
            // Builds a single draw command from the glyph, its x position, the resolved index, the
            // character code and the offset, with no command list.
            DrawCommand[] commands = new DrawCommand[] { new CommandFactory().bcbt(GetGlyph().akhs(), GetGlyph().akhi, GetIndex(), (int)GetCharacter(), (List<DrawCommand>)null, GetOffset()) };
            Rasterizer.ckn.asmb(rasterizer, commands);
            Painter painter = GetTarget().__n309d18e7c080d7281fa6e2ca();
            // Paints at PointF.Empty because Initialize already pushed the glyph's position as a
            // transform.
            painter.__n5dab5c0f53791a67369288ad(GetCharacter().ToString(), System.Drawing.PointF.Empty);
        }
    }

    /// <summary>
    /// Finds which face in the collection holds the current index and character, then returns that
    /// face.
    /// </summary>
    protected FontFace GetFont()
    {
        FontCollection fonts = ((TypedWrapper<FontData>)(object)GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n6951532d2de68b085957757d()).bwoj().__n25ca0a79eaad284afdde6b8c(false);
        int fontIndex = fonts.__n53af39bb70a0759cb3e9f24a(GetIndex(), GetCharacter().ToString());
        return fonts.__n22573c5e72784fd2aa030f08()[fontIndex];
    }

    protected void PaintOutline(PaintMode mode)
    {
        FontFace font = GetFont();
        PathPainter painter = new PathPainter(GetTarget().__n309d18e7c080d7281fa6e2ca());
        // The matrix (r,0,0,r,0,0) scales the outline by GetRelativeSize in both directions
        // without moving it; for example, r = 0.5 halves it.
        GlyphPath path = font.__nab6c3deb75fcd2b908cef98a(GetSource().__n7a1d0fed1d75b76492009417(), GetSource().__n7a1d0fed1d75b76492009417().__n337b5c3ee3023603f20555cd(GetRelativeSize(), 0f, 0f, GetRelativeSize(), 0f, 0f));
        painter.fmkq(path, mode);
    }

    /// <summary>
    /// Copies five style values onto the target's pen, converting the two lengths with
    /// MeasureKind.aipt.
    /// </summary>
    protected void ApplyPenSettings()
    {
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__nea15ddc385d9d4dcd2ee474a(GetSource().__n1303c4824655eaa0723019dc().__n001244e8c1ae97ff27c96100());
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n5ccb98c5b6cb4ed615c0824d(GetSource().__n1303c4824655eaa0723019dc().__nb83156ca97ac66e7c9547f99());
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n72a2b304296e5a9065d7a84a((float)GetSource().__n1303c4824655eaa0723019dc().__nde7ce8bf7bb08209b2fe0aaf().gcel(MeasureKind.aipt));
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__nb0cfa170f5337ee41cfea298(GetSource().__n1303c4824655eaa0723019dc().__n82e9bdc36b294701d315acc1());
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n232862ea83c7da538979db9b(GetSource().__n1303c4824655eaa0723019dc().__ndba5df54c92970c6342f9db0());
        Pen pen = GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d();
        // Stays Solid unless the element has a dash pattern with at least one entry of magnitude
        // 0.001 or more. A null pattern or {0, 0.0005} stays Solid, while {3, 2} becomes Custom.
        DashStyle style = DashStyle.Solid;
        if (GetSource().__n1303c4824655eaa0723019dc().__nfe210b46742bc19d15fbd7aa() != null)
        {
            float[] dashPattern = GetSource().__n1303c4824655eaa0723019dc().__nfe210b46742bc19d15fbd7aa();
            if (!Array.TrueForAll<float>(dashPattern, value => Math.Abs(value) < 0.001))
            {
                style = DashStyle.Custom;
            }
        }
        pen.__ndbf059623527bb8ca258378f(style);
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n130a12168c621e2351e66445((float)GetSource().__n1303c4824655eaa0723019dc().__n218844c2428652759e821624().gcel(MeasureKind.aipt));
        // The dash pattern is passed even when it is null or all near zero; the dash style was
        // already chosen above.
        GetTarget().__n309d18e7c080d7281fa6e2ca().__n8656bb73c612a7dca1f51e8d().__n9b071c4eb433aff333cf37c0(GetSource().__n1303c4824655eaa0723019dc().__nfe210b46742bc19d15fbd7aa());
    }

    public virtual void DrawDecoration()
    {
        // Strokes when the style value is set or the target's flag is true, and skips space
        // characters.
        if (GetSource().__n1303c4824655eaa0723019dc().__n001244e8c1ae97ff27c96100() != null || GetTarget().__n57adb94ac50c8b5f0e623fd8())
        {
            if (!GetGlyph().akhg.Equals(' '))
            {
                // Pen settings must be applied first so that PaintOutline strokes with them.
                ApplyPenSettings();
                PaintOutline(PaintMode.Stroke);
            }
        }
    }

    /// <summary>
    /// Text is drawn first and decoration second, so the stroke lands on top of the text.
    /// </summary>
    public virtual void Render()
    {
        RenderText();
        DrawDecoration();
    }
}
