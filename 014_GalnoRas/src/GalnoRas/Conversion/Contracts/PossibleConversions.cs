/*
 * Lists the conversions available from one source file type. AddConversion rejects null pairs,
 * pairs with another source and repeated targets, so each target appears at most once, in
 * insertion order. Readers get TargetConversion views built fresh on each access from the stored
 * ConversionPair values. These views are split into Primary (supported) and Secondary
 * (unsupported) targets, or looked up by FileType or by extension.
 */
using System;
using System.Collections.Generic;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Tells the debugger to step over this class's code.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public sealed class PossibleConversions : ValueObject
    {
        /// <summary>
        /// Shared instance for an unknown source; it starts with no conversions.
        /// </summary>
        internal static readonly PossibleConversions Null = new PossibleConversions(FileType.Unknown);

        private readonly List<ConversionPair> conversionList = new List<ConversionPair>();

        private FileType source;

        private LoadOptions loadOptions;

        /// <summary>
        /// Load options are derived from the source type here and have no other setter caller, so
        /// they stay fixed for the instance.
        /// </summary>
        internal PossibleConversions(FileType source)
        {
            SetSource(source);
            SetLoadOptions(source.CreateLoadOptions());
        }

        public FileType Source
        {
            get
            {
                return source;
            }
        }

        private void SetSource(FileType value)
        {
            source = value;
        }

        public LoadOptions LoadOptions
        {
            get
            {
                return loadOptions;
            }
        }

        private void SetLoadOptions(LoadOptions value)
        {
            loadOptions = value;
        }

        /// <summary>
        /// IsPrimary mirrors IsSupported. New TargetConversion objects are built on every
        /// enumeration, and each one makes its own CreateConvertOptions call.
        /// </summary>
        public IEnumerable<TargetConversion> All
        {
            get
            {
                foreach (ConversionPair possibleConversion in conversionList)
                    yield return new TargetConversion(possibleConversion.Target(), possibleConversion.IsSupported());
            }
        }

        public TargetConversion this[FileType target]
        {
            get
            {
                foreach (ConversionPair conversion in conversionList)
                {
                    if (conversion.Target() == target)
                        return new TargetConversion(conversion.Target(), conversion.IsSupported());
                }

                // Returns null, not TargetConversion.Null, when no pair targets this type.
                return null;
            }
        }

        public TargetConversion this[string extension]
        {
            get
            {
                // The extension is first mapped to a FileType; the lookup then behaves exactly
                // like the FileType indexer.
                FileType fileType = FileType.FromExtension(extension);

                return this[fileType];
            }
        }

        public IEnumerable<FileType> Primary
        {
            get
            {
                foreach (ConversionPair conversion in conversionList)
                    if (conversion.IsSupported())
                        yield return conversion.Target();
            }
        }

        public IEnumerable<FileType> Secondary
        {
            get
            {
                foreach (ConversionPair conversion in conversionList)
                    if (!conversion.IsSupported())
                        yield return conversion.Target();
            }
        }

        internal void AddConversion(ConversionPair conversion)
        {
            ValidateConversion(conversion);
            ValidateNotDuplicate(conversion.Target());

            conversionList.Add(conversion);
        }

        /// <summary>
        /// Unlike the indexers, a missing target yields ConversionPair.Null instead of null.
        /// </summary>
        internal ConversionPair FindConversion(FileType target)
        {
            foreach (ConversionPair conversion in conversionList)
            {
                if (conversion.Target() == target)
                    return conversion;
            }

            return ConversionPair.Null;
        }

        /// <summary>
        /// The null check runs first, so Source() is never called on null. A pair from another
        /// source raises InvalidOperationException naming that source.
        /// </summary>
        private void ValidateConversion(ConversionPair conversion)
        {
            if (conversion == null)
                throw new ArgumentNullException("The parameter 'targetConversion' is null reference.");

            if (conversion.Source() != Source)
                throw new InvalidOperationException(string.Format("The Source of 'targetConversion' is {0}.", conversion.Source()));
        }

        /// <summary>
        /// A linear scan over the stored pairs, so adding n conversions costs on the order of n²
        /// comparisons in all.
        /// </summary>
        private void ValidateNotDuplicate(FileType target)
        {
            foreach (ConversionPair conversion in conversionList)
            {
                if (conversion.Target() == target)
                    throw new InvalidOperationException(
                        string.Format("The 'targetConversion' already contains conversion to {0}. See: {1}.", target.Extension, conversion));
            }
        }

        /// <summary>
        /// Pairs are yielded in insertion order, so two instances holding the same pairs added in a
        /// different order are not equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Source;
            yield return LoadOptions;

            foreach (ConversionPair conversion in conversionList)
                yield return conversion;
        }
    }
}
