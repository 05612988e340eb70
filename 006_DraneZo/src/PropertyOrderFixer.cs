/*
 * Checks the list produced by the base pda.pdb normalization: each inz item is replaced in place
 * by the result of __n56c5fdee485b967c5fb31d07, and each kind must be one of eight allowed
 * AlignmentMode values or PR_FLOAT. A PR_FLOAT mixed with any other kind throws qan in either
 * order, so the list holds only PR_FLOAT items or none. The same list object is then returned.
 */
using System.Collections.Generic;

internal sealed class PropertyOrderFixer : pda.pdb
{
    public override IFormat Normalize(IFormat format, CallInfo call, SourceValue source)
    {
        pda result = (pda)base.Normalize(format, call, source);
        List<IFormat> items = result.__n32f7e25a4bb89208d8280391();
        bool endsRowSeen = false;
        bool endIndentSeen = false;
        bool tableFooterSeen = false;
        bool directionSeen = false;
        bool floatSeen = false;
        // A null item keeps the kind of the item scanned just before it, the next one in list
        // order; a null last item carries -1.
        int kind = -1;
        // Walks from the end toward index 0, so each flag describes items later in the list.
        for (int index = items.Count; --index >= 0;)
        {
            IFormat item = items[index];
            if (item is inz)
            {
                item = this.__n56c5fdee485b967c5fb31d07(item.__nf4e15a62c968c2f6df4a036c());
                items[index] = item;
            }

            if (item != null)
            {
                kind = item.__nb028f1ccb8a1d96e57042d18();
            }

            switch ((AlignmentMode)kind)
            {
                case AlignmentMode.PR_FONT_SIZE:
                case AlignmentMode.PR_MASTER_NAME:
                case AlignmentMode.PR_ENDS_ROW:
                case AlignmentMode.PR_END_INDENT:
                case AlignmentMode.FO_TABLE_FOOTER:
                case AlignmentMode.PR_EMPTY_CELLS:
                case AlignmentMode.FO_FLOW_ASSIGNMENT:
                case AlignmentMode.PR_DIRECTION:
                    break;
                case AlignmentMode.PR_FLOAT:
                    // Example: [PR_FLOAT, PR_DIRECTION] throws here, because index 1 is scanned
                    // first and sets directionSeen.
                    if (endsRowSeen || endIndentSeen || tableFooterSeen || directionSeen)
                    {
                        throw new qan(StringTable2.ezih(935746689));
                    }

                    floatSeen = true;
                    continue;
                default:
                    throw new qan(StringTable2.ezih(935746664) + format);
            }

            // Catches the reverse order, e.g. [PR_DIRECTION, PR_FLOAT], where the float at index 1
            // was scanned first and set floatSeen.
            if (floatSeen)
            {
                throw new qan(StringTable2.ezih(935746725));
            }

            // Each pair of kinds sets one flag, and these flags feed only the PR_FLOAT check
            // above.
            switch ((AlignmentMode)kind)
            {
                case AlignmentMode.PR_ENDS_ROW:
                case AlignmentMode.PR_MASTER_NAME:
                    if (endsRowSeen)
                    {
                        continue;
                    }

                    endsRowSeen = true;
                    continue;
                case AlignmentMode.PR_END_INDENT:
                case AlignmentMode.PR_FONT_SIZE:
                    if (endIndentSeen)
                    {
                        continue;
                    }

                    endIndentSeen = true;
                    continue;
                case AlignmentMode.FO_TABLE_FOOTER:
                case AlignmentMode.PR_EMPTY_CELLS:
                    if (tableFooterSeen)
                    {
                        continue;
                    }

                    tableFooterSeen = true;
                    continue;
                case AlignmentMode.FO_FLOW_ASSIGNMENT:
                case AlignmentMode.PR_DIRECTION:
                    if (directionSeen)
                    {
                        continue;
                    }

                    directionSeen = true;
                    continue;
                default:
                    throw new qan(StringTable2.ezih(935746689));
            }
        }

        return result;
    }
}
