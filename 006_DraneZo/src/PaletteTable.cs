internal sealed partial class PaletteTable : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class PaletteEntry : NamedItem
    {
        /// <summary>
        /// Shared entries created once when the type initializes, each from two strings that
        /// StringLookup returns for its integer ids. The fields are not readonly, so assigning one
        /// replaces the entry for every later reader.
        /// </summary>
        public static PaletteTable.PaletteEntry Red = new PaletteTable.PaletteEntry(StringLookup.Get(-1128126333), StringLookup.Get(-1128126285));
        public static PaletteTable.PaletteEntry Green = new PaletteTable.PaletteEntry(StringLookup.Get(-1128126301), StringLookup.Get(-1128125614));
        public static PaletteTable.PaletteEntry Blue = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125630), StringLookup.Get(-1128125582));
        public static PaletteTable.PaletteEntry White = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125598), StringLookup.Get(-1128125675));
        public static PaletteTable.PaletteEntry Black = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125691), StringLookup.Get(-1128125647));
        public static PaletteTable.PaletteEntry Gray = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125663), StringLookup.Get(-1128125488));
        public static PaletteTable.PaletteEntry Yellow = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125504), StringLookup.Get(-1128125456));
        public static PaletteTable.PaletteEntry Orange = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125472), StringLookup.Get(-1128125552));
        /// <summary>
        /// Purple is built from a single string, so it goes through the one-argument constructor,
        /// unlike its neighbors.
        /// </summary>
        public static PaletteTable.PaletteEntry Purple = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125568));
        public static PaletteTable.PaletteEntry Teal = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125522), StringLookup.Get(-1128125857));
        public static PaletteTable.PaletteEntry Navy = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125873), StringLookup.Get(-1128125826));
        public static PaletteTable.PaletteEntry Maroon = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125842), StringLookup.Get(-1128125856));
        public static PaletteTable.PaletteEntry Silver = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125936), StringLookup.Get(-1128125951));
        public static PaletteTable.PaletteEntry Olive = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125903), StringLookup.Get(-1128125731));
        public static PaletteTable.PaletteEntry Aqua = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125747), StringLookup.Get(-1128125702));
        public static PaletteTable.PaletteEntry Lime = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125718), StringLookup.Get(-1128125798));
        public static PaletteTable.PaletteEntry Fuchsia = new PaletteTable.PaletteEntry(StringLookup.Get(-1128125814), StringLookup.Get(-1128125765));

        /// <summary>
        /// Returns a new entry on each call, pairing a fixed looked-up first string with the
        /// caller's value. Two calls with the same value give distinct instances, and the value
        /// goes to the constructor as passed, null included.
        /// </summary>
        public static PaletteTable.PaletteEntry Custom(string value)
        {
          return new PaletteTable.PaletteEntry(StringLookup.Get(-1128123641), value);
        }
    }
}
