/*
 * Packed-mode parameter descriptor for functions that take exactly paramCount arguments: MinParam
 * and MaxParam both return that count, and FixedParam is always true.
 */
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal class FunctionParamsModerateFixed : FunctionParamsModerateAbstract
    {
         private readonly byte m_Count;

        /// <summary>
        /// One mode for the return value and all parameters.
        /// </summary>
        public FunctionParamsModerateFixed(RefMode refMode, byte paramCount)
            : base(refMode)
        {
            this.m_Count = paramCount;
        }

        /// <summary>
        /// The same reference and wrapper pair for all seven parameter slots.
        /// </summary>
        public FunctionParamsModerateFixed(RefMode ret, RefMode pRef, RefMode pWrapper, byte paramCount)
            : base(ret, pRef, pWrapper)
        {
            this.m_Count = paramCount;
        }
        
        /// <summary>
        /// Per-parameter modes; short arrays are extended with their last entry.
        /// </summary>
        public FunctionParamsModerateFixed(RefMode ret, RefMode[] refModes, RefMode[] wrapperModes, byte paramCount)
            : base(ret, refModes, wrapperModes)
        {
            this.m_Count = paramCount;
        }
        
        public override int MaxParam
        {
            get { return ((int)(this.m_Count & 0xFF)); }
        }

         public override int MinParam
        {
            get { return ((int)(this.m_Count & 0xFF)); }
        }

         public override bool FixedParam
         {
             get { return true; }
         }
       
    }
}
