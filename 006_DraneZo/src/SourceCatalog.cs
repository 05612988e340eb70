/*
 * Three shared sources. First and Second are sealed in the constructor with no entries. Custom is
 * built unsealed, given one text entry, and then sealed.
 */
using System;

internal sealed class SourceCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed class Source : NamedItem
    {
        Source(string name, bool seal = true) : base(name, Array.Empty<PropertyEntry>())
        {
            if (seal)
                Seal();
        }
        /// <summary>
        /// Initializers run in order, so Custom is built last, through CreateCustom.
        /// </summary>
        public static Source First = new Source(StringLookup.Get(-1128125424), true), Second = new Source(StringLookup.Get(-1128125437), true), Custom = CreateCustom();
        static Source CreateCustom()
        {
            // Passing false holds back sealing until the entry below has been added.
            var source = new Source(StringLookup.Get(-1128125389), false);
            source.AddEntries(new PropertyEntry[] {new NamedValue(StringLookup.Get(-1128125220), new TextValue(StringLookup.Get(-1128125234)))});
            source.Seal();
            return source;
        }
    }
}
