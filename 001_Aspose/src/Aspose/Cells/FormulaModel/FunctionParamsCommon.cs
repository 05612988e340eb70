/*
 * Function parameter descriptor that reads its return mode and per-parameter modes from a wrapped
 * IFunctionRefModes and adds minimum and maximum argument counts. FunctionParamsUtil builds it
 * around FunctionRefModesLong when the modes cannot be packed into bits.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FunctionParamsCommon : IFunctionParams, IFunctionRefModes
    {
        private readonly IFunctionRefModes m_RefModes;

        private readonly byte m_Min, m_Max;

        public FunctionParamsCommon(IFunctionRefModes refModes, byte min, byte max)
        {
            this.m_RefModes = refModes;
            this.m_Min = min;
            this.m_Max = max;
        }

        public RefMode ReturnRefMode
        {
            get { return (this.m_RefModes.ReturnRefMode); }
        }

        public RefMode GetParamRefMode(int paramIndex)
        {
            return (this.m_RefModes.GetParamRefMode(paramIndex));
        }

        public RefMode GetParamWrapperMode(int paramIndex)
        {
            return (this.m_RefModes.GetParamWrapperMode(paramIndex));
        }

        public virtual int MaxParam
        {
            get { return ((int)(this.m_Max & 0xFF)); }
        }

        public virtual int MinParam
        {
            get { return ((int)(this.m_Min & 0xFF)); }
        }

        /// <summary>
        /// Fixed exactly when the minimum equals the maximum.
        /// </summary>
        public virtual bool FixedParam
        {
            get { return (this.m_Min == this.m_Max); }
        }
    }
}
