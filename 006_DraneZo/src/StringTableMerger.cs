/*
 * Copies entries from source DataBlocks into a destination. Each entry's bytes are appended to the
 * destination's fhmp list, and the index of the new last entry becomes its key. Its name, resolved
 * through the source CidMapping, is measured and then registered with its code on the destination
 * CidMapping. MergeStringTables does this for a batch and records the widest entry, while
 * AppendString handles one entry.
 */
using System.Collections.Generic;

internal static class StringTableMerger {
    public static void MergeStringTables(SortedDictionary<uint, ElementEntry> Dupe, DataBlock dest) {
        uint key;
        DataBlock src;
        int cget;
        SortedDictionary<uint, PendingString> charsCopy = new SortedDictionary<uint, PendingString>();
        ushort widthMax = 0;
        dest.dfmh().cjot(TextMode.Default);
        // Dupe is sorted, so entries are appended in ascending code order, and each new index is
        // written back into the entry's Flags.
        foreach (uint key_loopVar in Dupe.Keys) {
            key = key_loopVar;
            src = Dupe[key].Element;
            cget = Dupe[key].Index;
            // Codes above 255 are rejected, and the source index must lie from 1 to count-1, so
            // index 0, which AppendFirstString copies, is refused.
            if (key > 255) throw ExceptionFactory2.CreateTypedException(typeof(InvalidIndexException), ErrorInfo3.Create(ErrorDefinitions.SecondErrorCode.GetCode(), ErrorDefinitions.SecondErrorCode.GetMessage(), new object[] {key}));
            if (cget == 0 || cget >= src.dfmc().fhmp().fagg()) throw ExceptionFactory2.CreateTypedException(typeof(InvalidIndexException), ErrorInfo3.Create(ErrorDefinitions.ThirdErrorCode.GetCode(), ErrorDefinitions.ThirdErrorCode.GetMessage(), new object[] {1, src.dfmc().fhmp().fagg() - 1}));
            byte[] charProcs = src.dfmc().fhmp().fagv(cget);
            dest.dfmc().fhmp().fags(charProcs);
            uint charProcsKey = (uint) (dest.dfmc().fhmp().fagg() - 1);
            Dupe[key].Flags = charProcsKey;
            string name = (src.__nba98e4fe8b82839c65d66a26() as CidMapping).djqz(src.dfmc().fhmt().dlrh()[cget]);
            ushort width = (ushort) TextMeasurer.gyeq(dest, name);
            if (widthMax < width) widthMax = width;
            // charsCopy is keyed by the new index, which differs for every append, so Add does not
            // collide.
            charsCopy.Add(charProcsKey, new PendingString(key, name, width));
        }

        // After the batch, dlrl receives the final count and dlrn the largest width; then each
        // pending entry is registered in ascending index order.
        dest.dfmc().fhmt().dlrl(dest.dfmc().fhmp().fagg());
        dest.dfmc().fhmt().dlrn(widthMax);
        foreach (uint key_loopVar in charsCopy.Keys) {
            PendingString value = charsCopy[key_loopVar];
            (dest.__nba98e4fe8b82839c65d66a26() as CidMapping).djra(key_loopVar, value.Code, value.Name, value.Width);
        }
    }

    /// <summary>
    /// Holds one entry's code, name and width until the batch totals are set.
    /// </summary>
    private sealed class PendingString {
        public PendingString(uint a, string b, ushort c) {
            Code = a;
            Name = b;
            Width = c;
        }
        public uint Code;
        public string Name;
        public ushort Width;
    }

    public static uint AppendFirstString(DataBlock src, DataBlock dest) {
        byte[] charProcs = src.dfmc().fhmp().fagv(0);
        dest.dfmc().fhmp().fags(charProcs);
        return (uint) (dest.dfmc().fhmp().fagg() - 1);
    }

    public static uint AppendString(DataBlock src, int cget, uint code, DataBlock dest) {
        if (code > 255) throw ExceptionFactory2.CreateTypedException(typeof(InvalidIndexException), ErrorInfo3.Create(ErrorDefinitions.SecondErrorCode.GetCode(), ErrorDefinitions.SecondErrorCode.GetMessage(), new object[] {code}));
        if (cget == 0 || cget >= src.dfmc().fhmp().fagg()) throw ExceptionFactory2.CreateTypedException(typeof(InvalidIndexException), ErrorInfo3.Create(ErrorDefinitions.ThirdErrorCode.GetCode(), ErrorDefinitions.ThirdErrorCode.GetMessage(), new object[] {1, src.dfmc().fhmp().fagg() - 1}));
        byte[] charProcs = src.dfmc().fhmp().fagv(cget);
        dest.dfmc().fhmp().fags(charProcs);
        uint charProcsKey = (uint) (dest.dfmc().fhmp().fagg() - 1);
        dest.dfmh().cjot(TextMode.Default);
        string name = (src.__nba98e4fe8b82839c65d66a26() as CidMapping).djqz(src.dfmc().fhmt().dlrh()[cget]);
        ushort width = (ushort) TextMeasurer.gyeq(dest, name);
        dest.dfmc().fhmt().dlrl(dest.dfmc().fhmp().fagg());
        // Unlike the batch path, dlrn receives only this single entry's width.
        dest.dfmc().fhmt().dlrn(width);
        (dest.__nba98e4fe8b82839c65d66a26() as CidMapping).djra(charProcsKey, code, name, width);
        return charProcsKey;
    }
}
