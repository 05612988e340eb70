/*
 * Maps page sizes to names. A static table, built once by the type initializer, holds each name's
 * width and height, and FindNameBySize scans it for the best match to a page. A table size counts
 * only when SizesApproxEqual accepts it within a tolerance computed from 2 via
 * CentimetresToPoints. Accepted sizes are scored by how far their sides lie from the page, also
 * tried rotated. The table is only read after initialization, and a fixed fallback name is
 * returned when nothing matches.
 */
using System.Collections;

internal sealed class PaperSizes
{
    //Paper Size To Name Map
    private static readonly System.Collections.Hashtable paperSizes;
    /// <summary>
    /// Computed once and passed unchanged to SizesApproxEqual for every entry, large or small.
    /// </summary>
    private static readonly double tolerance;

    static PaperSizes()
    {
        // Hashtable.Add throws ArgumentException on a duplicate key, so every name below must be
        // distinct, or the type initializer fails and later use of the class throws
        // TypeInitializationException.
        paperSizes = new System.Collections.Hashtable();
        tolerance = UnitConverter2.CentimetresToPoints(2d);

        // This entry and the next two chain, each short side becoming the next entry's long side:
        // 841.85x1190.55, 595.25x841.85, 419.5x595.25.
        paperSizes.Add(StringTable.GetString2(-231368705), new System.Drawing.SizeF(841.85f, 1190.55f));
        paperSizes.Add(StringTable.GetString2(-231368753), new System.Drawing.SizeF(595.25f, 841.85f));
        paperSizes.Add(StringTable.GetString2(-231368737), new System.Drawing.SizeF(419.5f, 595.25f));
        // 708.65x1000.6 nearly repeats the later 708.66x1000.63 entry; both fall within tolerance
        // of the same pages, and the smaller summed distance picks between them.
        paperSizes.Add(StringTable.GetString2(-231368785), new System.Drawing.SizeF(708.65f, 1000.6f));
        paperSizes.Add(StringTable.GetString2(-231368769), new System.Drawing.SizeF(498.85f, 708.65f));
        // This entry and the later 311.81x623.62 differ by only 0.03 in summed distance, so an
        // exact 311.8x623.6 page picks this one at distance 0.
        paperSizes.Add(StringTable.GetString2(-231368825), new System.Drawing.SizeF(311.8f, 623.6f));
        // Most sizes are stored with width below height; FindNameBySize also tries the page
        // rotated, so a landscape page still matches an upright entry.
        paperSizes.Add(StringTable.GetString2(-231369106), new System.Drawing.SizeF(522f, 756f));
        paperSizes.Add(StringTable.GetString2(-231369138), new System.Drawing.SizeF(576f, 936f));
        paperSizes.Add(StringTable.GetString2(-231369135), new System.Drawing.SizeF(792f, 1224f));
        paperSizes.Add(StringTable.GetString2(-231369163), new System.Drawing.SizeF(612f, 1008f));
        paperSizes.Add(StringTable.GetString2(-231369191), new System.Drawing.SizeF(612f, 792f));
        paperSizes.Add(StringTable.GetString2(-231368962), new System.Drawing.SizeF(720f, 1008f));
        paperSizes.Add(StringTable.GetString2(-231369022), new System.Drawing.SizeF(576f, 720f));
        paperSizes.Add(StringTable.GetString2(-231369051), new System.Drawing.SizeF(396f, 612f));
        paperSizes.Add(StringTable.GetString2(-231369083), new System.Drawing.SizeF(311.81f, 623.62f));
        paperSizes.Add(StringTable.GetString2(-231369363), new System.Drawing.SizeF(493.23f, 666.14f));
        // 87.87x124.72, 124.72x175.75, 175.75x249.45 and 249.45x354.33 chain short side to long
        // side, but linked entries need not be adjacent: 73.7x104.88 and 104.88x147.4 sit between
        // them.
        paperSizes.Add(StringTable.GetString2(-231369350), new System.Drawing.SizeF(87.87f, 124.72f));
        paperSizes.Add(StringTable.GetString2(-231369397), new System.Drawing.SizeF(124.72f, 175.75f));
        paperSizes.Add(StringTable.GetString2(-231369381), new System.Drawing.SizeF(175.75f, 249.45f));
        paperSizes.Add(StringTable.GetString2(-231369429), new System.Drawing.SizeF(73.7f, 104.88f));
        paperSizes.Add(StringTable.GetString2(-231369420), new System.Drawing.SizeF(104.88f, 147.4f));
        paperSizes.Add(StringTable.GetString2(-231369468), new System.Drawing.SizeF(249.45f, 354.33f));
        // Some entries exceed 4000 on one side, such as 2834.65x4008.19. The same absolute
        // tolerance is passed for them as for the smallest sizes, so relative to a large sheet the
        // margin is far narrower.
        paperSizes.Add(StringTable.GetString2(-231369452), new System.Drawing.SizeF(2004.09f, 2834.65f));
        paperSizes.Add(StringTable.GetString2(-231369244), new System.Drawing.SizeF(2834.65f, 4008.19f));
        paperSizes.Add(StringTable.GetString2(-231369228), new System.Drawing.SizeF(1000.63f, 1417.32f));
        paperSizes.Add(StringTable.GetString2(-231369276), new System.Drawing.SizeF(1417.32f, 2004.09f));
        paperSizes.Add(StringTable.GetString2(-231369260), new System.Drawing.SizeF(297.64f, 419.53f));
        paperSizes.Add(StringTable.GetString2(-231369308), new System.Drawing.SizeF(1683.78f, 2383.94f));
        paperSizes.Add(StringTable.GetString2(-231369292), new System.Drawing.SizeF(2383.94f, 3370.39f));
        paperSizes.Add(StringTable.GetString2(-231369340), new System.Drawing.SizeF(1190.55f, 1683.78f));
        paperSizes.Add(StringTable.GetString2(-231369324), new System.Drawing.SizeF(667.56f, 913.61f));
        paperSizes.Add(StringTable.GetString2(-231369631), new System.Drawing.SizeF(229.61f, 323.15f));
        paperSizes.Add(StringTable.GetString2(-231369615), new System.Drawing.SizeF(323.15f, 459.21f));
        paperSizes.Add(StringTable.GetString2(-231369663), new System.Drawing.SizeF(147.4f, 209.76f));
        paperSizes.Add(StringTable.GetString2(-231369647), new System.Drawing.SizeF(209.76f, 297.64f));
        paperSizes.Add(StringTable.GetString2(-231369695), new System.Drawing.SizeF(569.76f, 782.36f));
        paperSizes.Add(StringTable.GetString2(-231369714), new System.Drawing.SizeF(708.66f, 1000.63f));
        paperSizes.Add(StringTable.GetString2(-231369706), new System.Drawing.SizeF(912.76f, 1261.42f));
        paperSizes.Add(StringTable.GetString2(-231369501), new System.Drawing.SizeF(323.15f, 649.13f));
        paperSizes.Add(StringTable.GetString2(-231369531), new System.Drawing.SizeF(907.09f, 1275.59f));
        paperSizes.Add(StringTable.GetString2(-231369513), new System.Drawing.SizeF(79.37f, 113.39f));
        paperSizes.Add(StringTable.GetString2(-231369568), new System.Drawing.SizeF(113.39f, 161.57f));
        paperSizes.Add(StringTable.GetString2(-231369552), new System.Drawing.SizeF(161.57f, 229.61f));
        paperSizes.Add(StringTable.GetString2(-231369600), new System.Drawing.SizeF(459.21f, 649.13f));
        paperSizes.Add(StringTable.GetString2(-231369584), new System.Drawing.SizeF(649.13f, 918.43f));
        // 1836.85x2599.37, 2599.37x3676.54, 918.43x1298.27 and 1298.27x1836.85 chain the same way,
        // again out of size order.
        paperSizes.Add(StringTable.GetString2(-231369888), new System.Drawing.SizeF(1836.85f, 2599.37f));
        paperSizes.Add(StringTable.GetString2(-231369872), new System.Drawing.SizeF(2599.37f, 3676.54f));
        paperSizes.Add(StringTable.GetString2(-231369920), new System.Drawing.SizeF(918.43f, 1298.27f));
        paperSizes.Add(StringTable.GetString2(-231369904), new System.Drawing.SizeF(1298.27f, 1836.85f));
        paperSizes.Add(StringTable.GetString2(-231369952), new System.Drawing.SizeF(360f, 828f));
        paperSizes.Add(StringTable.GetString2(-231369953), new System.Drawing.SizeF(864.57f, 1380.47f));
        paperSizes.Add(StringTable.GetString2(-231369732), new System.Drawing.SizeF(684f, 864f));
        paperSizes.Add(StringTable.GetString2(-231369762), new System.Drawing.SizeF(1584f, 2448f));
        paperSizes.Add(StringTable.GetString2(-231369821), new System.Drawing.SizeF(342f, 792f));
        paperSizes.Add(StringTable.GetString2(-231369830), new System.Drawing.SizeF(288f, 432f));
        paperSizes.Add(StringTable.GetString2(-231370116), new System.Drawing.SizeF(288f, 576f));
        paperSizes.Add(StringTable.GetString2(-231370170), new System.Drawing.SizeF(279f, 504f));
        paperSizes.Add(StringTable.GetString2(-231370180), new System.Drawing.SizeF(720f, 792f));
        paperSizes.Add(StringTable.GetString2(-231370240), new System.Drawing.SizeF(261f, 468f));
        paperSizes.Add(StringTable.GetString2(-231369985), new System.Drawing.SizeF(609.45f, 779.53f));
        paperSizes.Add(StringTable.GetString2(-231370020), new System.Drawing.SizeF(297f, 684f));
        paperSizes.Add(StringTable.GetString2(-231370053), new System.Drawing.SizeF(324f, 747f));
        paperSizes.Add(StringTable.GetString2(-231370094), new System.Drawing.SizeF(1224f, 1584f));
        paperSizes.Add(StringTable.GetString2(-231370377), new System.Drawing.SizeF(648f, 792f));
        paperSizes.Add(StringTable.GetString2(-231370406), new System.Drawing.SizeF(720f, 864f));
        paperSizes.Add(StringTable.GetString2(-231370434), new System.Drawing.SizeF(612f, 864f));
        paperSizes.Add(StringTable.GetString2(-231370478), new System.Drawing.SizeF(1728f, 2592f));
        paperSizes.Add(StringTable.GetString2(-231370293), new System.Drawing.SizeF(643.46f, 1009.13f));
        paperSizes.Add(StringTable.GetString2(-231370328), new System.Drawing.SizeF(648f, 864f));
        paperSizes.Add(StringTable.GetString2(-231370367), new System.Drawing.SizeF(279f, 639f));
        paperSizes.Add(StringTable.GetString2(-231370625), new System.Drawing.SizeF(841.68f, 1296f));
        paperSizes.Add(StringTable.GetString2(-231370662), new System.Drawing.SizeF(612f, 913.68f));
        paperSizes.Add(StringTable.GetString2(-231370693), new System.Drawing.SizeF(1008f, 1224f));
        paperSizes.Add(StringTable.GetString2(-231370721), new System.Drawing.SizeF(360f, 504f));
        paperSizes.Add(StringTable.GetString2(-231370527), new System.Drawing.SizeF(864f, 1296f));
        paperSizes.Add(StringTable.GetString2(-231370534), new System.Drawing.SizeF(1296f, 1728f));
        paperSizes.Add(StringTable.GetString2(-231370573), new System.Drawing.SizeF(612f, 936f));
        paperSizes.Add(StringTable.GetString2(-231370908), new System.Drawing.SizeF(2592f, 3456f));
        paperSizes.Add(StringTable.GetString2(-231370915), new System.Drawing.SizeF(2448f, 3168f));
        paperSizes.Add(StringTable.GetString2(-231370974), new System.Drawing.SizeF(289.13f, 498.9f));
        paperSizes.Add(StringTable.GetString2(-231370999), new System.Drawing.SizeF(453.54f, 651.97f));
        paperSizes.Add(StringTable.GetString2(-231370992), new System.Drawing.SizeF(340.16f, 875.91f));
        paperSizes.Add(StringTable.GetString2(-231370753), new System.Drawing.SizeF(340.16f, 651.97f));
        paperSizes.Add(StringTable.GetString2(-231370810), new System.Drawing.SizeF(311.81f, 589.61f));
        paperSizes.Add(StringTable.GetString2(-231370835), new System.Drawing.SizeF(289.13f, 467.72f));
        paperSizes.Add(StringTable.GetString2(-231370828), new System.Drawing.SizeF(413.86f, 609.45f));
        // This entry and the next store the same size, 274.96x428.03, under two names, so every
        // page within tolerance scores them equally and the name that sorts first ordinally always
        // wins.
        paperSizes.Add(StringTable.GetString2(-231370875), new System.Drawing.SizeF(274.96f, 428.03f));
        paperSizes.Add(StringTable.GetString2(-231370863), new System.Drawing.SizeF(274.96f, 428.03f));
        paperSizes.Add(StringTable.GetString2(-231371166), new System.Drawing.SizeF(354.33f, 498.9f));
        paperSizes.Add(StringTable.GetString2(-231371191), new System.Drawing.SizeF(252.28f, 360f));
        paperSizes.Add(StringTable.GetString2(-231371177), new System.Drawing.SizeF(277.8f, 419.53f));
        paperSizes.Add(StringTable.GetString2(-231371205), new System.Drawing.SizeF(283.46f, 419.53f));
        // 566.93x419.53 is stored wider than high; the rotated distance lets an upright
        // 419.53x566.93 page score 0 against it.
        paperSizes.Add(StringTable.GetString2(-231371239), new System.Drawing.SizeF(566.93f, 419.53f));
        paperSizes.Add(StringTable.GetString2(-231371019), new System.Drawing.SizeF(340.16f, 498.9f));
        paperSizes.Add(StringTable.GetString2(-231371047), new System.Drawing.SizeF(566.93f, 839.06f));
        paperSizes.Add(StringTable.GetString2(-231371088), new System.Drawing.SizeF(360f, 504.57f));
        paperSizes.Add(StringTable.GetString2(-231371105), new System.Drawing.SizeF(297.64f, 666.14f));
        paperSizes.Add(StringTable.GetString2(-231371421), new System.Drawing.SizeF(680.31f, 941.1f));
        paperSizes.Add(StringTable.GetString2(-231371456), new System.Drawing.SizeF(255.12f, 581.1f));
        paperSizes.Add(StringTable.GetString2(-231371483), new System.Drawing.SizeF(612.28f, 785.2f));
        paperSizes.Add(StringTable.GetString2(-231371510), new System.Drawing.SizeF(340.16f, 666.14f));
        paperSizes.Add(StringTable.GetString2(-231371281), new System.Drawing.SizeF(277.8f, 538.58f));
        // 90.71x127.56 up to 2919.69x4127.24 form one more chain whose members are spread out of
        // order.
        paperSizes.Add(StringTable.GetString2(-231371277), new System.Drawing.SizeF(90.71f, 127.56f));
        paperSizes.Add(StringTable.GetString2(-231371300), new System.Drawing.SizeF(181.42f, 257.95f));
        paperSizes.Add(StringTable.GetString2(-231371348), new System.Drawing.SizeF(127.56f, 181.42f));
        paperSizes.Add(StringTable.GetString2(-231371332), new System.Drawing.SizeF(1459.84f, 2063.62f));
        paperSizes.Add(StringTable.GetString2(-231371380), new System.Drawing.SizeF(1031.81f, 1459.84f));
        paperSizes.Add(StringTable.GetString2(-231371364), new System.Drawing.SizeF(2919.69f, 4127.24f));
        paperSizes.Add(StringTable.GetString2(-231371668), new System.Drawing.SizeF(2063.62f, 2919.69f));
        paperSizes.Add(StringTable.GetString2(-231371652), new System.Drawing.SizeF(362.83f, 515.91f));
        paperSizes.Add(StringTable.GetString2(-231371700), new System.Drawing.SizeF(257.95f, 362.83f));
        paperSizes.Add(StringTable.GetString2(-231371684), new System.Drawing.SizeF(728.5f, 1031.81f));
        paperSizes.Add(StringTable.GetString2(-231371732), new System.Drawing.SizeF(515.91f, 728.5f));
        paperSizes.Add(StringTable.GetString2(-231371716), new System.Drawing.SizeF(155.91f, 257.95f));
        paperSizes.Add(StringTable.GetString2(-231371765), new System.Drawing.SizeF(595.28f, 935.43f));
        paperSizes.Add(StringTable.GetString2(-231371537), new System.Drawing.SizeF(153.07f, 243.78f));
        // A square size, so its direct and rotated distances are always equal.
        paperSizes.Add(StringTable.GetString2(-231371532), new System.Drawing.SizeF(623.62f, 623.62f));
        paperSizes.Add(StringTable.GetString2(-231371568), new System.Drawing.SizeF(932.6f, 1369.13f));
        paperSizes.Add(StringTable.GetString2(-231371596), new System.Drawing.SizeF(311.81f, 651.97f));
    }

