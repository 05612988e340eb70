/*
 * Cgm import options carrying one page size, preset to 2480 by 3508 and replaceable through
 * PageSize.
 */
namespace DraneZo
{
    public class CgmImportOptions : ImportOptions
    {
        private System.Drawing.SizeF pageSize;

        public CgmImportOptions() : base(DraneZo.ImportFormat.Cgm)
        {
            this.pageSize = new System.Drawing.SizeF(2480f, 3508f);
        }

        public System.Drawing.SizeF PageSize
        {
            get => this.pageSize;
            set => this.pageSize = value;
        }
    }
}
