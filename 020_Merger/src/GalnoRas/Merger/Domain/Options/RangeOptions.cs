namespace GalnoRas.Merger.Domain.Options
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Merger.Domain.Format;

    /// <summary>
    /// Defines document pages to which an operation should be applied.
    /// <para>Values mirrors "Specify range" tab in UI</para>
    /// </summary>
    [Obsolete("Class is obsolete. Use option for method (for example, use SplitOptions for Split method).")]
    public class RangeOptions : PagedOptions
    {
        private int startPageNumber;
        private int endPageNumber;
        private RangeMode mode;

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">File format.</param>
        /// <param name="password">File password.</param>
        public RangeOptions(FileFormat fileFormat, string password)
        {
            // This constructor leaves the range at 0 to 0 with the default mode, so it needs
            // StartPageNumber, EndPageNumber and Mode set afterwards to select real pages.
            FileFormat = fileFormat;
            Password = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeOptions"/> class.
        /// </summary>
        /// <param name="startNumber">Start page number.</param>
        /// <param name="endNumber">End page number.</param>
        /// <param name="mode">Range mode.</param>
        public RangeOptions(int startNumber, int endNumber, RangeMode mode)
        {
            // This constructor sets no file format or password.
            StartPageNumber = startNumber;
            EndPageNumber = endNumber;
            Mode = mode;
        }

        /// <summary>
        /// Gets or sets the start page number.
        /// </summary>
        /// <value>
        /// Starting page number for processing.
        /// </value>
        public int StartPageNumber
        {
            // No check ties the start to the end or to the page count; GetSelectedPages takes the
            // values as they are.
            get { return startPageNumber; }
            set { startPageNumber = value; }
        }

        /// <summary>
        /// Gets or sets the end page number.
        /// </summary>
        /// <value>
        /// ending page number for processing.
        /// </value>
        public int EndPageNumber
        {
            get { return endPageNumber; }
            set { endPageNumber = value; }
        }

        /// <summary>
        /// Gets or sets the range mode for processing.
        /// </summary>
        /// <value>
        ///   Range mode value.
        /// </value>
        public RangeMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Gets page numbers allowed for processing.
        /// </summary>
        /// <returns>Page numbers allowed for processing.</returns>
        internal List<int> GetSelectedPages()
        {
            List<int> pages = new List<int>();
            // Both bounds are inclusive; when StartPageNumber is greater than EndPageNumber the
            // loop never runs and an empty list is returned.
            for (int i = StartPageNumber; i <= EndPageNumber; i++)
            {
                switch (Mode)
                {
                    case RangeMode.AllPages:
                        pages.Add(i);
                        break;
                    case RangeMode.OddPages:
                        // Uses the raw page number, not its position in the range, so a range of 4
                        // to 9 gives 5, 7, 9. A negative odd number has remainder -1 and is
                        // skipped.
                        if (i % 2 == 1)
                        {
                            pages.Add(i);
                        }

                        break;
                    case RangeMode.EvenPages:
                        if (i % 2 == 0)
                        {
                            pages.Add(i);
                        }

                        break;
                    // Any value outside the three known modes throws on the first page, but only
                    // when the range is not empty; an empty range returns an empty list without
                    // checking Mode.
                    default:
                        throw new NotImplementedException("Not implemented page number mode");
                }
            }

            return pages;
        }
    }
}
