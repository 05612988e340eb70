/*
 * Exposes two page event actions as properties; each property gets and sets its action through the
 * base collection under a key fetched from StringTable.
 */
using DraneZo.Annotations;

namespace DraneZo
{
    public class PageActionCollection : BaseActionCollection
    {
        public PdfAction OnOpen
        {
            get { return GetAction(StringTable.GetString(-1695630845)); }
            // The setter uses the same key as the getter, so OnOpen reads back the action stored
            // here.
            set { SetAction(StringTable.GetString(-1695630845), value); }
        }

        public PdfAction OnClose
        {
            get { return GetAction(StringTable.GetString(-1695630637)); }
            set { SetAction(StringTable.GetString(-1695630637), value); }
        }
    }
}
