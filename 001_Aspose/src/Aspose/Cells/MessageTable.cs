/*
 * Maps integer codes to text from StringTable through three separate switch tables, and each table
 * returns null for a code it does not list. The tables are independent, and a caller chooses one
 * by method. Codes 208 and 406 each appear in two tables with different StringTable keys, so the
 * method chosen decides which text comes back. No result is stored in a field, so StringTable.xjd
 * runs on every lookup.
 */
namespace Aspose.Cells
{
    internal sealed class MessageTable
    {
        /// <summary>
        /// Covers codes 1 to 4, most of 100 to 132, 200, 208 and a spread of 501 to 544. Anything
        /// else, including zero and negative codes, returns null, so callers must handle a null
        /// result.
        /// </summary>
        public static string GetPrimaryMessage(int code)
        {
            // The switch is the whole lookup. Adding a code means adding a case with its
            // StringTable key, and a code left out falls to the null default.
            switch (code)
            {
                case 1:
                    return StringTable.xjd(-301275242);
                case 2:
                    return StringTable.xjd(-301275138);
                case 3:
                    return StringTable.xjd(-301275164);
                case 4:
                    return StringTable.xjd(-301275196);
                case 100:
                    return StringTable.xjd(-301275355);
                case 101:
                    return StringTable.xjd(-301275383);
                case 102:
                    return StringTable.xjd(-301275277);
                case 103:
                    return StringTable.xjd(-301275289);
                case 104:
                    return StringTable.xjd(-301275313);
                case 105:
                    return StringTable.xjd(-301275970);
                case 106:
                    return StringTable.xjd(-301275998);
                case 107:
                    return StringTable.xjd(-301276012);
                case 108:
                    return StringTable.xjd(-301275911);
                case 109:
                    return StringTable.xjd(-301275935);
                case 110:
                    return StringTable.xjd(-301275946);
                case 111:
                    return StringTable.xjd(-301276098);
                case 112:
                    return StringTable.xjd(-301276115);
                case 113:
                    return StringTable.xjd(-301276142);
                case 114:
                    return StringTable.xjd(-301276159);
                // Codes 115 and 116 are not in this table; GetSecondaryMessage lists them instead.
                case 117:
                    return StringTable.xjd(-301276050);
                case 118:
                    return StringTable.xjd(-301276068);
                case 119:
                    return StringTable.xjd(-301276094);
                // 120 is absent from every table, while 121 is answered only by
                // GetSecondaryMessage.
                case 122:
                    return StringTable.xjd(-301275723);
                case 123:
                    return StringTable.xjd(-301275748);
                case 124:
                    return StringTable.xjd(-301275770);
                // 125 is skipped here and found in GetSecondaryMessage.
                case 126:
                    return StringTable.xjd(-301275679);
                case 127:
                    return StringTable.xjd(-301275711);
                case 128:
                    return StringTable.xjd(-301275863);
                case 129:
                    return StringTable.xjd(-301275887);
                // 130 and 131 are skipped here; 131 is in GetSecondaryMessage, and 130 is in none
                // of the three tables.
                case 132:
                    return StringTable.xjd(-301275785);
                // In the 200 range only 200 and 208 are listed here; 201 to 207 belong to
                // GetSecondaryMessage and 209 to GetTertiaryMessage.
                case 200:
                    return StringTable.xjd(-301275818);
                // Case 208 here uses a different key from case 208 in GetTertiaryMessage.
                case 208:
                    return StringTable.xjd(-301270346);
                // The 500 range has gaps, such as 505 to 507, 509 to 516 and 537, and each of them
                // returns null.
                case 501:
                    return StringTable.xjd(-301270376);
                case 502:
                    return StringTable.xjd(-301270388);
                case 503:
                    return StringTable.xjd(-301270289);
                case 504:
                    return StringTable.xjd(-301270315);
                case 508:
                    return StringTable.xjd(-301270332);
                case 517:
                    return StringTable.xjd(-301270495);
                case 522:
                    return StringTable.xjd(-301270516);
                case 524:
                    return StringTable.xjd(-301270419);
                case 525:
                    return StringTable.xjd(-301270448);
                case 526:
                    return StringTable.xjd(-301270089);
                case 527:
                    return StringTable.xjd(-301270117);
                case 528:
                    return StringTable.xjd(-301270020);
                case 529:
                    return StringTable.xjd(-301270062);
                case 530:
                    return StringTable.xjd(-301270223);
                case 531:
                    return StringTable.xjd(-301270251);
                case 532:
                    return StringTable.xjd(-301270167);
                case 533:
                    return StringTable.xjd(-301270195);
                case 534:
                    return StringTable.xjd(-301270870);
                case 535:
                    return StringTable.xjd(-301270892);
                case 536:
                    return StringTable.xjd(-301270802);
                case 538:
                    return StringTable.xjd(-301270837);
                case 539:
                    return StringTable.xjd(-301270998);
                case 542:
                    return StringTable.xjd(-301271029);
                case 543:
                    return StringTable.xjd(-301270952);
                case 544:
                    return StringTable.xjd(-301270969);
                // The null default does not throw, so an unknown code passes silently, and C#
                // string concatenation would treat the null as empty.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Holds codes 115, 116, 121, 125, 131, 201 to 207, 401, 402, 404 and 406. Every other code
        /// returns null, including those listed in GetPrimaryMessage.
        /// </summary>
        public static string GetSecondaryMessage(int code)
        {
            switch (code)
            {
                case 115:
                    return StringTable.xjd(-301270613);
                case 116:
                    return StringTable.xjd(-301270632);
                case 121:
                    return StringTable.xjd(-301270656);
                case 125:
                    return StringTable.xjd(-301270555);
                case 131:
                    return StringTable.xjd(-301270725);
                case 201:
                    return StringTable.xjd(-301270760);
                case 202:
                    return StringTable.xjd(-301270784);
                case 203:
                    return StringTable.xjd(-301270680);
                case 204:
                    return StringTable.xjd(-301270703);
                case 205:
                    return StringTable.xjd(-301269316);
                case 206:
                    return StringTable.xjd(-301269358);
                case 207:
                    return StringTable.xjd(-301269264);
                // 403 and 405 are not listed here; 405 is answered by GetTertiaryMessage.
                case 401:
                    return StringTable.xjd(-301269289);
                case 402:
                    return StringTable.xjd(-301269444);
                case 404:
                    return StringTable.xjd(-301269480);
                // 406 also appears in GetTertiaryMessage with its own key.
                case 406:
                    return StringTable.xjd(-301269380);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Holds 208, 209, 300, 405, 406, 420 and 450 to 453. It overlaps GetPrimaryMessage on 208
        /// and GetSecondaryMessage on 406, and unlisted codes return null.
        /// </summary>
        public static string GetTertiaryMessage(int code)
        {
            switch (code)
            {
                case 208:
                    return StringTable.xjd(-301269409);
                case 209:
                    return StringTable.xjd(-301269061);
                case 300:
                    return StringTable.xjd(-301269090);
                case 405:
                    return StringTable.xjd(-301268996);
                case 406:
                    return StringTable.xjd(-301269038);
                case 420:
                    return StringTable.xjd(-301269193);
                case 450:
                    return StringTable.xjd(-301269241);
                case 451:
                    return StringTable.xjd(-301269148);
                case 452:
                    return StringTable.xjd(-301269825);
                case 453:
                    return StringTable.xjd(-301269866);
                // As in the other two tables, an unlisted code gives null, so a caller trying the
                // tables in turn can test each result for null.
                default:
                    return null;
            }
        }
    }
}
