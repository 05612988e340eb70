/*
 * Positions text glyphs. Per-character x, y, dx, dy and rotate values are collected from nested
 * containers into parallel arrays indexed by character index. Glyph preparation hides leading and
 * trailing whitespace, collapses whitespace runs into one space, and accumulates horizontal
 * offsets with letter and word spacing. Preparation runs lazily, once, from whichever of Prepare,
 * AggregateBounds or GetBounds is called first; isPrepared guards it and Clone copies it.
 * inTextPath is set while descendants of a TrackNode are visited and changes how chunks and
 * coordinates are treated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

internal sealed partial class TextPositioner : TextContainer
{
    /// <summary>
    /// Walks the child tree depth first. Each container applies its own element's lists starting at
    /// its first glyph's character index, then recurses, so nested elements overwrite entries for
    /// their own characters wherever their lists have values.
    /// </summary>
    private void CollectPositions(ChildCopy child, CharacterPosition[] positions, float?[] xs, float?[] ys,
                                  float?[] dxs, float?[] dys)
    {
        if (child is TextContainer container)
        {
            var glyphs = this.CollectGlyphs(container.GetGlyphs());
            // A container with no collected glyphs contributes nothing, and its children are not
            // visited either.
            if (glyphs.Count == 0)
            {
                return;
            }

            var index = glyphs[0].CharIndex;
            var node = container.GetElement() as EmbeddedNode;
            if (node != null)
            {
                this.CollectPositions(glyphs, node.X.AnimVal, node.Y.AnimVal, node.Dx.AnimVal, node.Dy.AnimVal,
                                      node.Rotate.AnimVal, positions, xs, ys, dxs, dys);
            }
            else if (container.GetElement() is TrackNode)
            {
                // A TrackNode starts a new chunk at its first character. It sets inTextPath for
                // its descendants and clears it after they are visited.
                positions[index].IsChunkStart = true;
                this.inTextPath = true;
            }

            foreach (ChildCopy item in container)
            {
                this.CollectPositions(item, positions, xs, ys, dxs, dys);
            }

            if (container.GetElement() is TrackNode)
            {
                this.inTextPath = false;
            }
        }
    }

    private void CollectPositions(List<GlyphItem> glyphs, LengthList x, LengthList y, LengthList dx, LengthList dy,
                                  NumberList rotate, CharacterPosition[] positions, float?[] xs, float?[] ys,
                                  float?[] dxs, float?[] dys)
    {
        var i = glyphs[0].CharIndex;
        // num is how many characters start a new chunk. On a path, only the list along the writing
        // direction counts: x when horizontal, y otherwise. Elsewhere it is the longer of x and y,
        // so x with 3 values and y with 1 mark the first 3 addressable characters.
        var num = this.inTextPath ? (this.isHorizontal ? x.Length : y.Length) : Math.Max(x.Length, y.Length);

        var count = glyphs.Count;
        ulong num2 = 0;
        for (var j = 0; j < count; j++)
        {
            // num2 only advances after this check, so non-addressable characters are skipped
            // without consuming a list entry.
            if (!positions[i + j].IsAddressable)
            {
                continue;
            }

            if (num2 < num)
            {
                positions[i + j].IsChunkStart = true;
            }

            if (num2 < x.Length)
            {
                xs[i + j] = (float) LengthResolver.Resolve(x[num2], (IRenderContext) this.Context,
                                                           StringTable2.GetString2(2122288559))
                                                  .ToUnit(Dimension.Pixel);
            }

            // On a path, the coordinate across the path is cleared even if one was just set: x
            // when vertical, y when horizontal.
            if (this.inTextPath && !this.isHorizontal)
            {
                xs[i + j] = null;
            }

            if (num2 < y.Length)
            {
                ys[i + j] = (float) LengthResolver.Resolve(y[num2], (IRenderContext) this.Context,
                                                           StringTable2.GetString2(2122288127))
                                                  .ToUnit(Dimension.Pixel);
            }

            if (this.inTextPath && this.isHorizontal)
            {
                ys[i + j] = null;
            }

            if (num2 < dx.Length)
            {
                dxs[i + j] = (float) LengthResolver.Resolve(dx[num2], (IRenderContext) this.Context,
                                                            StringTable2.GetString2(2122288559))
                                                   .ToUnit(Dimension.Pixel);
            }

            if (num2 < dy.Length)
            {
                dys[i + j] = (float) LengthResolver.Resolve(dy[num2], (IRenderContext) this.Context,
                                                            StringTable2.GetString2(2122288127))
                                                   .ToUnit(Dimension.Pixel);
            }

            // Each character uses the matching rotate entry, and the last entry repeats once the
            // list runs out. Rotate 10, 20 over four characters gives 10, 20, 20, 20.
            if (num2 < rotate.Length)
            {
                positions[i + j].SetRotation(rotate[num2].Value);
            }
            else if (rotate.Length > 0UL)
            {
                positions[i + j].SetRotation(rotate[rotate.Length - 1UL].Value);
            }

            num2++;
        }
    }

    /// <summary>
    /// Changes glyph objects in place, which is why callers run it only once, behind isPrepared.
    /// </summary>
    private void PrepareGlyphs()
    {
        var list = GlyphLists.Flatten(this.GetGlyphs());
        var list2 = this.CollectGlyphs(list);
        if (list2.Count == 0)
        {
            return;
        }

        // Glyphs are hidden from the front until the first glyph that is not whitespace or sits
        // under white-space pre. The next loop does the same from the end.
        for (var i = 0; i < list2.Count; i++)
        {
            var glyph = list2[i];
            if (!CharClassifier2.IsWhitespace(glyph.CharCode) ||
                glyph.Source.GetStyle().GetTextStyle().GetWhiteSpace() == (CssValue) Defaults2.WhiteSpace.Pre)
            {
                break;
            }

            glyph.IsRendered = false;
        }

        for (var j = list2.Count - 1; j > -1; j--)
        {
            var glyph2 = list2[j];
            if (!CharClassifier2.IsWhitespace(glyph2.CharCode) ||
                glyph2.Source.GetStyle().GetTextStyle().GetWhiteSpace() == (CssValue) Defaults2.WhiteSpace.Pre)
            {
                break;
            }

            glyph2.IsRendered = false;
        }

        var flag = false;
        // flag records whether the previous glyph was collapsible whitespace. The first glyph in a
        // run becomes a space (code 32) with the space outline, and the rest are hidden. For "a",
        // three spaces, "b", the first space stays and two are hidden.
        for (var k = 0; k < list2.Count; k++)
        {
            var glyph3 = list2[k];
            if (CharClassifier2.IsWhitespace(glyph3.CharCode) &&
                glyph3.Source.GetStyle().GetTextStyle().GetWhiteSpace() != (CssValue) Defaults2.WhiteSpace.Pre)
            {
                if (flag)
                {
                    glyph3.IsRendered = false;
                    continue;
                }

                flag = true;
                glyph3.CharCode = 32;
                list2[k].Shape = list2[k].GetFont().GetFace().GetGlyphSet().GetGlyph(32).ToPath();
                continue;
            }

            flag = false;
        }

        // Offsets accumulate over rendered glyphs only. Letter spacing is added before each glyph
        // once a non-whitespace glyph has been seen, word spacing before each whitespace glyph,
        // then the glyph's advance. With advance 10 and letter spacing 2, "ab" puts a at 0 and b
        // at 12.
        var num = 0f;
        var flag2 = false;
        foreach (var glyph4 in list2)
        {
            if (glyph4.IsRendered)
            {
                if (flag2 && glyph4.Source.GetStyle().GetTextStyle().GetLetterSpacing().ToUnit(Dimension.Pixel) != 0.0)
                {
                    num += (float) glyph4.Source.GetStyle().GetTextStyle().GetLetterSpacing().ToUnit(Dimension.Pixel);
                }

                if (!CharClassifier2.IsWhitespace(glyph4.CharCode))
                {
                    flag2 = true;
                }
                else if (glyph4.Source.GetStyle().GetTextStyle().GetWordSpacing().ToUnit(Dimension.Pixel) != 0.0)
                {
                    num += (float) glyph4.Source.GetStyle().GetTextStyle().GetWordSpacing().ToUnit(Dimension.Pixel);
                }

                glyph4.Offset = num;
                num += glyph4.GetAdvance();
            }
        }

        // ApplyOffsets runs only after every offset is set.
        this.ApplyOffsets(list2);
    }

    public override void Prepare(IStateStack stack, CancellationToken ct)
    {
        // Cancellation is checked before the one-time preparation starts.
        ct.ThrowIfCancellationRequested();
        if (!this.isPrepared)
        {
            this.PrepareGlyphs();
            this.isPrepared = true;
        }

        base.Prepare(stack, ct);
    }

    public override RectangleF AggregateBounds(IGradientBuilder builder, BoundsContext context,
                                               Func<RectangleF, ChildCopy, RectangleF> boundsSelector,
                                               Func<BoundsContext, ChildCopy, BoundsContext> contextSelector)
    {
        // Bounds depend on prepared glyphs, so the same lazy preparation runs here too.
        if (!this.isPrepared)
        {
            this.PrepareGlyphs();
            this.isPrepared = true;
        }

        return base.AggregateBounds(builder, context, boundsSelector, contextSelector);
    }

    public override RectangleF GetBounds()
    {
        if (!this.isPrepared)
        {
            this.PrepareGlyphs();
            this.isPrepared = true;
        }

        // Starting from null avoids unioning with an empty rectangle at the origin. Empty child
        // bounds are skipped, and with none left the result is RectangleF.Empty.
        RectangleF? rectangleF = null;
        foreach (ChildCopy child in this)
        {
            var num = child.GetBounds();
            if (!num.IsEmpty)
            {
                rectangleF = rectangleF == null ? num : (RectangleF?) RectangleF.Union(rectangleF.Value, num);
            }
        }

        return rectangleF ?? RectangleF.Empty;
    }

    /// <summary>
    /// Copies all three flags, so a copy of a prepared positioner does not prepare again.
    /// </summary>
    public override ChildCopy Clone()
    {
        var copy = new TextPositioner(this.GetElement(), this.Context);
        copy.isPrepared = this.isPrepared;
        copy.inTextPath = this.inTextPath;
        copy.isHorizontal = this.isHorizontal;
        return copy;
    }

    private bool isPrepared;
    private bool inTextPath;
    private bool isHorizontal;

    /// <summary>
    /// Supplies a character-code key and a bidi adjustment. At even levels an item is returned
    /// unchanged. At odd levels a character whose mirrored code differs is replaced by a new glyph
    /// item built from that code.
    /// </summary>
    [Serializable]
    private sealed class PositionSelectors
    {
        public static readonly PositionSelectors Instance = new PositionSelectors();

        public static Func<GlyphItem, int> KeySelector;

        public static Func<GlyphItem, int, GlyphItem> ItemSelector;

        internal int GetKey(GlyphItem item)
        {
            return item.CharCode;
        }

        internal GlyphItem AdjustItem(GlyphItem item, int level)
        {
            if (level % 2 == 0)
            {
                return item;
            }

            var mirrored = BidiMirroring.GetMirroredChar(item.CharCode);
            if (mirrored == item.CharCode)
            {
                return item;
            }

            var adjusted = new GlyphItem(item.Source, mirrored);
            // The new item takes the original's state. Both Shape and OriginalShape get the
            // mirrored glyph's outline.
            adjusted.SetState(item.GetState());
            adjusted.Shape = adjusted.GetFont().GetFace().GetGlyphSet().GetGlyph(adjusted.CharCode).ToPath();
            adjusted.OriginalShape = adjusted.Shape;
            return adjusted;
        }
    }
}
