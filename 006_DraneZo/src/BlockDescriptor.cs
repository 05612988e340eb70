/*
 * Holds three integer-tagged ItemList values, an identifier plus a major and a minor code, and
 * converts between them and a sequence ItemList. One constructor builds them from plain ints and
 * the other picks them out of a parsed list. Both reject major or minor codes outside 1 to 999,
 * and ToElement writes whichever fields are set back out as a sequence.
 */
using System;

internal sealed class BlockDescriptor
{
    internal readonly ItemList Identifier;
    internal readonly ItemList MajorCode;
    internal readonly ItemList MinorCode;

    internal BlockDescriptor(int value, int major, int minor)
    {
        // Both codes are checked before any bytes are built, so a bad value throws RangeError and
        // no object is made; value itself has no range check.
        if (major < 1 || major > 999) {
            throw new RangeError(StringTable2.GetString2(2121625519));
        }

        if (minor < 1 || minor > 999) {
            throw new RangeError(StringTable2.GetString2(2121625596));
        }

        byte[] bytes;
        // BitConverter gives four bytes in host order, and reversing them puts the most
        // significant byte first on a little-endian host: major 5 gives 05 00 00 00, which becomes
        // 00 00 00 05.
        bytes = BitConverter.GetBytes(value);
        Array.Reverse(bytes);
        this.Identifier = new ItemList(TagClass.Integer, bytes);
        bytes = BitConverter.GetBytes(major);
        Array.Reverse(bytes);
        this.MajorCode = new ItemList(TagClass.Integer, bytes);
        bytes = BitConverter.GetBytes(minor);
        Array.Reverse(bytes);
        this.MinorCode = new ItemList(TagClass.Integer, bytes);
    }

    internal BlockDescriptor(ItemList list)
    {
        // Each item is matched by its tag. An Integer item sets Identifier, with a later one
        // replacing an earlier one, and items matching neither branch are skipped, so any field
        // not found stays null.
        for (var i = 0; i < list.btbi(); i++)
        {
            var item = list[i];
            if (item.btbl() == TagClass.Integer)
            {
                this.Identifier = item;
            }
            else if ((item.btbl() & TagClass.ContextSpecific) != 0)
            {
                // Context-specific items are told apart by btbz: 0 is the major code, 1 is the
                // minor code, and any other value throws RangeError.
                switch (item.btbz())
                {
                    case 0:
                        this.MajorCode = item;
                        if (this.MajorCode.btbp() < 1 || this.MajorCode.btbp() > 999)
                        {
                            throw new RangeError(StringTable2.GetString2(2121625519));
                        }

                        break;
                    case 1:
                        this.MinorCode = item;
                        if (this.MinorCode.btbp() < 1 || this.MinorCode.btbp() > 999)
                        {
                            throw new RangeError(StringTable2.GetString2(2121625596));
                        }

                        break;
                    default: throw new RangeError(StringTable2.GetString2(2121625545));
                }
            }
        }
    }

    internal ItemList ToElement()
    {
        // Null fields are left out. The two codes are re-wrapped under ContextSpecific2 and
        // ContextSpecific3 with the bytes from btbb, while Identifier is added unchanged.
        var element = new ItemList(TagClass.Sequence);
        if (this.Identifier != null) {
            element.btcg(this.Identifier);
        }

        if (this.MajorCode != null) {
            element.btcg(new ItemList(TagClass.ContextSpecific2, this.MajorCode.btbb()));
        }

        if (this.MinorCode != null) {
            element.btcg(new ItemList(TagClass.ContextSpecific3, this.MinorCode.btbb()));
        }

        return element;
    }
}
