/*
 * Matches one given function: by index for built-in functions, and by name for user-defined ones.
 * It can optionally require the function to be the last token of the formula. The constructor
 * decides whether the target is matched as a fixed-argument token, as a variable-argument token,
 * or through the USER_DEFINED path that compares names.
 */
using System;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaHandlerDetectSpecificFunction : FormulaHandlerDetectFunction
    {
        private readonly int mFuncIndex;
        private readonly string mFuncName;
        private readonly bool mRootOnly;
        private readonly bool mFixFunc;

        internal FormulaHandlerDetectSpecificFunction(FormulaBaseRelInfo relInfo, FormulaTokenVisitor visitor, bool checkName, Function func, bool rootOnly)
            : base(relInfo, visitor, checkName)
        {
            FunctionIndex index = func.Index;
            mFuncName = func.Name;
            mRootOnly = rootOnly;

            if (index == FunctionIndex.USER_DEFINED)
                mFixFunc = false;
            else if (visitor.IsXlsFormula)
            {
                // Only indices below 0x180 with fixed parameters are matched as fixed tokens.
                // Indices above the limit for the format (0x1DC here, 0x1E5 in the other branch)
                // are searched as USER_DEFINED, which makes NeedName true and matches by name.
                mFixFunc = index < (FunctionIndex)0x180 && func.ParamProperties.FixedParam;
                if (index > (FunctionIndex)0x1DC)
                    index = FunctionIndex.USER_DEFINED;
            }
            else
            {
                mFixFunc = index < (FunctionIndex)0x180 && func.ParamProperties.FixedParam;
                if (index > (FunctionIndex)0x1E5)
                    index = FunctionIndex.USER_DEFINED;
            }

            mFuncIndex = (int)index;
        }

        private FormulaHandlerDetectSpecificFunction(FormulaHandlerDetectSpecificFunction source)
            : base(source)
        {
            mFuncIndex = source.mFuncIndex;
            mFuncName = source.mFuncName;
            mRootOnly = source.mRootOnly;
            mFixFunc = source.mFixFunc;
        }
        internal override FormulaHandlerDetectFunction DeriveInstance()
        {
            return new FormulaHandlerDetectSpecificFunction(this);
        }
        protected override bool CheckMatchFix(int functionIndex)
        {
            // With mRootOnly set, a match counts only when the visitor reports no further token.
            return mFixFunc && mFuncIndex == functionIndex && (!mRootOnly || !mVisitor.HasToken);
        }

        protected override bool CheckMatchVar(int functionIndex)
        {
            return !mFixFunc && mFuncIndex == functionIndex && (!mRootOnly || !mVisitor.HasToken);
        }

        /// <summary>
        /// Compares case-insensitively, after RemovePrefix has been applied to the name found in
        /// the formula.
        /// </summary>
        protected override bool CheckMatch(string funcName)
        {
            return PalString.EqualsIgnoreCase(mFuncName, Function.RemovePrefix(funcName));
        }

        protected override bool NeedName { get { return !mFixFunc && mFuncIndex == (int)FunctionIndex.USER_DEFINED; } }

        /// <summary>
        /// The same last-token rule decides whether a name whose formula contains the function ends
        /// the scan.
        /// </summary>
        protected override bool BreakOnMatchedName { get { return !mRootOnly || !mVisitor.HasToken; } }
    }

}
