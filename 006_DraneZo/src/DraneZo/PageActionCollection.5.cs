/*
 * Exposes two action properties, each storing its action through the base class's GetAction and
 * SetAction under a key fetched from StringTable2 by a fixed id.
 */
#pragma warning disable 1591

using System.Drawing.Drawing2D;
using System.IO.Compression;
using DraneZo;
using DraneZo.Text;
using DraneZo.Forms;
namespace DraneZo
{
    public class PageActionCollection : BaseActionCollection
    {
        public DraneZo.Annotations.PdfAction OnOpen
        {
            get
            {
                return GetAction(StringTable2.GetString2(-1499532299));
            }
            set
            {
                // The setter uses the getter's id, so a stored action reads back from the same
                // key.
                SetAction(StringTable2.GetString2(-1499532299), value);
            }
        }

        public DraneZo.Annotations.PdfAction OnClose
        {
            get
            {
                return GetAction(StringTable2.GetString2(-1499532283));
            }
            set
            {
                // OnClose uses a different id from OnOpen, so the two actions sit under separate
                // keys.
                SetAction(StringTable2.GetString2(-1499532283), value);
            }
        }
    }
}
