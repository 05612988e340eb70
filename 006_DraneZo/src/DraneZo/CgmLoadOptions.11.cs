using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents the options for loading CGM document.
    /// </summary>
    public sealed class CgmLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stays 0 by 0 with the parameterless constructor. PageSize has no setter, so only the
        /// constructor can set it.
        /// </summary>
        private SizeF m_pageSize;
        internal bool AddReference = true;

        /// <summary>
        /// Constructor of CgmLoadOptions.
        /// </summary>
        public CgmLoadOptions() : base()
        {
            this.FileFormat = DraneZo.LoadFormat.CGM;
        }

        /// <summary>
        /// Constructor of CgmLoadOptions with setting otpions of converting like PageSize to assign after converting.
        /// </summary>
        public CgmLoadOptions(SizeF pageSize)
            : base()
        {
            this.FileFormat = DraneZo.LoadFormat.CGM;
            m_pageSize = pageSize;
        }

        /// <summary>
        /// Gets the page size for converting CGM to PDF document.
        /// </summary>
        public SizeF PageSize
        {
            get { return m_pageSize; }
        }
    }
}
