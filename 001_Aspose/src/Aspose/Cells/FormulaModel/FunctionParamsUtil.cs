/*
 * Turns a compact parameter-configuration string into an IFunctionParams and caches the result per
 * string. A one-character key names only the return mode of a no-argument function. Longer keys
 * are dash-separated fields: minimum count, maximum count, return mode, per-parameter reference
 * modes, per-parameter wrapper modes, and an optional repeat count, with each mode written as R, A
 * or V. The parsed modes go to the most compact descriptor that can hold them, down to an
 * array-backed fallback for long lists.
 */
using System;
using System.Collections;
using Aspose.Cells.FormulaModel.Function;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FunctionParamsUtil
    {
        public const int MAX_PARAM_COUNT = 7;

        /// <summary>
        /// Shared by all callers and keyed by the configuration string; it is written only under
        /// its own lock.
        /// </summary>
        private static readonly Hashtable m_ParamsCache = new Hashtable();

        public static IFunctionParams GetFunctionParams(String key)
        {
            IFunctionParams functionParams = (IFunctionParams)(m_ParamsCache[key]);
            if (functionParams != null)
                return (functionParams);

            lock (m_ParamsCache)
            {
                // Looked up again under the lock so that two threads missing the same key do not
                // both build it and make Hashtable.Add throw on the duplicate.
                functionParams = (IFunctionParams)(m_ParamsCache[key]);
                if (functionParams != null)
                    return (functionParams);

                if (key.Length == 1)
                {
                    functionParams = new FunctionParamsNone(ParseMode(key[0]));
                }
                else
                {
                
                    // Example: "1-3-V-R-V" gives min 1, max 3, a Value return, Reference
                    // parameters and Value wrappers, and becomes a FunctionParamsModerateVariable.
                    string[] keys = key.Split('-');

                    // The return mode field must be exactly one character, or a formula
                    // CellsException is thrown.
                    if (keys[2].Length != 1)
                        throw new CellsException(ExceptionType.Formula, "Invalid parameter configuration: ReturnMode-" + key);

                    // A sixth field is the repeat count and selects FunctionParamsRepeatMore;
                    // counts are cast to byte, so values above 255 wrap around.
                    if (keys.Length > 5)
                    {
                        functionParams = 
                            new FunctionParamsRepeatMore(
                                    ParseMode(keys[2][0]),
                                    ParseModes(keys[3]),
                                    ParseModes(keys[4]),
                                    (byte)int.Parse(keys[0]),
                                    (byte)int.Parse(keys[1]),
                                    int.Parse(keys[5])
                                );
                    }
                    else
                    {
                        if ((keys[3].Length == 1) && (keys[4].Length == 1))
                        {

                            // Single-mode keys return here without being stored in the cache, so
                            // each call builds a new instance. The counts are compared as text,
                            // and equal strings choose the fixed variant.
                            if(keys[0] == keys[1])
                                return (new FunctionParamsModerateFixed(
                                    ParseMode(keys[2][0]),
                                    ParseMode(keys[3][0]),
                                    ParseMode(keys[4][0]), 
                                    (byte)int.Parse(keys[0])));

                            return (new FunctionParamsModerateVariable(
                                    ParseMode(keys[2][0]),
                                    ParseMode(keys[3][0]),
                                    ParseMode(keys[4][0]),
                                    (byte)int.Parse(keys[0]),
                                    (byte)int.Parse(keys[1])
                                )); 
                        }

                        functionParams = BuildFunctionParams(
                                    int.Parse(keys[0]),
                                    int.Parse(keys[1]),
                                    ParseMode(keys[2][0]),
                                    ParseModes(keys[3]),
                                    ParseModes(keys[4])
                                );
                    }
                }

                m_ParamsCache.Add(key, functionParams);

                return functionParams;
            }
        }

        /// <summary>
        /// Maps R, A and V to Reference, Array and Value; any other character throws a formula
        /// CellsException.
        /// </summary>
        private static RefMode ParseMode(char c)
        {
            switch (c)
            {
                case 'R':
                    return RefMode.Reference;
                case 'A' :
                    return RefMode.Array;
                case 'V' :
                    return RefMode.Value;
                default :
                    throw new CellsException(ExceptionType.Formula, "Invalid parameter configuration: RefMode-" + c);
            }
        }

        /// <summary>
        /// One mode per character, in parameter order.
        /// </summary>
        private static RefMode[] ParseModes(string s)
        {
            char[] cs = s.ToCharArray();
            RefMode[] result = new RefMode[cs.Length];

            for (int i = 0; i < result.Length; i++)
                result[i] = ParseMode(cs[i]);

            return result;
        }

        /// <summary>
        /// Zero minimum and maximum give a no-parameter descriptor, and single-entry arrays give
        /// one mode pair shared by every parameter. Lists longer than seven entries are shortened,
        /// because the packed classes repeat the last mode for later parameters. If a shortened
        /// list still exceeds seven, the modes stay in plain arrays inside FunctionParamsCommon.
        /// </summary>
        public static IFunctionParams BuildFunctionParams(
                                    int min, int max, RefMode ret,
                                    RefMode[] refModes, RefMode[] wrapperModes)
        {

            if ((min == 0) && (max == 0))
            {
                return new FunctionParamsNone(ret);
            }
            else if ((refModes.Length == 1) && (wrapperModes.Length == 1))
            {
                if (min == max)
                {
                    return new FunctionParamsModerateFixed(ret, refModes[0], wrapperModes[0], (byte)min);
                }

                return new FunctionParamsModerateVariable(ret, refModes[0], wrapperModes[0], (byte)min, (byte)max);
                    
            }
            else
            {
                if (refModes.Length > MAX_PARAM_COUNT)
                {
                    // Finds where the trailing run of the last mode starts and keeps the list only
                    // through the run's first entry. Example: the nine modes A A A V R R R R R
                    // leave len2 at 3, then 5 after adding 2, giving A A A V R. A list that is all
                    // one mode keeps two entries.
                    RefMode refMode = refModes[refModes.Length - 1];

                    int len2 = refModes.Length - 2;


                    if (refModes[len2] == refMode)
                    {
                        len2--;

                        for (; len2 > 0; len2--)
                            if (refModes[len2] != refMode)
                                break;
                    }

                    len2 += 2;

                    // The last two modes differ, or the run starts too late, so packing would lose
                    // modes and they are kept in arrays instead.
                    if (len2 > MAX_PARAM_COUNT)
                        return (new FunctionParamsCommon(new FunctionRefModesLong(ret, refModes, wrapperModes), (byte)min, (byte)max));
                        

                    RefMode[] cut_refModes = new RefMode[len2];

                    Array.Copy(refModes, 0, cut_refModes, 0, len2);

                    refModes = cut_refModes;
                }


                // The same trimming, applied to the wrapper modes.
                if (wrapperModes.Length > MAX_PARAM_COUNT)
                {
                    RefMode wrapperMode = wrapperModes[wrapperModes.Length - 1];

                    int len2 = wrapperModes.Length - 2;

                    if (wrapperModes[len2] == wrapperMode)
                    {
                        len2--;
                        for (; len2 > 0; len2--)
                            if (wrapperModes[len2] != wrapperMode)
                                break;
                    }

                    len2 += 2;

                    if (len2 > MAX_PARAM_COUNT)
                        return (new FunctionParamsCommon(new FunctionRefModesLong(ret, refModes, wrapperModes), (byte)min, (byte)max));


                    RefMode[] cut_wrapperModes = new RefMode[len2];

                    Array.Copy(wrapperModes, 0, cut_wrapperModes, 0, len2);

                    wrapperModes = cut_wrapperModes;
                }

                if (min == max)
                {
                    return new FunctionParamsModerateFixed(ret, refModes, wrapperModes, (byte)min); 
                }

                return new FunctionParamsModerateVariable(ret, refModes, wrapperModes, (byte)min, (byte)max);
            }
        }

        /// <summary>
        /// Uses the same two-bit encoding as the packed descriptors: Value 0, Reference 1, Array 2
        /// at the given bit offset.
        /// </summary>
        internal static int BuildBits(RefMode refMode, int offset, int bits)
        {
            switch (refMode)
            {
                case RefMode.Array:
                    bits = bits | (2 << offset);
                    break;
                case RefMode.Reference:
                    bits = bits | (1 << offset);
                    break;
                default:
                    break;
            }

            return bits;
        }

        /// <summary>
        /// Decodes a two-bit slot; 1 and 3 both read as Reference.
        /// </summary>
        internal static RefMode GetRefMode(int bits, int offset)
        {
            switch ((bits & (int)(3 << offset)) >> offset)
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