    public PaperSizes()
    {
    }

    /// <summary>
    /// When several sizes lie within tolerance, the name of the closest size is returned, with
    /// ties broken by name. Sizes within 2 cm of each other, such as 612x792 and 648x792,
    /// can overlap.
    /// </summary>
    internal static string FindNameBySize(System.Drawing.SizeF pageSize)
    {
        // Every entry is visited, since the best match can sit anywhere in the unordered
        // Hashtable; the first match found is not final.
        System.Collections.IDictionaryEnumerator enu = paperSizes.GetEnumerator();
        string bestName = null;
        // double.MaxValue marks no match yet; any accepted entry has a finite distance and
        // replaces it.
        double bestDist = double.MaxValue;
        while (enu.MoveNext())
        {
            System.Drawing.SizeF source = (System.Drawing.SizeF)enu.Value;
            if (DataConversionHelper.SizesApproxEqual(source, pageSize, tolerance))
            {
                string name = (string)(enu.Key);
                // Example: page 600x845 against 595.25x841.85 gives 4.75 + 3.15 = 7.9 as given and
                // 249.75 + 241.85 = 491.6 rotated, so the distance is 7.9.
                double dist = System.Math.Min(
                    System.Math.Abs(source.Width - pageSize.Width) + System.Math.Abs(source.Height - pageSize.Height),
                    System.Math.Abs(source.Width - pageSize.Height) + System.Math.Abs(source.Height - pageSize.Width));
                // CompareOrdinal makes the tie-break independent of culture, so equal distances
                // give the same name whatever order the Hashtable yields.
                if (dist < bestDist || (dist == bestDist && string.CompareOrdinal(name, bestName) < 0))
                {
                    bestDist = dist;
                    bestName = name;
                }
            }
        }
        if (bestName != null)
            return bestName;
        // Reached when no entry passed SizesApproxEqual; callers get this fixed StringTable name
        // rather than null.
        return StringTable.GetString2(-231371631);
    }
}
