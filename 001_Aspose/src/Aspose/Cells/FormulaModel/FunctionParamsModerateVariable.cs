/*
 * Packed-mode parameter descriptor for functions that accept between min and max arguments.
 * FixedParam is false whatever the counts; FunctionParamsUtil sends equal counts to
 * FunctionParamsModerateFixed instead.
 */
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal class FunctionParamsModerateVariable : FunctionParamsModerateAbstract
    {
        private readonly byte m_Min;
        
        private readonly byte m_Max;

        /// <summary>
        /// One mode for the return value and every parameter.
        /// </summary>
        public FunctionParamsModerateVariable(RefMode refMode, byte min, byte max)
            : base(refMode)
        {
            this.m_Min = min;

            this.m_Max = max;
        }

        /// <summary>
        /// One reference and wrapper pair for all seven slots.
        /// </summary>
        public FunctionParamsModerateVariable(RefMode ret, RefMode pRef, RefMode pWrapper, byte min, byte max)
            : base(ret, pRef, pWrapper)
        {
           
            this.m_Min = min;

            this.m_Max = max;
        }
        
        /// <summary>
        /// Per-parameter arrays; missing entries reuse the last mode given.
        /// </summary>
        public FunctionParamsModerateVariable(RefMode ret, RefMode[] refModes, RefMode[] wrapperModes, byte min, byte max)
            : base(ret, refModes, wrapperModes)
        {
            this.m_Min = min;
            
            this.m_Max = max;
        }
        
        public override int MaxParam
        {
            get { return ((int)(this.m_Max & 0xFF)); }
        }

         public override int MinParam
        {
          get { return ((int)(this.m_Min & 0xFF)); }
        }

        public override bool FixedParam
        {
            get { return false; }
        }
    }
}
