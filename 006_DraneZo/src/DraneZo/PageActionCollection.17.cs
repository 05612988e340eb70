/*
 * Exposes open and close page actions as properties that get and set them through the base
 * collection by string-table keys.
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
				return GetAction(StringTable.GetString(1486923061));
			}
			set
			{
				SetAction(StringTable.GetString(1486923061), value);
			}
		}

		public PdfAction OnClose
		{
			get
			{
				return GetAction(StringTable.GetString(1486923237));
			}
			set
			{
				// Uses the same key as the getter above, so both accessors address one entry.
				SetAction(StringTable.GetString(1486923237), value);
			}
		}
	}
}
