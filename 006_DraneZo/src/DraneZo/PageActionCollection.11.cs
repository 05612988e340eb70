/*
 * Exposes an open action and a close action for a page, each read and written through the
 * inherited GetAction and SetAction under a key taken from StringTable2.
 */
using DraneZo.Annotations;

namespace DraneZo
{
	/// <summary>
	/// Represents collection of page actions.
	/// </summary>
	public class PageActionCollection : BaseActionCollection
	{
		public PdfAction OnOpen
		{
			get
			{
				return GetAction(StringTable2.GetString2(2122171111));
			}
			set
			{
				SetAction(StringTable2.GetString2(2122171111), value);
			}
		}

		public PdfAction OnClose
        {
			get
			{
				return GetAction(StringTable2.GetString2(2122171063));
			}
			set
			{
				SetAction(StringTable2.GetString2(2122171063), value);
			}
		}
	}
}
