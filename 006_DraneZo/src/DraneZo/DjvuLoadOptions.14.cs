/*
 * Load options whose constructor tags the inherited gyya field as DJVU.
 */
namespace DraneZo
{
    public class DjvuLoadOptions : LoadOptions
    {
        internal bool Enabled = true;

        public DjvuLoadOptions()
        {
            gyya = DraneZo.LoadFormat.DJVU;
        }
    }
}
