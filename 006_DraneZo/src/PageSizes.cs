/*
 * Keeps a static table that maps names, read through StringTable5.Lookup, to SizeF width and
 * height pairs, and answers lookups in both directions. The static constructor fills the table
 * once. FindSize maps a name to its size. FindSizeName walks the entries for the first one that
 * StreamCopier.berg accepts against the query within tolerance. Each lookup rebuilds the table if
 * it finds the field null. Each also has a fallback when nothing matches: SizeF.Empty for an
 * unknown name, or a fixed looked-up string for an unmatched size.
 */
using System.Collections.Generic;
using System.Drawing;

#nullable enable

internal sealed class PageSizes
{
    /// <summary>
    /// Null only until the static constructor has run Initialize; nothing shown clears it
    /// afterwards.
    /// </summary>
    private static Dictionary<string, SizeF>? sizes;

    /// <summary>
    /// Static field initializers run before this body, so tolerance is already set by the time the
    /// table exists and any lookup can use it.
    /// </summary>
    static PageSizes()
    {
        sizes = null;
        Initialize();
    }

    /// <summary>
    /// Builds a fresh dictionary and adds every entry; calling it again replaces the whole table
    /// rather than appending to it.
    /// </summary>
    private static void Initialize()
    {
        // A new instance each time, so the entries are always inserted in the order listed below.
        sizes = new Dictionary<string, SizeF>();
        // Add throws ArgumentException on a repeated key. If two lookups returned the same string,
        // the type initializer would fail and every later use of the class would throw, so each
        // looked-up name must be distinct.
        sizes.Add(StringTable5.Lookup(-845077316), new SizeF(841.85f, 1190.55f));
        sizes.Add(StringTable5.Lookup(-845077172), new SizeF(595.25f, 841.85f));
        sizes.Add(StringTable5.Lookup(-845077156), new SizeF(419.5f, 595.25f));
        sizes.Add(StringTable5.Lookup(-845077140), new SizeF(708.65f, 1000.6f));
        sizes.Add(StringTable5.Lookup(-845077124), new SizeF(498.85f, 708.65f));
        sizes.Add(StringTable5.Lookup(-845077228), new SizeF(311.8f, 623.6f));
        sizes.Add(StringTable5.Lookup(-845077203), new SizeF(522f, 756f));
        sizes.Add(StringTable5.Lookup(-845077043), new SizeF(576f, 936f));
        sizes.Add(StringTable5.Lookup(-845077022), new SizeF(792f, 1224f));
        sizes.Add(StringTable5.Lookup(-845077114), new SizeF(612f, 1008f));
        sizes.Add(StringTable5.Lookup(-845077094), new SizeF(612f, 792f));
        sizes.Add(StringTable5.Lookup(-845077059), new SizeF(720f, 1008f));
        sizes.Add(StringTable5.Lookup(-845076911), new SizeF(576f, 720f));
        sizes.Add(StringTable5.Lookup(-845076874), new SizeF(396f, 612f));
        sizes.Add(StringTable5.Lookup(-845076970), new SizeF(311.81f, 623.62f));
        sizes.Add(StringTable5.Lookup(-845076946), new SizeF(493.23f, 666.14f));
        sizes.Add(StringTable5.Lookup(-845076935), new SizeF(87.87f, 124.72f));
        sizes.Add(StringTable5.Lookup(-845076792), new SizeF(124.72f, 175.75f));
        sizes.Add(StringTable5.Lookup(-845076776), new SizeF(175.75f, 249.45f));
        sizes.Add(StringTable5.Lookup(-845076760), new SizeF(73.7f, 104.88f));
        sizes.Add(StringTable5.Lookup(-845076857), new SizeF(104.88f, 147.4f));
        sizes.Add(StringTable5.Lookup(-845076841), new SizeF(249.45f, 354.33f));
        sizes.Add(StringTable5.Lookup(-845076825), new SizeF(2004.09f, 2834.65f));
        sizes.Add(StringTable5.Lookup(-845076809), new SizeF(2834.65f, 4008.19f));
        sizes.Add(StringTable5.Lookup(-845076665), new SizeF(1000.63f, 1417.32f));
        sizes.Add(StringTable5.Lookup(-845076649), new SizeF(1417.32f, 2004.09f));
        sizes.Add(StringTable5.Lookup(-845076633), new SizeF(297.64f, 419.53f));
        sizes.Add(StringTable5.Lookup(-845076617), new SizeF(1683.78f, 2383.94f));
        sizes.Add(StringTable5.Lookup(-845076729), new SizeF(2383.94f, 3370.39f));
        sizes.Add(StringTable5.Lookup(-845076713), new SizeF(1190.55f, 1683.78f));
        sizes.Add(StringTable5.Lookup(-845076697), new SizeF(667.56f, 913.61f));
        sizes.Add(StringTable5.Lookup(-845076686), new SizeF(229.61f, 323.15f));
        sizes.Add(StringTable5.Lookup(-845076542), new SizeF(323.15f, 459.21f));
        sizes.Add(StringTable5.Lookup(-845076526), new SizeF(147.4f, 209.76f));
        sizes.Add(StringTable5.Lookup(-845076510), new SizeF(209.76f, 297.64f));
        sizes.Add(StringTable5.Lookup(-845076494), new SizeF(569.76f, 782.36f));
        sizes.Add(StringTable5.Lookup(-845076595), new SizeF(708.66f, 1000.63f));
        sizes.Add(StringTable5.Lookup(-845076571), new SizeF(912.76f, 1261.42f));
        sizes.Add(StringTable5.Lookup(-845076560), new SizeF(323.15f, 649.13f));
        sizes.Add(StringTable5.Lookup(-845078442), new SizeF(907.09f, 1275.59f));
        sizes.Add(StringTable5.Lookup(-845078428), new SizeF(79.37f, 113.39f));
        sizes.Add(StringTable5.Lookup(-845078413), new SizeF(113.39f, 161.57f));
        sizes.Add(StringTable5.Lookup(-845078525), new SizeF(161.57f, 229.61f));
        sizes.Add(StringTable5.Lookup(-845078509), new SizeF(459.21f, 649.13f));
        sizes.Add(StringTable5.Lookup(-845078493), new SizeF(649.13f, 918.43f));
        sizes.Add(StringTable5.Lookup(-845078477), new SizeF(1836.85f, 2599.37f));
        sizes.Add(StringTable5.Lookup(-845078333), new SizeF(2599.37f, 3676.54f));
        sizes.Add(StringTable5.Lookup(-845078317), new SizeF(918.43f, 1298.27f));
        sizes.Add(StringTable5.Lookup(-845078301), new SizeF(1298.27f, 1836.85f));
        sizes.Add(StringTable5.Lookup(-845078285), new SizeF(360f, 828f));
        sizes.Add(StringTable5.Lookup(-845078372), new SizeF(864.57f, 1380.47f));
        sizes.Add(StringTable5.Lookup(-845078337), new SizeF(684f, 864f));
        sizes.Add(StringTable5.Lookup(-845078179), new SizeF(1584f, 2448f));
        sizes.Add(StringTable5.Lookup(-845078160), new SizeF(342f, 792f));
        sizes.Add(StringTable5.Lookup(-845078247), new SizeF(288f, 432f));
        sizes.Add(StringTable5.Lookup(-845078209), new SizeF(288f, 576f));
        sizes.Add(StringTable5.Lookup(-845078059), new SizeF(279f, 504f));
        sizes.Add(StringTable5.Lookup(-845078017), new SizeF(720f, 792f));
        sizes.Add(StringTable5.Lookup(-845078125), new SizeF(261f, 468f));
        sizes.Add(StringTable5.Lookup(-845078084), new SizeF(609.45f, 779.53f));
        sizes.Add(StringTable5.Lookup(-845077921), new SizeF(297f, 684f));
        sizes.Add(StringTable5.Lookup(-845077896), new SizeF(324f, 747f));
        sizes.Add(StringTable5.Lookup(-845077983), new SizeF(1224f, 1584f));
        sizes.Add(StringTable5.Lookup(-845077820), new SizeF(648f, 792f));
        sizes.Add(StringTable5.Lookup(-845077799), new SizeF(720f, 864f));
        sizes.Add(StringTable5.Lookup(-845077763), new SizeF(612f, 864f));
        sizes.Add(StringTable5.Lookup(-845077855), new SizeF(1728f, 2592f));
        sizes.Add(StringTable5.Lookup(-845077688), new SizeF(643.46f, 1009.13f));
        sizes.Add(StringTable5.Lookup(-845077653), new SizeF(648f, 864f));
        sizes.Add(StringTable5.Lookup(-845077742), new SizeF(279f, 639f));
        sizes.Add(StringTable5.Lookup(-845077700), new SizeF(841.68f, 1296f));
        sizes.Add(StringTable5.Lookup(-845077543), new SizeF(612f, 913.68f));
        sizes.Add(StringTable5.Lookup(-845077512), new SizeF(1008f, 1224f));
        sizes.Add(StringTable5.Lookup(-845077604), new SizeF(360f, 504f));
        sizes.Add(StringTable5.Lookup(-845077582), new SizeF(864f, 1296f));
        sizes.Add(StringTable5.Lookup(-845075367), new SizeF(1296f, 1728f));
        sizes.Add(StringTable5.Lookup(-845075456), new SizeF(612f, 936f));
        sizes.Add(StringTable5.Lookup(-845075401), new SizeF(2592f, 3456f));
        sizes.Add(StringTable5.Lookup(-845075234), new SizeF(2448f, 3168f));
        sizes.Add(StringTable5.Lookup(-845075215), new SizeF(289.13f, 498.9f));
        sizes.Add(StringTable5.Lookup(-845075318), new SizeF(453.54f, 651.97f));
        sizes.Add(StringTable5.Lookup(-845075293), new SizeF(340.16f, 875.91f));
        sizes.Add(StringTable5.Lookup(-845075268), new SizeF(340.16f, 651.97f));
        sizes.Add(StringTable5.Lookup(-845075115), new SizeF(311.81f, 589.61f));
        sizes.Add(StringTable5.Lookup(-845075090), new SizeF(289.13f, 467.72f));
        sizes.Add(StringTable5.Lookup(-845075193), new SizeF(413.86f, 609.45f));
        // This entry and the next store the same size. FindSizeName can therefore report only one
        // of these two names for that size, while FindSize still finds both by name.
        sizes.Add(StringTable5.Lookup(-845075178), new SizeF(274.96f, 428.03f));
        sizes.Add(StringTable5.Lookup(-845075166), new SizeF(274.96f, 428.03f));
        sizes.Add(StringTable5.Lookup(-845075151), new SizeF(354.33f, 498.9f));
        sizes.Add(StringTable5.Lookup(-845074998), new SizeF(252.28f, 360f));
        sizes.Add(StringTable5.Lookup(-845074972), new SizeF(277.8f, 419.53f));
        sizes.Add(StringTable5.Lookup(-845074952), new SizeF(283.46f, 419.53f));
        // Unlike the other entries, the width here exceeds the height, so a query with the two
        // values swapped is a different SizeF.
        sizes.Add(StringTable5.Lookup(-845075046), new SizeF(566.93f, 419.53f));
        sizes.Add(StringTable5.Lookup(-845074874), new SizeF(340.16f, 498.9f));
        sizes.Add(StringTable5.Lookup(-845074854), new SizeF(566.93f, 839.06f));
        sizes.Add(StringTable5.Lookup(-845074941), new SizeF(360f, 504.57f));
        sizes.Add(StringTable5.Lookup(-845074916), new SizeF(297.64f, 666.14f));
        sizes.Add(StringTable5.Lookup(-845074896), new SizeF(680.31f, 941.1f));
        sizes.Add(StringTable5.Lookup(-845074733), new SizeF(255.12f, 581.1f));
        sizes.Add(StringTable5.Lookup(-845074698), new SizeF(612.28f, 785.2f));
        sizes.Add(StringTable5.Lookup(-845074807), new SizeF(340.16f, 666.14f));
        sizes.Add(StringTable5.Lookup(-845074772), new SizeF(277.8f, 538.58f));
        sizes.Add(StringTable5.Lookup(-845074624), new SizeF(90.71f, 127.56f));
        sizes.Add(StringTable5.Lookup(-845074593), new SizeF(181.42f, 257.95f));
        sizes.Add(StringTable5.Lookup(-845074577), new SizeF(127.56f, 181.42f));
        sizes.Add(StringTable5.Lookup(-845074561), new SizeF(1459.84f, 2063.62f));
        sizes.Add(StringTable5.Lookup(-845074673), new SizeF(1031.81f, 1459.84f));
        sizes.Add(StringTable5.Lookup(-845074657), new SizeF(2919.69f, 4127.24f));
        sizes.Add(StringTable5.Lookup(-845074641), new SizeF(2063.62f, 2919.69f));
        sizes.Add(StringTable5.Lookup(-845074625), new SizeF(362.83f, 515.91f));
        sizes.Add(StringTable5.Lookup(-845074481), new SizeF(257.95f, 362.83f));
        sizes.Add(StringTable5.Lookup(-845074465), new SizeF(728.5f, 1031.81f));
        sizes.Add(StringTable5.Lookup(-845074449), new SizeF(515.91f, 728.5f));
        sizes.Add(StringTable5.Lookup(-845074433), new SizeF(155.91f, 257.95f));
        sizes.Add(StringTable5.Lookup(-845074552), new SizeF(595.28f, 935.43f));
        sizes.Add(StringTable5.Lookup(-845074516), new SizeF(153.07f, 243.78f));
        sizes.Add(StringTable5.Lookup(-845076409), new SizeF(623.62f, 623.62f));
        sizes.Add(StringTable5.Lookup(-845076381), new SizeF(932.6f, 1369.13f));
        sizes.Add(StringTable5.Lookup(-845076473), new SizeF(311.81f, 651.97f));
    }

