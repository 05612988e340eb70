/*
 * Exposes a page's open and close actions as properties, each reading and writing the inherited
 * action collection through Get and Set under a key from StringTable.
 */
using DraneZo.Annotations;

#nullable disable
namespace DraneZo;

public class PageActionCollection : BaseActionCollection
{

    public PdfAction OnOpen
    {
      get
      {
        return this.Get(StringTable.GetString(1671021907));
      }
      set
      {
        // Uses the same key as the getter, so the two must stay identical.
        this.Set(StringTable.GetString(1671021907), value);
      }
    }

    public PdfAction OnClose
    {
      get
      {
        return this.Get(StringTable.GetString(1671035523));
      }
      set
      {
        // Uses the getter's key, which differs from OnOpen's key.
        this.Set(StringTable.GetString(1671035523), value);
      }
    }

}
