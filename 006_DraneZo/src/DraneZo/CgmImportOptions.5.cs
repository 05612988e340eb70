/*
 * Import options for the CGM format that add a page size, preset in the constructor to 2480 by
 * 3508 and changeable afterwards through the PageSize setter.
 */
namespace DraneZo
{
    using System.Drawing;

    public class CgmImportOptions : ImportOptions
    {
        // Fields
        private SizeF pageSize;

        // Methods
        public CgmImportOptions() : base(ImportFormat.Cgm)
        {
            this.pageSize = new SizeF(2480f, 3508f);
        }

        // Properties
        public SizeF PageSize
        {
            get
            {
                return this.pageSize;
            }
            set
            {
                this.pageSize = value;
            }
        }
    }
}
