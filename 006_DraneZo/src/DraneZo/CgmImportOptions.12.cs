using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents CGM options
    /// </summary>
    public class CgmImportOptions : ImportOptions
    {
        /// <summary>        
        ///  Represents current page size.
        /// </summary>
        private SizeF cgmPageSize;

        /// <summary>
        /// 2480 x 3508 matches A4 (210 x 297 mm) at 300 dots per inch, for example 210 / 25.4 * 300
        /// ≈ 2480.
        /// </summary>
        public CgmImportOptions() : base(ImportFormat.Cgm)
        {
            //Default to A4 size
            cgmPageSize = new SizeF(2480, 3508);
        }

        public SizeF PageSize
        {
            get { return cgmPageSize; }
            set { cgmPageSize = value; }
        }

    }
}
