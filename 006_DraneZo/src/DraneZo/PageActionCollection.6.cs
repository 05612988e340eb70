/*
 * Exposes a page's open and close actions as properties, stored by key in the base collection.
 */
namespace DraneZo
{
	public class PageActionCollection : BaseActionCollection
	{
		public DraneZo.Annotations.PdfAction OnOpen
		{
			get
			{
				return GetAction("O");
			}
			set
			{
				SetAction("O", value);
			}
		}

		public DraneZo.Annotations.PdfAction OnClose
		{
			get
			{
				return GetAction("C");
			}
			// Works like OnOpen, but under its own key so the two actions never overwrite each
			// other.
			set
			{
				SetAction("C", value);
			}
		}
	}
}
