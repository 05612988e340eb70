/*
 * Extends ExtractParameters with a FormatKind value. Each public constructor hands the file
 * format, name and page selection to the base and then stores the format, and FormatCode returns
 * that format as its integer enum value.
 */
namespace GalnoRas.Merger
{
    class IRotateOptions : ExtractParameters
    {
        private FormatKind format;

        /// <summary>
        /// This constructor leaves format at the enum's default value of zero.
        /// </summary>
        protected IRotateOptions()
        {
        }

        public IRotateOptions(FileFormat2 fileFormat, string name, FormatKind format) : base(fileFormat, name)
        {
            this.Format(format);
        }

        public IRotateOptions(FileFormat2 fileFormat, string name, FormatKind format, int[] pages) : base(fileFormat, name, pages)
        {
            this.Format(format);
        }

        public IRotateOptions(FileFormat2 fileFormat, string name, FormatKind format, int startPage, int endPage, RangeKind rangeKind) : base(fileFormat, name, startPage, endPage, rangeKind)
        {
            this.Format(format);
        }

        public FormatKind Format()
        {
            return this.format;
        }

        public void Format(FormatKind value)
        {
            this.format = value;
        }

        internal int FormatCode()
        {
            return (int)this.Format();
        }
    }
}
