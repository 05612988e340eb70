using System;
using System.Linq;

namespace DraneZo.Comparison
{
    public class ComparisonOptions
    {
        /// <summary>
        /// Get or set the area to extract text from. Coordinates start at the upper left corner.
        /// </summary>
        public Rectangle ExtractionArea { get; set; }
        /// <summary>
        /// If set to true tables will be ignored during comparison.  
        /// </summary>
        public bool ExcludeTables { get; set; }
        /// <summary>
        /// Get or set first document exclusion areas.
        /// </summary>
        public Rectangle[] ExcludeAreas1 { get; set; }
        /// <summary>
        /// Get or set second document exclusion areas.
        /// </summary>
        public Rectangle[] ExcludeAreas2 { get; set; }
        /// <summary>
        /// Get or set the EditOperationsOrder.
        /// </summary>
        public EditOperationsOrder EditOperationsOrder { get; set; }

        public ComparisonOptions()
        {
            // DeleteFirst is the default order for callers who never set it. The other properties
            // keep type defaults: no extraction or exclusion areas, and tables are compared.
            EditOperationsOrder = Comparison.EditOperationsOrder.DeleteFirst;
        }
    }
}
