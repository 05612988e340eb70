/*
 * Scroll bar form control whose integer range is parsed, on each read, from the inherited MaxValue
 * and MinValue strings.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSScrollBar : ODSFormControl
    {
        internal bool IsHorizontal = false;

        /// <summary>
        /// A missing or empty bound falls back to 100 for Max and 0 for Min.
        /// </summary>
        internal int Max
        {
            get
            {
                if (string.IsNullOrEmpty(this.MaxValue))
                    return 100;
                else
                    return PalFormatter.ParseInt(this.MaxValue);
            }
        }

        internal int Min
        {
            get
            {
                if (string.IsNullOrEmpty(this.MinValue))
                    return 0;
                else
                    return PalFormatter.ParseInt(this.MinValue);
            }
        }

        public ODSScrollBar()
        {
            this.ControlType = "value-range";
        }
    }
}
