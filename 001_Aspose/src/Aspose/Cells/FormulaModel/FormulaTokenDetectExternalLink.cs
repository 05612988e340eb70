/*
 * Detects whether a formula reaches another workbook. This happens directly through a 3D
 * reference, area, their error forms or a table token, or indirectly through a defined name whose
 * formula does. Supbook and name results are memoised in TriStateArray caches that survive Reset
 * and may be supplied by a caller. Nested detectors built for name formulas share those caches.
 * HasExternalLink stays true from the first hit until Reset.
 */
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenDetectExternalLink : AbstractSkipTokenHandler
    {
        [CXXRawPointerMember]
        private readonly WorksheetCollection mWss;
        private readonly TriStateArray mSupbooks, mNames;
        private bool mHasExternal = false;

        internal FormulaTokenDetectExternalLink(WorksheetCollection wss, FormulaTokenVisitor visitor) : base(visitor)
        {
            mWss = wss;
            mSupbooks = TriStateArray.CreateTriStateArray(mWss.SupbookList.Count);
            mNames = TriStateArray.CreateTriStateArray(wss.m_Names.Count);
        }

        /// <summary>
        /// Takes caches from the caller so several detectors over one workbook reuse supbook and
        /// name results; the arrays are indexed by supbook index and by name index.
        /// </summary>
        internal FormulaTokenDetectExternalLink(WorksheetCollection wss, FormulaTokenVisitor visitor, TriStateArray supbooks, TriStateArray names) : base(visitor)
        {
            mWss = wss;
            mSupbooks = supbooks;
            mNames = names;
        }

        private FormulaTokenDetectExternalLink(FormulaTokenDetectExternalLink source) : base(source.mVisitor.DeriveInstance())
        {
            mWss = source.mWss;
            mSupbooks = source.mSupbooks;
            mNames = source.mNames;
        }

        public void Reset()
        {
            mHasExternal = false;
        }

        public bool HasExternalLink
        {
            get { return mHasExternal; }
        }


        public override bool ProcessName()
        {
            mVisitor.Jump();
            return IsNameRefExternal();
        }

        /// <summary>
        /// A cached true supbook is external; a cached false or newly found non-external supbook is
        /// followed into the name table only when it is internal. Any other supbook leaves the
        /// token stepped over by Jump(4).
        /// </summary>
        public override bool ProcessNameX()
        {
            mVisitor.Jump();
            int supbookIndex = mWss.ExternSheets[mVisitor.ReadExternRefIndex()].SupbookIndex;
            if (mSupbooks.IsDefined(supbookIndex))
            {
                if (mSupbooks.GetValue(supbookIndex))
                {
                    mHasExternal = true;
                    return true;
                }
                SupbookData sd = mWss.SupbookList[supbookIndex];
                if (sd.IsInternal)
                {
                    return IsNameRefExternal();
                }
            }
            else
            {
                SupbookData sd = mWss.SupbookList[supbookIndex];
                if (sd.IsExternalLink)
                {
                    mSupbooks.SetValue(supbookIndex, true);
                    mHasExternal = true;
                    return true;
                }
                mSupbooks.SetValue(supbookIndex, false);
                if (sd.IsInternal)
                {
                    return IsNameRefExternal();
                }
            }
            mVisitor.Jump(4);
            return false;
        }

        public override bool ProcessRef3D()
        {
            if (IsExternal())
            {
                return true;
            }
            mVisitor.ProcessRef3D();
            return false;
        }

        public override bool ProcessArea3D()
        {
            if (IsExternal())
            {
                return true;
            }
            mVisitor.ProcessArea3D();
            return false;
        }

        public override bool ProcessRefErr3D()
        {
            if (IsExternal())
            {
                return true;
            }
            mVisitor.ProcessRefErr3D();
            return false;
        }

        public override bool ProcessAreaErr3D()
        {
            if (IsExternal())
            {
                return true;
            }
            mVisitor.ProcessAreaErr3D();
            return false;
        }

        public override bool ProcessElf()
        {
            mVisitor.Jump();
            // Only the table form, marked by a following byte of 25, is checked for an extern
            // index; otherwise the Jump(-1) below undoes the step so the visitor handles the token
            // as usual.
            if (mVisitor.Current == 25)
            {
                if (IsExternal())
                {
                    return true;
                }
            }
            mVisitor.Jump(-1);
            return mVisitor.ProcessElf();
        }

        private bool IsExternal()
        {
            // Maps the extern index to a supbook and answers from the cache when it can; on a
            // false answer it moves back by 3, undoing the Jump and index read so the caller's
            // default handler sees the token intact.
            mVisitor.Jump();
            int supbookIndex = mWss.ExternSheets[mVisitor.ReadExternRefIndex()].SupbookIndex;
            if (mSupbooks.IsDefined(supbookIndex))
            {
                if (mSupbooks.GetValue(supbookIndex))
                {
                    mHasExternal = true;
                    return true;
                }
                mVisitor.Jump(-3);
                return false;
            }
            if (mWss.SupbookList[supbookIndex].IsExternalLink)
            {
                mSupbooks.SetValue(supbookIndex, true);
                mHasExternal = true;
                return true;
            }
            mSupbooks.SetValue(supbookIndex, false);
            mVisitor.Jump(-3);
            return false;
        }

        private bool IsNameRefExternal()
        {
            int nameRefIndex = mVisitor.ReadNameIndex();
            if (mNames.IsDefined(nameRefIndex))
            {
                if (mNames.GetValue(nameRefIndex))
                {
                    mHasExternal = true;
                    return true;
                }
                return false;
            }
            Name name = mWss.m_Names[nameRefIndex];
            // Marked false before walking the name's formula, so a name that refers back to itself
            // ends the recursion as not external.
            mNames.SetValue(nameRefIndex, false);
            if (name.Props.BinaryFormula != null)
            {
                FormulaTokenDetectExternalLink detector = new FormulaTokenDetectExternalLink(this);
                detector.mVisitor.ResetFormula(name.Props.BinaryFormula, 0, -1);
                // Cached as true only when Visit returns false and the nested walk saw an external
                // link; the outer flag is raised as well.
                if (!detector.mVisitor.Visit(detector) && detector.mHasExternal)
                {
                    mNames.SetValue(nameRefIndex, true);
                    mHasExternal = true;
                    return true;
                }
            }
            return false;
        }
    }
}
