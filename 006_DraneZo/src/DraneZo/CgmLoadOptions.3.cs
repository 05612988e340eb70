using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents a class that enables you to set options for CGM file.
    /// </summary>
    public sealed class CgmLoadOptions : LoadOptions
    {
        #region Fields

        /// <summary>
        /// Stays (0, 0) under the parameterless constructor. PageSize has no setter, so the size is
        /// fixed once the object is constructed.
        /// </summary>
        private SizeF pageSize = new SizeF(0, 0);
        internal bool sizeOverridden = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions"/> class.
        /// </summary>
        public CgmLoadOptions()
        {
            this.hhby = LoadFormat.CGM;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions"/> class.
        /// </summary>
        /// <param name="pageSize"> Page size of source CGM file.</param>
        public CgmLoadOptions(SizeF pageSize)
        {
            this.hhby = LoadFormat.CGM;
            // Save source page size
            this.pageSize = pageSize;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Source CGM file page size
        /// </summary>
        public SizeF PageSize
        {
            get { return this.pageSize; }
        }

        #endregion
    }
}
