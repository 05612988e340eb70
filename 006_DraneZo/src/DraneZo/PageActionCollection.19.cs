using DraneZo.Annotations;

namespace DraneZo
{
	/// <summary>
	/// Represents collection of page actions - OnOpen and OnClose actions.
	/// </summary>
	public class PageActionCollection : BaseActionCollection
	{
		/// <summary>
		/// Page Open action.
		/// </summary>
		public PdfAction OnOpen
		{
			// Getter and setter must use the same key, or a stored open action could not be read
			// back.
			get { return GetAction(StringTable.GetString(-259803124)); }
			set { SetAction(StringTable.GetString(-259803124), value); }
		}

		/// <summary>
		/// Page close action.
		/// </summary>
		public PdfAction OnClose
		{
			// Key differs from OnOpen's, so the two actions stay separate.
			get { return GetAction(StringTable.GetString(-259803044)); }
			set { SetAction(StringTable.GetString(-259803044), value); }
		}
	}
}
