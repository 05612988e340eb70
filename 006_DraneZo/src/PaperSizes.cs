/*
 * Looks up a name for a page size. A private table of named width and height pairs is filled once
 * in the static constructor, using keys produced by StringDecoder2. FindPaperName scans that table
 * for an entry DataHelpers.SizesAlmostEqual accepts within a tolerance of 2 mm converted to the
 * table's unit, and falls back to a separately decoded string when none matches. Nothing in the
 * class writes to the table after initialisation, so lookups depend only on the entries added
 * there and on Hashtable enumeration order.
 */
using System.Collections;
using System.Drawing;

internal static class PaperSizes
{
    /// <summary>
    /// Name-to-size table; Hashtable enumerates in hash order, not insertion order, so when several
    /// entries match a query, which name comes back is not fixed by the order of the Add calls.
    /// </summary>
    private static readonly Hashtable sizes;

    /// <summary>
    /// Match tolerance: 2 mm converted by UnitConverter6.MillimetersToPoints, so table sizes and
    /// queries must be in that unit; at 72 points per inch, 2 / 25.4 × 72 is about 5.67.
    /// </summary>
    private static readonly double epsilon;

    /// <summary>
    /// Runs once before first use. Hashtable.Add throws on a repeated key, so every decoded name
    /// must be distinct, or the class fails to initialise with a TypeInitializationException.
    /// </summary>
    static PaperSizes()
    {
        sizes = new Hashtable();
        epsilon = UnitConverter6.MillimetersToPoints(2.0);
        // Each SizeF holds width first, then height; every entry has width below height except one
        // that is wider than tall and one that is square.
        sizes.Add(StringDecoder2.GetString(1580237035), new SizeF(841.85f, 1190.55f));
        sizes.Add(StringDecoder2.GetString(1580237051), new SizeF(595.25f, 841.85f));
        sizes.Add(StringDecoder2.GetString(1580236939), new SizeF(419.5f, 595.25f));
        sizes.Add(StringDecoder2.GetString(1580236955), new SizeF(708.65f, 1000.6f));
        sizes.Add(StringDecoder2.GetString(1580236971), new SizeF(498.85f, 708.65f));
        sizes.Add(StringDecoder2.GetString(1580236979), new SizeF(311.8f, 623.6f));
        sizes.Add(StringDecoder2.GetString(1580237656), new SizeF(522f, 756f));
        sizes.Add(StringDecoder2.GetString(1580237688), new SizeF(576f, 936f));
        sizes.Add(StringDecoder2.GetString(1580237597), new SizeF(792f, 1224f));
        sizes.Add(StringDecoder2.GetString(1580237601), new SizeF(612f, 1008f));
        sizes.Add(StringDecoder2.GetString(1580237765), new SizeF(612f, 792f));
        sizes.Add(StringDecoder2.GetString(1580237800), new SizeF(720f, 1008f));
        sizes.Add(StringDecoder2.GetString(1580237708), new SizeF(576f, 720f));
        sizes.Add(StringDecoder2.GetString(1580237713), new SizeF(396f, 612f));
        // Within hundredths of the earlier 311.8 by 623.6 entry, so a query near that size can
        // match either, and enumeration order decides which name is returned.
        sizes.Add(StringDecoder2.GetString(1580237745), new SizeF(311.81f, 623.62f));
        sizes.Add(StringDecoder2.GetString(1580237401), new SizeF(493.23f, 666.14f));
        sizes.Add(StringDecoder2.GetString(1580237412), new SizeF(87.87f, 124.72f));
        sizes.Add(StringDecoder2.GetString(1580237431), new SizeF(124.72f, 175.75f));
        sizes.Add(StringDecoder2.GetString(1580237319), new SizeF(175.75f, 249.45f));
        sizes.Add(StringDecoder2.GetString(1580237335), new SizeF(73.7f, 104.88f));
        sizes.Add(StringDecoder2.GetString(1580237350), new SizeF(104.88f, 147.4f));
        sizes.Add(StringDecoder2.GetString(1580237366), new SizeF(249.45f, 354.33f));
        sizes.Add(StringDecoder2.GetString(1580237510), new SizeF(2004.09f, 2834.65f));
        sizes.Add(StringDecoder2.GetString(1580237526), new SizeF(2834.65f, 4008.19f));
        sizes.Add(StringDecoder2.GetString(1580237542), new SizeF(1000.63f, 1417.32f));
        sizes.Add(StringDecoder2.GetString(1580237558), new SizeF(1417.32f, 2004.09f));
        sizes.Add(StringDecoder2.GetString(1580237446), new SizeF(297.64f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580237462), new SizeF(1683.78f, 2383.94f));
        sizes.Add(StringDecoder2.GetString(1580237478), new SizeF(2383.94f, 3370.39f));
        sizes.Add(StringDecoder2.GetString(1580237494), new SizeF(1190.55f, 1683.78f));
        sizes.Add(StringDecoder2.GetString(1580240198), new SizeF(667.56f, 913.61f));
        sizes.Add(StringDecoder2.GetString(1580240237), new SizeF(229.61f, 323.15f));
        sizes.Add(StringDecoder2.GetString(1580240253), new SizeF(323.15f, 459.21f));
        sizes.Add(StringDecoder2.GetString(1580240141), new SizeF(147.4f, 209.76f));
        sizes.Add(StringDecoder2.GetString(1580240157), new SizeF(209.76f, 297.64f));
        sizes.Add(StringDecoder2.GetString(1580240173), new SizeF(569.76f, 782.36f));
        // Within hundredths of the earlier 708.65 by 1000.6 entry, with the same dependence on
        // enumeration order.
        sizes.Add(StringDecoder2.GetString(1580240184), new SizeF(708.66f, 1000.63f));
        sizes.Add(StringDecoder2.GetString(1580240320), new SizeF(912.76f, 1261.42f));
        sizes.Add(StringDecoder2.GetString(1580240367), new SizeF(323.15f, 649.13f));
        sizes.Add(StringDecoder2.GetString(1580240369), new SizeF(907.09f, 1275.59f));
        sizes.Add(StringDecoder2.GetString(1580240259), new SizeF(79.37f, 113.39f));
        sizes.Add(StringDecoder2.GetString(1580240274), new SizeF(113.39f, 161.57f));
        sizes.Add(StringDecoder2.GetString(1580240290), new SizeF(161.57f, 229.61f));
        sizes.Add(StringDecoder2.GetString(1580240306), new SizeF(459.21f, 649.13f));
        sizes.Add(StringDecoder2.GetString(1580239938), new SizeF(649.13f, 918.43f));
        sizes.Add(StringDecoder2.GetString(1580239954), new SizeF(1836.85f, 2599.37f));
        sizes.Add(StringDecoder2.GetString(1580239970), new SizeF(2599.37f, 3676.54f));
        sizes.Add(StringDecoder2.GetString(1580239986), new SizeF(918.43f, 1298.27f));
        sizes.Add(StringDecoder2.GetString(1580239874), new SizeF(1298.27f, 1836.85f));
        sizes.Add(StringDecoder2.GetString(1580239890), new SizeF(360f, 828f));
        sizes.Add(StringDecoder2.GetString(1580240075), new SizeF(864.57f, 1380.47f));
        sizes.Add(StringDecoder2.GetString(1580240110), new SizeF(684f, 864f));
        sizes.Add(StringDecoder2.GetString(1580240008), new SizeF(1584f, 2448f));
        sizes.Add(StringDecoder2.GetString(1580240047), new SizeF(342f, 792f));
        sizes.Add(StringDecoder2.GetString(1580240708), new SizeF(288f, 432f));
        sizes.Add(StringDecoder2.GetString(1580240750), new SizeF(288f, 576f));
        sizes.Add(StringDecoder2.GetString(1580240752), new SizeF(279f, 504f));
        sizes.Add(StringDecoder2.GetString(1580240686), new SizeF(720f, 792f));
        sizes.Add(StringDecoder2.GetString(1580240690), new SizeF(261f, 468f));
        sizes.Add(StringDecoder2.GetString(1580240875), new SizeF(609.45f, 779.53f));
        sizes.Add(StringDecoder2.GetString(1580240782), new SizeF(297f, 684f));
        sizes.Add(StringDecoder2.GetString(1580240807), new SizeF(324f, 747f));
        sizes.Add(StringDecoder2.GetString(1580240476), new SizeF(1224f, 1584f));
        sizes.Add(StringDecoder2.GetString(1580240483), new SizeF(648f, 792f));
        sizes.Add(StringDecoder2.GetString(1580240388), new SizeF(720f, 864f));
        sizes.Add(StringDecoder2.GetString(1580240424), new SizeF(612f, 864f));
        sizes.Add(StringDecoder2.GetString(1580240604), new SizeF(1728f, 2592f));
        sizes.Add(StringDecoder2.GetString(1580240631), new SizeF(643.46f, 1009.13f));
        sizes.Add(StringDecoder2.GetString(1580240538), new SizeF(648f, 864f));
        sizes.Add(StringDecoder2.GetString(1580239181), new SizeF(279f, 639f));
        sizes.Add(StringDecoder2.GetString(1580239211), new SizeF(841.68f, 1296f));
        sizes.Add(StringDecoder2.GetString(1580239108), new SizeF(612f, 913.68f));
        sizes.Add(StringDecoder2.GetString(1580239143), new SizeF(1008f, 1224f));
        sizes.Add(StringDecoder2.GetString(1580239307), new SizeF(360f, 504f));
        sizes.Add(StringDecoder2.GetString(1580239341), new SizeF(864f, 1296f));
        sizes.Add(StringDecoder2.GetString(1580239236), new SizeF(1296f, 1728f));
        sizes.Add(StringDecoder2.GetString(1580239295), new SizeF(612f, 936f));
        sizes.Add(StringDecoder2.GetString(1580238934), new SizeF(2592f, 3456f));
        sizes.Add(StringDecoder2.GetString(1580238857), new SizeF(2448f, 3168f));
        sizes.Add(StringDecoder2.GetString(1580238892), new SizeF(289.13f, 498.9f));
        sizes.Add(StringDecoder2.GetString(1580238901), new SizeF(453.54f, 651.97f));
        sizes.Add(StringDecoder2.GetString(1580239042), new SizeF(340.16f, 875.91f));
        sizes.Add(StringDecoder2.GetString(1580239083), new SizeF(340.16f, 651.97f));
        sizes.Add(StringDecoder2.GetString(1580239088), new SizeF(311.81f, 589.61f));
        sizes.Add(StringDecoder2.GetString(1580239001), new SizeF(289.13f, 467.72f));
        sizes.Add(StringDecoder2.GetString(1580239014), new SizeF(413.86f, 609.45f));
        sizes.Add(StringDecoder2.GetString(1580239025), new SizeF(274.96f, 428.03f));
        // Same size as the previous entry under another key; for this size, whichever of the two
        // the enumeration reaches first is returned.
        sizes.Add(StringDecoder2.GetString(1580239709), new SizeF(274.96f, 428.03f));
        sizes.Add(StringDecoder2.GetString(1580239724), new SizeF(354.33f, 498.9f));
        sizes.Add(StringDecoder2.GetString(1580239733), new SizeF(252.28f, 360f));
        sizes.Add(StringDecoder2.GetString(1580239619), new SizeF(277.8f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580239655), new SizeF(283.46f, 419.53f));
        // The only entry whose width exceeds its height.
        sizes.Add(StringDecoder2.GetString(1580239813), new SizeF(566.93f, 419.53f));
        sizes.Add(StringDecoder2.GetString(1580239841), new SizeF(340.16f, 498.9f));
        sizes.Add(StringDecoder2.GetString(1580239749), new SizeF(566.93f, 839.06f));
        // Differs from the 360 by 504 entry only in height, by 0.57, far inside the tolerance.
        sizes.Add(StringDecoder2.GetString(1580239778), new SizeF(360f, 504.57f));
        sizes.Add(StringDecoder2.GetString(1580239435), new SizeF(297.64f, 666.14f));
        sizes.Add(StringDecoder2.GetString(1580239471), new SizeF(680.31f, 941.1f));
        sizes.Add(StringDecoder2.GetString(1580239474), new SizeF(255.12f, 581.1f));
        sizes.Add(StringDecoder2.GetString(1580239377), new SizeF(612.28f, 785.2f));
        sizes.Add(StringDecoder2.GetString(1580239412), new SizeF(340.16f, 666.14f));
        sizes.Add(StringDecoder2.GetString(1580239579), new SizeF(277.8f, 538.58f));
        sizes.Add(StringDecoder2.GetString(1580239615), new SizeF(90.71f, 127.56f));
        sizes.Add(StringDecoder2.GetString(1580239502), new SizeF(181.42f, 257.95f));
        sizes.Add(StringDecoder2.GetString(1580239518), new SizeF(127.56f, 181.42f));
        sizes.Add(StringDecoder2.GetString(1580239534), new SizeF(1459.84f, 2063.62f));
        sizes.Add(StringDecoder2.GetString(1580239550), new SizeF(1031.81f, 1459.84f));
        sizes.Add(StringDecoder2.GetString(1580242254), new SizeF(2919.69f, 4127.24f));
        sizes.Add(StringDecoder2.GetString(1580242270), new SizeF(2063.62f, 2919.69f));
        sizes.Add(StringDecoder2.GetString(1580242286), new SizeF(362.83f, 515.91f));
        sizes.Add(StringDecoder2.GetString(1580242302), new SizeF(257.95f, 362.83f));
        sizes.Add(StringDecoder2.GetString(1580242190), new SizeF(728.5f, 1031.81f));
        sizes.Add(StringDecoder2.GetString(1580242206), new SizeF(515.91f, 728.5f));
        sizes.Add(StringDecoder2.GetString(1580242222), new SizeF(155.91f, 257.95f));
        sizes.Add(StringDecoder2.GetString(1580242231), new SizeF(595.28f, 935.43f));
        sizes.Add(StringDecoder2.GetString(1580242395), new SizeF(153.07f, 243.78f));
        // The only square entry.
        sizes.Add(StringDecoder2.GetString(1580242406), new SizeF(623.62f, 623.62f));
        sizes.Add(StringDecoder2.GetString(1580242306), new SizeF(932.6f, 1369.13f));
        sizes.Add(StringDecoder2.GetString(1580242342), new SizeF(311.81f, 651.97f));
    }

    /// <summary>
    /// Linear scan over all 119 entries that returns the first name whose size
    /// DataHelpers.SizesAlmostEqual accepts against sz with the shared tolerance.
    /// </summary>
    internal static string FindPaperName(SizeF sz)
    {
        // Each Value is a boxed SizeF and each Key a string, exactly as the static constructor
        // added them; the casts below rely on that.
        foreach (DictionaryEntry size in sizes)
        {
            if (DataHelpers.SizesAlmostEqual((SizeF)size.Value, sz, epsilon))
            {
                return (string)size.Key;
            }
        }
        // Fallback returned when no entry is accepted, so callers always get a string from this
        // method rather than null.
        return StringDecoder2.GetString(1580242013);
    }
}
