/*
 * Keeps font name strings in one Hashtable per name kind, keyed by language id, so a later Add for
 * the same kind and language replaces the earlier name. Lookups prefer language id 1033 and
 * otherwise take whichever entry the table enumerates first. GetFontEntries pairs each full name
 * with a family name using the same fallback.
 */
using System.Collections;
namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class TTFontNames
    {
        private readonly Hashtable mFamilyName = new Hashtable();
        private readonly Hashtable mSubFamilyName = new Hashtable();
        private readonly Hashtable mFullFontName = new Hashtable();
        private readonly Hashtable mPostSciptName = new Hashtable();

        /// <summary>
        /// Names failing MiscUtil.HasChars and kinds with no table are dropped silently instead of
        /// throwing.
        /// </summary>
        internal void Add(NameString nameId, int languageId, string name)
        {
            if (!MiscUtil.HasChars(name))
                return;

            var nameslist = GetNamesTable(nameId);
            if (nameslist == null)
                return;

            nameslist[languageId] = name;
        }

        /// <summary>
        /// Unlike GetName, a missing name is an error here rather than null.
        /// </summary>
        internal string FetchName(NameString nameId)
        {
            var name = GetName(nameId);
            if (name == null)
                throw new System.InvalidOperationException(
                    "Requested a name string that is not present in the font.");

            return name;
        }

        internal string GetName(NameString nameId)
        {
            var nameslist = GetNamesTable(nameId);

            if (nameslist == null)
                return null;

            if (nameslist.Count <= 0)
                return null;

            string nameVal;

            // When 1033 is absent, the result depends on Hashtable enumeration order.
            nameVal = (string)nameslist[1033];

            if (nameVal == null)
                nameVal = (string)GetAnEntry(nameslist);

            return nameVal;
        }

        internal string[] GetNames(NameString nameId)
        {
            var nameslist = GetNamesTable(nameId);

            if (nameslist == null)
                return null;

            // The array's order follows Hashtable enumeration, not insertion or language order.
            string[] names = new string[nameslist.Count];

            int i = 0;
            foreach (string name in nameslist.Values)
            {
                names[i] = name;
                i++;
            }
            return names;
        }

        internal FontEntry[] GetFontEntries()
        {
            var fullnames = GetNamesTable(NameString.FullFontName);
            var families = GetNamesTable(NameString.FamilyName);

            // Returns null if either table is empty; otherwise the family fallbacks below always
            // find a name, so every slot gets filled.
            if (fullnames.Count == 0 || families.Count == 0)
                return null;

            FontEntry[] entries = new FontEntry[fullnames.Count];
            int i = 0;

            foreach (object langID in fullnames.Keys)
            {
                // Example: full names for languages 1033 and 1031 with only a 1033 family give two
                // entries that share that family.
                string family = (string)families[langID];

                if (family == null)
                    family = (string)families[1033];

                if (family == null)
                    family = (string)GetAnEntry(families);

                entries[i++] = new FontEntry(family, (string)fullnames[langID]);
            }
            return entries;
        }

        /// <summary>
        /// Unknown kinds map to null, which callers treat as having no names.
        /// </summary>
        private Hashtable GetNamesTable(NameString nameId)
        {
            switch (nameId)
            {
                case NameString.FamilyName:
                    return mFamilyName;
                case NameString.SubFamilyName:
                    return mSubFamilyName;
                case NameString.FullFontName:
                    return mFullFontName;
                case NameString.PostSciptName:
                    return mPostSciptName;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the first value enumerated, or null for an empty table.
        /// </summary>
        private static object GetAnEntry(Hashtable table)
        {
            foreach (object item in table.Values)
            {
                return item;
            }

            return null;
        }
    }
}
