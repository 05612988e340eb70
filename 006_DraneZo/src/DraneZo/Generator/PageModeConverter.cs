/*
 * Converts between PageMode values and their names, in both directions. An enum value outside the
 * six cases gets the same name as UseNone. A name that matches none of the six falls back to
 * UseNone.
 */
using DraneZo;

namespace DraneZo.Generator
{
	internal sealed class PageModeConverter
	{
		public static string ToName(PageMode mode)
		{
			PageMode pageMode = mode;
			PageMode result = pageMode;
			switch (result)
			{
			default:
				return StringDecoder2.GetString(1581095044);
			case PageMode.UseNone:
				return StringDecoder2.GetString(1581095044);
			case PageMode.UseOutlines:
				return StringDecoder2.GetString(1580205879);
			case PageMode.UseThumbs:
				return StringDecoder2.GetString(1581095066);
			case PageMode.FullScreen:
				return StringDecoder2.GetString(1581209879);
			case PageMode.UseOC:
				return StringDecoder2.GetString(1581095082);
			case PageMode.UseAttachments:
				return StringDecoder2.GetString(1581095102);
			}
		}

		public static PageMode FromName(string name)
		{
			string text = name;
			// These checks use string equality, so matching is case-sensitive. A null name matches
			// none of them and comes out as UseNone.
			if (text == StringDecoder2.GetString(1581095044))
			{
				return PageMode.UseNone;
			}
			if (text == StringDecoder2.GetString(1580205879))
			{
				return PageMode.UseOutlines;
			}
			if (text == StringDecoder2.GetString(1581095066))
			{
				return PageMode.UseThumbs;
			}
			if (text == StringDecoder2.GetString(1581209879))
			{
				return PageMode.FullScreen;
			}
			if (text == StringDecoder2.GetString(1581095082))
			{
				return PageMode.UseOC;
			}
			if (!(text == StringDecoder2.GetString(1581095102)))
			{
				return PageMode.UseNone;
			}
			return PageMode.UseAttachments;
		}
	}
}
