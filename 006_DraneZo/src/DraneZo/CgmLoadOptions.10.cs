using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents a load options that can be used during the Cgm file loading into the document.
    /// </summary>
    public sealed class CgmLoadOptions : LoadOptions
    {
        /// <summary>
        /// Representing result document page size.
        /// </summary>
        private SizeF pageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions" /> class.
        /// </summary>
        public CgmLoadOptions()
        {
            // Without a size argument, pageSize stays default(SizeF), which is 0 by 0.
            base.LoadFormat = DraneZo.LoadFormat.CGM;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions" /> class with page size parameters.
        /// </summary>
        /// <param name="pageSize">Target document page size.</param>
        public CgmLoadOptions(SizeF pageSize)
        {
            base.LoadFormat = DraneZo.LoadFormat.CGM;
            // This constructor is the only place the page size can be set, because PageSize has no
            // setter.
            this.pageSize = pageSize;
        }

        /// <summary>
        /// Gets target document page size.
        /// </summary>
        public SizeF PageSize
        {
            get
            {
                return this.pageSize;
            }
        }

        /// <summary>
        /// Every instance starts with this flag set to true.
        /// </summary>
        internal bool KeepBoxesUnchanged = true;
    }
}
