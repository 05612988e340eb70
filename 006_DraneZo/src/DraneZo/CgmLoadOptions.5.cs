/*
 * Load options tagged with LoadFormat.CGM through the base field hgbv, carrying a page size that
 * is fixed at construction and only readable afterwards.
 */
namespace DraneZo
{
    using System.Drawing;

    public sealed class CgmLoadOptions : LoadOptions
    {
        // Fields
        private SizeF pageSize;
        internal bool usesDefaultPageSize;

        // Methods
        public CgmLoadOptions()
        {
            // In this constructor pageSize is never assigned, so it keeps the default SizeF with
            // zero width and height.
            this.usesDefaultPageSize = true;
            base.hgbv = LoadFormat.CGM;
        }

        public CgmLoadOptions(SizeF pageSize)
        {
            this.usesDefaultPageSize = true;
            base.hgbv = LoadFormat.CGM;
            this.pageSize = pageSize;
        }

        // Properties
        public SizeF PageSize
        {
            get
            {
                return this.pageSize;
            }
        }
    }
}
