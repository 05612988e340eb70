/*
 * Exposes page open and close actions as properties, each reading and writing one entry in the
 * base collection by a decoded key.
 */
using DraneZo.Annotations;

namespace DraneZo
{
	public class PageActionCollection : BaseActionCollection
	{
		public PdfAction OnOpen
		{
			get	{ return GetAction(StringDecoder.Decode(-1297639627)); }
			// The setter decodes the same number as the getter, so both use one key.
			set { SetAction(StringDecoder.Decode(-1297639627), value); }
		}

		public PdfAction OnClose
		{
			get { return GetAction(StringDecoder.Decode(-1297639579)); }
			set { SetAction(StringDecoder.Decode(-1297639579), value); }
		}
	}
}
