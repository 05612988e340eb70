/*
 * Exposes open and close actions as properties that get and set the base collection's entries
 * under keys "O" and "C".
 */
using DraneZo.Annotations;

namespace DraneZo
{
	public class PageActionCollection : BaseActionCollection
	{
		public PdfAction OnOpen
		{
			get
			{
				return base.GetAction("O");
			}
			set
			{
				base.SetAction("O", value);
			}
		}

		public PdfAction OnClose
		{
			get
			{
				return base.GetAction("C");
			}
			set
			{
				base.SetAction("C", value);
			}
		}
	}
}
