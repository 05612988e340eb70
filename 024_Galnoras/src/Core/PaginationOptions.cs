namespace Galnoras.Core
{
    /// <summary>
    /// Pagination options
    /// </summary>
    public struct PaginationOptions
    {
        /// <summary>
        /// As a struct, this type is copied on assignment. A default value has page number 0, page
        /// size 0, OrderAsc false and OrderBy null. The setters do no validation.
        /// </summary>
        private int pageNumber;

        /// <summary>
        /// Page number.
        /// </summary>
        public int PageNumber
        {
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        private int pageSize;

        /// <summary>
        /// Page size
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        private bool orderAsc;

        /// <summary>
        /// Order records in ascending manner.
        /// </summary>
        public bool OrderAsc
        {
            get { return orderAsc; }
            set { orderAsc = value; }
        }

        private string orderBy;

        /// <summary>
        /// Order expression
        /// </summary>
        public string OrderBy
        {
            get { return orderBy; }
            set { orderBy = value; }
        }
    }
}
