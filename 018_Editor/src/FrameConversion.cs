/*
 * Turns framed ZenbeMex paragraphs into editor elements. GetFrameKind sorts a paragraph into no
 * frame, a drop cap or a text box, and ConvertFrame builds one FragmentElement for a run of
 * text-box paragraphs. ConvertFrame styles that fragment once from the first paragraph's
 * FrameFormat and borders, then adds a FlowOnlyElement for each paragraph, which
 * ParagraphConverter fills. It keeps going while the next sibling is a text-box paragraph whose
 * FrameFormat the nested comparer finds equal. It returns the node where the walk stopped, so the
 * caller can go on from there.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static partial class FrameConversion
{
    /// <summary>
    /// Определяет, является ли данный абзац кадром, и если да, то какого типа: textbox или drop cap.
    /// </summary>
    /// <param name="paragraph">Абзац для проверки.</param>
    /// <returns>Тип кадра (основываясь на абзаце), или <see cref="FrameKind.None" />, если данный абзац не является кадром.</returns>
    internal static FrameKind GetFrameKind(ZenbeMex.Paragraph paragraph)
    {
        // Paragraphs outside a frame stop here, before their runs are inspected.
        if (!paragraph.FrameFormat.IsFrame)
        {
            return FrameKind.None;
        }
        ZenbeMex.RunCollection runs = paragraph.Runs;
        // A frame is a drop cap only when it holds exactly one run of exactly one character, and
        // zero or several runs make it a text box. Example: one run "A" gives DropCap, while one
        // run "Ab" or two runs "A","b" give TextBox.
        if (runs.Count != 1)
        {
            return FrameKind.TextBox;
        }
        if (runs[0].Text.Length != 1)
        {
            return FrameKind.TextBox;
        }
        return FrameKind.DropCap;
    }

    /// <summary>
    /// Builds Document Editor containers from a framed paragraph and all paragraphs which follow it in the same frame.
    /// </summary>
    /// <param name="firstParagraph">Paragraph to build containers from.</param>
    /// <returns>The node which follows the frame, or the first paragraph of the next frame.</returns>
    internal static ZenbeMex.Node ConvertFrame(ZenbeMex.Paragraph firstParagraph, Element3 parent, CssStylesheet stylesheet)
    {
        // One fragment holds the whole frame. The frame-level CSS below goes into its declaration
        // collection, and each paragraph later becomes a child element of it.
        FragmentElement lim = parent.PrependElement<FragmentElement>(new FragmentElement());
        DeclarationCollection container = StyleEntries.GetOrCreateEntries(lim, null, stylesheet);
        // Only the first paragraph's FrameFormat sizes and spaces the container. Later paragraphs
        // are admitted only if their format compares equal to this one.
        ZenbeMex.FrameFormat frameFormat = firstParagraph.FrameFormat;

        // A zero width adds no width rule, and every frame measure is emitted in points.
        if (MathHelper.IsNotZero(frameFormat.Width))
        {
            container.Add(CssWidth.FromLength(Length.FromValueWithUnit(frameFormat.Width, Length.Unit.Point)));
        }
        if (MathHelper.IsNotZero(frameFormat.Height))
        {
            // AtLeast becomes min-height and Exactly becomes a fixed height. Any other rule adds
            // no height declaration, even when Height is non-zero.
            switch (frameFormat.HeightRule)
            {
                case ZenbeMex.HeightRule.AtLeast:
                {
                    container.Add(MinHeight.Create(Length.FromValueWithUnit(frameFormat.Height, Length.Unit.Point)));
                    break;
                }
                case ZenbeMex.HeightRule.Exactly:
                {
                    container.Add(Height.FromLength(Length.FromValueWithUnit(frameFormat.Height, Length.Unit.Point)));
                    break;
                }
            }
        }
        // One distance covers both sides: a HorizontalDistanceFromText of 9 yields left and right
        // margins of 9pt, and the vertical distance likewise fills top and bottom.
        if (MathHelper.IsNotZero(frameFormat.HorizontalDistanceFromText))
        {
            container.Add(MarginLeft.FromLength(Length.FromValueWithUnit(frameFormat.HorizontalDistanceFromText, Length.Unit.Point)));
            container.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(frameFormat.HorizontalDistanceFromText, Length.Unit.Point)));
        }
        if (MathHelper.IsNotZero(frameFormat.VerticalDistanceFromText))
        {
            container.Add(MarginTop.FromLength(Length.FromValueWithUnit(frameFormat.VerticalDistanceFromText, Length.Unit.Point)));
            container.Add(MarginBottomValue.FromLength(Length.FromValueWithUnit(frameFormat.VerticalDistanceFromText, Length.Unit.Point)));
        }
        // Added unconditionally, whatever the frame measures were.
        container.Add(PrimitiveKind.Level1);
        // Borders also come from the first paragraph only.
        BorderConverter.AddCollapsedBorderRules(firstParagraph.ParagraphFormat.Borders, container);
        ZenbeMex.Paragraph paragraph = firstParagraph;
        FrameFormatComparer comparer;
        // Each pass converts the current paragraph, then decides whether the next sibling still
        // belongs to the same frame.
        do
        {
            FlowOnlyElement element = lim.PrependElement<FlowOnlyElement>(new FlowOnlyElement());
            ParagraphConverter.BuildParagraph(paragraph, element, false, stylesheet);
            ZenbeMex.Node node = paragraph.NextSibling;
            // A missing sibling or a non-paragraph node ends the frame and is returned as it is,
            // which may be null.
            if (node == null || node.NodeType != ZenbeMex.NodeType.Paragraph)
            {
                return node;
            }

            ZenbeMex.Paragraph nextParagraph = (ZenbeMex.Paragraph)node;
            // Drop caps and unframed paragraphs end the frame; returning them lets the caller
            // handle them separately.
            if (GetFrameKind(nextParagraph) != FrameKind.TextBox)
            {
                // We have hit a paragraph that does not belong to a text frame (a regular paragraph or a drop cap).
                return nextParagraph;
            }

            // A text-box paragraph with a different FrameFormat fails the loop test and is
            // returned as the start of the next frame. An equal one is converted into this same
            // fragment on the next pass.
            paragraph = nextParagraph;
            comparer = new FrameFormatComparer();
        } while (comparer.Equals(frameFormat, paragraph.FrameFormat));

        return paragraph;
    }

    /// <summary>
    /// Formats the same eleven settings the comparer checks, using a template taken from the
    /// resolver.
    /// </summary>
    private static string DescribeFrameFormat(ZenbeMex.FrameFormat frameFormat)
    {
        return string.Format(StringResolver.bsm(-1069175056),
                             frameFormat.Width,
                             frameFormat.Height,
                             frameFormat.HeightRule,
                             frameFormat.HorizontalAlignment,
                             frameFormat.VerticalAlignment,
                             frameFormat.HorizontalDistanceFromText,
                             frameFormat.VerticalDistanceFromText,
                             frameFormat.HorizontalPosition,
                             frameFormat.VerticalPosition,
                             frameFormat.RelativeHorizontalPosition,
                             frameFormat.RelativeVerticalPosition
                             );
    }

    /// <summary>
    /// Value comparison of two frame formats, which decides whether consecutive paragraphs share
    /// one frame.
    /// </summary>
    private sealed class FrameFormatComparer : IEqualityComparer<ZenbeMex.FrameFormat>
    {
        public FrameFormatComparer()
        {
        }

        public bool Equals(ZenbeMex.FrameFormat firstFormat, ZenbeMex.FrameFormat secondFormat)
        {
            // The same reference, including two nulls, counts as equal before any null check runs.
            if (ReferenceEquals(firstFormat, secondFormat))
            {
                return true;
            }

            // A null or non-frame argument throws rather than returning false.
            if (firstFormat is null)
            {
                throw new ArgumentNullException(StringResolver.bsm(-1069174994), StringResolver.bsm(-1069186044));
            }
            if (secondFormat is null)
            {
                throw new ArgumentNullException(StringResolver.bsm(-1069174981), StringResolver.bsm(-1069186044));
            }
            if (!firstFormat.IsFrame)
            {
                throw new ArgumentException(StringResolver.bsm(-1069174992), StringResolver.bsm(-1069175058));
            }
            if (!secondFormat.IsFrame)
            {
                throw new ArgumentException(StringResolver.bsm(-1069174992), StringResolver.bsm(-1069175045));
            }

            // Sizes, distances and positions are compared with MathHelper.AreClose rather than
            // exact equality, while the enum-valued settings must match exactly.
            return MathHelper.AreClose(firstFormat.Width, secondFormat.Width) &&
                   MathHelper.AreClose(firstFormat.Height, secondFormat.Height) &&
                   MathHelper.AreClose(firstFormat.HorizontalDistanceFromText, secondFormat.HorizontalDistanceFromText) &&
                   MathHelper.AreClose(firstFormat.HorizontalPosition, secondFormat.HorizontalPosition) &&
                   MathHelper.AreClose(firstFormat.VerticalDistanceFromText, secondFormat.VerticalDistanceFromText) &&
                   MathHelper.AreClose(firstFormat.VerticalPosition, secondFormat.VerticalPosition) &&
                   firstFormat.HeightRule == secondFormat.HeightRule &&
                   firstFormat.HorizontalAlignment == secondFormat.HorizontalAlignment &&
                   firstFormat.VerticalAlignment == secondFormat.VerticalAlignment &&
                   firstFormat.RelativeHorizontalPosition == secondFormat.RelativeHorizontalPosition &&
                   firstFormat.RelativeVerticalPosition == secondFormat.RelativeVerticalPosition;
        }

        public int GetHashCode(ZenbeMex.FrameFormat frameFormat)
        {
            return frameFormat.GetHashCode();
        }
    }
}
