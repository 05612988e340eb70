/*
 * Describes one conversion target: its FileType, whether it is primary, and convert options
 * obtained for that type. PossibleConversions builds these from stored pairs, setting IsPrimary
 * from whether each pair is supported.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Contracts
{
    public sealed class TargetConversion
    {
        /// <summary>
        /// Shared instance for an unknown target that is not primary.
        /// </summary>
        internal static readonly TargetConversion Null = new TargetConversion(FileType.Unknown, false);

        private FileType _targetFormat;

        private bool _isPrimary;

        private ConvertOptions _convertOptions;

        internal TargetConversion(FileType format, bool isPrimary)
        {
            Format = format;
            IsPrimary = isPrimary;
            // Options are requested from the target format during construction, so every instance
            // makes its own CreateConvertOptions call.
            ConvertOptions = format.CreateConvertOptions();
        }

        public FileType Format
        {
            get
            {
                return _targetFormat;
            }

            private set
            {
                _targetFormat = value;
            }
        }

        public bool IsPrimary
        {
            get
            {
                return _isPrimary;
            }

            private set
            {
                _isPrimary = value;
            }
        }

        public ConvertOptions ConvertOptions
        {
            get
            {
                return _convertOptions;
            }

            private set
            {
                _convertOptions = value;
            }
        }
    }
}
