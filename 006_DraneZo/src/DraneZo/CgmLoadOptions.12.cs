using System.Drawing;

namespace DraneZo
{
    public sealed class CgmLoadOptions : LoadOptions
    {
        private SizeF pageSize;

        internal bool enableSizing = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions" /> class.
        /// </summary>
        public CgmLoadOptions()
        {
            // pageSize is left at SizeF.Empty (0 x 0) here, so PageSize reports an empty size.
            this.loadFormat = LoadFormat.CGM;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions" /> class.
        /// </summary>
        /// <param name="pageSize">Changes the default paper size to a new one.</param>
        public CgmLoadOptions(SizeF pageSize)
        {
            this.loadFormat = LoadFormat.CGM;
            //  Configure page size
            this.pageSize = pageSize;
        }

        /// <summary>
        /// This property is read-only, so a page size can only be given through the constructor.
        /// </summary>
        public SizeF PageSize
        {
            get { return this.pageSize; }
        }
    }
}
