/*
 * Holds CGM import settings: passes the Cgm format to the base options and keeps a page size
 * defaulting to 2480 by 3508.
 */
using System.Drawing;

namespace DraneZo
{
    public class CgmImportOptions : ImportOptions
    {
        private SizeF pageSize;
        public CgmImportOptions() : base(ImportFormat.Cgm)
        {
            pageSize = new SizeF(2480f, 3508f);
        }

        public SizeF PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
    }
}
