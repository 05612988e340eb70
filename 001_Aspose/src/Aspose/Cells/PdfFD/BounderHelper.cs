/*
 * Computes signed factors from the borders that meet around a cell edge. The result depends on
 * which of those borders are Double lines and how thick the first two are. Each public entry point
 * resolves two or three borders by cell position and side and passes them to a private scorer. If
 * the cell object at a position does not exist, the border is read from the facing side of the
 * neighbouring cell. Each scorer turns the borders into "is Double" flags, maps those to -1, 0 or
 * 1, and multiplies by a weight chosen from LineThick. All members are static and keep no state.
 */
using System;

namespace Aspose.Cells.PdfFD
{
    internal class BounderHelper
    {
        /// <summary>
        /// A and B are read from the first two positions on side type, and C from the third
        /// position on side typeCounter. JudgeDoubleMidABC then scores them, so the result is one
        /// of ±1, ±0.5, ±0.25, -0.333 or 0.
        /// </summary>
        internal static float JudgeDoubleCellMidABC(Cells cells, int rowCell1, int colCell1, int rowCell2, int colCell2, BorderType type, int rowCell3, int colCell3, BorderType typeCounter)
        {

            Border A = null;
            Border B = null;
            Border C = null;
            Cell CA = null;
            Cell CB = null;
            Cell CC = null;
            // Every case follows the same pattern: read the cell's own border on that side, and
            // only if the cell object is missing, read the neighbour's facing side. A cell that
            // exists but has no border there does not trigger the fallback.
            switch (type)
            {
                case BorderType.LeftBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.LeftBorder);
                    }
                    else
                    {
                        // The left edge of column c is also the right edge of column c-1. For
                        // example, a missing (5,3) yields the RightBorder of (5,2); if that cell
                        // is missing too, A stays null.
                        CA = cells.CheckCell(rowCell1, colCell1 - 1);
                        A = GetBorder(CA, BorderType.RightBorder);
                    }
                    // B is resolved from its own position, whether or not A needed the fallback.
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2, colCell2 - 1);
                        B = GetBorder(CB, BorderType.RightBorder);
                    }

                    break;
                case BorderType.TopBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.TopBorder);
                    }
                    else
                    {
                        // The top edge of row r is the bottom edge of row r-1.
                        CA = cells.CheckCell(rowCell1 - 1, colCell1);
                        A = GetBorder(CA, BorderType.BottomBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2 - 1, colCell2);
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    break;
                case BorderType.RightBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.RightBorder);
                    }
                    else
                    {
                        // The right edge of column c is the left edge of column c+1.
                        CA = cells.CheckCell(rowCell1, colCell1 + 1);
                        A = GetBorder(CA, BorderType.LeftBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.RightBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2, colCell2 + 1);
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    break;
                case BorderType.BottomBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.BottomBorder);
                    }
                    else
                    {
                        // The bottom edge of row r is the top edge of row r+1.
                        CA = cells.CheckCell(rowCell1 + 1, colCell1);
                        A = GetBorder(CA, BorderType.TopBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2 + 1, colCell2);
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    break;
                // The combined Left|Right value, like any value not listed, reads nothing and
                // leaves A and B null. With no thickness on A or B, the scorer returns 0.
                case BorderType.LeftBorder | BorderType.RightBorder:
                    break;
            }
            // C is resolved on its own with the same own-side-then-neighbour rule, so it can lie
            // on a different side from A and B.
            switch (typeCounter)
            {
                case BorderType.LeftBorder:
                    CC = cells.CheckCell(rowCell3, colCell3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.LeftBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell3, colCell3 - 1);
                        C = GetBorder(CC, BorderType.RightBorder);
                    }
                    break;
                case BorderType.TopBorder:
                    CC = cells.CheckCell(rowCell3, colCell3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.TopBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell3 - 1, colCell3);
                        C = GetBorder(CC, BorderType.BottomBorder);
                    }
                    break;
                case BorderType.RightBorder:
                    CC = cells.CheckCell(rowCell3, colCell3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.RightBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell3, colCell3 + 1);
                        C = GetBorder(CC, BorderType.LeftBorder);
                    }
                    break;
                case BorderType.BottomBorder:
                    CC = cells.CheckCell(rowCell3, colCell3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.BottomBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell3 + 1, colCell3);
                        C = GetBorder(CC, BorderType.TopBorder);
                    }
                    break;
                // C is left null here, which the scorer treats as not Double.
                case BorderType.LeftBorder | BorderType.RightBorder:
                    break;
            }
            // Only the thickness of A and B picks the weight; C affects the result only through
            // its Double flag.
            return JudgeDoubleMidABC(A, B, C);
        }

        /// <summary>
        /// Returns null when the cell is null, its style is null or the style reports no borders.
        /// Otherwise it returns the style's internal border on the requested side. Callers rely on
        /// this to pass a missing neighbour cell straight through.
        /// </summary>
        private static Border GetBorder(Cell cell, BorderType type)
        {
            Style st = null;
            Border IA = null;
            if (cell != null)
            {
                st = cell.GetStyle();
            }
            if (st != null)
            {
                // HasBorders is tested first, so a style without borders yields null before the
                // border collection is indexed.
                IA = st.HasBorders ? st.GetInternalBorders()[type] : null;
            }
            return IA;
        }

        /// <summary>
        /// A and B are read from the two positions on side type, with the same neighbour fallback
        /// as JudgeDoubleCellMidABC. JudgeDoubleAB scores them, so the result is -1 or 0.
        /// </summary>
        internal static float JudgeDoubleCellAB(Cells cells, int rowCell1, int colCell1, int rowCell2, int colCell2, BorderType type)
        {
            Border A = null;
            Border B = null;
            Cell CA = null;
            Cell CB = null;
            switch (type)
            {
                case BorderType.LeftBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.LeftBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(rowCell1, colCell1 - 1);
                        A = GetBorder(CA, BorderType.RightBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2, colCell2 - 1);
                        B = GetBorder(CB, BorderType.RightBorder);
                    }

                    break;
                case BorderType.TopBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.TopBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(rowCell1 - 1, colCell1);
                        A = GetBorder(CA, BorderType.BottomBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2 - 1, colCell2);
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    break;
                case BorderType.RightBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.RightBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(rowCell1, colCell1 + 1);
                        A = GetBorder(CA, BorderType.LeftBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.RightBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2, colCell2 + 1);
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    break;
                case BorderType.BottomBorder:
                    CA = cells.CheckCell(rowCell1, colCell1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.BottomBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(rowCell1 + 1, colCell1);
                        A = GetBorder(CA, BorderType.TopBorder);
                    }
                    CB = cells.CheckCell(rowCell2, colCell2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell2 + 1, colCell2);
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    break;
                // An unlisted side leaves both borders null, and the result is 0.
                case BorderType.LeftBorder | BorderType.RightBorder:
                    break;
            }
            // Order matters: the result is -1 only when the first border is not Double and the
            // second is Double.
            return JudgeDoubleAB(A, B);
        }

        /// <summary>
        /// Mirror of JudgeDoubleCellAB for the B/C pair, read from the two positions on side type.
        /// JudgeDoubleBC scores them and returns -1 only when the first border is Double and the
        /// second is not.
        /// </summary>
        internal static float JudgeDoubleCellBC(Cells cells, int rowCell1, int colCell1, int rowCell2, int colCell2, BorderType type)
        {
            Border B = null;
            Border C = null;
            Cell CB = null;
            Cell CC = null;
            switch (type)
            {
                case BorderType.LeftBorder:
                    CB = cells.CheckCell(rowCell1, colCell1);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell1, colCell1 - 1);
                        B = GetBorder(CB, BorderType.RightBorder);
                    }
                    CC = cells.CheckCell(rowCell2, colCell2);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.LeftBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell2, colCell2 - 1);
                        C = GetBorder(CC, BorderType.RightBorder);
                    }
                    break;
                case BorderType.TopBorder:
                    CB = cells.CheckCell(rowCell1, colCell1);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell1 - 1, colCell1);
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    CC = cells.CheckCell(rowCell2, colCell2);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.TopBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell2 - 1, colCell2);
                        C = GetBorder(CC, BorderType.BottomBorder);
                    }
                    break;
                case BorderType.RightBorder:
                    CB = cells.CheckCell(rowCell1, colCell1);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.RightBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell1, colCell1 + 1);
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    CC = cells.CheckCell(rowCell2, colCell2);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.RightBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell2, colCell2 + 1);
                        C = GetBorder(CC, BorderType.LeftBorder);
                    }
                    break;
                case BorderType.BottomBorder:
                    CB = cells.CheckCell(rowCell1, colCell1);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(rowCell1 + 1, colCell1);
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    CC = cells.CheckCell(rowCell2, colCell2);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.BottomBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(rowCell2 + 1, colCell2);
                        C = GetBorder(CC, BorderType.TopBorder);
                    }
                    break;
                // An unlisted side leaves both borders null, and the result is 0.
                case BorderType.LeftBorder | BorderType.RightBorder:
                    break;
            }
            // B goes in the first slot and C in the second, which is the order
            // JudgeDoubleInternalBC tests.
            return JudgeDoubleBC(B, C);
        }

        /// <summary>
        /// Turns A, B and C into Double flags and takes a sign from JudgeDoubleInternalMidABC. It
        /// then weights the sign by the heaviest class among A and B: Double 0.333, Thick 1,
        /// thin-to-medium 0.5, light dashed 0.25, none 0. The order of the if-chain makes the
        /// heaviest class win, so A Double with B Thin uses 0.333.
        /// </summary>
        private static float JudgeDoubleMidABC(Border A, Border B, Border C)
        {
            bool IA1 = false;
            bool IB = false;
            bool IC = false;
            // A missing border counts as not Double.
            if (A == null)
            {
                IA1 = false;
            }
            else
            {
                IA1 = (A.LineStyle == CellBorderType.Double);
            }
            if (B == null)
            {
                IB = false;
            }
            else
            {
                IB = (B.LineStyle == CellBorderType.Double);
            }
            if (C == null)
            {
                IC = false;
            }
            else
            {
                IC = (C.LineStyle == CellBorderType.Double);
            }
            // Example: A and B Thin with C Double gives I = -1 and weight 0.5, so -0.5. All three
            // Thin gives I = 1, so 0.5.
            int I = JudgeDoubleInternalMidABC(IA1, IB, IC);
            // This branch is reached with I = -1 when exactly one of A and B is Double, giving
            // -0.333. When both are Double, I = 0.
            if (LineThick(A) == 3 || LineThick(B) == 3)
            {
                return I * 0.333f;
            }
            else if (LineThick(A) == 2 || LineThick(B) == 2)
            {
                return I * 1;
            }
            else if (LineThick(A) == 1 || LineThick(B) == 1)
            {
                return I * 0.5f;
            }
            else if (LineThick(A) == 0.5f || LineThick(B) == 0.5f)
            {
                return I * 0.25f;
            }
            // Neither A nor B has a recognised thickness, so the sign from C is dropped. For
            // example, A and B missing with C Double returns 0.
            return 0;
        }

        /// <summary>
        /// Sets a Double flag for each border and weights the sign from JudgeDoubleInternalAB. That
        /// sign is nonzero only when the second border is Double, and then its LineThick is 3, so
        /// the first branch fires. The result is therefore -1 or 0, and the lower branches only
        /// ever multiply zero.
        /// </summary>
        private static float JudgeDoubleAB(Border B, Border C)
        {
            bool IB = false;
            bool IC = false;
            if (B == null)
            {
                IB = false;
            }
            else
            {
                IB = (B.LineStyle == CellBorderType.Double);
            }
            if (C == null)
            {
                IC = false;
            }
            else
            {
                IC = (C.LineStyle == CellBorderType.Double);
            }
            int I = JudgeDoubleInternalAB(IB, IC);
            // Double (3) and Thick (2) both weight by 1 here, unlike the 0.333 used for Double in
            // JudgeDoubleMidABC.
            if (LineThick(B) == 3 || LineThick(C) == 3)
            {
                return I * 1;
            }
            else if (LineThick(B) == 2 || LineThick(C) == 2)
            {
                return I * 1;
            }
            else if (LineThick(B) == 1 || LineThick(C) == 1)
            {
                return I * 0.5f;
            }
            else if (LineThick(B) == 0.5f || LineThick(C) == 0.5f)
            {
                return I * 0.25f;
            }
            return 0;
        }

        /// <summary>
        /// Same shape as JudgeDoubleAB with the roles swapped. The sign is -1 only when the first
        /// border is Double and the second is not, and then LineThick of the first is 3. The result
        /// is therefore -1 or 0.
        /// </summary>
        private static float JudgeDoubleBC(Border B, Border C)
        {
            bool IB = false;
            bool IC = false;
            if (B == null)
            {
                IB = false;
            }
            else
            {
                IB = (B.LineStyle == CellBorderType.Double);
            }
            if (C == null)
            {
                IC = false;
            }
            else
            {
                IC = (C.LineStyle == CellBorderType.Double);
            }
            int I = JudgeDoubleInternalBC(IB, IC);
            if (LineThick(B) == 3 || LineThick(C) == 3)
            {
                return I;
            }
            else if (LineThick(B) == 2 || LineThick(C) == 2)
            {
                return I * 1;
            }
            else if (LineThick(B) == 1 || LineThick(C) == 1)
            {
                return I * 0.5f;
            }
            else if (LineThick(B) == 0.5f || LineThick(C) == 0.5f)
            {
                return I * 0.25f;
            }
            return 0;
        }

        /// <summary>
        /// A and B are read on side type from the first two positions, and C on side
        /// typeCounterPart from the third, using the own-side-then-neighbour rule. JudgeNormal
        /// scores them, so the result is one of ±1, ±0.5, ±0.25 or 0.
        /// </summary>
        internal static float JudgeNormalCell(Cells cells, int row1, int col1, int row2, int col2, BorderType type, int row3, int col3, BorderType typeCounterPart)
        {
            Border A = null;
            Border B = null;
            Border C = null;
            Cell CA = null;
            Cell CB = null;
            Cell CC = null;
            switch (type)
            {
                case BorderType.LeftBorder:
                    CA = cells.CheckCell(row1, col1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.LeftBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(row1, col1 - 1);
                        A = GetBorder(CA, BorderType.RightBorder);
                    }
                    CB = cells.CheckCell(row2, col2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(row2, col2 - 1);
                        B = GetBorder(CB, BorderType.RightBorder);
                    }

                    break;
                case BorderType.TopBorder:
                    CA = cells.CheckCell(row1, col1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.TopBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(row1 - 1, col1);
                        A = GetBorder(CA, BorderType.BottomBorder);
                    }
                    CB = cells.CheckCell(row2, col2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(row2 - 1, col2);
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    break;
                case BorderType.RightBorder:
                    CA = cells.CheckCell(row1, col1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.RightBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(row1, col1 + 1);
                        A = GetBorder(CA, BorderType.LeftBorder);
                    }
                    CB = cells.CheckCell(row2, col2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.RightBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(row2, col2 + 1);
                        B = GetBorder(CB, BorderType.LeftBorder);
                    }
                    break;
                case BorderType.BottomBorder:
                    CA = cells.CheckCell(row1, col1);
                    if (CA != null)
                    {
                        A = GetBorder(CA, BorderType.BottomBorder);
                    }
                    else
                    {
                        CA = cells.CheckCell(row1 + 1, col1);
                        A = GetBorder(CA, BorderType.TopBorder);
                    }
                    CB = cells.CheckCell(row2, col2);
                    if (CB != null)
                    {
                        B = GetBorder(CB, BorderType.BottomBorder);
                    }
                    else
                    {
                        CB = cells.CheckCell(row2 + 1, col2);
                        B = GetBorder(CB, BorderType.TopBorder);
                    }
                    break;
                // An unlisted side leaves A and B null, so JudgeNormal finds no thickness and
                // returns 0.
                case BorderType.LeftBorder | BorderType.RightBorder:
                    break;
            }
            switch (typeCounterPart)
            {
                case BorderType.LeftBorder:
                    CC = cells.CheckCell(row3, col3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.LeftBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(row3, col3 - 1);
                        C = GetBorder(CC, BorderType.RightBorder);
                    }
                    break;
                case BorderType.TopBorder:
                    CC = cells.CheckCell(row3, col3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.TopBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(row3 - 1, col3);
                        C = GetBorder(CC, BorderType.BottomBorder);
                    }
                    break;
                case BorderType.RightBorder:
                    CC = cells.CheckCell(row3, col3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.RightBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(row3, col3 + 1);
                        C = GetBorder(CC, BorderType.LeftBorder);
                    }
                    break;
                case BorderType.BottomBorder:
                    CC = cells.CheckCell(row3, col3);
                    if (CC != null)
                    {
                        C = GetBorder(CC, BorderType.BottomBorder);
                    }
                    else
                    {
                        CC = cells.CheckCell(row3 + 1, col3);
                        C = GetBorder(CC, BorderType.TopBorder);
                    }
                    break;
                // An unlisted counterpart side leaves C null, which only lowers the Double count.
                case BorderType.LeftBorder | BorderType.RightBorder:
                    break;
            }
            // Argument order matters: only the third border is treated specially by
            // JudgeNormalInternal, and only the first two pick the weight.
            return JudgeNormal(A, B, type, C, typeCounterPart);
        }

        /// <summary>
        /// Sets a Double flag for each of the three borders and takes a sign from
        /// JudgeNormalInternal. It weights the sign by the heavier of the first two: Double or
        /// Thick 1, thin-to-medium 0.5, light dashed 0.25, none 0. Example: first Double, second
        /// Thin, third missing counts one Double outside the third slot, giving -1 × 1 = -1.
        /// </summary>
        internal static float JudgeNormal(Border A, Border C, BorderType type, Border D, BorderType typeCounterPart)
        {
            bool IA1 = false;
            bool IC = false;
            bool ID = false;
            if (A == null)
                IA1 = false;
            else
            {
                if (A.LineStyle == CellBorderType.Double)
                    IA1 = true;
                else
                    IA1 = false;
            }
            if (C == null)
            {
                IC = false;
            }
            else
            {
                if (C.LineStyle == CellBorderType.Double)
                    IC = true;
                else
                    IC = false;
            }
            if (D == null)
            {
                ID = false;
            }
            else
            {
                if (D.LineStyle == CellBorderType.Double)
                    ID = true;
                else
                    ID = false;
            }
            // Example: with the first two Double, the count is 2, the sign is 1 and the weight is
            // 1, so the result is 1. If only the third is Double, the result is 0 whatever the
            // weights.
            int I = JudgeNormalInternal(IA1, IC, ID);
            if (LineThick(A) == 3 || LineThick(C) == 3)
                return I * 1;
            else if (LineThick(A) == 2 || LineThick(C) == 2)
                return I * 1;
            else if (LineThick(A) == 1 || LineThick(C) == 1)
                return I * 0.5f;
            else if (LineThick(A) == 0.5f || LineThick(C) == 0.5f)
                return I * 0.25f;
            // Neither of the first two borders has a recognised thickness, so the third border's
            // flag alone never produces a nonzero result.
            return 0;
        }

        /// <summary>
        /// Maps a line style to a thickness class: 0.5 for hair, dotted, dashed and dash-dot
        /// styles; 1 for Thin, Medium and the medium dashed or dash-dot styles; 2 for Thick; 3 for
        /// Double. Callers compare the result with == against these exact values.
        /// </summary>
        internal static float LineThick(Border border)
        {
            if (border == null)
            {
                return 0;
            }
            switch (border.LineStyle)
            {
                case CellBorderType.Dashed:
                case CellBorderType.Dotted:
                case CellBorderType.Hair:
                case CellBorderType.DashDot:
                case CellBorderType.DashDotDot:
                case CellBorderType.SlantedDashDot:
                    return 0.5f;
                case CellBorderType.Thin:
                case CellBorderType.Medium:
                case CellBorderType.MediumDashed:
                case CellBorderType.MediumDashDot:
                    return 1;
                case CellBorderType.Thick:
                    return 2;
                case CellBorderType.Double:
                    return 3;
            }
            // A null border and any style without a case above, such as None or MediumDashDotDot,
            // get 0.
            return 0;
        }

        /// <summary>
        /// Sign for the ordered pair: -1 only when the first flag is false and the second is true;
        /// every other combination gives 0.
        /// </summary>
        private static int JudgeDoubleInternalAB(bool A, bool B)
        {
            if (!A && !B) return 0;
            else if (A && !B) return 0;
            else if (A && B) return 0;
            else if (!A && B) return -1;
            else return 0;
        }

        /// <summary>
        /// Sign for the ordered pair: -1 only when the first flag is true and the second is false;
        /// every other combination gives 0.
        /// </summary>
        private static int JudgeDoubleInternalBC(bool B, bool C)
        {
            if (!B && !C) return 0;
            else if (B && !C) return -1;
            else if (!B && C) return 0;
            else if (B && C) return 0;
            else return 0;
        }

        /// <summary>
        /// No Double at all gives 1, and only C Double gives -1. Exactly one of A and B Double
        /// gives -1 whatever C is, and both Double gives 0 whatever C is.
        /// </summary>
        private static int JudgeDoubleInternalMidABC(bool A, bool B, bool C)
        {
            if (!A && !B)
            {
                if (C)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if ((A && !B) || (!A && B))
            {
                return -1;
            }
            else if (A && B)
            {
                return 0;
            }
            else
                return 1;
        }

        /// <summary>
        /// Counts the true flags among the three. The sign is -1 for none, -1 for one in the first
        /// or second slot, 0 for one in the third slot, and 1 for two or three.
        /// </summary>
        private static int JudgeNormalInternal(bool A, bool C, bool D)
        {
            int i = 0;
            if (A)
            {
                i++;
            }
            if (C)
            {
                i++;
            }
            if (D)
            {
                i++;
            }
            // With no Double anywhere the sign is -1, so two Thin borders and no third border
            // score -0.5 in JudgeNormal.
            if (i == 0)
            {
                return -1;
            }
            else if ((i == 1) && !D)
            {
                return -1;
            }
            else if ((i == 1) && D)
            {
                return 0;
            }
            else if (i >= 2)
            {
                return 1;
            }
            else
                return 0;
        }
    }
}