    /// <summary>
    /// Performs a linear scan over every entry and returns the key of the first entry that
    /// StreamCopier.berg accepts for the stored size, the query and tolerance. The cost grows with
    /// the table on every call.
    /// </summary>
    public static string FindSizeName(SizeF size)
    {
        // Rebuilds the table before the scan so the loop never runs over a null dictionary; the
        // null-forgiving operator below relies on this.
        if (sizes == null)
        {
            Initialize();
        }
        foreach (KeyValuePair<string, SizeF> item in sizes!)
        {
            // When several entries pass, for example two stored sizes close to the same query, the
            // one the dictionary enumerates first wins.
            if (StreamCopier.berg(item.Value, size, PageSizes.tolerance))
            {
                return item.Key;
            }
        }
        // Reached only when no entry matches, so the caller gets this fixed looked-up string and
        // never null.
        return StringTable5.Lookup(-845076446);
    }

    /// <summary>
    /// Performs an exact, case-sensitive key lookup with the dictionary's default string comparer;
    /// unlike FindSizeName, no tolerance is involved.
    /// </summary>
    public static SizeF FindSize(string name)
    {
        if (PageSizes.sizes == null)
        {
            PageSizes.Initialize();
        }
        // ContainsKey throws ArgumentNullException for a null name, so callers must pass a
        // non-null string. A hit costs two hash lookups: ContainsKey, then the indexer.
        if (PageSizes.sizes!.ContainsKey(name))
        {
            return PageSizes.sizes[name];
        }
        // SizeF.Empty has zero width and height, so callers can test IsEmpty to detect an unknown
        // name.
        return SizeF.Empty;
    }

    /// <summary>
    /// Computed once from 2.0 by UnitConverter2.cgbm and passed to every berg comparison in
    /// FindSizeName; changing it changes which stored names are reported for a given size.
    /// </summary>
    private static readonly double tolerance = UnitConverter2.cgbm(2.0);
}
