/*
 * Collects the cells and areas of other workbooks that a workbook's formulas refer to, grouped per
 * supbook and per external sheet. Gather first picks which supbooks to track. It then runs the
 * workbook's formulas through this handler, whose nested token handler records each 3D reference
 * and area into the matching CellAreaCollector and adds each referenced external name index to a
 * sorted list. Finally it resolves those external names to references and adds them as well. The
 * arrays cacs and nis are shared between Gather and the token handler and are filled in place.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaHandlerExternalAreas : AbstractFormulaHandler
    {
        private readonly FormulaTokenVisitor mVisitor;
        private readonly FormulaBaseRelInfo mRelInfo;
        private readonly FormulaTokenGatherExternalAreas mTokenHandler;

        private FormulaHandlerExternalAreas(FormulaTokenVisitor visitor, FormulaBaseRelInfo relInfo, CellAreaCollector[][] cacs, int[][] nis)
        {
            mVisitor = visitor;
            mRelInfo = relInfo;
            mTokenHandler = new FormulaTokenGatherExternalAreas(visitor, relInfo, cacs, nis);
        }

        /// <summary>
        /// Builds the per-supbook arrays from the workbook's supbook list and returns null when no
        /// supbook qualifies.
        /// </summary>
        internal static CellAreaCollector[][] Gather(Workbook wb)
        {
            WorksheetCollection wss = wb.Worksheets;

            SupbookCollection sbl = wss.SupbookList;
            if (sbl.Count < 1)
            {
                return null;
            }

            CellAreaCollector[][] cacs = null;
            int[][] nis = null;
            // Only Xti supbooks with a linked workbook and at least one sheet name get a collector
            // array, with one slot per sheet; the collectors themselves are created when a
            // reference to that sheet is met. cacs is sized to the whole supbook list so it can be
            // indexed by supbook index.
            for (int i = sbl.Count - 1; i > -1; i--)
            {
                SupbookData sd = sbl[i];
                if (sd.Type != SupbookData.SupbookType.Xti)
                {
                    continue;
                }
                if (sd.LinkedWorkbook == null)
                {
                    continue;
                }
                if (sd.SheetNamesList == null)
                {
                    continue;
                }
                if (sd.SheetNamesList.Length == 0)
                {
                    continue;
                }
                if (cacs == null)
                {
                    cacs = new CellAreaCollector[sbl.Count][];
                }
                cacs[i] = new CellAreaCollector[sd.SheetNamesList.Length];
                // nis[i] holds a count in slot 0, followed by sorted name indices. Its starting
                // capacity is the number of external names when that is at most four, otherwise
                // about a quarter of it. For 10 names, (10 + 3) >> 2 gives 3, so the array has 4
                // entries; ProcessNameX grows it when full.
                int cnt = sd.ExternNameList.Count;
                if (cnt > 0)
                {
                    if (nis == null)
                    {
                        nis = new int[cacs.Length][];
                    }
                    if (cnt > 4)
                    {
                        cnt += 3;
                        cnt >>= 2;
                    }
                    nis[i] = new int[cnt + 1];
                }
            }
            if (cacs == null)
            {
                return null;
            }

            return Gather(wb, cacs, nis);
        }

        /// <summary>
        /// Does the same for collector arrays chosen by the caller. Name lists are made only for
        /// supbooks whose cacs entry is non-null, so nis[i] is never set where cacs[i] is null.
        /// </summary>
        internal static CellAreaCollector[][] Gather(Workbook wb, CellAreaCollector[][] cacs)
        {
            WorksheetCollection wss = wb.Worksheets;
            int[][] nis = null;
            SupbookCollection sbl = wss.SupbookList;
            for (int i = 0; i < cacs.Length; i++)
            {
                if (cacs[i] == null)
                {
                    continue;
                }
                SupbookData sd = sbl[i];
                int cnt = sd.ExternNameList.Count;
                if (cnt > 0)
                {
                    if (nis == null)
                    {
                        nis = new int[cacs.Length][];
                    }
                    if (cnt > 4)
                    {
                        cnt += 3;
                        cnt >>= 2;
                    }
                    nis[i] = new int[cnt + 1];
                }
            }
            return Gather(wb, cacs, nis);
        }

        internal static CellAreaCollector[][] Gather(Workbook wb, CellAreaCollector[][] cacs, int[][] nis)
        {
            FormulaBaseRelInfo relInfo = new FormulaSimpleInfo(wb.Worksheets);
            FormulaHandlerExternalAreas handler = new FormulaHandlerExternalAreas(wb.CreateFormulaTokenVisitor(), relInfo, cacs, nis);
            wb.ProcessFormulas(handler);
            // Without name lists there are no external names to resolve, and cacs already holds
            // everything found.
            if (nis == null)
            {
                return cacs;
            }
            SupbookCollection sbl = wb.Worksheets.SupbookList;
            for (int i = 0; i < nis.Length; i++)
            {
                int[] ni = nis[i];
                // Supbooks whose list stayed empty (count in slot 0 below 1) are skipped.
                if (ni == null || ni[0] < 1)
                {
                    continue;
                }
                SupbookData sd = sbl[i];
                ArrayList enl = sd.ExternNameList;
                CellAreaCollector[] cacArray = cacs[i];
                // Walks the recorded name indices from the last down to the first; each one
                // indexes the supbook's ExternNameList.
                for (int j = ni[0]; j > 0; j--)
                {
                    ExternName en = (ExternName)enl[ni[j]];
                    IFormulaCalcNode fcn = en.GetReference(relInfo, i);
                    // Only names that resolve to a reference node are collected; every other node
                    // type is ignored.
                    if (fcn.NodeType != FormulaNodeType.Reference)
                    {
                        continue;
                    }
                    RangeReference rr = ((FormulaCalcNodeReference)fcn).RangeReference;
                    ExternalSheet es = rr.GetExternalSheet(relInfo);
                    // The reference is added to FirstSheet and to each sheet up to LastSheet, in
                    // either direction. FirstSheet 2 and LastSheet 4 add to sheets 2, 4 and 3;
                    // FirstSheet 4 and LastSheet 2 add to sheets 4, 2 and 3. Collectors are
                    // created on first use.
                    int sheetIndex = es.FirstSheet;
                    if (cacArray[sheetIndex] == null)
                    {
                        cacArray[sheetIndex] = new CellAreaCollector();
                    }
                    if (rr.IsSingle)
                    {
                        cacArray[sheetIndex].Add(rr.StartRow, rr.StartColumn);
                        if (es.LastSheet > sheetIndex)
                        {
                            for (int k = es.LastSheet; k > sheetIndex; k--)
                            {
                                if (cacArray[k] == null)
                                {
                                    cacArray[k] = new CellAreaCollector();
                                }
                                cacArray[k].Add(rr.StartRow, rr.StartColumn);
                            }
                        }
                        else if (es.LastSheet < sheetIndex)
                        {
                            for (int k = es.LastSheet; k < sheetIndex; k++)
                            {
                                if (cacArray[k] == null)
                                {
                                    cacArray[k] = new CellAreaCollector();
                                }
                                cacArray[k].Add(rr.StartRow, rr.StartColumn);
                            }
                        }
                    }
                    else
                    {
                        // A range follows the same spread over sheets and is converted to a
                        // CellArea once.
                        CellArea ca = rr.ToCellArea();
                        cacArray[sheetIndex].Add(ca);
                        if (es.LastSheet > sheetIndex)
                        {
                            for (int k = es.LastSheet; k > sheetIndex; k--)
                            {
                                if (cacArray[k] == null)
                                {
                                    cacArray[k] = new CellAreaCollector();
                                }
                                cacArray[k].Add(ca);
                            }
                        }
                        else if (es.LastSheet < sheetIndex)
                        {
                            for (int k = es.LastSheet; k < sheetIndex; k++)
                            {
                                if (cacArray[k] == null)
                                {
                                    cacArray[k] = new CellAreaCollector();
                                }
                                cacArray[k].Add(ca);
                            }
                        }
                    }
                }
            }
            return cacs;
        }

        /// <summary>
        /// Only cell, name, chart and sparkline formulas are set up; any other owner type returns
        /// false.
        /// </summary>
        public override bool Start(FormulaOwnerType ot)
        {
            switch (ot)
            {
                case FormulaOwnerType.Cell:
                    mRelInfo.ResetForCell();
                    break;
                case FormulaOwnerType.Name:
                    mRelInfo.ResetForName();
                    break;
                case FormulaOwnerType.Chart:
                    mRelInfo.ResetForChart();
                    break;
                case FormulaOwnerType.Sparkline:
                    mRelInfo.ResetForSparkline();
                    break;
                default:
                    return false;
            }
            return true;
        }

        public override bool NeedBaseInfo { get { return true; } }

        public override FormulaBaseRelInfo ProcessRelInfo
        {
            get { return mRelInfo; }
        }

        /// <summary>
        /// The token handler does the recording; this method only points the visitor at the
        /// formula.
        /// </summary>
        public override bool Process(byte[] binary, int startPos, int endPos)
        {
            mVisitor.ResetFormula(binary, startPos, endPos);
            mVisitor.Visit(mTokenHandler);
            return false;
        }

        /// <summary>
        /// Overrides only the handlers for external names, 3D references and 3D areas; every other
        /// token is handled by AbstractSkipTokenHandler.
        /// </summary>
        class FormulaTokenGatherExternalAreas : AbstractSkipTokenHandler
        {
            private readonly FormulaBaseRelInfo mRelInfo;
            private readonly CellAreaCollector[][] mCacs;
            private readonly ExternalSheetCollection mEsc;
            /// <summary>
            /// The same array object that Gather reads afterwards; a grown list is stored back into
            /// it.
            /// </summary>
            private readonly int[][] mNameIndices;

            internal FormulaTokenGatherExternalAreas(FormulaTokenVisitor visitor, FormulaBaseRelInfo relInfo, CellAreaCollector[][] cacs, int[][] nameIndices)
                : base(visitor)
            {
                mRelInfo = relInfo;
                mEsc = relInfo.GetWorksheets().ExternSheets;
                mCacs = cacs;
                mNameIndices = nameIndices;
            }

            #region FormulaTokenVisitor Members

            public override bool ProcessNameX()
            {
                // Without name lists, the token is only consumed.
                if (mNameIndices == null)
                {
                    mVisitor.ProcessNameX();
                    return false;
                }
                // After Jump(1), reads the extern sheet index and finds its supbook through the
                // external sheet table.
                mVisitor.Jump(1);
                int erIndex = mVisitor.ReadExternRefIndex();
                ExternalSheet es = mEsc[erIndex];
                int[] nis = mNameIndices[es.SupbookIndex];
                // A supbook without a list is not tracked; the visitor moves on with Jump(4)
                // without reading the name index.
                if (nis == null)
                {
                    mVisitor.Jump(4);
                    return false;
                }
                int inIndex = mVisitor.ReadNameIndex();
                // Binary search over slots 1 to nis[0]; a hit means the index is already recorded.
                // A miss returns the insertion point as its bitwise complement, which -i - 1 turns
                // back into an index.
                int i = Array.BinarySearch(nis, 1, nis[0], inIndex);
                if (i > -1)
                {
                    return false;
                }
                i = -i - 1;
                int c;
                // The count in slot 0 is raised first. If it now equals the length, the array is
                // doubled and the new index placed while copying; otherwise the tail is shifted
                // one slot right in place. For example, [3, 2, 5, 9] with 7 added gives i = 3, the
                // count 4 equals the length, and tmp becomes [4, 2, 5, 7, 9, 0, 0, 0].
                if (++nis[0] == nis.Length)
                {
                    c = nis[0];
                    int[] tmp = new int[c << 1];
                    Array.Copy(nis, 0, tmp, 0, i);
                    if (i < c)
                    {
                        Array.Copy(nis, i, tmp, i + 1, c - i);
                    }
                    tmp[i] = inIndex;
                    mNameIndices[es.SupbookIndex] = tmp;
                }
                else
                {
                    c = nis[0];
                    if (i < c)
                    {
                        Array.Copy(nis, i, nis, i + 1, c - i);
                    }
                    nis[i] = inIndex;
                }
                return false;
            }

            public override bool ProcessRef3D()
            {
                // The extern sheet index is read from the token bytes before the visitor consumes
                // the token, to find out whether its supbook is tracked.
                int erIndex = BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1);
                ExternalSheet es = mEsc[erIndex];
                CellAreaCollector[] cac = mCacs[es.SupbookIndex];
                if (cac == null)
                {
                    mVisitor.ProcessRef3D();
                    return false;
                }
                // Adds the cell to FirstSheet and to each other sheet of the span, the same way
                // Gather does.
                RangeReference rr = mVisitor.ReadAddressWithRef(mRelInfo);
                int sheetIndex = es.FirstSheet;
                if (cac[sheetIndex] == null)
                {
                    cac[sheetIndex] = new CellAreaCollector();
                }
                cac[sheetIndex].Add(rr.StartRow, rr.StartColumn);
                if (es.LastSheet > es.FirstSheet)
                {
                    for (int i = es.LastSheet; i > sheetIndex; i--)
                    {
                        if (cac[i] == null)
                        {
                            cac[i] = new CellAreaCollector();
                        }
                        cac[i].Add(rr.StartRow, rr.StartColumn);
                    }
                }
                else if (es.LastSheet < es.FirstSheet)
                {
                    for (int i = es.LastSheet; i < sheetIndex; i++)
                    {
                        if (cac[i] == null)
                        {
                            cac[i] = new CellAreaCollector();
                        }
                        cac[i].Add(rr.StartRow, rr.StartColumn);
                    }
                }
                return false;
            }

            public override bool ProcessArea3D()
            {
                int erIndex = BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1);
                ExternalSheet es = mEsc[erIndex];
                CellAreaCollector[] cac = mCacs[es.SupbookIndex];
                if (cac == null)
                {
                    mVisitor.ProcessArea3D();
                    return false;
                }
                // Same as ProcessRef3D, with the range converted to a CellArea before it is spread
                // over the sheets.
                CellArea ca = mVisitor.ReadRangeWithRef(mRelInfo).ToCellArea();
                int sheetIndex = es.FirstSheet;
                if (cac[sheetIndex] == null)
                {
                    cac[sheetIndex] = new CellAreaCollector();
                }
                cac[sheetIndex].Add(ca);
                if (es.LastSheet > es.FirstSheet)
                {
                    for (int i = es.LastSheet; i > sheetIndex; i--)
                    {
                        if (cac[i] == null)
                        {
                            cac[i] = new CellAreaCollector();
                        }
                        cac[i].Add(ca);
                    }
                }
                else if (es.LastSheet < es.FirstSheet)
                {
                    for (int i = es.LastSheet; i < sheetIndex; i++)
                    {
                        if (cac[i] == null)
                        {
                            cac[i] = new CellAreaCollector();
                        }
                        cac[i].Add(ca);
                    }
                }
                return false;
            }

            #endregion
        }
    }
}
