/*
 * Exposes a page's open and close actions as properties that get and set entries in the base
 * action collection under fixed keys.
 */
using DraneZo.Annotations;
using System.Runtime.CompilerServices;
namespace DraneZo
{
public class PageActionCollection : BaseActionCollection
{
public PdfAction OnOpen
{
get
{
return base.GetAction(StringTable2.GetString(734960358));
}
set
{
base.SetAction(StringTable2.GetString(734960358), value);
}
}
/// <summary>
/// Uses a separate key from OnOpen, so each action is stored on its own.
/// </summary>
public PdfAction OnClose
{
get
{
return base.GetAction(StringTable2.GetString(734962998));
}
set
{
base.SetAction(StringTable2.GetString(734962998), value);
}
}
}
}
