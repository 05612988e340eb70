/*
 * Keeps a function's return mode and its per-parameter reference and wrapper modes in plain
 * arrays, for lists too long to pack. A parameter index past the end of either array gets that
 * array's last mode, so the final entry covers all further parameters.
 */
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal class FunctionRefModesLong : IFunctionRefModes
    {
        private readonly RefMode m_Ret;

        private readonly RefMode[] m_RefModes;

        private readonly RefMode[] m_WrapperModes;

        public FunctionRefModesLong(RefMode ret, RefMode[] refModes, RefMode[] wrapperModes)
        {
            this.m_Ret = ret;
            this.m_RefModes = refModes;
            this.m_WrapperModes = wrapperModes;
        }

        public RefMode ReturnRefMode
        {
            get { return (this.m_Ret); }
        }

        public RefMode GetParamRefMode(int paramIndex)
        {
            if (paramIndex < this.m_RefModes.Length)
                return this.m_RefModes[paramIndex];

            return this.m_RefModes[this.m_RefModes.Length - 1];
        }

        public RefMode GetParamWrapperMode(int paramIndex)
        {
            if (paramIndex < this.m_WrapperModes.Length)
                return this.m_WrapperModes[paramIndex];

            return this.m_WrapperModes[this.m_WrapperModes.Length - 1];
        }
    }
}
