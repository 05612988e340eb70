using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal static partial class Config2
{
	internal static class EmbeddedResources
	{
		/// <summary>
		/// Maps a name to a resource path. Every value is also listed in FirstGroup or SecondGroup,
		/// which is how ClassifyResource finds a category for an alias.
		/// </summary>
		private static readonly Dictionary<string, string> Aliases;

		private static readonly List<string> FirstGroup;

		private static readonly List<string> SecondGroup;

		private static readonly List<string> ThirdGroup;

		private static readonly Assembly ResourceAssembly;

		static EmbeddedResources()
		{
			ResourceAssembly = typeof(EmbeddedResources).Assembly;
			Aliases = new Dictionary<string, string>();
			// Dictionary.Add throws on a duplicate key. A repeated name here would make the whole
			// type fail to initialize, and every later access would throw
			// TypeInitializationException.
			Aliases.Add(StringDecoder2.GetString(1580701508), StringDecoder2.GetString(1580701565));
			Aliases.Add(StringDecoder2.GetString(1580701066), StringDecoder2.GetString(1580701480));
			Aliases.Add(StringDecoder2.GetString(1580701677), StringDecoder2.GetString(1580701572));
			Aliases.Add(StringDecoder2.GetString(1580701261), StringDecoder2.GetString(1580701280));
			Aliases.Add(StringDecoder2.GetString(1580701202), StringDecoder2.GetString(1580701377));
			Aliases.Add(StringDecoder2.GetString(1580701324), StringDecoder2.GetString(1580701365));
			Aliases.Add(StringDecoder2.GetString(1580700028), StringDecoder2.GetString(1580699948));
			Aliases.Add(StringDecoder2.GetString(1580700119), StringDecoder2.GetString(1580700036));
			Aliases.Add(StringDecoder2.GetString(1580699727), StringDecoder2.GetString(1580699770));
			Aliases.Add(StringDecoder2.GetString(1580699681), StringDecoder2.GetString(1580699886));
			Aliases.Add(StringDecoder2.GetString(1580699799), StringDecoder2.GetString(1580700511));
			Aliases.Add(StringDecoder2.GetString(1580700420), StringDecoder2.GetString(1580700464));
			Aliases.Add(StringDecoder2.GetString(1580700670), StringDecoder2.GetString(1580700582));
			Aliases.Add(StringDecoder2.GetString(1580700268), StringDecoder2.GetString(1580700166));
			Aliases.Add(StringDecoder2.GetString(1580700210), StringDecoder2.GetString(1580700387));
			Aliases.Add(StringDecoder2.GetString(1580700330), StringDecoder2.GetString(1580703071));
			Aliases.Add(StringDecoder2.GetString(1580702987), StringDecoder2.GetString(1580703024));
			Aliases.Add(StringDecoder2.GetString(1580703227), StringDecoder2.GetString(1580703138));
			Aliases.Add(StringDecoder2.GetString(1580702827), StringDecoder2.GetString(1580702743));
			Aliases.Add(StringDecoder2.GetString(1580702943), StringDecoder2.GetString(1580702853));
			Aliases.Add(StringDecoder2.GetString(1580703564), StringDecoder2.GetString(1580703604));
			Aliases.Add(StringDecoder2.GetString(1580703549), StringDecoder2.GetString(1580703726));
			Aliases.Add(StringDecoder2.GetString(1580703638), StringDecoder2.GetString(1580703304));
			Aliases.Add(StringDecoder2.GetString(1580703348), StringDecoder2.GetString(1580703270));
			Aliases.Add(StringDecoder2.GetString(1580703468), StringDecoder2.GetString(1580703381));
			Aliases.Add(StringDecoder2.GetString(1580702017), StringDecoder2.GetString(1580702068));
			Aliases.Add(StringDecoder2.GetString(1580701984), StringDecoder2.GetString(1580702189));
			Aliases.Add(StringDecoder2.GetString(1580702104), StringDecoder2.GetString(1580701770));
			Aliases.Add(StringDecoder2.GetString(1580701814), StringDecoder2.GetString(1580701756));
			Aliases.Add(StringDecoder2.GetString(1580701928), StringDecoder2.GetString(1580701869));
			Aliases.Add(StringDecoder2.GetString(1580702558), StringDecoder2.GetString(1580702473));
			Aliases.Add(StringDecoder2.GetString(1580702515), StringDecoder2.GetString(1580702692));
			Aliases.Add(StringDecoder2.GetString(1580702608), StringDecoder2.GetString(1580702274));
			Aliases.Add(StringDecoder2.GetString(1580702215), StringDecoder2.GetString(1580702267));
			Aliases.Add(StringDecoder2.GetString(1580702438), StringDecoder2.GetString(1580702362));
			Aliases.Add(StringDecoder2.GetString(1580721473), StringDecoder2.GetString(1580721413));
			Aliases.Add(StringDecoder2.GetString(1580721458), StringDecoder2.GetString(1580721654));
			Aliases.Add(StringDecoder2.GetString(1580721599), StringDecoder2.GetString(1580721253));
			Aliases.Add(StringDecoder2.GetString(1580721171), StringDecoder2.GetString(1580721374));
			Aliases.Add(StringDecoder2.GetString(1580721290), StringDecoder2.GetString(1580721339));
			Aliases.Add(StringDecoder2.GetString(1580722017), StringDecoder2.GetString(1580721939));
			Aliases.Add(StringDecoder2.GetString(1580722142), StringDecoder2.GetString(1580722056));
			Aliases.Add(StringDecoder2.GetString(1580722100), StringDecoder2.GetString(1580721766));
			Aliases.Add(StringDecoder2.GetString(1580721682), StringDecoder2.GetString(1580721879));
			Aliases.Add(StringDecoder2.GetString(1580721818), StringDecoder2.GetString(1580720455));
			Aliases.Add(StringDecoder2.GetString(1580720397), StringDecoder2.GetString(1580720440));
			Aliases.Add(StringDecoder2.GetString(1580720614), StringDecoder2.GetString(1580720538));
			Aliases.Add(StringDecoder2.GetString(1580720192), StringDecoder2.GetString(1580720244));
			Aliases.Add(StringDecoder2.GetString(1580720162), StringDecoder2.GetString(1580720356));
			Aliases.Add(StringDecoder2.GetString(1580720274), StringDecoder2.GetString(1580720988));
			Aliases.Add(StringDecoder2.GetString(1580720900), StringDecoder2.GetString(1580720947));
			Aliases.Add(StringDecoder2.GetString(1580721146), StringDecoder2.GetString(1580721065));
			Aliases.Add(StringDecoder2.GetString(1580720725), StringDecoder2.GetString(1580720653));
			Aliases.Add(StringDecoder2.GetString(1580720697), StringDecoder2.GetString(1580720857));
			Aliases.Add(StringDecoder2.GetString(1580720773), StringDecoder2.GetString(1580723533));
			Aliases.Add(StringDecoder2.GetString(1580723578), StringDecoder2.GetString(1580723472));
			Aliases.Add(StringDecoder2.GetString(1580723679), StringDecoder2.GetString(1580723613));
			Aliases.Add(StringDecoder2.GetString(1580723264), StringDecoder2.GetString(1580723326));
			Aliases.Add(StringDecoder2.GetString(1580723237), StringDecoder2.GetString(1580723435));
			Aliases.Add(StringDecoder2.GetString(1580723374), StringDecoder2.GetString(1580724063));
			Aliases.Add(StringDecoder2.GetString(1580723974), StringDecoder2.GetString(1580724029));
			Aliases.Add(StringDecoder2.GetString(1580724201), StringDecoder2.GetString(1580724112));
			Aliases.Add(StringDecoder2.GetString(1580723802), StringDecoder2.GetString(1580723718));
			Aliases.Add(StringDecoder2.GetString(1580368992), StringDecoder2.GetString(1580368919));
			Aliases.Add(StringDecoder2.GetString(1580369108), StringDecoder2.GetString(1580369050));
			Aliases.Add(StringDecoder2.GetString(1580369747), StringDecoder2.GetString(1580369665));
			Aliases.Add(StringDecoder2.GetString(1580369857), StringDecoder2.GetString(1580369905));
			Aliases.Add(StringDecoder2.GetString(1580369843), StringDecoder2.GetString(1580369505));
			Aliases.Add(StringDecoder2.GetString(1580369441), StringDecoder2.GetString(1580369637));
			Aliases.Add(StringDecoder2.GetString(1580369598), StringDecoder2.GetString(1580368225));
			Aliases.Add(StringDecoder2.GetString(1580368185), StringDecoder2.GetString(1580368362));
			Aliases.Add(StringDecoder2.GetString(1580368289), StringDecoder2.GetString(1580367959));
			Aliases.Add(StringDecoder2.GetString(1580367895), StringDecoder2.GetString(1580368079));
			Aliases.Add(StringDecoder2.GetString(1580368113), StringDecoder2.GetString(1580368059));
			Aliases.Add(StringDecoder2.GetString(1580368762), StringDecoder2.GetString(1580368675));
			Aliases.Add(StringDecoder2.GetString(1580368889), StringDecoder2.GetString(1580368811));
			Aliases.Add(StringDecoder2.GetString(1580368490), StringDecoder2.GetString(1580368412));
			Aliases.Add(StringDecoder2.GetString(1580368576), StringDecoder2.GetString(1580368631));
			Aliases.Add(StringDecoder2.GetString(1580368564), StringDecoder2.GetString(1580371323));
			Aliases.Add(StringDecoder2.GetString(1580371249), StringDecoder2.GetString(1580371424));
			Aliases.Add(StringDecoder2.GetString(1580371389), StringDecoder2.GetString(1580371069));
			Aliases.Add(StringDecoder2.GetString(1580370996), StringDecoder2.GetString(1580371182));
			Aliases.Add(StringDecoder2.GetString(1580371090), StringDecoder2.GetString(1580371786));
			Aliases.Add(StringDecoder2.GetString(1580371724), StringDecoder2.GetString(1580371771));
			Aliases.Add(StringDecoder2.GetString(1580371960), StringDecoder2.GetString(1580371884));
			Aliases.Add(StringDecoder2.GetString(1580371538), StringDecoder2.GetString(1580371496));
			Aliases.Add(StringDecoder2.GetString(1580371680), StringDecoder2.GetString(1580371630));
			Aliases.Add(StringDecoder2.GetString(1580370277), StringDecoder2.GetString(1580370197));
			Aliases.Add(StringDecoder2.GetString(1580370394), StringDecoder2.GetString(1580370317));
			Aliases.Add(StringDecoder2.GetString(1580370358), StringDecoder2.GetString(1580370024));
			Aliases.Add(StringDecoder2.GetString(1580369964), StringDecoder2.GetString(1580370116));
			Aliases.Add(StringDecoder2.GetString(1580370062), StringDecoder2.GetString(1580370099));
			Aliases.Add(StringDecoder2.GetString(1580370703), StringDecoder2.GetString(1580370744));
			Aliases.Add(StringDecoder2.GetString(1580370938), StringDecoder2.GetString(1580370863));
			Aliases.Add(StringDecoder2.GetString(1580370514), StringDecoder2.GetString(1580370461));
			Aliases.Add(StringDecoder2.GetString(1580370624), StringDecoder2.GetString(1580370674));
			Aliases.Add(StringDecoder2.GetString(1580370615), StringDecoder2.GetString(1580373354));
			Aliases.Add(StringDecoder2.GetString(1580373294), StringDecoder2.GetString(1580373441));
			Aliases.Add(StringDecoder2.GetString(1580373386), StringDecoder2.GetString(1580373433));
			Aliases.Add(StringDecoder2.GetString(1580373118), StringDecoder2.GetString(1580373009));
			Aliases.Add(StringDecoder2.GetString(1580373210), StringDecoder2.GetString(1580373234));
			Aliases.Add(StringDecoder2.GetString(1580373172), StringDecoder2.GetString(1580373868));
			Aliases.Add(StringDecoder2.GetString(1580373782), StringDecoder2.GetString(1580373980));
			Aliases.Add(StringDecoder2.GetString(1580373915), StringDecoder2.GetString(1580373572));
			Aliases.Add(StringDecoder2.GetString(1580373510), StringDecoder2.GetString(1580373710));
			Aliases.Add(StringDecoder2.GetString(1580373647), StringDecoder2.GetString(1580372301));
			Aliases.Add(StringDecoder2.GetString(1580372232), StringDecoder2.GetString(1580372260));
			Aliases.Add(StringDecoder2.GetString(1580372459), StringDecoder2.GetString(1580372371));
			Aliases.Add(StringDecoder2.GetString(1580467636), StringDecoder2.GetString(1580467290));
			Aliases.Add(StringDecoder2.GetString(1580372076), StringDecoder2.GetString(1580371998));
			Aliases.Add(StringDecoder2.GetString(1580372189), StringDecoder2.GetString(1580372096));
			Aliases.Add(StringDecoder2.GetString(1580372828), StringDecoder2.GetString(1580372857));
			Aliases.Add(StringDecoder2.GetString(1580372797), StringDecoder2.GetString(1580372970));
			Aliases.Add(StringDecoder2.GetString(1580372900), StringDecoder2.GetString(1580372554));
			// Holds the values of the first 63 aliases plus one extra path that has no alias: 64
			// entries.
			FirstGroup = new List<string>();
			FirstGroup.Add(StringDecoder2.GetString(1580701565));
			FirstGroup.Add(StringDecoder2.GetString(1580701480));
			FirstGroup.Add(StringDecoder2.GetString(1580701572));
			FirstGroup.Add(StringDecoder2.GetString(1580701280));
			FirstGroup.Add(StringDecoder2.GetString(1580701377));
			FirstGroup.Add(StringDecoder2.GetString(1580701365));
			FirstGroup.Add(StringDecoder2.GetString(1580699948));
			FirstGroup.Add(StringDecoder2.GetString(1580700036));
			FirstGroup.Add(StringDecoder2.GetString(1580699770));
			FirstGroup.Add(StringDecoder2.GetString(1580699886));
			FirstGroup.Add(StringDecoder2.GetString(1580700511));
			FirstGroup.Add(StringDecoder2.GetString(1580700464));
			FirstGroup.Add(StringDecoder2.GetString(1580700582));
			FirstGroup.Add(StringDecoder2.GetString(1580700166));
			FirstGroup.Add(StringDecoder2.GetString(1580700387));
			FirstGroup.Add(StringDecoder2.GetString(1580703071));
			FirstGroup.Add(StringDecoder2.GetString(1580703024));
			FirstGroup.Add(StringDecoder2.GetString(1580703138));
			FirstGroup.Add(StringDecoder2.GetString(1580702743));
			FirstGroup.Add(StringDecoder2.GetString(1580702853));
			FirstGroup.Add(StringDecoder2.GetString(1580703604));
			FirstGroup.Add(StringDecoder2.GetString(1580703726));
			FirstGroup.Add(StringDecoder2.GetString(1580703304));
			FirstGroup.Add(StringDecoder2.GetString(1580703270));
			FirstGroup.Add(StringDecoder2.GetString(1580703381));
			FirstGroup.Add(StringDecoder2.GetString(1580702068));
			FirstGroup.Add(StringDecoder2.GetString(1580702189));
			FirstGroup.Add(StringDecoder2.GetString(1580701770));
			FirstGroup.Add(StringDecoder2.GetString(1580701756));
			FirstGroup.Add(StringDecoder2.GetString(1580701869));
			FirstGroup.Add(StringDecoder2.GetString(1580702473));
			FirstGroup.Add(StringDecoder2.GetString(1580702692));
			FirstGroup.Add(StringDecoder2.GetString(1580702274));
			FirstGroup.Add(StringDecoder2.GetString(1580702267));
			FirstGroup.Add(StringDecoder2.GetString(1580702362));
			FirstGroup.Add(StringDecoder2.GetString(1580721413));
			FirstGroup.Add(StringDecoder2.GetString(1580721654));
			FirstGroup.Add(StringDecoder2.GetString(1580721253));
			FirstGroup.Add(StringDecoder2.GetString(1580721374));
			FirstGroup.Add(StringDecoder2.GetString(1580721339));
			FirstGroup.Add(StringDecoder2.GetString(1580721939));
			FirstGroup.Add(StringDecoder2.GetString(1580722056));
			FirstGroup.Add(StringDecoder2.GetString(1580721766));
			FirstGroup.Add(StringDecoder2.GetString(1580721879));
			FirstGroup.Add(StringDecoder2.GetString(1580720455));
			FirstGroup.Add(StringDecoder2.GetString(1580720440));
			FirstGroup.Add(StringDecoder2.GetString(1580720538));
			FirstGroup.Add(StringDecoder2.GetString(1580720244));
			FirstGroup.Add(StringDecoder2.GetString(1580720356));
			FirstGroup.Add(StringDecoder2.GetString(1580720988));
			FirstGroup.Add(StringDecoder2.GetString(1580720947));
			FirstGroup.Add(StringDecoder2.GetString(1580721065));
			FirstGroup.Add(StringDecoder2.GetString(1580720653));
			FirstGroup.Add(StringDecoder2.GetString(1580720857));
			FirstGroup.Add(StringDecoder2.GetString(1580723533));
			FirstGroup.Add(StringDecoder2.GetString(1580723472));
			FirstGroup.Add(StringDecoder2.GetString(1580723613));
			FirstGroup.Add(StringDecoder2.GetString(1580723326));
			FirstGroup.Add(StringDecoder2.GetString(1580723435));
			FirstGroup.Add(StringDecoder2.GetString(1580724063));
			FirstGroup.Add(StringDecoder2.GetString(1580724029));
			FirstGroup.Add(StringDecoder2.GetString(1580724112));
			FirstGroup.Add(StringDecoder2.GetString(1580723718));
			FirstGroup.Add(StringDecoder2.GetString(1580372491));
			// Holds the values of the remaining 51 aliases, in the same order as they were added.
			SecondGroup = new List<string>();
			SecondGroup.Add(StringDecoder2.GetString(1580368919));
			SecondGroup.Add(StringDecoder2.GetString(1580369050));
			SecondGroup.Add(StringDecoder2.GetString(1580369665));
			SecondGroup.Add(StringDecoder2.GetString(1580369905));
			SecondGroup.Add(StringDecoder2.GetString(1580369505));
			SecondGroup.Add(StringDecoder2.GetString(1580369637));
			SecondGroup.Add(StringDecoder2.GetString(1580368225));
			SecondGroup.Add(StringDecoder2.GetString(1580368362));
			SecondGroup.Add(StringDecoder2.GetString(1580367959));
			SecondGroup.Add(StringDecoder2.GetString(1580368079));
			SecondGroup.Add(StringDecoder2.GetString(1580368059));
			SecondGroup.Add(StringDecoder2.GetString(1580368675));
			SecondGroup.Add(StringDecoder2.GetString(1580368811));
			SecondGroup.Add(StringDecoder2.GetString(1580368412));
			SecondGroup.Add(StringDecoder2.GetString(1580368631));
			SecondGroup.Add(StringDecoder2.GetString(1580371323));
			SecondGroup.Add(StringDecoder2.GetString(1580371424));
			SecondGroup.Add(StringDecoder2.GetString(1580371069));
			SecondGroup.Add(StringDecoder2.GetString(1580371182));
			SecondGroup.Add(StringDecoder2.GetString(1580371786));
			SecondGroup.Add(StringDecoder2.GetString(1580371771));
			SecondGroup.Add(StringDecoder2.GetString(1580371884));
			SecondGroup.Add(StringDecoder2.GetString(1580371496));
			SecondGroup.Add(StringDecoder2.GetString(1580371630));
			SecondGroup.Add(StringDecoder2.GetString(1580370197));
			SecondGroup.Add(StringDecoder2.GetString(1580370317));
			SecondGroup.Add(StringDecoder2.GetString(1580370024));
			SecondGroup.Add(StringDecoder2.GetString(1580370116));
			SecondGroup.Add(StringDecoder2.GetString(1580370099));
			SecondGroup.Add(StringDecoder2.GetString(1580370744));
			SecondGroup.Add(StringDecoder2.GetString(1580370863));
			SecondGroup.Add(StringDecoder2.GetString(1580370461));
			SecondGroup.Add(StringDecoder2.GetString(1580370674));
			SecondGroup.Add(StringDecoder2.GetString(1580373354));
			SecondGroup.Add(StringDecoder2.GetString(1580373441));
			SecondGroup.Add(StringDecoder2.GetString(1580373433));
			SecondGroup.Add(StringDecoder2.GetString(1580373009));
			SecondGroup.Add(StringDecoder2.GetString(1580373234));
			SecondGroup.Add(StringDecoder2.GetString(1580373868));
			SecondGroup.Add(StringDecoder2.GetString(1580373980));
			SecondGroup.Add(StringDecoder2.GetString(1580373572));
			SecondGroup.Add(StringDecoder2.GetString(1580373710));
			SecondGroup.Add(StringDecoder2.GetString(1580372301));
			SecondGroup.Add(StringDecoder2.GetString(1580372260));
			SecondGroup.Add(StringDecoder2.GetString(1580372371));
			SecondGroup.Add(StringDecoder2.GetString(1580467290));
			SecondGroup.Add(StringDecoder2.GetString(1580371998));
			SecondGroup.Add(StringDecoder2.GetString(1580372096));
			SecondGroup.Add(StringDecoder2.GetString(1580372857));
			SecondGroup.Add(StringDecoder2.GetString(1580372970));
			SecondGroup.Add(StringDecoder2.GetString(1580372554));
			ThirdGroup = new List<string>();
			ThirdGroup.Add(StringDecoder2.GetString(1580372538));
		}

		/// <summary>
		/// Returns null for an unknown name. A null name makes Dictionary throw
		/// ArgumentNullException.
		/// </summary>
		public static string TryGetAlias(string name)
		{
			if (Aliases.TryGetValue(name, out var value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// SecondGroup is checked first, so a path present in two groups gets the SecondGroup
		/// category. Lookups are linear and compare ordinally. A null or unknown path yields null.
		/// </summary>
		public static string ClassifyResource(string path)
		{
			if (SecondGroup.Contains(path))
			{
				return StringDecoder2.GetString(1580372705);
			}
			if (FirstGroup.Contains(path))
			{
				return StringDecoder2.GetString(1580727673);
			}
			if (ThirdGroup.Contains(path))
			{
				return StringDecoder2.GetString(1580372731);
			}
			return null;
		}

		/// <summary>
		/// Returns null both for an unclassified path and when the assembly has no resource under
		/// the built name.
		/// </summary>
		public static Stream OpenResource(string path)
		{
			string category = ClassifyResource(path);
			if (category == null)
			{
				return null;
			}
			// Keeps only the text after the last '/'. With no slash, LastIndexOf returns -1 and
			// the whole path is used. For example "a/b/c.x" becomes "c.x".
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// The manifest name joins a fixed prefix, the category and the file name. It must
			// match the embedded name exactly, because the lookup is case-sensitive.
			return ResourceAssembly.GetManifestResourceStream(string.Format(StringDecoder2.GetString(1580372620), StringDecoder2.GetString(1580372624), category, name));
		}
	}
}
