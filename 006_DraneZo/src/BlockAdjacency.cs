using System;
using System.Drawing;

internal sealed class BlockAdjacency {
    /// <summary>
    /// Both blocks must be non-null, because IsNeighbour dereferences them before any null check.
    /// </summary>
    internal static bool IsRelated(LayoutBlock first, LayoutBlock second) {
        LayoutBlock textLine1 = first;
        LayoutBlock textLine2 = second;
        var retVal = BlockAdjacency.IsNeighbour(textLine1, textLine2);
        return retVal;
    }

    /// <summary>
    /// Checks whether the overlap between the block and the text line exceeds 0.3.
    /// </summary>
    /// <param name="block"> The block. </param>
    /// <param name="line"> The text line. </param>
    internal static bool OverlapsSignificantly(LayoutBlock block, TextLine line) {
        // Strictly greater, so an overlap of exactly 0.3 returns false.
        var overlapArea = BlockMetrics.aumx(block, line);
        if (!(overlapArea > 0.3f) ) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Check if 2 textboxes can be merged based on  density of text boxes between them
    /// </summary>
    /// <param name="textline1"> The Box. </param>
    /// <param name="textline2"> The Box. </param>
    /// <param name="writings"> The index of the blocks on the page. </param>
    internal static bool IsSparseUnion(LayoutBlock textline1, LayoutBlock textline2, SpatialIndex writings) {
        // Any null argument returns false rather than throwing.
        bool retVal = true;
        if (textline1 == null ||
            textline2 == null ||
            writings == null) {
            return false;
        }

        // Find out lines of text  between the 2 textboxes
        RectangleF unionRectangle = RectangleF.Union(textline1.__n9e93f5aacd564e16b0b0005a(), textline2.__n9e93f5aacd564e16b0b0005a());

        QueryResult textlinesBetween = writings.gnae(unionRectangle, 0.1f);
        // If count is greater then 2(textlines in textlines array) then there are more textlines between the 2 textanchors
        if (textlinesBetween.fhay() > 2) {
            retVal = false;
        }

        return retVal;
    }

    /// <summary>
    /// Checks whether the first character of the second block or the last character of the first block is classified as a break.
    /// </summary>
    /// <param name="block"> The block. </param>
    /// <param name="block2"> The block2. </param>
    /// <param name="kern"> The position. </param>
    internal static bool IsSentenceBreak(TextBlock block, TextBlock block2, ScriptPosition kern) {
        // The second block's first character is tested before the first block's last one. Both
        // character arrays must be non-empty or the indexing throws.
        if (CharClassifier.ejyw(block2.__n14b85b2d73ab787ce0dfec4d()[0])) {
            return true;
        }

        if ((CharClassifier.ejyw(block.__n14b85b2d73ab787ce0dfec4d()[block.__n14b85b2d73ab787ce0dfec4d().Length - 1]))) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether the first block horizontally encloses the second block
    /// </summary>
    /// <param name="block1"> The Block. </param>
    /// <param name="block2"> The Block. </param>
    static private bool ContainsHorizontally(LayoutBlock block1, LayoutBlock block2) {
        // Both comparisons are strict, so blocks sharing a left or right edge are not enclosed.
        RectangleF rect1 = block1.__n9e93f5aacd564e16b0b0005a();
        if (((rect1.Left) < (block2.__n9e93f5aacd564e16b0b0005a().Left))) {
            if (((block2.__n9e93f5aacd564e16b0b0005a().Right) < (block1.__n9e93f5aacd564e16b0b0005a().Right))) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Check if the anchors should or not be combined.
    /// </summary>
    /// <param name="block1"> The Block. </param>
    /// <param name="block2"> The Block. </param>
    internal static bool IsSeparatedByGap(LayoutBlock block1, LayoutBlock block2) {
        // Check if one of blocks is empty
        if ((null == block1) || (null == block2)) {
            return false;
        }

        // Empty TextBoxes will cause a division by 0
        if (block2.__nac3753f901da6f172cc14ff4() <= 0.0001) {
            return false;
        }

        // Asymmetric: it can only return true when block1's __n71014aa66ec83f77b98fdd2d value is
        // larger than block2's, so callers test both orders.
        bool retVal = false;
        bool root = true;
        // With this page flag set, block1 must be more than 1.2 times as tall as block2. For
        // example, 14 against 10 gives 1.4 and passes, while 12 against 10 gives 1.2 and fails.
        // Without the flag the height test is skipped.
        if (PageContext.gbdf().gbdb().fjra()) {
            float block1Height = block1.__n9e93f5aacd564e16b0b0005a().Height;
            float block2Height = block2.__n9e93f5aacd564e16b0b0005a().Height;

            root = (((block1Height / block2Height) > 1.2f));
        }

        if (((block1.__n71014aa66ec83f77b98fdd2d()) > (block2.__n71014aa66ec83f77b98fdd2d()))) {
            if (root) {
                if ((BlockAdjacency.ContainsHorizontally(block1, block2)) || ((BlockMetrics.aumt(block1, block2)) < 0.75)) {
                    if (((BlockMetrics.aumv(block1, block2)) < 0.75)) {
                        double overlapArea = BlockMetrics.aumx(block1, block2);
                        double overlapPercentage = BlockMetrics.aumz(block1, block2);
                        TextLine listItem = block2 as TextLine;
                        bool farApart = false;
                        if (!(BlockAdjacency.ContainsHorizontally(block1, block2))) {
                            BrushPaint texts = null;
                            if (listItem != null) {
                                texts = listItem.cvvp();
                            }
                            else {
                                TextBlock lnk = block2 as TextBlock;
                                if (lnk != null) {
                                    texts = lnk.eanf();
                                }
                            }

                            if (texts != null) {
                                RectangleF barb = block1.__n9e93f5aacd564e16b0b0005a();
                                // The smaller horizontal gap between the blocks, measured from
                                // either side.
                                float benchmarkDistance = Math.Min(Math.Abs((barb.Left) - (block2.__n9e93f5aacd564e16b0b0005a().Right)),
                                    Math.Abs((block1.__n9e93f5aacd564e16b0b0005a().Right) - (block2.__n9e93f5aacd564e16b0b0005a().Left)));
                                float spaceWidth;
                                // When the paint's character table has no entry for a space, its
                                // width is taken from the page-level source at the paint's size.
                                if (texts.dfox().gjql()['\x20'] == null) {
                                    spaceWidth = PageContext.gbcy().dfox().gjrz('\x20', texts.dfpe());
                                }
                                else {
                                    spaceWidth = texts.dfpq('\x20');
                                }

                                // For example, a space width of 5 marks a gap of 3 or more as far
                                // apart.
                                if (benchmarkDistance >= spaceWidth * 0.6f) {
                                    farApart = true;
                                }
                            }
                        }

                        TextLine firstLine = block1 as TextLine;
                        bool bottomCovered = false;
                        if (firstLine != null) {
                            bottomCovered = firstLine.cvvq(block2.__n9e93f5aacd564e16b0b0005a().Bottom);
                        }

                        // Heavy overlap in both measures means not separated. True needs
                        // overlapArea above 0.3, overlapPercentage below 0.25, a small gap and an
                        // uncovered bottom; any other mix stays false.
                        if (((overlapArea) >= 0.5) && ((overlapPercentage) >= 0.5)) {
                            retVal = false;
                        }
                        else if (((overlapArea) > 0.3f) && ((overlapPercentage) < 0.25) && !farApart && !bottomCovered) {
                            retVal = true;
                        }
                    }
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Check if 2 TextBoxes should be combined to one TextBox or not.
    /// </summary>
    /// <param name="block1"> The Box. </param>
    /// <param name="block2"> The Box. </param>
    internal static bool HasMatchingStyle(LayoutBlock block1, LayoutBlock block2) {
        // Two TextBlocks match on equal eamu values and close paint sizes. Other pairs match on
        // close sizes or on a gap between them.
        TextBlock linkedBox1 = block1 as TextBlock;
        TextBlock linkedBox2 = block2 as TextBlock;
        if ((linkedBox1 == null) || (linkedBox2 == null)) {
            // True only when both casts failed; mixed pairs can still match through the gap tests
            // below.
            bool isEqual = linkedBox1 == linkedBox2;
            if ((block1 != null) && (block2 != null)) {
                // Larger over smaller must stay below 1.7. For example, 10 and 16 give 1.6 and
                // match, while 10 and 17 give 1.7 and do not.
                if (isEqual && (Math.Max(block1.__n71014aa66ec83f77b98fdd2d(), block2.__n71014aa66ec83f77b98fdd2d()) / Math.Min(block1.__n71014aa66ec83f77b98fdd2d(), block2.__n71014aa66ec83f77b98fdd2d())) <
                    1.7f) {
                    return true;
                }
                else if (BlockAdjacency.IsSeparatedByGap(block1, block2)) {
                    return true;
                }
                return BlockAdjacency.IsSeparatedByGap(block2, block1);
            }

            // Reached only with a null block. Two nulls match, and a null with a non-TextBlock
            // matches, but a null with a TextBlock does not.
            return isEqual;
        }

        BrushPaint linkedBlock1Text = linkedBox1.eang();
        BrushPaint linkedBlock2Text = linkedBox2.eang();
        // A missing paint on one side matches only if the other side's paint is missing too.
        if ((linkedBlock1Text == null) || (linkedBlock2Text == null)) {
            return linkedBlock1Text == linkedBlock2Text;
        }

        return (linkedBox1.eamu().Equals(linkedBox2.eamu()) &&
                (Math.Max(linkedBlock1Text.dfpe(), linkedBlock2Text.dfpe()) /
                 Math.Min(linkedBlock1Text.dfpe(), linkedBlock2Text.dfpe())) < 1.7f);
    }

    /// <summary>
    /// Check if 2 TextBoxes should be combined to one TextBox or not.
    /// </summary>
    /// <param name="block1"> The Block. </param>
    /// <param name="block2"> The Block. </param>
    internal static bool IsNeighbour(LayoutBlock block1, LayoutBlock block2) {
        // Empty TextBoxes will cause a division by 0
        if ((block1.__nac3753f901da6f172cc14ff4() <= 0.0001) || (block2.__nac3753f901da6f172cc14ff4() <= 0.0001)) {
            return false;
        }

        if (!(BlockAdjacency.HasMatchingStyle(block1, block2))) {
            return false;
        }

        BrushPaint paint;

        // Only a TextBlock supplies its own paint; other blocks use the page default below.
        TextBlock linkedTextBox = block2 as TextBlock;
        if (linkedTextBox != null) {
            paint = linkedTextBox.eanf();
        }
        else {
            paint = null;
        }

        // Strictly less, so a distance equal to the limit is not neighbouring.
        return (BlockMetrics.aumt(block1, block2)) < (paint != null ? BlockMetrics.auny(paint) : PageContext.gbdf().gbcz());
    }
}
