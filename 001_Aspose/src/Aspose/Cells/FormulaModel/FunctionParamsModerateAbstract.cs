/*
 * Packs a function's return mode and the reference and wrapper modes of up to seven parameters
 * into one int, two bits per mode (0 Value, 1 Reference, 2 Array); subclasses decide the argument
 * counts. The return mode sits at bit 0, and parameter i uses bits 4i+2 for its reference mode and
 * 4i+4 for its wrapper mode. Every index from 6 up reads slot 6, so that last slot covers all
 * trailing parameters.
 */
using System;
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FunctionParamsModerateAbstract : IFunctionParams, IFunctionRefModes
    {
        public const int MAX_PARAM_COUNT = 7;

        private readonly int m_Bits;

        public abstract int MaxParam { get; }

        public abstract int MinParam { get; }

        public abstract bool FixedParam { get; }

        /// <summary>
        /// Fills all fifteen two-bit slots, at offsets 0 through 28, so the return value and every
        /// parameter share refMode.
        /// </summary>
        public FunctionParamsModerateAbstract(RefMode refMode)
        {
            int bits = 0;
            for (int j = 28; j > -1; j -= 2)
            {
                bits = BuildBits(refMode, j, bits);
            }
            this.m_Bits = bits;
        }

        /// <summary>
        /// j runs 28, 24, ..., 4, writing the wrapper mode at j and the reference mode at j - 2, so
        /// all seven parameters get the same pair.
        /// </summary>
        public FunctionParamsModerateAbstract(RefMode ret, RefMode pRef, RefMode pWrapper)
        {
            int bits = BuildBits(ret, 0, 0);

            for (int j = 28; j > 1; j -= 4)
            {
                bits = BuildBits(pWrapper, j, bits);
                bits = BuildBits(pRef, j - 2, bits);
            }


            this.m_Bits = bits;
        }

        /// <summary>
        /// A parameter past the end of either array reuses the last mode written for that array, or
        /// Value when the array is empty.
        /// </summary>
        public FunctionParamsModerateAbstract(RefMode ret, RefMode[] refModes, RefMode[] wrapperModes)
        {
            int bits = BuildBits(ret, 0, 0);
            int offset = 2;

            RefMode refMode = RefMode.Value;
            RefMode wrapperMode = RefMode.Value;

            for (int i = 0; i < MAX_PARAM_COUNT; i++)
            {              
                if (i < refModes.Length)
                    refMode = refModes[i];

                bits = BuildBits(refMode, offset, bits);

                offset += 2;

                if (i < wrapperModes.Length)
                    wrapperMode = wrapperModes[i];

                bits = BuildBits(wrapperMode, offset, bits);

                offset += 2;
            }

            this.m_Bits = bits;
        }

        public RefMode ReturnRefMode
        {
            get { return GetRefMode(0); }
        }

        public RefMode GetParamRefMode(int paramIndex)
        {
            return GetRefMode((paramIndex < MAX_PARAM_COUNT ? paramIndex : 6) * 4 + 2);
        }

        public RefMode GetParamWrapperMode(int paramIndex)
        {
            return GetRefMode((paramIndex < MAX_PARAM_COUNT ? paramIndex : 6) * 4 + 4);
        }

        private static int BuildBits(RefMode refMode, int offset, int bits)
        {
            switch (refMode)
            {
                case RefMode.Array:
                    bits = bits | ((int)2 << offset);
                    break;
                case RefMode.Reference:
                    bits = bits | ((int)1 << offset);
                    break;
                default:
                    break;
            }

            return bits;
        }

        /// <summary>
        /// Both 1 and 3 decode as Reference.
        /// </summary>
        private RefMode GetRefMode(int offset)
        {
            switch ((this.m_Bits & (int)(3 << offset)) >> offset)
            {
                case 0:
                    return RefMode.Value;
                case 2:
                    return RefMode.Array;
                default:
                    return RefMode.Reference;
            }
        }

    }

}
