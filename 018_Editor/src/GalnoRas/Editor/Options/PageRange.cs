using System;
using System.Collections.Generic;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Represents the range of pages from the document.
    /// </summary>
    public struct PageRange : IEquatable<PageRange>
    {
        private readonly ushort startPage;
        private readonly ushort pageCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageRange"/> struct.
        /// </summary>
        /// <param name="startPage">The start page.</param>
        /// <param name="pageCount">The page count.</param>
        private PageRange(ushort startPage, ushort pageCount)
        {
            this.startPage = startPage;
            this.pageCount = pageCount;
        }

        /// <summary>
        /// Represents the range of all pages in the document.
        /// </summary>
        public static readonly PageRange AllPages;

        /// <summary>
        /// Gets the actual start page number.
        /// </summary>
        /// <value>The start page number.</value>
        public ushort StartNumber => (ushort)(startPage + 1);

        /// <summary>
        /// Gets the actual end page number (exclusive).
        /// </summary>
        /// <value>The end page number.</value>
        public ushort EndNumber
        {
            get
            {
                if (pageCount == 0)
                {
                    return 0;
                }

                return (ushort)(startPage + 1 + pageCount);
            }
        }

        /// <summary>
        /// Gets the page count.
        /// </summary>
        public ushort Count => pageCount;

        /// <summary>
        /// Gets a value indicating whether default range.
        /// </summary>
        public bool IsDefault => startPage == 0 && pageCount == 0;

        /// <inheritdoc />
        public bool Equals(PageRange other)
        {
            return startPage.Equals(other.startPage) && pageCount.Equals(other.pageCount);
        }

        /// <summary>
        /// Creates range as start page number and specified page count.
        /// </summary>
        /// <param name="pageCount">The page count.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">pageCount is less than 1.</exception>
        public static PageRange FromBeginningWithCount(ushort pageCount)
        {
            if (pageCount < 1)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069179916), pageCount, StringResolver.bsm(-1069180031));
            }

            return new PageRange(0, pageCount);
        }

        /// <summary>
        /// Creates range as specific start page number and remaining pages till the end.
        /// </summary>
        /// <param name="startPageNumber">The start page number.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">startPageNumber is less than 1.</exception>
        public static PageRange FromStartPageTillEnd(ushort startPageNumber)
        {
            if (startPageNumber < 1)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069180066), startPageNumber, StringResolver.bsm(-1069180053));
            }

            return new PageRange((ushort)(startPageNumber - 1), 0);
        }

        /// <summary>
        /// Creates range as specific page number and specified page count.
        /// </summary>
        /// <param name="startPageNumber">The start page number.</param>
        /// <param name="pageCount">The page count.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">startPageNumber is less than 1.</exception>
        public static PageRange FromStartPageWithCount(ushort startPageNumber, ushort pageCount)
        {
            if (startPageNumber < 1)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069180112), startPageNumber, StringResolver.bsm(-1069180053));
            }

            return new PageRange((ushort)(startPageNumber - 1), pageCount);
        }

        /// <summary>
        /// Creates range as specific start-end pages.
        /// </summary>
        /// <param name="startPageNumber">The start page number.</param>
        /// <param name="endPageNumber">The end page number.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// startPageNumber is less than 1
        /// or
        /// endPageNumber is less than 1 or not greater than startPageNumber
        /// </exception>
        public static PageRange FromStartPageTillEndPage(ushort startPageNumber, ushort endPageNumber)
        {
            if (startPageNumber < 1)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069180211), startPageNumber, StringResolver.bsm(-1069180053));
            }

            if (endPageNumber < 1)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069180198), endPageNumber, StringResolver.bsm(-1069180201));
            }

            if (endPageNumber <= startPageNumber)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069180226), endPageNumber, string.Format(StringResolver.bsm(-1069180341), endPageNumber, startPageNumber));
            }

            return new PageRange((ushort)(startPageNumber - 1), (ushort)(endPageNumber - startPageNumber));
        }

        /// <summary>
        /// Returns the zero-based start page and the page count of the range.
        /// </summary>
        /// <returns>The zero-based start page and the page count (<see cref="int.MaxValue"/> when the range runs till the end).</returns>
        internal KeyValuePair<int, int> ToKeyValuePair()
        {
            var start = startPage;
            var count = pageCount == 0 ? int.MaxValue : pageCount;
            return new KeyValuePair<int, int>(start, count);
        }
    }
}
