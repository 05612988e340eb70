/// <summary>
/// Creates una entries from uoy, ttw, frp or bkl sources. For each source type, an ncq target takes
/// only a name, while an omn target accepts either a name or ProcessOptions, giving twelve
/// overloads.
/// </summary>
internal interface IEntryFactory
{
    una CreateEntry(ncq target, uoy entry, string name);
    una CreateEntry(omn target, uoy entry, string name);
    una CreateEntry(omn target, uoy entry, ProcessOptions options);
    una CreateEntry(ncq target, ttw entry, string name);
    una CreateEntry(omn target, ttw entry, string name);
    una CreateEntry(omn target, ttw entry, ProcessOptions options);
    una CreateEntry(ncq target, frp entry, string name);
    una CreateEntry(omn target, frp entry, string name);
    una CreateEntry(omn target, frp entry, ProcessOptions options);
    una CreateEntry(ncq target, bkl entry, string name);
    una CreateEntry(omn target, bkl entry, string name);
    una CreateEntry(omn target, bkl entry, ProcessOptions options);
}
