/*
 * Sorts the conversion pairs into supported and unsupported target types, and pairs each target
 * with its support flag. All three are lazy iterators over conversionList and keep its order;
 * equality uses Source and All.
 */
using System.Collections.Generic;
using System.Diagnostics;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    [DebuggerNonUserCode]
    public sealed partial class PossibleConversions : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Source;
            yield return All;
        }

        /// <summary>
        /// Each enumeration walks conversionList again and calls IsSupported again, so a pair's
        /// target lands here or in the unavailable list, never both, as long as IsSupported returns
        /// the same answer.
        /// </summary>
        private IEnumerable<FileType> GetAvailableFileTypes()
        {
            foreach (ConversionPair pair in conversionList)
            {
                if (pair.IsSupported())
                {
                    yield return pair.Target();
                }
            }
        }

        private IEnumerable<FileType> GetUnavailableFileTypes()
        {
            foreach (ConversionPair pair in conversionList)
            {
                if (!pair.IsSupported())
                {
                    yield return pair.Target();
                }
            }
        }

        /// <summary>
        /// Keeps every pair, supported or not, so the targets match conversionList one for one.
        /// </summary>
        private IEnumerable<TargetConversion> GetConversions()
        {
            foreach (ConversionPair pair in conversionList)
            {
                yield return new TargetConversion(pair.Target(), pair.IsSupported());
            }
        }
    }
}
