/*
 * Exposes a page's open and close actions as properties; each reads and writes the base collection
 * under a key fetched from ResourceStrings.
 */
namespace DraneZo
{
    public class PageActionCollection : BaseActionCollection
    {
        public DraneZo.Annotations.PdfAction OnOpen
        {
            // The getter and setter fetch the same key, so both reach one entry.
            get { return GetAction(ResourceStrings.GetString(643999179)); }
            set { SetAction(ResourceStrings.GetString(643999179), value); }
        }

        public DraneZo.Annotations.PdfAction OnClose
        {
            get { return GetAction(ResourceStrings.GetString(643999131)); }
            set { SetAction(ResourceStrings.GetString(643999131), value); }
        }
    }
}
