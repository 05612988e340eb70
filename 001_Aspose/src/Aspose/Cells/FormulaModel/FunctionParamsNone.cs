/*
 * Describes a function that takes no arguments. Only the return mode is stored, in one byte; min
 * and max are 0, and every parameter query answers Value.
 */
using System;
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal class FunctionParamsNone : IFunctionParams, IFunctionRefModes
    {
        /// <summary>
        /// 0x20 for Array, 0x01 for Reference, 0 for Value.
        /// </summary>
        private readonly byte m_Bits;

        public FunctionParamsNone(RefMode ret)
        {
            byte bits = 0;

            switch (ret)
            {
                case RefMode.Array :
                    bits = 0x20;
                    break;
                case RefMode.Reference :
                    bits = 0x01;
                    break;
                default :
                    break;
            }

            this.m_Bits = bits;
        }

        public RefMode ReturnRefMode
        {
            get 
            {
                // Decodes the byte written by the constructor, falling back to Value for anything
                // else.
                switch ((int)this.m_Bits)
                {
                    case 0x20 :
                        return RefMode.Array;
                    case 0x01 :
                        return RefMode.Reference;
                    default :
                        return RefMode.Value;
                }
            }
        }

        /// <summary>
        /// No parameters exist, so any index gets Value.
        /// </summary>
        public RefMode GetParamRefMode(int paramIndex)
        {
            return (RefMode.Value);
        }

        public RefMode GetParamWrapperMode(int paramIndex)
        {
            return (RefMode.Value);
        }

        public int MaxParam
        {
            get { return 0; }
        }

        
        public int MinParam
        {
            get { return 0; }
        }

         public bool FixedParam
         {
             get { return true; }
         }
    }
}
