/*
 * Load options that set the load format to DJVU and enable decoding by default.
 */
namespace DraneZo
{
    public class DjvuLoadOptions : LoadOptions
    {
        internal bool enableDecoding = true;
        public DjvuLoadOptions() : base()
        {
            this.loadFormat = LoadFormat.DJVU;
        }

    }
}
