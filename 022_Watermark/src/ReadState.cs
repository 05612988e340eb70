/// <summary>
/// Holds text, state flags, gq items, and two indexes initialised to -1.
/// </summary>
internal sealed class ReadState : t
{
    private string text;
    private bool isStarted;
    private bool isCompleted;
    private gq[] items;
    private int startIndex = -1;
    private int endIndex = -1;

    public ReadState()
    {
    }
}
