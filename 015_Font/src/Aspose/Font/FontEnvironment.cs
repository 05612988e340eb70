/*
 * Holds process-wide font settings behind one shared instance, Current: a parsing strictness mode,
 * a fixed platform id, a registry of font-specific encodings and common CFF settings. The static
 * constructor registers two glyph-name tables in that registry under the names LaTeX-ecrm and
 * LaTeX-ecbx. The nested EncodingTables class builds both tables when it is first touched.
 * Strictness is stored per instance, while the encoding registry and the CFF settings are static,
 * so every instance shares them.
 */
using Aspose.Font.Cff;
using Aspose.Font.Type1;

namespace Aspose.Font
{
    /// <summary>
    /// Collects controls important global for the Aspose.Font package
    /// </summary>
    public class FontEnvironment
    {
        /// <summary>
        /// Two modes that code reading Strictness can choose between; the enum itself changes no
        /// behaviour.
        /// </summary>
        public enum ParsingStrictness
        {
            Strict,
            Tolerant
        }

        /// <summary>
        /// Per instance and Tolerant until set; because Current is one shared object, setting it
        /// there changes the mode for every caller that reads it through Current.
        /// </summary>
        private ParsingStrictness strictness = ParsingStrictness.Tolerant;

        /// <summary>
        /// Created during type initialization, before specificEncodings is assigned, which works
        /// because the empty instance constructor touches no static state.
        /// </summary>
        private static readonly FontEnvironment current = new FontEnvironment();

        /// <summary>
        /// Static field initializers run before the static constructor body, so this registry
        /// already exists when the two encodings are registered below.
        /// </summary>
        private static readonly FontSpecificEncodings specificEncodings = new FontSpecificEncodings();
        private static readonly CffFontsSettings COMMON_FONTS_SETTINGS = new CffFontsSettings();
        /// <summary>
        /// Internal, so outside code reaches the settings only through Current; any other instance
        /// made inside the assembly shares the static encodings and CFF settings but has its own
        /// strictness.
        /// </summary>
        internal FontEnvironment()
        {
        }

        static FontEnvironment()
        {
            // Reading EncodingTables here runs its static initializers, so both tables are built
            // once, at this point, from their id arrays.
            specificEncodings.RegisterEncoding("LaTeX-ecrm", EncodingTables.PrimaryGlyphNames);
            specificEncodings.RegisterEncoding("LaTeX-ecbx", EncodingTables.SecondaryGlyphNames);
        }

        /// <summary>
        /// Gets the current FontManager
        /// </summary>
        public static FontEnvironment Current
        {
            get { return current; }
        }

        /// <summary>
        /// Gets platform ID that Font uses in system font parsing
        /// </summary>
        public int CurrentPlatformId
        {
            // A constant: the value is 3 for every instance, and no setting changes it.
            get { return 3; }
        }

        /// <summary>
        /// Parsing strictness that Font uses in font parsing
        /// </summary>
        public ParsingStrictness Strictness
        {
            get { return strictness; }
            set { strictness = value; }
        }

        /// <summary>
        /// Gets resolver of font specific character codes encoding.
        /// </summary>
        public FontSpecificEncodings FontSpecificEncodings
        {
            // An instance accessor over static state, so every FontEnvironment returns the same
            // registry, including the two entries added in the static constructor.
            get { return specificEncodings; }
        }

        /// <summary>
        /// Common fonts settings for CFF font description dictionary parsing
        /// Used for copyright and fsType notice of CFF font file enrichment
        /// </summary>
        public static CffFontsSettings CffCommonFontsSettings
        {
            get { return COMMON_FONTS_SETTINGS; }
        }

        /// <summary>
        /// Glyph name tables of 256 character codes; codes 0-31 and 127-160 are unassigned.
        /// </summary>
        internal sealed class EncodingTables
        {
            /// <summary>
            /// Each table is indexed directly by character code 0 to 255; slots that are never
            /// filled stay null.
            /// </summary>
            private const int TableSize = 256;
            private const int LowerRangeStart = 32;
            private const int UpperRangeStart = 161;

