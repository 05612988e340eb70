/*
 * Holds an index's sorted entry list together with its own text and page settings. The constructor
 * presets the page through PageInfo, and internal callers read or swap the whole list through
 * GetSortedList and SetSortedList.
 */
namespace DraneZo.Generator {
    using System;
    using System.Collections.Generic;
    using System.Collections;


    /// <summary>
    /// Represents the document document index.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Index
    {
        #region Fields

        /// <summary>
        /// Starts as an empty list; GetSortedList hands out this same object, so entries a caller
        /// adds land directly in this index.
        /// </summary>
        private SortedList SortedList = new SortedList();

        private TextInfo GeneratorTextInfo = new TextInfo();

        private PageSetup GeneratorPageInfo = new PageSetup();

        #endregion

        #region Initializators

        /// <summary>
        /// Creates <see cref="Index"/> instance.
        /// </summary>
        public Index()
        {
            // Writes through PageInfo into the PageSetup created by the field initializer, which
            // runs before this body, so it is never null here.
            this.PageInfo.Margin.Left = 90F;
            this.PageInfo.Margin.Right = 90F;
            this.PageInfo.Margin.Bottom = 72F;
            this.PageInfo.Margin.Top = 72F;
            // Each border margin is half the matching page margin: 90 gives 45 on the sides and 72
            // gives 36 at top and bottom.
            this.PageInfo.PageBorderMargin.Left = 45F;
            this.PageInfo.PageBorderMargin.Right = 45F;
            this.PageInfo.PageBorderMargin.Top = 36F;
            this.PageInfo.PageBorderMargin.Bottom = 36F;
            this.PageInfo.PageHeight = PageSize.A4Height;
            this.PageInfo.PageWidth = PageSize.A4Width;
        }

        #endregion

        #region Methods

        #region internal SortedList SortedList()

        /// <summary>
        /// Gets the list.
        /// </summary>
        /// <returns>List.</returns>
        internal SortedList GetSortedList()
        {
            return this.SortedList;
        }
        #endregion

        #region internal void SortedList(SortedList list)

        /// <summary>
        /// Sets the list.
        /// </summary>
        /// <param name="list">List to set</param>
        internal void SetSortedList(SortedList list)
        {
            // Replaces the list with no null check; a null passed here is what GetSortedList later
            // returns.
            this.SortedList = list;
        }
        #endregion

        #endregion

        #region Properties

        #region public TextInfo TextInfo

        /// <summary>
        /// Document text info.
        /// </summary>
        public TextInfo TextInfo
        {
            get
            {
                return this.GeneratorTextInfo;
            }
            set
            {
                this.GeneratorTextInfo = value;
            }
        }

        #endregion

        #region public PageSetup PageInfo

        /// <summary>
        /// Document page info.
        /// </summary>
        public PageSetup PageInfo
        {
            get
            {
                return this.GeneratorPageInfo;
            }
            // Assigning a new PageSetup discards the margins and A4 size set by the constructor.
            set
            {
                this.GeneratorPageInfo = value;
            }
        }
        #endregion

        #endregion
    }
}
