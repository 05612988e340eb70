/*
 * Exposes a page's open and close actions as typed properties, each stored in the base collection
 * under a key looked up from ResourceStrings.
 */
using System.Runtime.CompilerServices;
using DraneZo.Annotations;
using DraneZo.Forms;
namespace DraneZo;

public class PageActionCollection : BaseActionCollection
{
	public PdfAction OnOpen
	{
		get
		{
			// Getter and setter use the same resource id, so both reach one entry.
			return (PdfAction)Get(ResourceStrings.GetString(1336773195));
		}
		set
		{
			Set(ResourceStrings.GetString(1336773195), value);
		}
	}

	public PdfAction OnClose
	{
		get
		{
			return (PdfAction)Get(ResourceStrings.GetString(1336773275));
		}
		set
		{
			Set(ResourceStrings.GetString(1336773275), value);
		}
	}
}
