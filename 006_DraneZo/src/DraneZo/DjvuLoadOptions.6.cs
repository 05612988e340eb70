/*
 * Load options that set the load format to DjVu, with strict parsing enabled by default.
 */
using DraneZo;

namespace DraneZo
{
    public class DjvuLoadOptions : LoadOptions
    {
        internal bool strictParsing = true;

        public DjvuLoadOptions()
        {
            loadFormat = LoadFormat.DJVU;
        }
    }
}
