/// <summary>
/// Builds una entries into an eaz target from four entry types, uoy, ttw, frp and bkl, each
/// overloaded to take either a name string or ProcessOptions.
/// </summary>
internal interface IEntryBuilder
{
    una BuildEntry(eaz target, uoy entry, string name);
    una BuildEntry(eaz target, uoy entry, ProcessOptions options);
    una BuildEntry(eaz target, ttw entry, string name);
    una BuildEntry(eaz target, ttw entry, ProcessOptions options);
    una BuildEntry(eaz target, frp entry, string name);
    una BuildEntry(eaz target, frp entry, ProcessOptions options);
    una BuildEntry(eaz target, bkl entry, string name);
    una BuildEntry(eaz target, bkl entry, ProcessOptions options);
}
