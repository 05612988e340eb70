/*
 * Packs modes for functions whose trailing parameters repeat in a group. The two low bits hold
 * repeat minus 2 and bits 2-3 hold the return mode. Parameter i, for up to six slots, uses bits
 * 4i+4 for its reference mode and 4i+6 for its wrapper mode, two bits each as 0 Value, 1
 * Reference, 2 Array. Indexes past the stored slots fold back onto the last repeat slots.
 */
using System;
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal class FunctionParamsRepeatMore : IFunctionParams, IFunctionRefModes
    {
        private const int MAX_PARAM_COUNT = 6;

        private readonly int m_Bits;

        private readonly byte m_Min;

        private readonly byte m_Max;

        public FunctionParamsRepeatMore(
            RefMode ret, RefMode[] refModes, RefMode[] wrapperModes,
            byte min, byte max, int repeat)
        {
            // Only repeat counts 2 through 5 fit in the two low bits and read back correctly.
            int bits = repeat - 2;

            bits = BuildBits(ret, 2, bits);

            int offset = 4;

            RefMode refMode = RefMode.Value;

            for (int i = 0; i < MAX_PARAM_COUNT; i++)
            {              
                // Past the given modes, slot i cycles through the last repeat entries: with three
                // modes and repeat 2, slots 3, 4 and 5 take entries 1, 2 and 1.
                if (i < refModes.Length)
                    refMode = refModes[i];
                else
                    refMode = refModes[refModes.Length - (repeat - (i - refModes.Length) % repeat)];

                bits = BuildBits(refMode, offset, bits);

                offset += 2;

                if (i < wrapperModes.Length)
                    refMode = wrapperModes[i];
                else
                    refMode = wrapperModes[wrapperModes.Length - (repeat - (i - wrapperModes.Length) % repeat)];

                bits = BuildBits(refMode, offset, bits);

                offset += 2;
            }


            this.m_Bits = bits;
            this.m_Min = min; 
            this.m_Max = max;
        }

        public RefMode ReturnRefMode
        {
            get { return GetRefMode(2); }
        }

        public RefMode GetParamRefMode(int paramIndex)
        {
            // Indexes 6 and up fold onto the last repeat slots: with repeat 2, indexes 6, 7 and 8
            // read slots 4, 5 and 4.
            if (paramIndex >= MAX_PARAM_COUNT)
            {
                int repeat = (this.m_Bits & 0x03) + 2;
                paramIndex = MAX_PARAM_COUNT - (repeat - (paramIndex - MAX_PARAM_COUNT) % repeat);
            }

            return GetRefMode(paramIndex * 4 + 2 + 2);
        }

        /// <summary>
        /// Same folding as GetParamRefMode, reading the wrapper bits two above the reference bits.
        /// </summary>
        public RefMode GetParamWrapperMode(int paramIndex)
        {
            if (paramIndex >= MAX_PARAM_COUNT)
            {
                int repeat = (this.m_Bits & 0x03) + 2;
                paramIndex = MAX_PARAM_COUNT - (repeat - (paramIndex - MAX_PARAM_COUNT) % repeat);
            }

            return (GetRefMode(paramIndex * 4 + 2 + 4));
        }


        public int MaxParam
        {
            get { return ((int)(this.m_Max & 0xFF)); }
        }

        public int MinParam
        {
            get { return ((int)(this.m_Min & 0xFF)); }
        }

        public bool FixedParam
        {
            get { return false; }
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
