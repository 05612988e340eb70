/*
 * Presents the target file types held in fileTypePairs through four views: every target, every
 * target paired with its possibility flag, and the possible and impossible subsets. Each property
 * is a lazy iterator, so fileTypePairs is walked again on every enumeration and all views keep its
 * order. Equality of two instances rests on Source and the All sequence.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Available conversion options.
    /// </summary>
    public sealed partial class PossibleConversions : ValueObject
    {
        /// <summary>
        /// Source type.
        /// </summary>
        public FileType Source { get; }

        /// <summary>
        /// All possible targets.
        /// </summary>
        public IEnumerable<FileType> All
        {
            // Deferred: nothing runs until the sequence is enumerated, and GetFileType is called
            // again for each pair on every pass.
            get
            {
                foreach (FileTypePair value in this.fileTypePairs)
                {
                    yield return value.GetFileType();
                }
            }
        }

        /// <summary>
        /// All possible and current conversions.
        /// </summary>
        public IEnumerable<TargetConversion> Targets
        {
            get
            {
                foreach (FileTypePair value in this.fileTypePairs)
                {
                    yield return new TargetConversion(value.GetFileType(), value.IsPossible());
                }
            }
        }

        /// <summary>
        /// Only possible conversions.
        /// </summary>
        public IEnumerable<FileType> Possible
        {
            get
            {
                foreach (FileTypePair value in this.fileTypePairs)
                {
                    // Possible and Impossible split the pairs on the same IsPossible test, so each
                    // pair appears in exactly one of them.
                    if (value.IsPossible())
                    {
                        yield return value.GetFileType();
                    }
                }
            }
        }

        /// <summary>
        /// Only impossible conversions.
        /// </summary>
        public IEnumerable<FileType> Impossible
        {
            get
            {
                foreach (FileTypePair value in this.fileTypePairs)
                {
                    if (!value.IsPossible())
                    {
                        yield return value.GetFileType();
                    }
                }
            }
        }

        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // The possibility flags are not yielded, only Source and the All iterator itself
            // rather than a copied list.
            yield return Source;
            yield return All;
        }
    }
}
