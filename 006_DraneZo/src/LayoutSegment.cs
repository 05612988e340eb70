/*
 * Holds a default, preferred and maximum size, a level id and an owning Alignment, and works out
 * offsets measured from a base offset tied to the level. The constructor computes that base for
 * its level and stores the default and preferred sizes relative to it. ResolveOffset then gives
 * the offset that another id stands for, relative to the same base. WithLevel builds a fresh
 * segment at another level from the same sizes, which recomputes every offset.
 */
using System;

internal sealed class LayoutSegment
{
    private readonly int defaultSize;
    private readonly int preferredSize;
    private readonly int maxSize;
    private readonly int level;
    private readonly Alignment owner;

    private readonly int baseOffset;

    private int defaultOffset;
    private int preferredOffset;

    internal LayoutSegment(int defaultLength, int preferredLength, int maxLength, int fieldId, Alignment originalContext)
    {
        defaultSize = defaultLength;
        preferredSize = preferredLength;
        maxSize = maxLength;
        level = fieldId;
        owner = originalContext;
        // This has to follow the size assignments, because GetBaseOffset reads them. A level that
        // GetBaseOffset has no case for throws here. Example: default 100, preferred 60 at
        // FO_FOOTNOTE gives base 80, default offset 20 and preferred offset -20.
        baseOffset = GetBaseOffset(level);
        defaultOffset = defaultLength - baseOffset;
        preferredOffset = preferredLength - baseOffset;
    }

    internal int GetLevel() => level;

    internal Alignment GetOwner() => owner;

    internal int ResolveOffset(int fieldId)
    {
        int length;
        // While the owner is hidden, these four ids are rejected with a descriptive message. Among
        // them, only FO_FLOW_SOURCE_LIST has a case below.
        if (!IsOwnerVisible() && ((PropertyId)fieldId == PropertyId.FO_FLOW_SOURCE_LIST || (PropertyId)fieldId == PropertyId.FO_REGION_SIDE || (PropertyId)fieldId == PropertyId.FO_REGION_START || (PropertyId)fieldId == PropertyId.FO_REGION_BEFORE))
            throw new ArgumentException("Table↔graphic rules only apply to PriorityTable (blocks use field ids " + fieldId.ToString() + ")");
        switch ((PropertyId)fieldId)
        {
            case PropertyId.FO_BLOCK_CONTAINER:
            case PropertyId.FO_FLOW_SOURCE_LIST:
                length = preferredOffset;
                break;

            case PropertyId.FO_BOOKMARK:
            case PropertyId.FO_FOOTNOTE:
            case PropertyId.FO_REGION_AFTER:
            case PropertyId.FO_REGION_END:
            case PropertyId.FO_FIELDSET:
            case PropertyId.FO_EDIT_BOX:
            case PropertyId.PR_LETTER_SPACING:
            case PropertyId.PR_LETTER_VALUE:
            case PropertyId.PR_LINEFEED_TREATMENT:
            case PropertyId.PR_LINE_HEIGHT:
                // The other id's base minus this segment's base. With the sizes above at
                // FO_FOOTNOTE, FO_REGION_AFTER gives round(100 × 0.8) − 80 = 0.
                length = GetBaseOffset(fieldId) - baseOffset;
                break;

            case PropertyId.PR_LINE_HEIGHT_SHIFT_ADJUSTMENT:
            case PropertyId.FO_EXTERNAL_GRAPHIC:
                length = defaultOffset;
                break;

            default:
                throw new ArgumentException(fieldId.ToString());
        }
        return length;
    }

    private bool IsOwnerVisible() => owner.IsVisible();

    private int GetBaseOffset(int fieldId)
    {
        int result;
        switch ((PropertyId)fieldId)
        {
            case PropertyId.FO_BOOKMARK:
                result = 0;
                break;
            case PropertyId.FO_FOOTNOTE:
                // The point halfway between preferred and default: default 100 and preferred 60
                // give 20 + 60 = 80.
                result = (defaultSize - preferredSize ) / 2 + preferredSize;
                break;
            case PropertyId.FO_REGION_AFTER:
                result = (int)Math.Round(defaultSize * 0.8f);
                break;
            case PropertyId.FO_REGION_END:
            case PropertyId.PR_LETTER_SPACING:
                result = preferredSize;
                break;
            case PropertyId.FO_EDIT_BOX:
                // Integer division, so a maximum of 15 gives 7.
                result = maxSize / 2;
                break;
            case PropertyId.FO_FIELDSET:
                result = (int)Math.Round(defaultSize * 0.5f);
                break;
            case PropertyId.PR_LETTER_VALUE:
                result = defaultSize;
                break;
            default:
                throw new ArgumentException(fieldId.ToString());
        }

        return result;
    }

    internal void SetBounds(int defaultLength, int preferredLength)
    {
        // Values are stored as given, not reduced by baseOffset as the constructor does.
        defaultOffset = defaultLength;
        preferredOffset = preferredLength;
    }

    internal LayoutSegment WithLevel(int fieldId) => new LayoutSegment(defaultSize, preferredSize, maxSize, fieldId, owner);
}
