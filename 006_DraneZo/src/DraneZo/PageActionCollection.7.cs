/*
 * Exposes two page actions as properties, each reading and writing the inherited action collection
 * through GetAction and SetAction under a key fetched from StringTable.
 */
namespace DraneZo
{
    public class PageActionCollection : BaseActionCollection
    {
        public DraneZo.Annotations.PdfAction OnOpen
        {
            get
            {
                // The getter and setter pass the same key id.
                return GetAction(StringTable.getString(-293089317));
            }
            set
            {
                SetAction(StringTable.getString(-293089317), value);
            }
        }

        public DraneZo.Annotations.PdfAction OnClose
        {
            get
            {
                // This key id differs from the one OnOpen uses.
                return GetAction(StringTable.getString(-293089397));
            }
            set
            {
                SetAction(StringTable.getString(-293089397), value);
            }
        }
    }
}
