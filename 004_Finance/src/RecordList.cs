/*
 * ArrayList that also keeps the worksheet passed to its constructor, without changing any list
 * behaviour.
 */
using System.Collections;

internal sealed class RecordList : ArrayList
{
    private Worksheet2 worksheet;

    public RecordList(Worksheet2 Settings)
    {
        this.worksheet = Settings;
    }
}
