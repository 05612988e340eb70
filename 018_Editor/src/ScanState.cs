/// <summary>
/// Holds a selector scope plus position, start and end offsets, all left at defaults.
/// </summary>
internal sealed class ScanState
{
    private SelectorScope scope;
    private int position;
    private int start;
    private int end;

    public ScanState()
    {
    }
}
