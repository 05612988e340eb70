/*
 * Supplies AssemblyReference items for a CompositeFont. For the AllPointers and
 * PointerToFileSystem modes it first gathers names from the font and checks them against two
 * lists. The first name found in neither list yields a single reference built from StringTable2
 * text. Otherwise, and for every other mode, it returns what the provider from
 * ResolverFactory.chta gives.
 */
using System;
using System.Collections.Generic;

sealed class ReferenceResolver : IArrayProvider
{
    /// <summary>
    /// The font is set once in the constructor and read on every call; nothing here replaces it.
    /// </summary>
    private readonly CompositeFont font;

    #region Constructors

    public ReferenceResolver(CompositeFont font) => this.font = font;

    #endregion

    #region Methods

    public AssemblyReference[] GetItems(ResolveMode mode)
    {
        // Other modes skip the name check entirely.
        if((mode == ResolveMode.AllPointers) || (mode == ResolveMode.PointerToFileSystem)) return CheckReferences(mode);
        return ResolverFactory.chta(font).GetItems(mode);
    }

    private AssemblyReference[] CheckReferences(ResolveMode mode)
    {
        List<string> names = new List<string>();
        // Names come from two places: the keys of the bura collection and the bhic value of each
        // item returned by busz.
        foreach(string key in font.__nc830ad24d7c1f0ca12807aba().bura.Keys) names.Add(key);

        foreach(DependencyItem item in font.__nc830ad24d7c1f0ca12807aba().busz()) names.Add(item.bhic());

        // Trimming first means leading or trailing whitespace never decides whether a name
        // matches.
        for(int i = 0; i < names.Count; i++) names[i] = names[i].Trim();

        // Stops at the first unmatched name, so at most one reference is reported. Its last
        // argument is true when the font's header has any of the tested flags.
        foreach(string name in names)
            if(!IsKnownName(name) && !allowedNames.Contains(name))
                return new AssemblyReference[] {new AssemblyReference(string.Format(StringTable2.GetString2(-1499510721), font.GetLabel(), name), StringTable2.GetString2(-1499510806), !HasNoSpecialFlags(font))};

        return ResolverFactory.chta(font).GetItems(mode);
    }

    private static bool IsKnownName(string name)
    {
        // string.Compare with ignoreCase true compares culture-sensitively and ignores case, so
        // "ABC" matches "abc".
        foreach(var known in knownNames) if(string.Compare(known, name, true) == 0) return true;
        return false;
    }

    private static bool HasNoSpecialFlags(CompositeFont target)
    {
        AssemblyHeader header = target.__nc830ad24d7c1f0ca12807aba().busn();
        // A missing header counts as having no flags, which makes the reference's last argument
        // false.
        if(header == null) return true;
        uint flags = header.aejh();
        // A zero flags value cannot have any bit set, so the individual checks are skipped.
        if(flags == 0) return true;
        // Uses non-short-circuit |, so AssemblyFlags.bibl runs for all four values 1, 2, 8 and 9
        // before the result is negated.
        bool flagged = AssemblyFlags.bibl(flags, 1) | AssemblyFlags.bibl(flags, 2) | AssemblyFlags.bibl(flags, 8) | AssemblyFlags.bibl(flags, 9);
        return !flagged;
    }

    #endregion

    #region Fields

    /// <summary>
    /// Matched case-insensitively through IsKnownName.
    /// </summary>
    private static readonly string[] knownNames = new string[]
    {
        StringTable2.GetString2(-1499552854), StringTable2.GetString2(-1499552857), StringTable2.GetString2(-1499552944), StringTable2.GetString2(-1499552947), StringTable2.GetString2(-1499552954), StringTable2.GetString2(-1499673030), StringTable2.GetString2(-1499552909), StringTable2.GetString2(-1499552916), StringTable2.GetString2(-1499510143), StringTable2.GetString2(-1499553006), StringTable2.GetString2(-1499553009), StringTable2.GetString2(-1499552968), StringTable2.GetString2(-1499552971), StringTable2.GetString2(-1499510477), StringTable2.GetString2(-1499553061), StringTable2.GetString2(-1499553068), StringTable2.GetString2(-1499553087), StringTable2.GetString2(-1499553030), StringTable2.GetString2(-1499553033), StringTable2.GetString2(-1499553056), StringTable2.GetString2(-1499553123), StringTable2.GetString2(-1499553130), StringTable2.GetString2(-1499553149), StringTable2.GetString2(-1499553092), StringTable2.GetString2(-1499553111), StringTable2.GetString2(-1499553118), StringTable2.GetString2(-1499699456), StringTable2.GetString2(-1499553185), StringTable2.GetString2(-1499553208), StringTable2.GetString2(-1499553211), StringTable2.GetString2(-1499553154), StringTable2.GetString2(-1499553173), StringTable2.GetString2(-1499510483), StringTable2.GetString2(-1499510490), StringTable2.GetString2(-1499510573), StringTable2.GetString2(-1499553384), StringTable2.GetString2(-1499553297), StringTable2.GetString2(-1499553387), StringTable2.GetString2(-1499553180), StringTable2.GetString2(-1499510580), StringTable2.GetString2(-1499510535), StringTable2.GetString2(-1499553263), StringTable2.GetString2(-1499510542), StringTable2.GetString2(-1499510545), StringTable2.GetString2(-1499510632), StringTable2.GetString2(-1499510635), StringTable2.GetString2(-1499510642), StringTable2.GetString2(-1499510597), StringTable2.GetString2(-1499553270), StringTable2.GetString2(-1499510604), StringTable2.GetString2(-1499704185), StringTable2.GetString2(-1499510623), StringTable2.GetString2(-1499553273), StringTable2.GetString2(-1499553232), StringTable2.GetString2(-1499510694), StringTable2.GetString2(-1499510697), StringTable2.GetString2(-1499510720), StringTable2.GetString2(-1499510659)
    };

    /// <summary>
    /// Matched with List.Contains, which uses default string equality and is therefore
    /// case-sensitive, unlike knownNames.
    /// </summary>
    private static readonly List<string> allowedNames = new List<string>
    {
        StringTable2.GetString2(-1499510666), StringTable2.GetString2(-1499510685), StringTable2.GetString2(-1499510756), StringTable2.GetString2(-1499510775), StringTable2.GetString2(-1499510782)
    };

    #endregion
}
