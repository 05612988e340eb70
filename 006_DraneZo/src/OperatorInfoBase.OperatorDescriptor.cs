internal abstract class OperatorInfoBase : ehb
{
    internal sealed class OperatorDescriptor
    {
        public readonly bny Format;

        public readonly ypb FormatInfo;

        public readonly bool IsPaired;

        public readonly ehb Shared;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorDescriptor"/> class.
        /// </summary>
        /// <param name="source">The value to convert to the format.</param>
        public OperatorDescriptor(string source)
        {
            // An explicit conversion from string to bny; how it handles null or unknown input
            // depends on that operator.
            bny format = (bny)source;
            Format = format;

            FormatInfo = ypb.gdgm(source);
            // Paired is true for exactly two formats, kuz.cqtq and kuz.cqto.
            IsPaired = format == kuz.cqtq || format == kuz.cqto;
            // Shared is set for one format only and stays null otherwise.
            if (format == kuz.cqtu)
                Shared = ehb.bfqw;
        }
    }
}