            /// <summary>
            /// Each id array holds 95 entries, so the lower array fills codes 32 through 126 and
            /// the upper array fills codes 161 through 255. Here the zeros at upper positions 79
            /// and 94 leave codes 240 and 255 unassigned.
            /// </summary>
            public static readonly string[] PrimaryGlyphNames = BuildTable(
                new int[]
                {
                    1905224500, 1905224512, 1905206439, 1905224540, 1905206455, 1905224574, 1905224584, 1905206469, 1905224617, 1905224633,
                    1905206484, 1905224665, 1905224676, 1905226547, 1905224701, 1905224718, 1905224730, 1905224737, 1905224751, 1905224757,
                    1905224769, 1905224780, 1905224795, 1905224801, 1905224813, 1905224825, 1905224836, 1905224848, 1905224864, 1905224879,
                    1905224891, 1905224901, 1905206507, 1905206523, 1905206535, 1905206546, 1905206552, 1905206564, 1905206582, 1905206588,
                    1905206600, 1905206614, 1905206621, 1905206638, 1905206650, 1905206663, 1905206668, 1905206677, 1905206695, 1905206700,
                    1905206712, 1905206726, 1905206738, 1905206744, 1905206762, 1905206775, 1905206787, 1905206792, 1905206806, 1905225133,
                    1905206813, 1905225171, 1905206829, 1905225204, 1905206849, 1905206865, 1905206877, 1905206888, 1905206902, 1905206914,
                    1905206924, 1905206938, 1905206950, 1905206956, 1905206971, 1905206982, 1905206994, 1905226343, 1905207007, 1905207012,
                    1905207030, 1905207039, 1905207051, 1905207057, 1905207069, 1905207083, 1905207093, 1905207110, 1905207122, 1905207131,
                    1905207137, 1905225445, 1905225461, 1905225475, 1905207148
                },
                new int[]
                {
                    1905207166, 1905207177, 1905207194, 1905225548, 1905207210, 1905225573, 1905207221, 1905207232, 1905207250, 1905207262,
                    1905207274, 1905207290, 1905207306, 1905207316, 1905207333, 1905226467, 1905207349, 1905207365, 1905207382, 1905226565,
                    1905207397, 1905207416, 1905225814, 1905226438, 1905207438, 1905207449, 1905207471, 1905225904, 1905207485, 1905207507,
                    1905207526, 1905207547, 1905207559, 1905207574, 1905207585, 1905207607, 1905207624, 1905207641, 1905207656, 1905207679,
                    1905207691, 1905207708, 1905207729, 1905207745, 1905207764, 1905207787, 1905207797, 1905207818, 1905207830, 1905207841,
                    1905207861, 1905207886, 1905207907, 1905207917, 1905207935, 1905226326, 1905207945, 1905207966, 1905207982, 1905207997,
                    1905208016, 1905208033, 1905208053, 1905208072, 1905208090, 1905208106, 1905208121, 1905208141, 1905208161, 1905208177,
                    1905208199, 1905208213, 1905208235, 1905208255, 1905208275, 1905208295, 1905208309, 1905208328, 1905208350, 0,
                    1905208360, 1905208377, 1905208392, 1905208409, 1905208430, 1905208447, 1905208466, 1905208481, 1905208500, 1905208521,
                    1905208546, 1905208567, 1905208586, 1905208606, 0
                });

