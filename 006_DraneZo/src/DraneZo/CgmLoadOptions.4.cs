/*
 * Load options tagged with the CGM load format, whose page size can be given only at construction.
 */
namespace DraneZo
{
    public sealed class CgmLoadOptions : LoadOptions
    {
        private System.Drawing.SizeF pageSize;
        internal bool useDefaultSize = true;

        /// <summary>
        /// Leaves pageSize at the zero SizeF default.
        /// </summary>
        public CgmLoadOptions()
        {
            this.hhji = DraneZo.LoadFormat.CGM;
        }

        public CgmLoadOptions(System.Drawing.SizeF pageSize)
        {
            this.hhji = DraneZo.LoadFormat.CGM;
            this.pageSize = pageSize;
        }

        public System.Drawing.SizeF PageSize => this.pageSize;
    }
}
