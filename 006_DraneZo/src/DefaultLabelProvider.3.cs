/// <summary>
/// Layout type whose constructor calls an Initialize hook that is empty. BuildLabel joins a fixed
/// series of string-table entries through nested NoteService.amxi calls, some entries used more
/// than once. The first pair is innermost and each later entry is applied outward, so the result
/// depends only on the table contents.
/// </summary>
internal sealed class DefaultLabelProvider : LayoutBase
{
    public DefaultLabelProvider()
    {
        Initialize(this);
    }

    protected static void Initialize(DefaultLabelProvider provider)
    {
    }

    public static string BuildLabel()
    {
        return NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(NoteService.amxi(StringTable.bjbg(391397978), StringTable.bjbg(390220016)), StringTable.bjbg(390221640)), StringTable.bjbg(390221691)), StringTable.bjbg(390221765)), StringTable.bjbg(390221794)), StringTable.bjbg(390221319)), StringTable.bjbg(390221765)), StringTable.bjbg(390221425)), StringTable.bjbg(390221473)), StringTable.bjbg(390221765)), StringTable.bjbg(390221794)), StringTable.bjbg(390221056)), StringTable.bjbg(390221765)), StringTable.bjbg(390221794)), StringTable.bjbg(390221171)), StringTable.bjbg(390221765)), StringTable.bjbg(390221279));
    }
}