            /// <summary>
            /// Same layout as the primary table. The first id equals the primary one, so code 32
            /// gets the same name in both tables, and codes 240 and 255 again stay unassigned.
            /// </summary>
            public static readonly string[] SecondaryGlyphNames = BuildTable(
                new int[]
                {
                    1905224500, 1905208621, 1905208634, 1905208643, 1905208654, 1905208663, 1905208668, 1905208677, 1905208688, 1905208703,
                    1905208714, 1905208720, 1905208734, 1905208740, 1905208754, 1905208760, 1905208774, 1905208781, 1905208795, 1905208801,
                    1905208815, 1905208821, 1905208835, 1905208841, 1905208855, 1905208861, 1905208875, 1905208881, 1905208895, 1905208901,
                    1905208914, 1905208923, 1905208928, 1905208937, 1905208951, 1905208957, 1905208971, 1905208977, 1905208991, 1905208997,
                    1905209011, 1905209017, 1905209031, 1905209037, 1905209051, 1905209057, 1905209071, 1905209077, 1905209091, 1905209097,
                    1905209111, 1905209117, 1905209131, 1905209137, 1905209151, 1905209157, 1905209171, 1905209177, 1905209191, 1905209197,
                    1905209211, 1905209217, 1905209231, 1905209237, 1905209251, 1905209257, 1905209271, 1905209277, 1905209291, 1905209297,
                    1905209311, 1905209317, 1905209331, 1905209337, 1905209351, 1905209357, 1905209371, 1905209377, 1905209391, 1905209397,
                    1905209411, 1905209422, 1905209428, 1905209443, 1905209449, 1905209463, 1905209469, 1905209483, 1905209489, 1905209503,
                    1905209509, 1905209523, 1905209529, 1905209543, 1905209549
                },
                new int[]
                {
                    1905209560, 1905209575, 1905209586, 1905209593, 1905209604, 1905209619, 1905209630, 1905209637, 1905209648, 1905209663,
                    1905209674, 1905209681, 1905209692, 1905209707, 1905209718, 1905209725, 1905209736, 1905209751, 1905209762, 1905209769,
                    1905209780, 1905209795, 1905209806, 1905209813, 1905209824, 1905209839, 1905209850, 1905209857, 1905209868, 1905209883,
                    1905209894, 1905209901, 1905209912, 1905209927, 1905209938, 1905209945, 1905209956, 1905209971, 1905209982, 1905209989,
                    1905210000, 1905210015, 1905210026, 1905210033, 1905210044, 1905210059, 1905210070, 1905210077, 1905210088, 1905210103,
                    1905210114, 1905210121, 1905210132, 1905210147, 1905210158, 1905210165, 1905210176, 1905210191, 1905210202, 1905210209,
                    1905210220, 1905210235, 1905210246, 1905210253, 1905210264, 1905210279, 1905210290, 1905210297, 1905210308, 1905210323,
                    1905210334, 1905210341, 1905210352, 1905210367, 1905210378, 1905210385, 1905210396, 1905210411, 1905210422, 0,
                    1905210429, 1905210440, 1905210455, 1905210466, 1905210473, 1905210484, 1905210499, 1905210510, 1905210517, 1905210528,
                    1905210543, 1905210554, 1905210561, 1905210572, 0
                });

            /// <summary>
            /// Fills codes from 32 and from 161 with the decoded names; an id of 0 leaves the code unassigned.
            /// </summary>
            private static string[] BuildTable(int[] lowerIds, int[] upperIds)
            {
                // The array starts as all nulls, so codes 0 to 31 and 127 to 160, which neither
                // loop reaches, stay null.
                string[] table = new string[TableSize];
                // Example: lowerIds[0] lands at code 32 and lowerIds[94] at code 126. The lower
                // array may hold at most 224 ids and the upper array at most 95; otherwise the
                // write runs past index 255 and throws IndexOutOfRangeException.
                for (int i = 0; i < lowerIds.Length; i++)
                {
                    // A zero id marks an unassigned code and is never passed to the decoder.
                    if (lowerIds[i] != 0)
                    {
                        table[LowerRangeStart + i] = StringDecoder.GetString(lowerIds[i]);
                    }
                }
                // Example: upperIds[0] lands at code 161 and upperIds[94] at code 255.
                for (int i = 0; i < upperIds.Length; i++)
                {
                    if (upperIds[i] != 0)
                    {
                        table[UpperRangeStart + i] = StringDecoder.GetString(upperIds[i]);
                    }
                }
                return table;
            }
        }
    }
}
